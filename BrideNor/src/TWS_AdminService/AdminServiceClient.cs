namespace TWS_AdminService {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AdminServiceClient : System.ServiceModel.ClientBase<IAdminService>, IAdminService {
        
        public AdminServiceClient() {
        }
        
        public AdminServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AdminServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AdminServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AdminServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public DorsaLix.CScript TWS_SaveScript(DorsaLix.CScript script) {
            return base.Channel.TWS_SaveScript(script);
        }
        
        public System.IAsyncResult BeginTWS_SaveScript(DorsaLix.CScript script, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveScript(script, callback, asyncState);
        }
        
        public DorsaLix.CScript EndTWS_SaveScript(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveScript(result);
        }
        
        public int TWS_DeleteScripts(string[] guidsScripts) {
            return base.Channel.TWS_DeleteScripts(guidsScripts);
        }
        
        public System.IAsyncResult BeginTWS_DeleteScripts(string[] guidsScripts, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteScripts(guidsScripts, callback, asyncState);
        }
        
        public int EndTWS_DeleteScripts(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteScripts(result);
        }
        
        public DorsaLix.CSmsProvider[] TWS_GetSmsProvidersByDomain(string guidDomain) {
            return base.Channel.TWS_GetSmsProvidersByDomain(guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetSmsProvidersByDomain(string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetSmsProvidersByDomain(guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CSmsProvider[] EndTWS_GetSmsProvidersByDomain(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetSmsProvidersByDomain(result);
        }
        
        public DorsaLix.CSmsProvider TWS_SaveSmsProvider(DorsaLix.CSmsProvider smsProvider) {
            return base.Channel.TWS_SaveSmsProvider(smsProvider);
        }
        
        public System.IAsyncResult BeginTWS_SaveSmsProvider(DorsaLix.CSmsProvider smsProvider, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveSmsProvider(smsProvider, callback, asyncState);
        }
        
        public DorsaLix.CSmsProvider EndTWS_SaveSmsProvider(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveSmsProvider(result);
        }
        
        public int TWS_DeleteSmsProviders(string[] guidsSmsProviders) {
            return base.Channel.TWS_DeleteSmsProviders(guidsSmsProviders);
        }
        
        public System.IAsyncResult BeginTWS_DeleteSmsProviders(string[] guidsSmsProviders, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteSmsProviders(guidsSmsProviders, callback, asyncState);
        }
        
        public int EndTWS_DeleteSmsProviders(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteSmsProviders(result);
        }
        
        public DorsaLix.CTelenorLink[] TWS_GetTelenorLinksByDomain(string guidDomain) {
            return base.Channel.TWS_GetTelenorLinksByDomain(guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetTelenorLinksByDomain(string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetTelenorLinksByDomain(guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CTelenorLink[] EndTWS_GetTelenorLinksByDomain(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetTelenorLinksByDomain(result);
        }
        
        public DorsaLix.CTelenorLink TWS_SaveTelenorLink(DorsaLix.CTelenorLink telenorLink) {
            return base.Channel.TWS_SaveTelenorLink(telenorLink);
        }
        
        public System.IAsyncResult BeginTWS_SaveTelenorLink(DorsaLix.CTelenorLink telenorLink, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveTelenorLink(telenorLink, callback, asyncState);
        }
        
        public DorsaLix.CTelenorLink EndTWS_SaveTelenorLink(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveTelenorLink(result);
        }
        
        public int TWS_DeleteTelenorLinks(string[] guidsTelenorLinks) {
            return base.Channel.TWS_DeleteTelenorLinks(guidsTelenorLinks);
        }
        
        public System.IAsyncResult BeginTWS_DeleteTelenorLinks(string[] guidsTelenorLinks, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteTelenorLinks(guidsTelenorLinks, callback, asyncState);
        }
        
        public int EndTWS_DeleteTelenorLinks(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteTelenorLinks(result);
        }
        
        public DorsaLix.CDirectoryServerA5000[] TWS_GetDirectoryServersA5000ByDomain(string guidDomain) {
            return base.Channel.TWS_GetDirectoryServersA5000ByDomain(guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetDirectoryServersA5000ByDomain(string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetDirectoryServersA5000ByDomain(guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CDirectoryServerA5000[] EndTWS_GetDirectoryServersA5000ByDomain(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetDirectoryServersA5000ByDomain(result);
        }
        
        public DorsaLix.CDirectoryServerA5000 TWS_SaveDirectoryServerA5000(DorsaLix.CDirectoryServerA5000 directoryServerA5000) {
            return base.Channel.TWS_SaveDirectoryServerA5000(directoryServerA5000);
        }
        
        public System.IAsyncResult BeginTWS_SaveDirectoryServerA5000(DorsaLix.CDirectoryServerA5000 directoryServerA5000, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveDirectoryServerA5000(directoryServerA5000, callback, asyncState);
        }
        
        public DorsaLix.CDirectoryServerA5000 EndTWS_SaveDirectoryServerA5000(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveDirectoryServerA5000(result);
        }
        
        public int TWS_DeleteDirectoryServersA5000(string[] guidsDirectoryServersA5000) {
            return base.Channel.TWS_DeleteDirectoryServersA5000(guidsDirectoryServersA5000);
        }
        
        public System.IAsyncResult BeginTWS_DeleteDirectoryServersA5000(string[] guidsDirectoryServersA5000, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteDirectoryServersA5000(guidsDirectoryServersA5000, callback, asyncState);
        }
        
        public int EndTWS_DeleteDirectoryServersA5000(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteDirectoryServersA5000(result);
        }
        
        public DorsaLix.CDirectoryServerIntelligate[] TWS_GetDirectoryServersIntelligateByDomain(string guidDomain) {
            return base.Channel.TWS_GetDirectoryServersIntelligateByDomain(guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetDirectoryServersIntelligateByDomain(string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetDirectoryServersIntelligateByDomain(guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CDirectoryServerIntelligate[] EndTWS_GetDirectoryServersIntelligateByDomain(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetDirectoryServersIntelligateByDomain(result);
        }
        
        public DorsaLix.CDirectoryServerIntelligate TWS_SaveDirectoryServerIntelligate(DorsaLix.CDirectoryServerIntelligate directoryServerIntelligate) {
            return base.Channel.TWS_SaveDirectoryServerIntelligate(directoryServerIntelligate);
        }
        
        public System.IAsyncResult BeginTWS_SaveDirectoryServerIntelligate(DorsaLix.CDirectoryServerIntelligate directoryServerIntelligate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveDirectoryServerIntelligate(directoryServerIntelligate, callback, asyncState);
        }
        
        public DorsaLix.CDirectoryServerIntelligate EndTWS_SaveDirectoryServerIntelligate(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveDirectoryServerIntelligate(result);
        }
        
        public int TWS_DeleteDirectoryServersIntelligate(string[] guidsDirectoryServersIntelligate) {
            return base.Channel.TWS_DeleteDirectoryServersIntelligate(guidsDirectoryServersIntelligate);
        }
        
        public System.IAsyncResult BeginTWS_DeleteDirectoryServersIntelligate(string[] guidsDirectoryServersIntelligate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteDirectoryServersIntelligate(guidsDirectoryServersIntelligate, callback, asyncState);
        }
        
        public int EndTWS_DeleteDirectoryServersIntelligate(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteDirectoryServersIntelligate(result);
        }
        
        public DorsaLix.CRccConnection[] TWS_GetRccConnectionsByDomain(string guidDomain) {
            return base.Channel.TWS_GetRccConnectionsByDomain(guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetRccConnectionsByDomain(string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetRccConnectionsByDomain(guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CRccConnection[] EndTWS_GetRccConnectionsByDomain(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetRccConnectionsByDomain(result);
        }
        
        public DorsaLix.CRccConnection TWS_SaveRccConnection(DorsaLix.CRccConnection rccConnection) {
            return base.Channel.TWS_SaveRccConnection(rccConnection);
        }
        
        public System.IAsyncResult BeginTWS_SaveRccConnection(DorsaLix.CRccConnection rccConnection, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveRccConnection(rccConnection, callback, asyncState);
        }
        
        public DorsaLix.CRccConnection EndTWS_SaveRccConnection(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveRccConnection(result);
        }
        
        public int TWS_DeleteRccConnections(string[] guidsRccConnections) {
            return base.Channel.TWS_DeleteRccConnections(guidsRccConnections);
        }
        
        public System.IAsyncResult BeginTWS_DeleteRccConnections(string[] guidsRccConnections, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteRccConnections(guidsRccConnections, callback, asyncState);
        }
        
        public int EndTWS_DeleteRccConnections(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteRccConnections(result);
        }
        
        public DorsaLix.CEmailConfiguration TWS_GetEmailConfigurationByApplicationShortName(string applicationShortName, string guidDomain) {
            return base.Channel.TWS_GetEmailConfigurationByApplicationShortName(applicationShortName, guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetEmailConfigurationByApplicationShortName(string applicationShortName, string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetEmailConfigurationByApplicationShortName(applicationShortName, guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CEmailConfiguration EndTWS_GetEmailConfigurationByApplicationShortName(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetEmailConfigurationByApplicationShortName(result);
        }
        
        public DorsaLix.CEmailConfiguration TWS_SaveEmailConfiguration(DorsaLix.CEmailConfiguration emailConfiguration) {
            return base.Channel.TWS_SaveEmailConfiguration(emailConfiguration);
        }
        
        public System.IAsyncResult BeginTWS_SaveEmailConfiguration(DorsaLix.CEmailConfiguration emailConfiguration, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveEmailConfiguration(emailConfiguration, callback, asyncState);
        }
        
        public DorsaLix.CEmailConfiguration EndTWS_SaveEmailConfiguration(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveEmailConfiguration(result);
        }
        
        public int TWS_DeleteEmailConfigurations(string[] guidsEmailConfigurations) {
            return base.Channel.TWS_DeleteEmailConfigurations(guidsEmailConfigurations);
        }
        
        public System.IAsyncResult BeginTWS_DeleteEmailConfigurations(string[] guidsEmailConfigurations, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteEmailConfigurations(guidsEmailConfigurations, callback, asyncState);
        }
        
        public int EndTWS_DeleteEmailConfigurations(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteEmailConfigurations(result);
        }
        
        public string TWS_GetParameterDefaultValue(string parameterName) {
            return base.Channel.TWS_GetParameterDefaultValue(parameterName);
        }
        
        public System.IAsyncResult BeginTWS_GetParameterDefaultValue(string parameterName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetParameterDefaultValue(parameterName, callback, asyncState);
        }
        
        public string EndTWS_GetParameterDefaultValue(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetParameterDefaultValue(result);
        }
        
        public DorsaLix.CParameter[] TWS_GetParametersByApplication(string applicationShortName) {
            return base.Channel.TWS_GetParametersByApplication(applicationShortName);
        }
        
        public System.IAsyncResult BeginTWS_GetParametersByApplication(string applicationShortName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetParametersByApplication(applicationShortName, callback, asyncState);
        }
        
        public DorsaLix.CParameter[] EndTWS_GetParametersByApplication(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetParametersByApplication(result);
        }
        
        public DorsaLix.CParameter TWS_SaveParameter(DorsaLix.CParameter parameter) {
            return base.Channel.TWS_SaveParameter(parameter);
        }
        
        public System.IAsyncResult BeginTWS_SaveParameter(DorsaLix.CParameter parameter, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveParameter(parameter, callback, asyncState);
        }
        
        public DorsaLix.CParameter EndTWS_SaveParameter(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveParameter(result);
        }
        
        public DorsaLix.CTargetedParameter[] TWS_GetTargetedParametersByParameter(string guidParameter, string guidDomain) {
            return base.Channel.TWS_GetTargetedParametersByParameter(guidParameter, guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetTargetedParametersByParameter(string guidParameter, string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetTargetedParametersByParameter(guidParameter, guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CTargetedParameter[] EndTWS_GetTargetedParametersByParameter(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetTargetedParametersByParameter(result);
        }
        
        public DorsaLix.CTargetedParameter TWS_SaveTargetedParameter(DorsaLix.CTargetedParameter targetedParameter) {
            return base.Channel.TWS_SaveTargetedParameter(targetedParameter);
        }
        
        public System.IAsyncResult BeginTWS_SaveTargetedParameter(DorsaLix.CTargetedParameter targetedParameter, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveTargetedParameter(targetedParameter, callback, asyncState);
        }
        
        public DorsaLix.CTargetedParameter EndTWS_SaveTargetedParameter(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveTargetedParameter(result);
        }
        
        public int TWS_DeleteTargetedParameters(string[] guidsTargetedParameters) {
            return base.Channel.TWS_DeleteTargetedParameters(guidsTargetedParameters);
        }
        
        public System.IAsyncResult BeginTWS_DeleteTargetedParameters(string[] guidsTargetedParameters, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteTargetedParameters(guidsTargetedParameters, callback, asyncState);
        }
        
        public int EndTWS_DeleteTargetedParameters(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteTargetedParameters(result);
        }
        
        public DorsaLix.CResult TWS_SetParameterValueForParametersGroup(string guidGroup, DorsaLix.CMiniParameter miniParameter) {
            return base.Channel.TWS_SetParameterValueForParametersGroup(guidGroup, miniParameter);
        }
        
        public System.IAsyncResult BeginTWS_SetParameterValueForParametersGroup(string guidGroup, DorsaLix.CMiniParameter miniParameter, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetParameterValueForParametersGroup(guidGroup, miniParameter, callback, asyncState);
        }
        
        public DorsaLix.CResult EndTWS_SetParameterValueForParametersGroup(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetParameterValueForParametersGroup(result);
        }
        
        public DorsaLix.CResult TWS_SetParametersValuesForGroup(string guidGroup, DorsaLix.CMiniParameter[] miniParameters) {
            return base.Channel.TWS_SetParametersValuesForGroup(guidGroup, miniParameters);
        }
        
        public System.IAsyncResult BeginTWS_SetParametersValuesForGroup(string guidGroup, DorsaLix.CMiniParameter[] miniParameters, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetParametersValuesForGroup(guidGroup, miniParameters, callback, asyncState);
        }
        
        public DorsaLix.CResult EndTWS_SetParametersValuesForGroup(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetParametersValuesForGroup(result);
        }
        
        public DorsaLix.CTwsService[] TWS_GetServicesStatus() {
            return base.Channel.TWS_GetServicesStatus();
        }
        
        public System.IAsyncResult BeginTWS_GetServicesStatus(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetServicesStatus(callback, asyncState);
        }
        
        public DorsaLix.CTwsService[] EndTWS_GetServicesStatus(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetServicesStatus(result);
        }
        
        public int TWS_StartService(string serviceName) {
            return base.Channel.TWS_StartService(serviceName);
        }
        
        public System.IAsyncResult BeginTWS_StartService(string serviceName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_StartService(serviceName, callback, asyncState);
        }
        
        public int EndTWS_StartService(System.IAsyncResult result) {
            return base.Channel.EndTWS_StartService(result);
        }
        
        public int TWS_StopService(string serviceName) {
            return base.Channel.TWS_StopService(serviceName);
        }
        
        public System.IAsyncResult BeginTWS_StopService(string serviceName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_StopService(serviceName, callback, asyncState);
        }
        
        public int EndTWS_StopService(System.IAsyncResult result) {
            return base.Channel.EndTWS_StopService(result);
        }
        
        public void TWS_SetLocalAdminUser(string username, string domain, string password) {
            base.Channel.TWS_SetLocalAdminUser(username, domain, password);
        }
        
        public System.IAsyncResult BeginTWS_SetLocalAdminUser(string username, string domain, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetLocalAdminUser(username, domain, password, callback, asyncState);
        }
        
        public void EndTWS_SetLocalAdminUser(System.IAsyncResult result) {
            base.Channel.EndTWS_SetLocalAdminUser(result);
        }
        
        public int TWS_RemotingTest() {
            return base.Channel.TWS_RemotingTest();
        }
        
        public System.IAsyncResult BeginTWS_RemotingTest(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_RemotingTest(callback, asyncState);
        }
        
        public int EndTWS_RemotingTest(System.IAsyncResult result) {
            return base.Channel.EndTWS_RemotingTest(result);
        }
        
        public DorsaLix.CLicenceInfos[] TWS_GetLicencesStatus() {
            return base.Channel.TWS_GetLicencesStatus();
        }
        
        public System.IAsyncResult BeginTWS_GetLicencesStatus(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetLicencesStatus(callback, asyncState);
        }
        
        public DorsaLix.CLicenceInfos[] EndTWS_GetLicencesStatus(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetLicencesStatus(result);
        }
        
        public string TWS_GetDongleIdent() {
            return base.Channel.TWS_GetDongleIdent();
        }
        
        public System.IAsyncResult BeginTWS_GetDongleIdent(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetDongleIdent(callback, asyncState);
        }
        
        public string EndTWS_GetDongleIdent(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetDongleIdent(result);
        }
        
        public int TWS_SaveLicenceFile(string content) {
            return base.Channel.TWS_SaveLicenceFile(content);
        }
        
        public System.IAsyncResult BeginTWS_SaveLicenceFile(string content, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveLicenceFile(content, callback, asyncState);
        }
        
        public int EndTWS_SaveLicenceFile(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveLicenceFile(result);
        }
        
        public int TWS_KeepSessionAlive() {
            return base.Channel.TWS_KeepSessionAlive();
        }
        
        public System.IAsyncResult BeginTWS_KeepSessionAlive(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_KeepSessionAlive(callback, asyncState);
        }
        
        public int EndTWS_KeepSessionAlive(System.IAsyncResult result) {
            return base.Channel.EndTWS_KeepSessionAlive(result);
        }
        
        public object TWS_GetDefaultObject(string typeName, string parameter, string guidDomain) {
            return base.Channel.TWS_GetDefaultObject(typeName, parameter, guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetDefaultObject(string typeName, string parameter, string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetDefaultObject(typeName, parameter, guidDomain, callback, asyncState);
        }
        
        public object EndTWS_GetDefaultObject(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetDefaultObject(result);
        }
        
        public int TWS_InitDefaultData(RaldaNo.ETwsVariant variant) {
            return base.Channel.TWS_InitDefaultData(variant);
        }
        
        public System.IAsyncResult BeginTWS_InitDefaultData(RaldaNo.ETwsVariant variant, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_InitDefaultData(variant, callback, asyncState);
        }
        
        public int EndTWS_InitDefaultData(System.IAsyncResult result) {
            return base.Channel.EndTWS_InitDefaultData(result);
        }
        
        public string TWS_GetConfigPath() {
            return base.Channel.TWS_GetConfigPath();
        }
        
        public System.IAsyncResult BeginTWS_GetConfigPath(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetConfigPath(callback, asyncState);
        }
        
        public string EndTWS_GetConfigPath(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetConfigPath(result);
        }
        
        public string TWS_GetVersion() {
            return base.Channel.TWS_GetVersion();
        }
        
        public System.IAsyncResult BeginTWS_GetVersion(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetVersion(callback, asyncState);
        }
        
        public string EndTWS_GetVersion(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetVersion(result);
        }
        
        public string TWS_GetAdminMenu() {
            return base.Channel.TWS_GetAdminMenu();
        }
        
        public System.IAsyncResult BeginTWS_GetAdminMenu(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetAdminMenu(callback, asyncState);
        }
        
        public string EndTWS_GetAdminMenu(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetAdminMenu(result);
        }
        
        public DorsaLix.CQuickConfigResult TWS_RunQuickConfig(string companyName, string domainName, string pbxType, string pbxIpAddress, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix, string username, string encryptedPassword) {
            return base.Channel.TWS_RunQuickConfig(companyName, domainName, pbxType, pbxIpAddress, dialingPlanInternalLength, dialingPlanLocalCountryPrefix, dialingPlanExternalPrefix, dialingPlanInternationalPrefix, username, encryptedPassword);
        }
        
        public System.IAsyncResult BeginTWS_RunQuickConfig(string companyName, string domainName, string pbxType, string pbxIpAddress, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix, string username, string encryptedPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_RunQuickConfig(companyName, domainName, pbxType, pbxIpAddress, dialingPlanInternalLength, dialingPlanLocalCountryPrefix, dialingPlanExternalPrefix, dialingPlanInternationalPrefix, username, encryptedPassword, callback, asyncState);
        }
        
        public DorsaLix.CQuickConfigResult EndTWS_RunQuickConfig(System.IAsyncResult result) {
            return base.Channel.EndTWS_RunQuickConfig(result);
        }
        
        public string[] TWS_GetHiddenItems(string guidDomain) {
            return base.Channel.TWS_GetHiddenItems(guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetHiddenItems(string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetHiddenItems(guidDomain, callback, asyncState);
        }
        
        public string[] EndTWS_GetHiddenItems(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetHiddenItems(result);
        }
        
        public DorsaLix.CDevice[] TWS_GetDevicesByDomain(string guidDomain) {
            return base.Channel.TWS_GetDevicesByDomain(guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetDevicesByDomain(string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetDevicesByDomain(guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CDevice[] EndTWS_GetDevicesByDomain(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetDevicesByDomain(result);
        }
        
        public DorsaLix.CResult<DorsaLix.CDevice> TWS_SaveDevice(DorsaLix.CDevice device) {
            return base.Channel.TWS_SaveDevice(device);
        }
        
        public System.IAsyncResult BeginTWS_SaveDevice(DorsaLix.CDevice device, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveDevice(device, callback, asyncState);
        }
        
        public DorsaLix.CResult<DorsaLix.CDevice> EndTWS_SaveDevice(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveDevice(result);
        }
        
        public string TWS_GenerateLicencesReport() {
            return base.Channel.TWS_GenerateLicencesReport();
        }
        
        public System.IAsyncResult BeginTWS_GenerateLicencesReport(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GenerateLicencesReport(callback, asyncState);
        }
        
        public string EndTWS_GenerateLicencesReport(System.IAsyncResult result) {
            return base.Channel.EndTWS_GenerateLicencesReport(result);
        }
        
        public DorsaLix.CMiniData[] TWS_GetAuthorizedMiniDataBySomeone(RaldaNo.EGuidType guidWhoType, string guidWho, RaldaNo.EGuidType[] guidWhatTypes, string guidDomain) {
            return base.Channel.TWS_GetAuthorizedMiniDataBySomeone(guidWhoType, guidWho, guidWhatTypes, guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetAuthorizedMiniDataBySomeone(RaldaNo.EGuidType guidWhoType, string guidWho, RaldaNo.EGuidType[] guidWhatTypes, string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetAuthorizedMiniDataBySomeone(guidWhoType, guidWho, guidWhatTypes, guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CMiniData[] EndTWS_GetAuthorizedMiniDataBySomeone(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetAuthorizedMiniDataBySomeone(result);
        }
        
        public DorsaLix.CSearchResult TWS_GetUsers(string domainGuid, int page, int count, string sortBy, string sortDirection, string search) {
            return base.Channel.TWS_GetUsers(domainGuid, page, count, sortBy, sortDirection, search);
        }
        
        public System.IAsyncResult BeginTWS_GetUsers(string domainGuid, int page, int count, string sortBy, string sortDirection, string search, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetUsers(domainGuid, page, count, sortBy, sortDirection, search, callback, asyncState);
        }
        
        public DorsaLix.CSearchResult EndTWS_GetUsers(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetUsers(result);
        }
        
        public DorsaLix.CSearchResult TWS_GetUsersByPbxLink(string domainGuid, string pbxLinkGuid, int page, int count, string sortBy, string sortDirection, string search) {
            return base.Channel.TWS_GetUsersByPbxLink(domainGuid, pbxLinkGuid, page, count, sortBy, sortDirection, search);
        }
        
        public System.IAsyncResult BeginTWS_GetUsersByPbxLink(string domainGuid, string pbxLinkGuid, int page, int count, string sortBy, string sortDirection, string search, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetUsersByPbxLink(domainGuid, pbxLinkGuid, page, count, sortBy, sortDirection, search, callback, asyncState);
        }
        
        public DorsaLix.CSearchResult EndTWS_GetUsersByPbxLink(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetUsersByPbxLink(result);
        }
        
        public DorsaLix.CSearchResult TWS_GetUsersByPbxType(string domainGuid, RaldaNo.EPbxType pbxType, int page, int count, string sortBy, string sortDirection, string search) {
            return base.Channel.TWS_GetUsersByPbxType(domainGuid, pbxType, page, count, sortBy, sortDirection, search);
        }
        
        public System.IAsyncResult BeginTWS_GetUsersByPbxType(string domainGuid, RaldaNo.EPbxType pbxType, int page, int count, string sortBy, string sortDirection, string search, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetUsersByPbxType(domainGuid, pbxType, page, count, sortBy, sortDirection, search, callback, asyncState);
        }
        
        public DorsaLix.CSearchResult EndTWS_GetUsersByPbxType(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetUsersByPbxType(result);
        }
        
        public DorsaLix.CSearchResult TWS_GetUsersForAdmin(string domainGuid, int page, int count, string search) {
            return base.Channel.TWS_GetUsersForAdmin(domainGuid, page, count, search);
        }
        
        public System.IAsyncResult BeginTWS_GetUsersForAdmin(string domainGuid, int page, int count, string search, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetUsersForAdmin(domainGuid, page, count, search, callback, asyncState);
        }
        
        public DorsaLix.CSearchResult EndTWS_GetUsersForAdmin(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetUsersForAdmin(result);
        }
        
        public DorsaLix.CResult<DorsaLix.CContact> TWS_GetUser(string domainGuid, string userGuid) {
            return base.Channel.TWS_GetUser(domainGuid, userGuid);
        }
        
        public System.IAsyncResult BeginTWS_GetUser(string domainGuid, string userGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetUser(domainGuid, userGuid, callback, asyncState);
        }
        
        public DorsaLix.CResult<DorsaLix.CContact> EndTWS_GetUser(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetUser(result);
        }
        
        public DorsaLix.CResult<bool> TWS_CheckUniqueUsername(string userGuid, string username) {
            return base.Channel.TWS_CheckUniqueUsername(userGuid, username);
        }
        
        public System.IAsyncResult BeginTWS_CheckUniqueUsername(string userGuid, string username, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_CheckUniqueUsername(userGuid, username, callback, asyncState);
        }
        
        public DorsaLix.CResult<bool> EndTWS_CheckUniqueUsername(System.IAsyncResult result) {
            return base.Channel.EndTWS_CheckUniqueUsername(result);
        }
        
        public DorsaLix.CResult<bool> TWS_CheckUniqueDeviceNumber(string userGuid, string domainGuid, string number) {
            return base.Channel.TWS_CheckUniqueDeviceNumber(userGuid, domainGuid, number);
        }
        
        public System.IAsyncResult BeginTWS_CheckUniqueDeviceNumber(string userGuid, string domainGuid, string number, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_CheckUniqueDeviceNumber(userGuid, domainGuid, number, callback, asyncState);
        }
        
        public DorsaLix.CResult<bool> EndTWS_CheckUniqueDeviceNumber(System.IAsyncResult result) {
            return base.Channel.EndTWS_CheckUniqueDeviceNumber(result);
        }
        
        public DorsaLix.CMiniParameter TWS_GetMiniParameter(string parameterName, string userGuid, string domainGuid) {
            return base.Channel.TWS_GetMiniParameter(parameterName, userGuid, domainGuid);
        }
        
        public System.IAsyncResult BeginTWS_GetMiniParameter(string parameterName, string userGuid, string domainGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMiniParameter(parameterName, userGuid, domainGuid, callback, asyncState);
        }
        
        public DorsaLix.CMiniParameter EndTWS_GetMiniParameter(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMiniParameter(result);
        }
        
        public string TWS_GetParameterValue(string parameterName, string defaultValue, string guidUserOrDomain, string appShortName) {
            return base.Channel.TWS_GetParameterValue(parameterName, defaultValue, guidUserOrDomain, appShortName);
        }
        
        public System.IAsyncResult BeginTWS_GetParameterValue(string parameterName, string defaultValue, string guidUserOrDomain, string appShortName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetParameterValue(parameterName, defaultValue, guidUserOrDomain, appShortName, callback, asyncState);
        }
        
        public string EndTWS_GetParameterValue(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetParameterValue(result);
        }
        
        public DorsaLix.CResult TWS_SetMiniParameter(string userGuid, DorsaLix.CMiniParameter miniParameter) {
            return base.Channel.TWS_SetMiniParameter(userGuid, miniParameter);
        }
        
        public System.IAsyncResult BeginTWS_SetMiniParameter(string userGuid, DorsaLix.CMiniParameter miniParameter, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetMiniParameter(userGuid, miniParameter, callback, asyncState);
        }
        
        public DorsaLix.CResult EndTWS_SetMiniParameter(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetMiniParameter(result);
        }
        
        public DorsaLix.CContactsList TWS_CreateContactsList(string userGuid, DorsaLix.CContactsList contactsList) {
            return base.Channel.TWS_CreateContactsList(userGuid, contactsList);
        }
        
        public System.IAsyncResult BeginTWS_CreateContactsList(string userGuid, DorsaLix.CContactsList contactsList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_CreateContactsList(userGuid, contactsList, callback, asyncState);
        }
        
        public DorsaLix.CContactsList EndTWS_CreateContactsList(System.IAsyncResult result) {
            return base.Channel.EndTWS_CreateContactsList(result);
        }
        
        public DorsaLix.CContact[] TWS_AddPersonsInContactsList(string userGuid, string guidContactsList, string[] guidPersons) {
            return base.Channel.TWS_AddPersonsInContactsList(userGuid, guidContactsList, guidPersons);
        }
        
        public System.IAsyncResult BeginTWS_AddPersonsInContactsList(string userGuid, string guidContactsList, string[] guidPersons, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_AddPersonsInContactsList(userGuid, guidContactsList, guidPersons, callback, asyncState);
        }
        
        public DorsaLix.CContact[] EndTWS_AddPersonsInContactsList(System.IAsyncResult result) {
            return base.Channel.EndTWS_AddPersonsInContactsList(result);
        }
        
        public DorsaLix.CMiniData[] TWS_GetMiniData(RaldaNo.EGuidType type, string[] guids) {
            return base.Channel.TWS_GetMiniData(type, guids);
        }
        
        public System.IAsyncResult BeginTWS_GetMiniData(RaldaNo.EGuidType type, string[] guids, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMiniData(type, guids, callback, asyncState);
        }
        
        public DorsaLix.CMiniData[] EndTWS_GetMiniData(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMiniData(result);
        }
        
        public DorsaLix.CMiniData[] TWS_GetMiniDataByDomain(RaldaNo.EGuidType[] guidTypes, string guidDomain) {
            return base.Channel.TWS_GetMiniDataByDomain(guidTypes, guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetMiniDataByDomain(RaldaNo.EGuidType[] guidTypes, string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMiniDataByDomain(guidTypes, guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CMiniData[] EndTWS_GetMiniDataByDomain(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMiniDataByDomain(result);
        }
        
        public DorsaLix.CMiniData[] TWS_GetDeviceUse(string deviceNumber, string guidDomain) {
            return base.Channel.TWS_GetDeviceUse(deviceNumber, guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetDeviceUse(string deviceNumber, string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetDeviceUse(deviceNumber, guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CMiniData[] EndTWS_GetDeviceUse(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetDeviceUse(result);
        }
        
        public DorsaLix.CAdminUser[] TWS_GetAllAdminUsers() {
            return base.Channel.TWS_GetAllAdminUsers();
        }
        
        public System.IAsyncResult BeginTWS_GetAllAdminUsers(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetAllAdminUsers(callback, asyncState);
        }
        
        public DorsaLix.CAdminUser[] EndTWS_GetAllAdminUsers(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetAllAdminUsers(result);
        }
        
        public DorsaLix.CAdminUser TWS_CheckAdminUser(string username, string password) {
            return base.Channel.TWS_CheckAdminUser(username, password);
        }
        
        public System.IAsyncResult BeginTWS_CheckAdminUser(string username, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_CheckAdminUser(username, password, callback, asyncState);
        }
        
        public DorsaLix.CAdminUser EndTWS_CheckAdminUser(System.IAsyncResult result) {
            return base.Channel.EndTWS_CheckAdminUser(result);
        }
        
        public DorsaLix.CAdminUser TWS_SaveAdminUser(DorsaLix.CAdminUser adminUser) {
            return base.Channel.TWS_SaveAdminUser(adminUser);
        }
        
        public System.IAsyncResult BeginTWS_SaveAdminUser(DorsaLix.CAdminUser adminUser, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveAdminUser(adminUser, callback, asyncState);
        }
        
        public DorsaLix.CAdminUser EndTWS_SaveAdminUser(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveAdminUser(result);
        }
        
        public int TWS_DeleteAdminUsers(string[] guidsAdminUsers) {
            return base.Channel.TWS_DeleteAdminUsers(guidsAdminUsers);
        }
        
        public System.IAsyncResult BeginTWS_DeleteAdminUsers(string[] guidsAdminUsers, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteAdminUsers(guidsAdminUsers, callback, asyncState);
        }
        
        public int EndTWS_DeleteAdminUsers(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteAdminUsers(result);
        }
        
        public DorsaLix.CApplication[] TWS_GetAllApplications() {
            return base.Channel.TWS_GetAllApplications();
        }
        
        public System.IAsyncResult BeginTWS_GetAllApplications(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetAllApplications(callback, asyncState);
        }
        
        public DorsaLix.CApplication[] EndTWS_GetAllApplications(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetAllApplications(result);
        }
        
        public DorsaLix.CApplication[] TWS_GetClientApplications() {
            return base.Channel.TWS_GetClientApplications();
        }
        
        public System.IAsyncResult BeginTWS_GetClientApplications(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetClientApplications(callback, asyncState);
        }
        
        public DorsaLix.CApplication[] EndTWS_GetClientApplications(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetClientApplications(result);
        }
        
        public DorsaLix.CApplication TWS_GetApplicationByShortName(string shortName) {
            return base.Channel.TWS_GetApplicationByShortName(shortName);
        }
        
        public System.IAsyncResult BeginTWS_GetApplicationByShortName(string shortName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetApplicationByShortName(shortName, callback, asyncState);
        }
        
        public DorsaLix.CApplication EndTWS_GetApplicationByShortName(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetApplicationByShortName(result);
        }
        
        public DorsaLix.CApplication TWS_SaveApplication(DorsaLix.CApplication application) {
            return base.Channel.TWS_SaveApplication(application);
        }
        
        public System.IAsyncResult BeginTWS_SaveApplication(DorsaLix.CApplication application, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveApplication(application, callback, asyncState);
        }
        
        public DorsaLix.CApplication EndTWS_SaveApplication(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveApplication(result);
        }
        
        public int TWS_DeleteApplications(string[] guidsApplications) {
            return base.Channel.TWS_DeleteApplications(guidsApplications);
        }
        
        public System.IAsyncResult BeginTWS_DeleteApplications(string[] guidsApplications, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteApplications(guidsApplications, callback, asyncState);
        }
        
        public int EndTWS_DeleteApplications(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteApplications(result);
        }
        
        public DorsaLix.CCompany[] TWS_GetAllCompanies() {
            return base.Channel.TWS_GetAllCompanies();
        }
        
        public System.IAsyncResult BeginTWS_GetAllCompanies(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetAllCompanies(callback, asyncState);
        }
        
        public DorsaLix.CCompany[] EndTWS_GetAllCompanies(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetAllCompanies(result);
        }
        
        public DorsaLix.CCompany TWS_SaveCompany(DorsaLix.CCompany company) {
            return base.Channel.TWS_SaveCompany(company);
        }
        
        public System.IAsyncResult BeginTWS_SaveCompany(DorsaLix.CCompany company, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveCompany(company, callback, asyncState);
        }
        
        public DorsaLix.CCompany EndTWS_SaveCompany(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveCompany(result);
        }
        
        public int TWS_DeleteCompanies(string[] guidsCompanies) {
            return base.Channel.TWS_DeleteCompanies(guidsCompanies);
        }
        
        public System.IAsyncResult BeginTWS_DeleteCompanies(string[] guidsCompanies, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteCompanies(guidsCompanies, callback, asyncState);
        }
        
        public int EndTWS_DeleteCompanies(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteCompanies(result);
        }
        
        public DorsaLix.CCompany TWS_GetCompanyByGuid(string guidCompany) {
            return base.Channel.TWS_GetCompanyByGuid(guidCompany);
        }
        
        public System.IAsyncResult BeginTWS_GetCompanyByGuid(string guidCompany, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetCompanyByGuid(guidCompany, callback, asyncState);
        }
        
        public DorsaLix.CCompany EndTWS_GetCompanyByGuid(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetCompanyByGuid(result);
        }
        
        public DorsaLix.CDomain[] TWS_GetDomainsByCompany(string guidCompany) {
            return base.Channel.TWS_GetDomainsByCompany(guidCompany);
        }
        
        public System.IAsyncResult BeginTWS_GetDomainsByCompany(string guidCompany, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetDomainsByCompany(guidCompany, callback, asyncState);
        }
        
        public DorsaLix.CDomain[] EndTWS_GetDomainsByCompany(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetDomainsByCompany(result);
        }
        
        public DorsaLix.CDomain TWS_CreateDomain(DorsaLix.CDomain domain, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix) {
            return base.Channel.TWS_CreateDomain(domain, dialingPlanInternalLength, dialingPlanLocalCountryPrefix, dialingPlanExternalPrefix, dialingPlanInternationalPrefix);
        }
        
        public System.IAsyncResult BeginTWS_CreateDomain(DorsaLix.CDomain domain, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_CreateDomain(domain, dialingPlanInternalLength, dialingPlanLocalCountryPrefix, dialingPlanExternalPrefix, dialingPlanInternationalPrefix, callback, asyncState);
        }
        
        public DorsaLix.CDomain EndTWS_CreateDomain(System.IAsyncResult result) {
            return base.Channel.EndTWS_CreateDomain(result);
        }
        
        public DorsaLix.CDomain TWS_SaveDomain(DorsaLix.CDomain domain) {
            return base.Channel.TWS_SaveDomain(domain);
        }
        
        public System.IAsyncResult BeginTWS_SaveDomain(DorsaLix.CDomain domain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveDomain(domain, callback, asyncState);
        }
        
        public DorsaLix.CDomain EndTWS_SaveDomain(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveDomain(result);
        }
        
        public int TWS_DeleteDomains(string[] guidsDomains) {
            return base.Channel.TWS_DeleteDomains(guidsDomains);
        }
        
        public System.IAsyncResult BeginTWS_DeleteDomains(string[] guidsDomains, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteDomains(guidsDomains, callback, asyncState);
        }
        
        public int EndTWS_DeleteDomains(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteDomains(result);
        }
        
        public DorsaLix.CToken TWS_GetTokenByUser(string guidUser) {
            return base.Channel.TWS_GetTokenByUser(guidUser);
        }
        
        public System.IAsyncResult BeginTWS_GetTokenByUser(string guidUser, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetTokenByUser(guidUser, callback, asyncState);
        }
        
        public DorsaLix.CToken EndTWS_GetTokenByUser(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetTokenByUser(result);
        }
        
        public DorsaLix.CContact TWS_GetUserByDeviceNumber(string deviceNumber, string guidDomain) {
            return base.Channel.TWS_GetUserByDeviceNumber(deviceNumber, guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetUserByDeviceNumber(string deviceNumber, string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetUserByDeviceNumber(deviceNumber, guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CContact EndTWS_GetUserByDeviceNumber(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetUserByDeviceNumber(result);
        }
        
        public DorsaLix.CContact TWS_GetUserByUserName(string userName, string guidDomain) {
            return base.Channel.TWS_GetUserByUserName(userName, guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetUserByUserName(string userName, string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetUserByUserName(userName, guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CContact EndTWS_GetUserByUserName(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetUserByUserName(result);
        }
        
        public DorsaLix.CContact[] TWS_GetUsersByDomain(string guidDomain) {
            return base.Channel.TWS_GetUsersByDomain(guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetUsersByDomain(string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetUsersByDomain(guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CContact[] EndTWS_GetUsersByDomain(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetUsersByDomain(result);
        }
        
        public DorsaLix.CContact[] TWS_GetUsersByDomainAndPbxLink(string guidDomain, string guidPbxLink) {
            return base.Channel.TWS_GetUsersByDomainAndPbxLink(guidDomain, guidPbxLink);
        }
        
        public System.IAsyncResult BeginTWS_GetUsersByDomainAndPbxLink(string guidDomain, string guidPbxLink, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetUsersByDomainAndPbxLink(guidDomain, guidPbxLink, callback, asyncState);
        }
        
        public DorsaLix.CContact[] EndTWS_GetUsersByDomainAndPbxLink(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetUsersByDomainAndPbxLink(result);
        }
        
        public int TWS_CountUsersByDomain(string guidDomain) {
            return base.Channel.TWS_CountUsersByDomain(guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_CountUsersByDomain(string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_CountUsersByDomain(guidDomain, callback, asyncState);
        }
        
        public int EndTWS_CountUsersByDomain(System.IAsyncResult result) {
            return base.Channel.EndTWS_CountUsersByDomain(result);
        }
        
        public DorsaLix.CContact TWS_SaveUser(DorsaLix.CContact user) {
            return base.Channel.TWS_SaveUser(user);
        }
        
        public System.IAsyncResult BeginTWS_SaveUser(DorsaLix.CContact user, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveUser(user, callback, asyncState);
        }
        
        public DorsaLix.CContact EndTWS_SaveUser(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveUser(result);
        }
        
        public DorsaLix.CContact TWS_SaveContact(DorsaLix.CContact contact) {
            return base.Channel.TWS_SaveContact(contact);
        }
        
        public System.IAsyncResult BeginTWS_SaveContact(DorsaLix.CContact contact, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveContact(contact, callback, asyncState);
        }
        
        public DorsaLix.CContact EndTWS_SaveContact(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveContact(result);
        }
        
        public int TWS_DeleteUsers(string[] guidsUsers) {
            return base.Channel.TWS_DeleteUsers(guidsUsers);
        }
        
        public System.IAsyncResult BeginTWS_DeleteUsers(string[] guidsUsers, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteUsers(guidsUsers, callback, asyncState);
        }
        
        public int EndTWS_DeleteUsers(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteUsers(result);
        }
        
        public int TWS_DeleteDisabledUsers(string guidDomain) {
            return base.Channel.TWS_DeleteDisabledUsers(guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_DeleteDisabledUsers(string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteDisabledUsers(guidDomain, callback, asyncState);
        }
        
        public int EndTWS_DeleteDisabledUsers(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteDisabledUsers(result);
        }
        
        public int TWS_DisableUsers(string guidDomain) {
            return base.Channel.TWS_DisableUsers(guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_DisableUsers(string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DisableUsers(guidDomain, callback, asyncState);
        }
        
        public int EndTWS_DisableUsers(System.IAsyncResult result) {
            return base.Channel.EndTWS_DisableUsers(result);
        }
        
        public int TWS_EnableUsers(string guidDomain) {
            return base.Channel.TWS_EnableUsers(guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_EnableUsers(string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_EnableUsers(guidDomain, callback, asyncState);
        }
        
        public int EndTWS_EnableUsers(System.IAsyncResult result) {
            return base.Channel.EndTWS_EnableUsers(result);
        }
        
        public DorsaLix.CGroup[] TWS_GetGroupsByDomain(string guidDomain) {
            return base.Channel.TWS_GetGroupsByDomain(guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetGroupsByDomain(string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetGroupsByDomain(guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CGroup[] EndTWS_GetGroupsByDomain(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetGroupsByDomain(result);
        }
        
        public DorsaLix.CGroup TWS_SaveGroup(DorsaLix.CGroup group) {
            return base.Channel.TWS_SaveGroup(group);
        }
        
        public System.IAsyncResult BeginTWS_SaveGroup(DorsaLix.CGroup group, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveGroup(group, callback, asyncState);
        }
        
        public DorsaLix.CGroup EndTWS_SaveGroup(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveGroup(result);
        }
        
        public int TWS_DeleteGroups(string[] guidsGroups) {
            return base.Channel.TWS_DeleteGroups(guidsGroups);
        }
        
        public System.IAsyncResult BeginTWS_DeleteGroups(string[] guidsGroups, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteGroups(guidsGroups, callback, asyncState);
        }
        
        public int EndTWS_DeleteGroups(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteGroups(result);
        }
        
        public string[] TWS_GetUsersGuidsByGroup(string guidGroup) {
            return base.Channel.TWS_GetUsersGuidsByGroup(guidGroup);
        }
        
        public System.IAsyncResult BeginTWS_GetUsersGuidsByGroup(string guidGroup, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetUsersGuidsByGroup(guidGroup, callback, asyncState);
        }
        
        public string[] EndTWS_GetUsersGuidsByGroup(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetUsersGuidsByGroup(result);
        }
        
        public string[] TWS_GetGroupsGuidsByUser(string guidUser) {
            return base.Channel.TWS_GetGroupsGuidsByUser(guidUser);
        }
        
        public System.IAsyncResult BeginTWS_GetGroupsGuidsByUser(string guidUser, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetGroupsGuidsByUser(guidUser, callback, asyncState);
        }
        
        public string[] EndTWS_GetGroupsGuidsByUser(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetGroupsGuidsByUser(result);
        }
        
        public int TWS_AddUsersToGroup(string[] guidsUsers, string guidGroup) {
            return base.Channel.TWS_AddUsersToGroup(guidsUsers, guidGroup);
        }
        
        public System.IAsyncResult BeginTWS_AddUsersToGroup(string[] guidsUsers, string guidGroup, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_AddUsersToGroup(guidsUsers, guidGroup, callback, asyncState);
        }
        
        public int EndTWS_AddUsersToGroup(System.IAsyncResult result) {
            return base.Channel.EndTWS_AddUsersToGroup(result);
        }
        
        public int TWS_AddUserToGroups(string guidUser, string[] guidsGroups) {
            return base.Channel.TWS_AddUserToGroups(guidUser, guidsGroups);
        }
        
        public System.IAsyncResult BeginTWS_AddUserToGroups(string guidUser, string[] guidsGroups, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_AddUserToGroups(guidUser, guidsGroups, callback, asyncState);
        }
        
        public int EndTWS_AddUserToGroups(System.IAsyncResult result) {
            return base.Channel.EndTWS_AddUserToGroups(result);
        }
        
        public int TWS_RemoveUsersFromGroup(string[] guidsUsers, string guidGroup) {
            return base.Channel.TWS_RemoveUsersFromGroup(guidsUsers, guidGroup);
        }
        
        public System.IAsyncResult BeginTWS_RemoveUsersFromGroup(string[] guidsUsers, string guidGroup, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_RemoveUsersFromGroup(guidsUsers, guidGroup, callback, asyncState);
        }
        
        public int EndTWS_RemoveUsersFromGroup(System.IAsyncResult result) {
            return base.Channel.EndTWS_RemoveUsersFromGroup(result);
        }
        
        public int TWS_RemoveUserFromGroups(string guidUser, string[] guidsGroups) {
            return base.Channel.TWS_RemoveUserFromGroups(guidUser, guidsGroups);
        }
        
        public System.IAsyncResult BeginTWS_RemoveUserFromGroups(string guidUser, string[] guidsGroups, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_RemoveUserFromGroups(guidUser, guidsGroups, callback, asyncState);
        }
        
        public int EndTWS_RemoveUserFromGroups(System.IAsyncResult result) {
            return base.Channel.EndTWS_RemoveUserFromGroups(result);
        }
        
        public DorsaLix.CDirectory[] TWS_GetUserImportsByDomain(string guidDomain) {
            return base.Channel.TWS_GetUserImportsByDomain(guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetUserImportsByDomain(string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetUserImportsByDomain(guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CDirectory[] EndTWS_GetUserImportsByDomain(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetUserImportsByDomain(result);
        }
        
        public DorsaLix.CDirectory[] TWS_GetDirectoriesByDomain(string guidDomain) {
            return base.Channel.TWS_GetDirectoriesByDomain(guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetDirectoriesByDomain(string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetDirectoriesByDomain(guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CDirectory[] EndTWS_GetDirectoriesByDomain(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetDirectoriesByDomain(result);
        }
        
        public DorsaLix.CDirectory TWS_GetDirectoryByGuid(string guidDirectory) {
            return base.Channel.TWS_GetDirectoryByGuid(guidDirectory);
        }
        
        public System.IAsyncResult BeginTWS_GetDirectoryByGuid(string guidDirectory, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetDirectoryByGuid(guidDirectory, callback, asyncState);
        }
        
        public DorsaLix.CDirectory EndTWS_GetDirectoryByGuid(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetDirectoryByGuid(result);
        }
        
        public DorsaLix.CDirectory TWS_SaveDirectory(DorsaLix.CDirectory directory) {
            return base.Channel.TWS_SaveDirectory(directory);
        }
        
        public System.IAsyncResult BeginTWS_SaveDirectory(DorsaLix.CDirectory directory, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveDirectory(directory, callback, asyncState);
        }
        
        public DorsaLix.CDirectory EndTWS_SaveDirectory(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveDirectory(result);
        }
        
        public DorsaLix.CDirectory TWS_SaveDirectoryWithSource(DorsaLix.CDirectory directory, byte[] dataFile, string fileExtension) {
            return base.Channel.TWS_SaveDirectoryWithSource(directory, dataFile, fileExtension);
        }
        
        public System.IAsyncResult BeginTWS_SaveDirectoryWithSource(DorsaLix.CDirectory directory, byte[] dataFile, string fileExtension, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveDirectoryWithSource(directory, dataFile, fileExtension, callback, asyncState);
        }
        
        public DorsaLix.CDirectory EndTWS_SaveDirectoryWithSource(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveDirectoryWithSource(result);
        }
        
        public int TWS_DeleteDirectories(string[] guidsDirectories) {
            return base.Channel.TWS_DeleteDirectories(guidsDirectories);
        }
        
        public System.IAsyncResult BeginTWS_DeleteDirectories(string[] guidsDirectories, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteDirectories(guidsDirectories, callback, asyncState);
        }
        
        public int EndTWS_DeleteDirectories(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteDirectories(result);
        }
        
        public DorsaLix.CResult<bool> TWS_GetGoogleAppsFile(string guidDirectory, string domainGuid) {
            return base.Channel.TWS_GetGoogleAppsFile(guidDirectory, domainGuid);
        }
        
        public System.IAsyncResult BeginTWS_GetGoogleAppsFile(string guidDirectory, string domainGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetGoogleAppsFile(guidDirectory, domainGuid, callback, asyncState);
        }
        
        public DorsaLix.CResult<bool> EndTWS_GetGoogleAppsFile(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetGoogleAppsFile(result);
        }
        
        public DorsaLix.CMiniData[] TWS_GetAuthorizedMiniDataBySomething(RaldaNo.EGuidType guidWhatType, string guidWhat, RaldaNo.EGuidType[] guidWhoTypes, string guidDomain) {
            return base.Channel.TWS_GetAuthorizedMiniDataBySomething(guidWhatType, guidWhat, guidWhoTypes, guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetAuthorizedMiniDataBySomething(RaldaNo.EGuidType guidWhatType, string guidWhat, RaldaNo.EGuidType[] guidWhoTypes, string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetAuthorizedMiniDataBySomething(guidWhatType, guidWhat, guidWhoTypes, guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CMiniData[] EndTWS_GetAuthorizedMiniDataBySomething(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetAuthorizedMiniDataBySomething(result);
        }
        
        public int TWS_AddAuthorizations(DorsaLix.CAuthorization[] authorizations) {
            return base.Channel.TWS_AddAuthorizations(authorizations);
        }
        
        public System.IAsyncResult BeginTWS_AddAuthorizations(DorsaLix.CAuthorization[] authorizations, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_AddAuthorizations(authorizations, callback, asyncState);
        }
        
        public int EndTWS_AddAuthorizations(System.IAsyncResult result) {
            return base.Channel.EndTWS_AddAuthorizations(result);
        }
        
        public int TWS_RemoveAuthorizations(string[] guidsWho, string guidWhat, RaldaNo.EGuidType guidWhatType) {
            return base.Channel.TWS_RemoveAuthorizations(guidsWho, guidWhat, guidWhatType);
        }
        
        public System.IAsyncResult BeginTWS_RemoveAuthorizations(string[] guidsWho, string guidWhat, RaldaNo.EGuidType guidWhatType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_RemoveAuthorizations(guidsWho, guidWhat, guidWhatType, callback, asyncState);
        }
        
        public int EndTWS_RemoveAuthorizations(System.IAsyncResult result) {
            return base.Channel.EndTWS_RemoveAuthorizations(result);
        }
        
        public int TWS_DeleteAuthorizations(string[] guidsAuthorizations) {
            return base.Channel.TWS_DeleteAuthorizations(guidsAuthorizations);
        }
        
        public System.IAsyncResult BeginTWS_DeleteAuthorizations(string[] guidsAuthorizations, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteAuthorizations(guidsAuthorizations, callback, asyncState);
        }
        
        public int EndTWS_DeleteAuthorizations(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteAuthorizations(result);
        }
        
        public DorsaLix.CPbxLink[] TWS_GetPbxLinksByDomain(string guidDomain) {
            return base.Channel.TWS_GetPbxLinksByDomain(guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetPbxLinksByDomain(string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetPbxLinksByDomain(guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CPbxLink[] EndTWS_GetPbxLinksByDomain(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetPbxLinksByDomain(result);
        }
        
        public DorsaLix.CPbxLink[] TWS_GetPbxLinksByProtocol(string guidDomain, RaldaNo.EProtocol protocol) {
            return base.Channel.TWS_GetPbxLinksByProtocol(guidDomain, protocol);
        }
        
        public System.IAsyncResult BeginTWS_GetPbxLinksByProtocol(string guidDomain, RaldaNo.EProtocol protocol, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetPbxLinksByProtocol(guidDomain, protocol, callback, asyncState);
        }
        
        public DorsaLix.CPbxLink[] EndTWS_GetPbxLinksByProtocol(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetPbxLinksByProtocol(result);
        }
        
        public DorsaLix.CPbxLink TWS_SavePbxLink(DorsaLix.CPbxLink pbxLink) {
            return base.Channel.TWS_SavePbxLink(pbxLink);
        }
        
        public System.IAsyncResult BeginTWS_SavePbxLink(DorsaLix.CPbxLink pbxLink, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SavePbxLink(pbxLink, callback, asyncState);
        }
        
        public DorsaLix.CPbxLink EndTWS_SavePbxLink(System.IAsyncResult result) {
            return base.Channel.EndTWS_SavePbxLink(result);
        }
        
        public int TWS_DeletePbxLinks(string[] guidsPbxLinks) {
            return base.Channel.TWS_DeletePbxLinks(guidsPbxLinks);
        }
        
        public System.IAsyncResult BeginTWS_DeletePbxLinks(string[] guidsPbxLinks, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeletePbxLinks(guidsPbxLinks, callback, asyncState);
        }
        
        public int EndTWS_DeletePbxLinks(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeletePbxLinks(result);
        }
        
        public string[] TWS_GetUsernamesUsedPbxLink(string guidPbxLink) {
            return base.Channel.TWS_GetUsernamesUsedPbxLink(guidPbxLink);
        }
        
        public System.IAsyncResult BeginTWS_GetUsernamesUsedPbxLink(string guidPbxLink, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetUsernamesUsedPbxLink(guidPbxLink, callback, asyncState);
        }
        
        public string[] EndTWS_GetUsernamesUsedPbxLink(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetUsernamesUsedPbxLink(result);
        }
        
        public DorsaLix.CDialingPlan TWS_GetDialingPlanByDomain(string guidDomain) {
            return base.Channel.TWS_GetDialingPlanByDomain(guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetDialingPlanByDomain(string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetDialingPlanByDomain(guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CDialingPlan EndTWS_GetDialingPlanByDomain(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetDialingPlanByDomain(result);
        }
        
        public DorsaLix.CDialingPlan TWS_GetDialingPlan(string guidDomain, string guid) {
            return base.Channel.TWS_GetDialingPlan(guidDomain, guid);
        }
        
        public System.IAsyncResult BeginTWS_GetDialingPlan(string guidDomain, string guid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetDialingPlan(guidDomain, guid, callback, asyncState);
        }
        
        public DorsaLix.CDialingPlan EndTWS_GetDialingPlan(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetDialingPlan(result);
        }
        
        public DorsaLix.CDialingPlan[] TWS_GetDialingPlansByDomain(string guidDomain) {
            return base.Channel.TWS_GetDialingPlansByDomain(guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetDialingPlansByDomain(string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetDialingPlansByDomain(guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CDialingPlan[] EndTWS_GetDialingPlansByDomain(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetDialingPlansByDomain(result);
        }
        
        public DorsaLix.CDialingPlan TWS_SaveDialingPlan(DorsaLix.CDialingPlan dialingPlan) {
            return base.Channel.TWS_SaveDialingPlan(dialingPlan);
        }
        
        public System.IAsyncResult BeginTWS_SaveDialingPlan(DorsaLix.CDialingPlan dialingPlan, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveDialingPlan(dialingPlan, callback, asyncState);
        }
        
        public DorsaLix.CDialingPlan EndTWS_SaveDialingPlan(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveDialingPlan(result);
        }
        
        public int TWS_DeleteDialingPlans(string[] guidsDialingPlans) {
            return base.Channel.TWS_DeleteDialingPlans(guidsDialingPlans);
        }
        
        public System.IAsyncResult BeginTWS_DeleteDialingPlans(string[] guidsDialingPlans, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteDialingPlans(guidsDialingPlans, callback, asyncState);
        }
        
        public int EndTWS_DeleteDialingPlans(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteDialingPlans(result);
        }
        
        public int TWS_ImportDialingPlanRules(string guidDomain, RaldaNo.EDialingPlanRuleType type, string content) {
            return base.Channel.TWS_ImportDialingPlanRules(guidDomain, type, content);
        }
        
        public System.IAsyncResult BeginTWS_ImportDialingPlanRules(string guidDomain, RaldaNo.EDialingPlanRuleType type, string content, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ImportDialingPlanRules(guidDomain, type, content, callback, asyncState);
        }
        
        public int EndTWS_ImportDialingPlanRules(System.IAsyncResult result) {
            return base.Channel.EndTWS_ImportDialingPlanRules(result);
        }
        
        public string TWS_NormalizeNumberByDialingPlan(string guidDomain, string guidDialingPlan, string number, RaldaNo.EDialingPlanRuleType type, RaldaNo.EDialingPlanRuleDirection direction, bool useCache) {
            return base.Channel.TWS_NormalizeNumberByDialingPlan(guidDomain, guidDialingPlan, number, type, direction, useCache);
        }
        
        public System.IAsyncResult BeginTWS_NormalizeNumberByDialingPlan(string guidDomain, string guidDialingPlan, string number, RaldaNo.EDialingPlanRuleType type, RaldaNo.EDialingPlanRuleDirection direction, bool useCache, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_NormalizeNumberByDialingPlan(guidDomain, guidDialingPlan, number, type, direction, useCache, callback, asyncState);
        }
        
        public string EndTWS_NormalizeNumberByDialingPlan(System.IAsyncResult result) {
            return base.Channel.EndTWS_NormalizeNumberByDialingPlan(result);
        }
        
        public int TWS_ExportDialingPlanRules(string guidDomain, RaldaNo.EDialingPlanRuleType type) {
            return base.Channel.TWS_ExportDialingPlanRules(guidDomain, type);
        }
        
        public System.IAsyncResult BeginTWS_ExportDialingPlanRules(string guidDomain, RaldaNo.EDialingPlanRuleType type, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ExportDialingPlanRules(guidDomain, type, callback, asyncState);
        }
        
        public int EndTWS_ExportDialingPlanRules(System.IAsyncResult result) {
            return base.Channel.EndTWS_ExportDialingPlanRules(result);
        }
        
        public DorsaLix.CBotsGroup TWS_GetBotsGroupByApplicationShortName(string applicationShortName, string guidDomain) {
            return base.Channel.TWS_GetBotsGroupByApplicationShortName(applicationShortName, guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetBotsGroupByApplicationShortName(string applicationShortName, string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetBotsGroupByApplicationShortName(applicationShortName, guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CBotsGroup EndTWS_GetBotsGroupByApplicationShortName(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetBotsGroupByApplicationShortName(result);
        }
        
        public DorsaLix.CBotsGroup TWS_SaveBotsGroup(DorsaLix.CBotsGroup botsGroup) {
            return base.Channel.TWS_SaveBotsGroup(botsGroup);
        }
        
        public System.IAsyncResult BeginTWS_SaveBotsGroup(DorsaLix.CBotsGroup botsGroup, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveBotsGroup(botsGroup, callback, asyncState);
        }
        
        public DorsaLix.CBotsGroup EndTWS_SaveBotsGroup(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveBotsGroup(result);
        }
        
        public int TWS_DeleteBotsGroups(string[] guidsBotsGroups) {
            return base.Channel.TWS_DeleteBotsGroups(guidsBotsGroups);
        }
        
        public System.IAsyncResult BeginTWS_DeleteBotsGroups(string[] guidsBotsGroups, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteBotsGroups(guidsBotsGroups, callback, asyncState);
        }
        
        public int EndTWS_DeleteBotsGroups(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteBotsGroups(result);
        }
        
        public DorsaLix.CCallbackGroup[] TWS_GetCallbackGroupsByDomain(string guidDomain) {
            return base.Channel.TWS_GetCallbackGroupsByDomain(guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetCallbackGroupsByDomain(string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetCallbackGroupsByDomain(guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CCallbackGroup[] EndTWS_GetCallbackGroupsByDomain(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetCallbackGroupsByDomain(result);
        }
        
        public DorsaLix.CCallbackGroup TWS_SaveCallbackGroup(DorsaLix.CCallbackGroup callbackGroup) {
            return base.Channel.TWS_SaveCallbackGroup(callbackGroup);
        }
        
        public System.IAsyncResult BeginTWS_SaveCallbackGroup(DorsaLix.CCallbackGroup callbackGroup, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveCallbackGroup(callbackGroup, callback, asyncState);
        }
        
        public DorsaLix.CCallbackGroup EndTWS_SaveCallbackGroup(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveCallbackGroup(result);
        }
        
        public int TWS_DeleteCallbackGroups(string[] guidsCallbackGroups) {
            return base.Channel.TWS_DeleteCallbackGroups(guidsCallbackGroups);
        }
        
        public System.IAsyncResult BeginTWS_DeleteCallbackGroups(string[] guidsCallbackGroups, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteCallbackGroups(guidsCallbackGroups, callback, asyncState);
        }
        
        public int EndTWS_DeleteCallbackGroups(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteCallbackGroups(result);
        }
        
        public DorsaLix.CCollaborationServer[] TWS_GetCollaborationServersByDomain(string guidDomain) {
            return base.Channel.TWS_GetCollaborationServersByDomain(guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetCollaborationServersByDomain(string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetCollaborationServersByDomain(guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CCollaborationServer[] EndTWS_GetCollaborationServersByDomain(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetCollaborationServersByDomain(result);
        }
        
        public DorsaLix.CCollaborationServer TWS_GetCollaborationServerByGuid(string guidCollaborationServer) {
            return base.Channel.TWS_GetCollaborationServerByGuid(guidCollaborationServer);
        }
        
        public System.IAsyncResult BeginTWS_GetCollaborationServerByGuid(string guidCollaborationServer, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetCollaborationServerByGuid(guidCollaborationServer, callback, asyncState);
        }
        
        public DorsaLix.CCollaborationServer EndTWS_GetCollaborationServerByGuid(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetCollaborationServerByGuid(result);
        }
        
        public DorsaLix.CCollaborationServer TWS_SaveCollaborationServer(DorsaLix.CCollaborationServer collaborationServer) {
            return base.Channel.TWS_SaveCollaborationServer(collaborationServer);
        }
        
        public System.IAsyncResult BeginTWS_SaveCollaborationServer(DorsaLix.CCollaborationServer collaborationServer, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveCollaborationServer(collaborationServer, callback, asyncState);
        }
        
        public DorsaLix.CCollaborationServer EndTWS_SaveCollaborationServer(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveCollaborationServer(result);
        }
        
        public int TWS_DeleteCollaborationServers(string[] guidsCollaborationServers) {
            return base.Channel.TWS_DeleteCollaborationServers(guidsCollaborationServers);
        }
        
        public System.IAsyncResult BeginTWS_DeleteCollaborationServers(string[] guidsCollaborationServers, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteCollaborationServers(guidsCollaborationServers, callback, asyncState);
        }
        
        public int EndTWS_DeleteCollaborationServers(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteCollaborationServers(result);
        }
        
        public DorsaLix.CIntercomGroup[] TWS_GetIntercomGroupsByDomain(string guidDomain) {
            return base.Channel.TWS_GetIntercomGroupsByDomain(guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetIntercomGroupsByDomain(string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetIntercomGroupsByDomain(guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CIntercomGroup[] EndTWS_GetIntercomGroupsByDomain(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetIntercomGroupsByDomain(result);
        }
        
        public DorsaLix.CIntercomGroup TWS_SaveIntercomGroup(DorsaLix.CIntercomGroup intercomGroup) {
            return base.Channel.TWS_SaveIntercomGroup(intercomGroup);
        }
        
        public System.IAsyncResult BeginTWS_SaveIntercomGroup(DorsaLix.CIntercomGroup intercomGroup, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveIntercomGroup(intercomGroup, callback, asyncState);
        }
        
        public DorsaLix.CIntercomGroup EndTWS_SaveIntercomGroup(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveIntercomGroup(result);
        }
        
        public int TWS_DeleteIntercomGroups(string[] guidsIntercomGroups) {
            return base.Channel.TWS_DeleteIntercomGroups(guidsIntercomGroups);
        }
        
        public System.IAsyncResult BeginTWS_DeleteIntercomGroups(string[] guidsIntercomGroups, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteIntercomGroups(guidsIntercomGroups, callback, asyncState);
        }
        
        public int EndTWS_DeleteIntercomGroups(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteIntercomGroups(result);
        }
        
        public DorsaLix.CMailServer[] TWS_GetMailServersByDomain(string guidDomain) {
            return base.Channel.TWS_GetMailServersByDomain(guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetMailServersByDomain(string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMailServersByDomain(guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CMailServer[] EndTWS_GetMailServersByDomain(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMailServersByDomain(result);
        }
        
        public DorsaLix.CMailServer TWS_SaveMailServer(DorsaLix.CMailServer mailServer) {
            return base.Channel.TWS_SaveMailServer(mailServer);
        }
        
        public System.IAsyncResult BeginTWS_SaveMailServer(DorsaLix.CMailServer mailServer, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveMailServer(mailServer, callback, asyncState);
        }
        
        public DorsaLix.CMailServer EndTWS_SaveMailServer(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveMailServer(result);
        }
        
        public int TWS_DeleteMailServers(string[] guidsMailServers) {
            return base.Channel.TWS_DeleteMailServers(guidsMailServers);
        }
        
        public System.IAsyncResult BeginTWS_DeleteMailServers(string[] guidsMailServers, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteMailServers(guidsMailServers, callback, asyncState);
        }
        
        public int EndTWS_DeleteMailServers(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteMailServers(result);
        }
        
        public DorsaLix.CPhoneQueue[] TWS_GetPhoneQueuesByDomain(string guidDomain) {
            return base.Channel.TWS_GetPhoneQueuesByDomain(guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetPhoneQueuesByDomain(string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetPhoneQueuesByDomain(guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CPhoneQueue[] EndTWS_GetPhoneQueuesByDomain(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetPhoneQueuesByDomain(result);
        }
        
        public DorsaLix.CPhoneQueue TWS_SavePhoneQueue(DorsaLix.CPhoneQueue phoneQueue) {
            return base.Channel.TWS_SavePhoneQueue(phoneQueue);
        }
        
        public System.IAsyncResult BeginTWS_SavePhoneQueue(DorsaLix.CPhoneQueue phoneQueue, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SavePhoneQueue(phoneQueue, callback, asyncState);
        }
        
        public DorsaLix.CPhoneQueue EndTWS_SavePhoneQueue(System.IAsyncResult result) {
            return base.Channel.EndTWS_SavePhoneQueue(result);
        }
        
        public int TWS_DeletePhoneQueues(string[] guidsPhoneQueues) {
            return base.Channel.TWS_DeletePhoneQueues(guidsPhoneQueues);
        }
        
        public System.IAsyncResult BeginTWS_DeletePhoneQueues(string[] guidsPhoneQueues, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeletePhoneQueues(guidsPhoneQueues, callback, asyncState);
        }
        
        public int EndTWS_DeletePhoneQueues(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeletePhoneQueues(result);
        }
        
        public DorsaLix.CScript[] TWS_GetScriptsByDomain(string guidDomain) {
            return base.Channel.TWS_GetScriptsByDomain(guidDomain);
        }
        
        public System.IAsyncResult BeginTWS_GetScriptsByDomain(string guidDomain, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetScriptsByDomain(guidDomain, callback, asyncState);
        }
        
        public DorsaLix.CScript[] EndTWS_GetScriptsByDomain(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetScriptsByDomain(result);
        }
    }
}
