namespace TWS_AdminService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://telvirex.fr", ConfigurationName="IAdminService")]
    public interface IAdminService {
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveScript", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveScriptResponse")]
        DorsaLix.CScript TWS_SaveScript(DorsaLix.CScript script);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveScript", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveScriptResponse")]
        System.IAsyncResult BeginTWS_SaveScript(DorsaLix.CScript script, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CScript EndTWS_SaveScript(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteScripts", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteScriptsResponse")]
        int TWS_DeleteScripts(string[] guidsScripts);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DeleteScripts", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteScriptsResponse")]
        System.IAsyncResult BeginTWS_DeleteScripts(string[] guidsScripts, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DeleteScripts(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetSmsProvidersByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetSmsProvidersByDomainResponse")]
        DorsaLix.CSmsProvider[] TWS_GetSmsProvidersByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetSmsProvidersByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetSmsProvidersByDomainResponse")]
        System.IAsyncResult BeginTWS_GetSmsProvidersByDomain(string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CSmsProvider[] EndTWS_GetSmsProvidersByDomain(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveSmsProvider", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveSmsProviderResponse")]
        DorsaLix.CSmsProvider TWS_SaveSmsProvider(DorsaLix.CSmsProvider smsProvider);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveSmsProvider", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveSmsProviderResponse")]
        System.IAsyncResult BeginTWS_SaveSmsProvider(DorsaLix.CSmsProvider smsProvider, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CSmsProvider EndTWS_SaveSmsProvider(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteSmsProviders", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteSmsProvidersResponse")]
        int TWS_DeleteSmsProviders(string[] guidsSmsProviders);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DeleteSmsProviders", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteSmsProvidersResponse")]
        System.IAsyncResult BeginTWS_DeleteSmsProviders(string[] guidsSmsProviders, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DeleteSmsProviders(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetTelenorLinksByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetTelenorLinksByDomainResponse")]
        DorsaLix.CTelenorLink[] TWS_GetTelenorLinksByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetTelenorLinksByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetTelenorLinksByDomainResponse")]
        System.IAsyncResult BeginTWS_GetTelenorLinksByDomain(string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CTelenorLink[] EndTWS_GetTelenorLinksByDomain(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveTelenorLink", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveTelenorLinkResponse")]
        DorsaLix.CTelenorLink TWS_SaveTelenorLink(DorsaLix.CTelenorLink telenorLink);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveTelenorLink", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveTelenorLinkResponse")]
        System.IAsyncResult BeginTWS_SaveTelenorLink(DorsaLix.CTelenorLink telenorLink, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CTelenorLink EndTWS_SaveTelenorLink(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteTelenorLinks", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteTelenorLinksResponse")]
        int TWS_DeleteTelenorLinks(string[] guidsTelenorLinks);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DeleteTelenorLinks", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteTelenorLinksResponse")]
        System.IAsyncResult BeginTWS_DeleteTelenorLinks(string[] guidsTelenorLinks, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DeleteTelenorLinks(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetDirectoryServersA5000ByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDirectoryServersA5000ByDomainResponse")]
        DorsaLix.CDirectoryServerA5000[] TWS_GetDirectoryServersA5000ByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetDirectoryServersA5000ByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDirectoryServersA5000ByDomainResponse")]
        System.IAsyncResult BeginTWS_GetDirectoryServersA5000ByDomain(string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CDirectoryServerA5000[] EndTWS_GetDirectoryServersA5000ByDomain(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveDirectoryServerA5000", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveDirectoryServerA5000Response")]
        DorsaLix.CDirectoryServerA5000 TWS_SaveDirectoryServerA5000(DorsaLix.CDirectoryServerA5000 directoryServerA5000);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveDirectoryServerA5000", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveDirectoryServerA5000Response")]
        System.IAsyncResult BeginTWS_SaveDirectoryServerA5000(DorsaLix.CDirectoryServerA5000 directoryServerA5000, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CDirectoryServerA5000 EndTWS_SaveDirectoryServerA5000(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteDirectoryServersA5000", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteDirectoryServersA5000Response")]
        int TWS_DeleteDirectoryServersA5000(string[] guidsDirectoryServersA5000);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DeleteDirectoryServersA5000", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteDirectoryServersA5000Response")]
        System.IAsyncResult BeginTWS_DeleteDirectoryServersA5000(string[] guidsDirectoryServersA5000, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DeleteDirectoryServersA5000(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetDirectoryServersIntelligateByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDirectoryServersIntelligateByDomainResponse")]
        DorsaLix.CDirectoryServerIntelligate[] TWS_GetDirectoryServersIntelligateByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetDirectoryServersIntelligateByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDirectoryServersIntelligateByDomainResponse")]
        System.IAsyncResult BeginTWS_GetDirectoryServersIntelligateByDomain(string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CDirectoryServerIntelligate[] EndTWS_GetDirectoryServersIntelligateByDomain(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveDirectoryServerIntelligate", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveDirectoryServerIntelligateResponse")]
        DorsaLix.CDirectoryServerIntelligate TWS_SaveDirectoryServerIntelligate(DorsaLix.CDirectoryServerIntelligate directoryServerIntelligate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveDirectoryServerIntelligate", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveDirectoryServerIntelligateResponse")]
        System.IAsyncResult BeginTWS_SaveDirectoryServerIntelligate(DorsaLix.CDirectoryServerIntelligate directoryServerIntelligate, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CDirectoryServerIntelligate EndTWS_SaveDirectoryServerIntelligate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteDirectoryServersIntelligate", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteDirectoryServersIntelligateResponse")]
        int TWS_DeleteDirectoryServersIntelligate(string[] guidsDirectoryServersIntelligate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DeleteDirectoryServersIntelligate", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteDirectoryServersIntelligateResponse")]
        System.IAsyncResult BeginTWS_DeleteDirectoryServersIntelligate(string[] guidsDirectoryServersIntelligate, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DeleteDirectoryServersIntelligate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetRccConnectionsByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetRccConnectionsByDomainResponse")]
        DorsaLix.CRccConnection[] TWS_GetRccConnectionsByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetRccConnectionsByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetRccConnectionsByDomainResponse")]
        System.IAsyncResult BeginTWS_GetRccConnectionsByDomain(string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CRccConnection[] EndTWS_GetRccConnectionsByDomain(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveRccConnection", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveRccConnectionResponse")]
        DorsaLix.CRccConnection TWS_SaveRccConnection(DorsaLix.CRccConnection rccConnection);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveRccConnection", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveRccConnectionResponse")]
        System.IAsyncResult BeginTWS_SaveRccConnection(DorsaLix.CRccConnection rccConnection, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CRccConnection EndTWS_SaveRccConnection(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteRccConnections", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteRccConnectionsResponse")]
        int TWS_DeleteRccConnections(string[] guidsRccConnections);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DeleteRccConnections", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteRccConnectionsResponse")]
        System.IAsyncResult BeginTWS_DeleteRccConnections(string[] guidsRccConnections, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DeleteRccConnections(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetEmailConfigurationByApplicationShortName", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetEmailConfigurationByApplicationShortNameRespons" +
            "e")]
        DorsaLix.CEmailConfiguration TWS_GetEmailConfigurationByApplicationShortName(string applicationShortName, string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetEmailConfigurationByApplicationShortName", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetEmailConfigurationByApplicationShortNameRespons" +
            "e")]
        System.IAsyncResult BeginTWS_GetEmailConfigurationByApplicationShortName(string applicationShortName, string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CEmailConfiguration EndTWS_GetEmailConfigurationByApplicationShortName(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveEmailConfiguration", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveEmailConfigurationResponse")]
        DorsaLix.CEmailConfiguration TWS_SaveEmailConfiguration(DorsaLix.CEmailConfiguration emailConfiguration);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveEmailConfiguration", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveEmailConfigurationResponse")]
        System.IAsyncResult BeginTWS_SaveEmailConfiguration(DorsaLix.CEmailConfiguration emailConfiguration, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CEmailConfiguration EndTWS_SaveEmailConfiguration(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteEmailConfigurations", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteEmailConfigurationsResponse")]
        int TWS_DeleteEmailConfigurations(string[] guidsEmailConfigurations);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DeleteEmailConfigurations", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteEmailConfigurationsResponse")]
        System.IAsyncResult BeginTWS_DeleteEmailConfigurations(string[] guidsEmailConfigurations, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DeleteEmailConfigurations(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetParameterDefaultValue", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetParameterDefaultValueResponse")]
        string TWS_GetParameterDefaultValue(string parameterName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetParameterDefaultValue", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetParameterDefaultValueResponse")]
        System.IAsyncResult BeginTWS_GetParameterDefaultValue(string parameterName, System.AsyncCallback callback, object asyncState);
        
        string EndTWS_GetParameterDefaultValue(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetParametersByApplication", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetParametersByApplicationResponse")]
        DorsaLix.CParameter[] TWS_GetParametersByApplication(string applicationShortName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetParametersByApplication", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetParametersByApplicationResponse")]
        System.IAsyncResult BeginTWS_GetParametersByApplication(string applicationShortName, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CParameter[] EndTWS_GetParametersByApplication(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveParameter", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveParameterResponse")]
        DorsaLix.CParameter TWS_SaveParameter(DorsaLix.CParameter parameter);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveParameter", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveParameterResponse")]
        System.IAsyncResult BeginTWS_SaveParameter(DorsaLix.CParameter parameter, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CParameter EndTWS_SaveParameter(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetTargetedParametersByParameter", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetTargetedParametersByParameterResponse")]
        DorsaLix.CTargetedParameter[] TWS_GetTargetedParametersByParameter(string guidParameter, string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetTargetedParametersByParameter", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetTargetedParametersByParameterResponse")]
        System.IAsyncResult BeginTWS_GetTargetedParametersByParameter(string guidParameter, string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CTargetedParameter[] EndTWS_GetTargetedParametersByParameter(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveTargetedParameter", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveTargetedParameterResponse")]
        DorsaLix.CTargetedParameter TWS_SaveTargetedParameter(DorsaLix.CTargetedParameter targetedParameter);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveTargetedParameter", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveTargetedParameterResponse")]
        System.IAsyncResult BeginTWS_SaveTargetedParameter(DorsaLix.CTargetedParameter targetedParameter, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CTargetedParameter EndTWS_SaveTargetedParameter(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteTargetedParameters", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteTargetedParametersResponse")]
        int TWS_DeleteTargetedParameters(string[] guidsTargetedParameters);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DeleteTargetedParameters", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteTargetedParametersResponse")]
        System.IAsyncResult BeginTWS_DeleteTargetedParameters(string[] guidsTargetedParameters, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DeleteTargetedParameters(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SetParameterValueForParametersGroup", ReplyAction="http://telvirex.fr/IAdminService/TWS_SetParameterValueForParametersGroupResponse")]
        DorsaLix.CResult TWS_SetParameterValueForParametersGroup(string guidGroup, DorsaLix.CMiniParameter miniParameter);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SetParameterValueForParametersGroup", ReplyAction="http://telvirex.fr/IAdminService/TWS_SetParameterValueForParametersGroupResponse")]
        System.IAsyncResult BeginTWS_SetParameterValueForParametersGroup(string guidGroup, DorsaLix.CMiniParameter miniParameter, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_SetParameterValueForParametersGroup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SetParametersValuesForGroup", ReplyAction="http://telvirex.fr/IAdminService/TWS_SetParametersValuesForGroupResponse")]
        DorsaLix.CResult TWS_SetParametersValuesForGroup(string guidGroup, DorsaLix.CMiniParameter[] miniParameters);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SetParametersValuesForGroup", ReplyAction="http://telvirex.fr/IAdminService/TWS_SetParametersValuesForGroupResponse")]
        System.IAsyncResult BeginTWS_SetParametersValuesForGroup(string guidGroup, DorsaLix.CMiniParameter[] miniParameters, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_SetParametersValuesForGroup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetServicesStatus", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetServicesStatusResponse")]
        DorsaLix.CTwsService[] TWS_GetServicesStatus();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetServicesStatus", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetServicesStatusResponse")]
        System.IAsyncResult BeginTWS_GetServicesStatus(System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CTwsService[] EndTWS_GetServicesStatus(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_StartService", ReplyAction="http://telvirex.fr/IAdminService/TWS_StartServiceResponse")]
        int TWS_StartService(string serviceName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_StartService", ReplyAction="http://telvirex.fr/IAdminService/TWS_StartServiceResponse")]
        System.IAsyncResult BeginTWS_StartService(string serviceName, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_StartService(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_StopService", ReplyAction="http://telvirex.fr/IAdminService/TWS_StopServiceResponse")]
        int TWS_StopService(string serviceName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_StopService", ReplyAction="http://telvirex.fr/IAdminService/TWS_StopServiceResponse")]
        System.IAsyncResult BeginTWS_StopService(string serviceName, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_StopService(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SetLocalAdminUser", ReplyAction="http://telvirex.fr/IAdminService/TWS_SetLocalAdminUserResponse")]
        void TWS_SetLocalAdminUser(string username, string domain, string password);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SetLocalAdminUser", ReplyAction="http://telvirex.fr/IAdminService/TWS_SetLocalAdminUserResponse")]
        System.IAsyncResult BeginTWS_SetLocalAdminUser(string username, string domain, string password, System.AsyncCallback callback, object asyncState);
        
        void EndTWS_SetLocalAdminUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_RemotingTest", ReplyAction="http://telvirex.fr/IAdminService/TWS_RemotingTestResponse")]
        int TWS_RemotingTest();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_RemotingTest", ReplyAction="http://telvirex.fr/IAdminService/TWS_RemotingTestResponse")]
        System.IAsyncResult BeginTWS_RemotingTest(System.AsyncCallback callback, object asyncState);
        
        int EndTWS_RemotingTest(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetLicencesStatus", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetLicencesStatusResponse")]
        DorsaLix.CLicenceInfos[] TWS_GetLicencesStatus();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetLicencesStatus", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetLicencesStatusResponse")]
        System.IAsyncResult BeginTWS_GetLicencesStatus(System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CLicenceInfos[] EndTWS_GetLicencesStatus(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetDongleIdent", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDongleIdentResponse")]
        string TWS_GetDongleIdent();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetDongleIdent", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDongleIdentResponse")]
        System.IAsyncResult BeginTWS_GetDongleIdent(System.AsyncCallback callback, object asyncState);
        
        string EndTWS_GetDongleIdent(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveLicenceFile", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveLicenceFileResponse")]
        int TWS_SaveLicenceFile(string content);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveLicenceFile", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveLicenceFileResponse")]
        System.IAsyncResult BeginTWS_SaveLicenceFile(string content, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_SaveLicenceFile(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_KeepSessionAlive", ReplyAction="http://telvirex.fr/IAdminService/TWS_KeepSessionAliveResponse")]
        int TWS_KeepSessionAlive();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_KeepSessionAlive", ReplyAction="http://telvirex.fr/IAdminService/TWS_KeepSessionAliveResponse")]
        System.IAsyncResult BeginTWS_KeepSessionAlive(System.AsyncCallback callback, object asyncState);
        
        int EndTWS_KeepSessionAlive(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetDefaultObject", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDefaultObjectResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(string[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CScript))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CSmsProvider[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CSmsProvider))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CTelenorLink[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CTelenorLink))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CDirectoryServerA5000[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CDirectoryServerA5000))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CDirectoryServerIntelligate[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CDirectoryServerIntelligate))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CRccConnection[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CRccConnection))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CEmailConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CParameter[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CParameter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CTargetedParameter[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CTargetedParameter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CMiniParameter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CMiniParameter[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CTwsService[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CTwsService))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CLicenceInfos[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CLicenceInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CQuickConfigResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CCompany))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CDomain))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CDevice[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CDevice))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CSipConfiguration))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CDevice>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CMiniData[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CMiniData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CSearchResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CContact[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CContact))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CContactInfo[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CContactInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CDirectoryInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CExternalUserInfos[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CExternalUserInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CGroupCollab))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CMergedInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CPersonalInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CPresenceInfo[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CPresenceInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CUserInfos))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CContact>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<bool>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CContactsList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CAdminUser[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CAdminUser))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CAdminRole))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CRole[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CRole))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CApplication[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CApplication))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CCompany[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CDomain[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CToken))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CGroup[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CGroup))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CDirectory[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CDirectory))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CSyncResult))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CAuthorization[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CAuthorization))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CPbxLink[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CPbxLink))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CDialingPlan))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CDialingPlanRule[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CDialingPlanRule))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CDialingPlan[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CBotsGroup))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CCallbackGroup[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CCallbackGroup))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CCallbackGroupRule[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CCallbackGroupRule))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CCollaborationServer[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CCollaborationServer))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CIntercomGroup[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CIntercomGroup))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CMailServer[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CMailServer))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CPhoneQueue[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CPhoneQueue))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CScript[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EScriptStartEvent))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EScriptType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EPbxType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EInstallType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EGuidType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.ETwsVariant))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EMediaProtocol))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EProtocol))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.ECodec[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.ECodec))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EDtmfMethod))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EMediaTransport))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.ESipTransport))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EVideoCodec[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EVideoCodec))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EDeviceType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EGuidType[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EContactInfoType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EDirectoryServerType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EPresenceType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EContactType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EUserType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EDisplayContact))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.ESortContact[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.ESortContact))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.ETypeList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.ERole))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.ERoleType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EGroupType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EDirectoryUpdateStatus))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EUserImportSynchroType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EDirectoryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EDialingPlanRuleDirection))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EDialingPlanRuleType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.ECallbackNumberType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RaldaNo.EServerType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.ServiceProcess.ServiceControllerStatus))]
        object TWS_GetDefaultObject(string typeName, string parameter, string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetDefaultObject", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDefaultObjectResponse")]
        System.IAsyncResult BeginTWS_GetDefaultObject(string typeName, string parameter, string guidDomain, System.AsyncCallback callback, object asyncState);
        
        object EndTWS_GetDefaultObject(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_InitDefaultData", ReplyAction="http://telvirex.fr/IAdminService/TWS_InitDefaultDataResponse")]
        int TWS_InitDefaultData(RaldaNo.ETwsVariant variant);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_InitDefaultData", ReplyAction="http://telvirex.fr/IAdminService/TWS_InitDefaultDataResponse")]
        System.IAsyncResult BeginTWS_InitDefaultData(RaldaNo.ETwsVariant variant, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_InitDefaultData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetConfigPath", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetConfigPathResponse")]
        string TWS_GetConfigPath();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetConfigPath", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetConfigPathResponse")]
        System.IAsyncResult BeginTWS_GetConfigPath(System.AsyncCallback callback, object asyncState);
        
        string EndTWS_GetConfigPath(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetVersion", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetVersionResponse")]
        string TWS_GetVersion();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetVersion", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetVersionResponse")]
        System.IAsyncResult BeginTWS_GetVersion(System.AsyncCallback callback, object asyncState);
        
        string EndTWS_GetVersion(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetAdminMenu", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetAdminMenuResponse")]
        string TWS_GetAdminMenu();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetAdminMenu", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetAdminMenuResponse")]
        System.IAsyncResult BeginTWS_GetAdminMenu(System.AsyncCallback callback, object asyncState);
        
        string EndTWS_GetAdminMenu(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_RunQuickConfig", ReplyAction="http://telvirex.fr/IAdminService/TWS_RunQuickConfigResponse")]
        DorsaLix.CQuickConfigResult TWS_RunQuickConfig(string companyName, string domainName, string pbxType, string pbxIpAddress, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix, string username, string encryptedPassword);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_RunQuickConfig", ReplyAction="http://telvirex.fr/IAdminService/TWS_RunQuickConfigResponse")]
        System.IAsyncResult BeginTWS_RunQuickConfig(string companyName, string domainName, string pbxType, string pbxIpAddress, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix, string username, string encryptedPassword, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CQuickConfigResult EndTWS_RunQuickConfig(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetHiddenItems", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetHiddenItemsResponse")]
        string[] TWS_GetHiddenItems(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetHiddenItems", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetHiddenItemsResponse")]
        System.IAsyncResult BeginTWS_GetHiddenItems(string guidDomain, System.AsyncCallback callback, object asyncState);
        
        string[] EndTWS_GetHiddenItems(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetDevicesByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDevicesByDomainResponse")]
        DorsaLix.CDevice[] TWS_GetDevicesByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetDevicesByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDevicesByDomainResponse")]
        System.IAsyncResult BeginTWS_GetDevicesByDomain(string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CDevice[] EndTWS_GetDevicesByDomain(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveDevice", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveDeviceResponse")]
        DorsaLix.CResult<DorsaLix.CDevice> TWS_SaveDevice(DorsaLix.CDevice device);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveDevice", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveDeviceResponse")]
        System.IAsyncResult BeginTWS_SaveDevice(DorsaLix.CDevice device, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CDevice> EndTWS_SaveDevice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GenerateLicencesReport", ReplyAction="http://telvirex.fr/IAdminService/TWS_GenerateLicencesReportResponse")]
        string TWS_GenerateLicencesReport();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GenerateLicencesReport", ReplyAction="http://telvirex.fr/IAdminService/TWS_GenerateLicencesReportResponse")]
        System.IAsyncResult BeginTWS_GenerateLicencesReport(System.AsyncCallback callback, object asyncState);
        
        string EndTWS_GenerateLicencesReport(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetAuthorizedMiniDataBySomeone", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetAuthorizedMiniDataBySomeoneResponse")]
        DorsaLix.CMiniData[] TWS_GetAuthorizedMiniDataBySomeone(RaldaNo.EGuidType guidWhoType, string guidWho, RaldaNo.EGuidType[] guidWhatTypes, string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetAuthorizedMiniDataBySomeone", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetAuthorizedMiniDataBySomeoneResponse")]
        System.IAsyncResult BeginTWS_GetAuthorizedMiniDataBySomeone(RaldaNo.EGuidType guidWhoType, string guidWho, RaldaNo.EGuidType[] guidWhatTypes, string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CMiniData[] EndTWS_GetAuthorizedMiniDataBySomeone(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetUsers", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUsersResponse")]
        DorsaLix.CSearchResult TWS_GetUsers(string domainGuid, int page, int count, string sortBy, string sortDirection, string search);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetUsers", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUsersResponse")]
        System.IAsyncResult BeginTWS_GetUsers(string domainGuid, int page, int count, string sortBy, string sortDirection, string search, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CSearchResult EndTWS_GetUsers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetUsersByPbxLink", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUsersByPbxLinkResponse")]
        DorsaLix.CSearchResult TWS_GetUsersByPbxLink(string domainGuid, string pbxLinkGuid, int page, int count, string sortBy, string sortDirection, string search);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetUsersByPbxLink", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUsersByPbxLinkResponse")]
        System.IAsyncResult BeginTWS_GetUsersByPbxLink(string domainGuid, string pbxLinkGuid, int page, int count, string sortBy, string sortDirection, string search, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CSearchResult EndTWS_GetUsersByPbxLink(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetUsersByPbxType", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUsersByPbxTypeResponse")]
        DorsaLix.CSearchResult TWS_GetUsersByPbxType(string domainGuid, RaldaNo.EPbxType pbxType, int page, int count, string sortBy, string sortDirection, string search);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetUsersByPbxType", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUsersByPbxTypeResponse")]
        System.IAsyncResult BeginTWS_GetUsersByPbxType(string domainGuid, RaldaNo.EPbxType pbxType, int page, int count, string sortBy, string sortDirection, string search, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CSearchResult EndTWS_GetUsersByPbxType(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetUsersForAdmin", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUsersForAdminResponse")]
        DorsaLix.CSearchResult TWS_GetUsersForAdmin(string domainGuid, int page, int count, string search);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetUsersForAdmin", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUsersForAdminResponse")]
        System.IAsyncResult BeginTWS_GetUsersForAdmin(string domainGuid, int page, int count, string search, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CSearchResult EndTWS_GetUsersForAdmin(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetUser", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUserResponse")]
        DorsaLix.CResult<DorsaLix.CContact> TWS_GetUser(string domainGuid, string userGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetUser", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUserResponse")]
        System.IAsyncResult BeginTWS_GetUser(string domainGuid, string userGuid, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CContact> EndTWS_GetUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_CheckUniqueUsername", ReplyAction="http://telvirex.fr/IAdminService/TWS_CheckUniqueUsernameResponse")]
        DorsaLix.CResult<bool> TWS_CheckUniqueUsername(string userGuid, string username);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_CheckUniqueUsername", ReplyAction="http://telvirex.fr/IAdminService/TWS_CheckUniqueUsernameResponse")]
        System.IAsyncResult BeginTWS_CheckUniqueUsername(string userGuid, string username, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<bool> EndTWS_CheckUniqueUsername(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_CheckUniqueDeviceNumber", ReplyAction="http://telvirex.fr/IAdminService/TWS_CheckUniqueDeviceNumberResponse")]
        DorsaLix.CResult<bool> TWS_CheckUniqueDeviceNumber(string userGuid, string domainGuid, string number);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_CheckUniqueDeviceNumber", ReplyAction="http://telvirex.fr/IAdminService/TWS_CheckUniqueDeviceNumberResponse")]
        System.IAsyncResult BeginTWS_CheckUniqueDeviceNumber(string userGuid, string domainGuid, string number, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<bool> EndTWS_CheckUniqueDeviceNumber(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetMiniParameter", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetMiniParameterResponse")]
        DorsaLix.CMiniParameter TWS_GetMiniParameter(string parameterName, string userGuid, string domainGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetMiniParameter", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetMiniParameterResponse")]
        System.IAsyncResult BeginTWS_GetMiniParameter(string parameterName, string userGuid, string domainGuid, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CMiniParameter EndTWS_GetMiniParameter(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetParameterValue", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetParameterValueResponse")]
        string TWS_GetParameterValue(string parameterName, string defaultValue, string guidUserOrDomain, string appShortName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetParameterValue", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetParameterValueResponse")]
        System.IAsyncResult BeginTWS_GetParameterValue(string parameterName, string defaultValue, string guidUserOrDomain, string appShortName, System.AsyncCallback callback, object asyncState);
        
        string EndTWS_GetParameterValue(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SetMiniParameter", ReplyAction="http://telvirex.fr/IAdminService/TWS_SetMiniParameterResponse")]
        DorsaLix.CResult TWS_SetMiniParameter(string userGuid, DorsaLix.CMiniParameter miniParameter);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SetMiniParameter", ReplyAction="http://telvirex.fr/IAdminService/TWS_SetMiniParameterResponse")]
        System.IAsyncResult BeginTWS_SetMiniParameter(string userGuid, DorsaLix.CMiniParameter miniParameter, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_SetMiniParameter(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_CreateContactsList", ReplyAction="http://telvirex.fr/IAdminService/TWS_CreateContactsListResponse")]
        DorsaLix.CContactsList TWS_CreateContactsList(string userGuid, DorsaLix.CContactsList contactsList);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_CreateContactsList", ReplyAction="http://telvirex.fr/IAdminService/TWS_CreateContactsListResponse")]
        System.IAsyncResult BeginTWS_CreateContactsList(string userGuid, DorsaLix.CContactsList contactsList, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContactsList EndTWS_CreateContactsList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_AddPersonsInContactsList", ReplyAction="http://telvirex.fr/IAdminService/TWS_AddPersonsInContactsListResponse")]
        DorsaLix.CContact[] TWS_AddPersonsInContactsList(string userGuid, string guidContactsList, string[] guidPersons);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_AddPersonsInContactsList", ReplyAction="http://telvirex.fr/IAdminService/TWS_AddPersonsInContactsListResponse")]
        System.IAsyncResult BeginTWS_AddPersonsInContactsList(string userGuid, string guidContactsList, string[] guidPersons, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact[] EndTWS_AddPersonsInContactsList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetMiniData", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetMiniDataResponse")]
        DorsaLix.CMiniData[] TWS_GetMiniData(RaldaNo.EGuidType type, string[] guids);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetMiniData", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetMiniDataResponse")]
        System.IAsyncResult BeginTWS_GetMiniData(RaldaNo.EGuidType type, string[] guids, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CMiniData[] EndTWS_GetMiniData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetMiniDataByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetMiniDataByDomainResponse")]
        DorsaLix.CMiniData[] TWS_GetMiniDataByDomain(RaldaNo.EGuidType[] guidTypes, string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetMiniDataByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetMiniDataByDomainResponse")]
        System.IAsyncResult BeginTWS_GetMiniDataByDomain(RaldaNo.EGuidType[] guidTypes, string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CMiniData[] EndTWS_GetMiniDataByDomain(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetDeviceUse", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDeviceUseResponse")]
        DorsaLix.CMiniData[] TWS_GetDeviceUse(string deviceNumber, string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetDeviceUse", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDeviceUseResponse")]
        System.IAsyncResult BeginTWS_GetDeviceUse(string deviceNumber, string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CMiniData[] EndTWS_GetDeviceUse(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetAllAdminUsers", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetAllAdminUsersResponse")]
        DorsaLix.CAdminUser[] TWS_GetAllAdminUsers();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetAllAdminUsers", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetAllAdminUsersResponse")]
        System.IAsyncResult BeginTWS_GetAllAdminUsers(System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CAdminUser[] EndTWS_GetAllAdminUsers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_CheckAdminUser", ReplyAction="http://telvirex.fr/IAdminService/TWS_CheckAdminUserResponse")]
        DorsaLix.CAdminUser TWS_CheckAdminUser(string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_CheckAdminUser", ReplyAction="http://telvirex.fr/IAdminService/TWS_CheckAdminUserResponse")]
        System.IAsyncResult BeginTWS_CheckAdminUser(string username, string password, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CAdminUser EndTWS_CheckAdminUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveAdminUser", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveAdminUserResponse")]
        DorsaLix.CAdminUser TWS_SaveAdminUser(DorsaLix.CAdminUser adminUser);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveAdminUser", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveAdminUserResponse")]
        System.IAsyncResult BeginTWS_SaveAdminUser(DorsaLix.CAdminUser adminUser, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CAdminUser EndTWS_SaveAdminUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteAdminUsers", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteAdminUsersResponse")]
        int TWS_DeleteAdminUsers(string[] guidsAdminUsers);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DeleteAdminUsers", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteAdminUsersResponse")]
        System.IAsyncResult BeginTWS_DeleteAdminUsers(string[] guidsAdminUsers, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DeleteAdminUsers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetAllApplications", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetAllApplicationsResponse")]
        DorsaLix.CApplication[] TWS_GetAllApplications();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetAllApplications", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetAllApplicationsResponse")]
        System.IAsyncResult BeginTWS_GetAllApplications(System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CApplication[] EndTWS_GetAllApplications(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetClientApplications", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetClientApplicationsResponse")]
        DorsaLix.CApplication[] TWS_GetClientApplications();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetClientApplications", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetClientApplicationsResponse")]
        System.IAsyncResult BeginTWS_GetClientApplications(System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CApplication[] EndTWS_GetClientApplications(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetApplicationByShortName", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetApplicationByShortNameResponse")]
        DorsaLix.CApplication TWS_GetApplicationByShortName(string shortName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetApplicationByShortName", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetApplicationByShortNameResponse")]
        System.IAsyncResult BeginTWS_GetApplicationByShortName(string shortName, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CApplication EndTWS_GetApplicationByShortName(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveApplication", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveApplicationResponse")]
        DorsaLix.CApplication TWS_SaveApplication(DorsaLix.CApplication application);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveApplication", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveApplicationResponse")]
        System.IAsyncResult BeginTWS_SaveApplication(DorsaLix.CApplication application, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CApplication EndTWS_SaveApplication(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteApplications", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteApplicationsResponse")]
        int TWS_DeleteApplications(string[] guidsApplications);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DeleteApplications", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteApplicationsResponse")]
        System.IAsyncResult BeginTWS_DeleteApplications(string[] guidsApplications, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DeleteApplications(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetAllCompanies", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetAllCompaniesResponse")]
        DorsaLix.CCompany[] TWS_GetAllCompanies();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetAllCompanies", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetAllCompaniesResponse")]
        System.IAsyncResult BeginTWS_GetAllCompanies(System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CCompany[] EndTWS_GetAllCompanies(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveCompany", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveCompanyResponse")]
        DorsaLix.CCompany TWS_SaveCompany(DorsaLix.CCompany company);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveCompany", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveCompanyResponse")]
        System.IAsyncResult BeginTWS_SaveCompany(DorsaLix.CCompany company, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CCompany EndTWS_SaveCompany(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteCompanies", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteCompaniesResponse")]
        int TWS_DeleteCompanies(string[] guidsCompanies);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DeleteCompanies", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteCompaniesResponse")]
        System.IAsyncResult BeginTWS_DeleteCompanies(string[] guidsCompanies, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DeleteCompanies(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetCompanyByGuid", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetCompanyByGuidResponse")]
        DorsaLix.CCompany TWS_GetCompanyByGuid(string guidCompany);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetCompanyByGuid", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetCompanyByGuidResponse")]
        System.IAsyncResult BeginTWS_GetCompanyByGuid(string guidCompany, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CCompany EndTWS_GetCompanyByGuid(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetDomainsByCompany", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDomainsByCompanyResponse")]
        DorsaLix.CDomain[] TWS_GetDomainsByCompany(string guidCompany);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetDomainsByCompany", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDomainsByCompanyResponse")]
        System.IAsyncResult BeginTWS_GetDomainsByCompany(string guidCompany, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CDomain[] EndTWS_GetDomainsByCompany(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_CreateDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_CreateDomainResponse")]
        DorsaLix.CDomain TWS_CreateDomain(DorsaLix.CDomain domain, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_CreateDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_CreateDomainResponse")]
        System.IAsyncResult BeginTWS_CreateDomain(DorsaLix.CDomain domain, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CDomain EndTWS_CreateDomain(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveDomainResponse")]
        DorsaLix.CDomain TWS_SaveDomain(DorsaLix.CDomain domain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveDomainResponse")]
        System.IAsyncResult BeginTWS_SaveDomain(DorsaLix.CDomain domain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CDomain EndTWS_SaveDomain(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteDomains", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteDomainsResponse")]
        int TWS_DeleteDomains(string[] guidsDomains);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DeleteDomains", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteDomainsResponse")]
        System.IAsyncResult BeginTWS_DeleteDomains(string[] guidsDomains, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DeleteDomains(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetTokenByUser", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetTokenByUserResponse")]
        DorsaLix.CToken TWS_GetTokenByUser(string guidUser);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetTokenByUser", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetTokenByUserResponse")]
        System.IAsyncResult BeginTWS_GetTokenByUser(string guidUser, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CToken EndTWS_GetTokenByUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetUserByDeviceNumber", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUserByDeviceNumberResponse")]
        DorsaLix.CContact TWS_GetUserByDeviceNumber(string deviceNumber, string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetUserByDeviceNumber", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUserByDeviceNumberResponse")]
        System.IAsyncResult BeginTWS_GetUserByDeviceNumber(string deviceNumber, string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact EndTWS_GetUserByDeviceNumber(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetUserByUserName", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUserByUserNameResponse")]
        DorsaLix.CContact TWS_GetUserByUserName(string userName, string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetUserByUserName", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUserByUserNameResponse")]
        System.IAsyncResult BeginTWS_GetUserByUserName(string userName, string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact EndTWS_GetUserByUserName(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetUsersByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUsersByDomainResponse")]
        DorsaLix.CContact[] TWS_GetUsersByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetUsersByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUsersByDomainResponse")]
        System.IAsyncResult BeginTWS_GetUsersByDomain(string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact[] EndTWS_GetUsersByDomain(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetUsersByDomainAndPbxLink", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUsersByDomainAndPbxLinkResponse")]
        DorsaLix.CContact[] TWS_GetUsersByDomainAndPbxLink(string guidDomain, string guidPbxLink);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetUsersByDomainAndPbxLink", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUsersByDomainAndPbxLinkResponse")]
        System.IAsyncResult BeginTWS_GetUsersByDomainAndPbxLink(string guidDomain, string guidPbxLink, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact[] EndTWS_GetUsersByDomainAndPbxLink(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_CountUsersByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_CountUsersByDomainResponse")]
        int TWS_CountUsersByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_CountUsersByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_CountUsersByDomainResponse")]
        System.IAsyncResult BeginTWS_CountUsersByDomain(string guidDomain, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_CountUsersByDomain(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveUser", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveUserResponse")]
        DorsaLix.CContact TWS_SaveUser(DorsaLix.CContact user);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveUser", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveUserResponse")]
        System.IAsyncResult BeginTWS_SaveUser(DorsaLix.CContact user, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact EndTWS_SaveUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveContact", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveContactResponse")]
        DorsaLix.CContact TWS_SaveContact(DorsaLix.CContact contact);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveContact", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveContactResponse")]
        System.IAsyncResult BeginTWS_SaveContact(DorsaLix.CContact contact, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact EndTWS_SaveContact(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteUsers", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteUsersResponse")]
        int TWS_DeleteUsers(string[] guidsUsers);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DeleteUsers", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteUsersResponse")]
        System.IAsyncResult BeginTWS_DeleteUsers(string[] guidsUsers, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DeleteUsers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteDisabledUsers", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteDisabledUsersResponse")]
        int TWS_DeleteDisabledUsers(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DeleteDisabledUsers", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteDisabledUsersResponse")]
        System.IAsyncResult BeginTWS_DeleteDisabledUsers(string guidDomain, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DeleteDisabledUsers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DisableUsers", ReplyAction="http://telvirex.fr/IAdminService/TWS_DisableUsersResponse")]
        int TWS_DisableUsers(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DisableUsers", ReplyAction="http://telvirex.fr/IAdminService/TWS_DisableUsersResponse")]
        System.IAsyncResult BeginTWS_DisableUsers(string guidDomain, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DisableUsers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_EnableUsers", ReplyAction="http://telvirex.fr/IAdminService/TWS_EnableUsersResponse")]
        int TWS_EnableUsers(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_EnableUsers", ReplyAction="http://telvirex.fr/IAdminService/TWS_EnableUsersResponse")]
        System.IAsyncResult BeginTWS_EnableUsers(string guidDomain, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_EnableUsers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetGroupsByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetGroupsByDomainResponse")]
        DorsaLix.CGroup[] TWS_GetGroupsByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetGroupsByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetGroupsByDomainResponse")]
        System.IAsyncResult BeginTWS_GetGroupsByDomain(string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CGroup[] EndTWS_GetGroupsByDomain(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveGroup", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveGroupResponse")]
        DorsaLix.CGroup TWS_SaveGroup(DorsaLix.CGroup group);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveGroup", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveGroupResponse")]
        System.IAsyncResult BeginTWS_SaveGroup(DorsaLix.CGroup group, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CGroup EndTWS_SaveGroup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteGroups", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteGroupsResponse")]
        int TWS_DeleteGroups(string[] guidsGroups);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DeleteGroups", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteGroupsResponse")]
        System.IAsyncResult BeginTWS_DeleteGroups(string[] guidsGroups, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DeleteGroups(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetUsersGuidsByGroup", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUsersGuidsByGroupResponse")]
        string[] TWS_GetUsersGuidsByGroup(string guidGroup);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetUsersGuidsByGroup", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUsersGuidsByGroupResponse")]
        System.IAsyncResult BeginTWS_GetUsersGuidsByGroup(string guidGroup, System.AsyncCallback callback, object asyncState);
        
        string[] EndTWS_GetUsersGuidsByGroup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetGroupsGuidsByUser", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetGroupsGuidsByUserResponse")]
        string[] TWS_GetGroupsGuidsByUser(string guidUser);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetGroupsGuidsByUser", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetGroupsGuidsByUserResponse")]
        System.IAsyncResult BeginTWS_GetGroupsGuidsByUser(string guidUser, System.AsyncCallback callback, object asyncState);
        
        string[] EndTWS_GetGroupsGuidsByUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_AddUsersToGroup", ReplyAction="http://telvirex.fr/IAdminService/TWS_AddUsersToGroupResponse")]
        int TWS_AddUsersToGroup(string[] guidsUsers, string guidGroup);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_AddUsersToGroup", ReplyAction="http://telvirex.fr/IAdminService/TWS_AddUsersToGroupResponse")]
        System.IAsyncResult BeginTWS_AddUsersToGroup(string[] guidsUsers, string guidGroup, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_AddUsersToGroup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_AddUserToGroups", ReplyAction="http://telvirex.fr/IAdminService/TWS_AddUserToGroupsResponse")]
        int TWS_AddUserToGroups(string guidUser, string[] guidsGroups);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_AddUserToGroups", ReplyAction="http://telvirex.fr/IAdminService/TWS_AddUserToGroupsResponse")]
        System.IAsyncResult BeginTWS_AddUserToGroups(string guidUser, string[] guidsGroups, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_AddUserToGroups(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_RemoveUsersFromGroup", ReplyAction="http://telvirex.fr/IAdminService/TWS_RemoveUsersFromGroupResponse")]
        int TWS_RemoveUsersFromGroup(string[] guidsUsers, string guidGroup);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_RemoveUsersFromGroup", ReplyAction="http://telvirex.fr/IAdminService/TWS_RemoveUsersFromGroupResponse")]
        System.IAsyncResult BeginTWS_RemoveUsersFromGroup(string[] guidsUsers, string guidGroup, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_RemoveUsersFromGroup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_RemoveUserFromGroups", ReplyAction="http://telvirex.fr/IAdminService/TWS_RemoveUserFromGroupsResponse")]
        int TWS_RemoveUserFromGroups(string guidUser, string[] guidsGroups);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_RemoveUserFromGroups", ReplyAction="http://telvirex.fr/IAdminService/TWS_RemoveUserFromGroupsResponse")]
        System.IAsyncResult BeginTWS_RemoveUserFromGroups(string guidUser, string[] guidsGroups, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_RemoveUserFromGroups(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetUserImportsByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUserImportsByDomainResponse")]
        DorsaLix.CDirectory[] TWS_GetUserImportsByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetUserImportsByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUserImportsByDomainResponse")]
        System.IAsyncResult BeginTWS_GetUserImportsByDomain(string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CDirectory[] EndTWS_GetUserImportsByDomain(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetDirectoriesByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDirectoriesByDomainResponse")]
        DorsaLix.CDirectory[] TWS_GetDirectoriesByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetDirectoriesByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDirectoriesByDomainResponse")]
        System.IAsyncResult BeginTWS_GetDirectoriesByDomain(string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CDirectory[] EndTWS_GetDirectoriesByDomain(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetDirectoryByGuid", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDirectoryByGuidResponse")]
        DorsaLix.CDirectory TWS_GetDirectoryByGuid(string guidDirectory);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetDirectoryByGuid", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDirectoryByGuidResponse")]
        System.IAsyncResult BeginTWS_GetDirectoryByGuid(string guidDirectory, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CDirectory EndTWS_GetDirectoryByGuid(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveDirectory", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveDirectoryResponse")]
        DorsaLix.CDirectory TWS_SaveDirectory(DorsaLix.CDirectory directory);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveDirectory", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveDirectoryResponse")]
        System.IAsyncResult BeginTWS_SaveDirectory(DorsaLix.CDirectory directory, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CDirectory EndTWS_SaveDirectory(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveDirectoryWithSource", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveDirectoryWithSourceResponse")]
        DorsaLix.CDirectory TWS_SaveDirectoryWithSource(DorsaLix.CDirectory directory, byte[] dataFile, string fileExtension);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveDirectoryWithSource", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveDirectoryWithSourceResponse")]
        System.IAsyncResult BeginTWS_SaveDirectoryWithSource(DorsaLix.CDirectory directory, byte[] dataFile, string fileExtension, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CDirectory EndTWS_SaveDirectoryWithSource(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteDirectories", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteDirectoriesResponse")]
        int TWS_DeleteDirectories(string[] guidsDirectories);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DeleteDirectories", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteDirectoriesResponse")]
        System.IAsyncResult BeginTWS_DeleteDirectories(string[] guidsDirectories, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DeleteDirectories(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetGoogleAppsFile", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetGoogleAppsFileResponse")]
        DorsaLix.CResult<bool> TWS_GetGoogleAppsFile(string guidDirectory, string domainGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetGoogleAppsFile", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetGoogleAppsFileResponse")]
        System.IAsyncResult BeginTWS_GetGoogleAppsFile(string guidDirectory, string domainGuid, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<bool> EndTWS_GetGoogleAppsFile(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetAuthorizedMiniDataBySomething", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetAuthorizedMiniDataBySomethingResponse")]
        DorsaLix.CMiniData[] TWS_GetAuthorizedMiniDataBySomething(RaldaNo.EGuidType guidWhatType, string guidWhat, RaldaNo.EGuidType[] guidWhoTypes, string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetAuthorizedMiniDataBySomething", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetAuthorizedMiniDataBySomethingResponse")]
        System.IAsyncResult BeginTWS_GetAuthorizedMiniDataBySomething(RaldaNo.EGuidType guidWhatType, string guidWhat, RaldaNo.EGuidType[] guidWhoTypes, string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CMiniData[] EndTWS_GetAuthorizedMiniDataBySomething(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_AddAuthorizations", ReplyAction="http://telvirex.fr/IAdminService/TWS_AddAuthorizationsResponse")]
        int TWS_AddAuthorizations(DorsaLix.CAuthorization[] authorizations);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_AddAuthorizations", ReplyAction="http://telvirex.fr/IAdminService/TWS_AddAuthorizationsResponse")]
        System.IAsyncResult BeginTWS_AddAuthorizations(DorsaLix.CAuthorization[] authorizations, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_AddAuthorizations(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_RemoveAuthorizations", ReplyAction="http://telvirex.fr/IAdminService/TWS_RemoveAuthorizationsResponse")]
        int TWS_RemoveAuthorizations(string[] guidsWho, string guidWhat, RaldaNo.EGuidType guidWhatType);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_RemoveAuthorizations", ReplyAction="http://telvirex.fr/IAdminService/TWS_RemoveAuthorizationsResponse")]
        System.IAsyncResult BeginTWS_RemoveAuthorizations(string[] guidsWho, string guidWhat, RaldaNo.EGuidType guidWhatType, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_RemoveAuthorizations(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteAuthorizations", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteAuthorizationsResponse")]
        int TWS_DeleteAuthorizations(string[] guidsAuthorizations);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DeleteAuthorizations", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteAuthorizationsResponse")]
        System.IAsyncResult BeginTWS_DeleteAuthorizations(string[] guidsAuthorizations, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DeleteAuthorizations(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetPbxLinksByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetPbxLinksByDomainResponse")]
        DorsaLix.CPbxLink[] TWS_GetPbxLinksByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetPbxLinksByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetPbxLinksByDomainResponse")]
        System.IAsyncResult BeginTWS_GetPbxLinksByDomain(string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CPbxLink[] EndTWS_GetPbxLinksByDomain(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetPbxLinksByProtocol", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetPbxLinksByProtocolResponse")]
        DorsaLix.CPbxLink[] TWS_GetPbxLinksByProtocol(string guidDomain, RaldaNo.EProtocol protocol);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetPbxLinksByProtocol", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetPbxLinksByProtocolResponse")]
        System.IAsyncResult BeginTWS_GetPbxLinksByProtocol(string guidDomain, RaldaNo.EProtocol protocol, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CPbxLink[] EndTWS_GetPbxLinksByProtocol(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SavePbxLink", ReplyAction="http://telvirex.fr/IAdminService/TWS_SavePbxLinkResponse")]
        DorsaLix.CPbxLink TWS_SavePbxLink(DorsaLix.CPbxLink pbxLink);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SavePbxLink", ReplyAction="http://telvirex.fr/IAdminService/TWS_SavePbxLinkResponse")]
        System.IAsyncResult BeginTWS_SavePbxLink(DorsaLix.CPbxLink pbxLink, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CPbxLink EndTWS_SavePbxLink(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeletePbxLinks", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeletePbxLinksResponse")]
        int TWS_DeletePbxLinks(string[] guidsPbxLinks);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DeletePbxLinks", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeletePbxLinksResponse")]
        System.IAsyncResult BeginTWS_DeletePbxLinks(string[] guidsPbxLinks, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DeletePbxLinks(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetUsernamesUsedPbxLink", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUsernamesUsedPbxLinkResponse")]
        string[] TWS_GetUsernamesUsedPbxLink(string guidPbxLink);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetUsernamesUsedPbxLink", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetUsernamesUsedPbxLinkResponse")]
        System.IAsyncResult BeginTWS_GetUsernamesUsedPbxLink(string guidPbxLink, System.AsyncCallback callback, object asyncState);
        
        string[] EndTWS_GetUsernamesUsedPbxLink(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetDialingPlanByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDialingPlanByDomainResponse")]
        DorsaLix.CDialingPlan TWS_GetDialingPlanByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetDialingPlanByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDialingPlanByDomainResponse")]
        System.IAsyncResult BeginTWS_GetDialingPlanByDomain(string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CDialingPlan EndTWS_GetDialingPlanByDomain(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetDialingPlan", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDialingPlanResponse")]
        DorsaLix.CDialingPlan TWS_GetDialingPlan(string guidDomain, string guid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetDialingPlan", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDialingPlanResponse")]
        System.IAsyncResult BeginTWS_GetDialingPlan(string guidDomain, string guid, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CDialingPlan EndTWS_GetDialingPlan(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetDialingPlansByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDialingPlansByDomainResponse")]
        DorsaLix.CDialingPlan[] TWS_GetDialingPlansByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetDialingPlansByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetDialingPlansByDomainResponse")]
        System.IAsyncResult BeginTWS_GetDialingPlansByDomain(string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CDialingPlan[] EndTWS_GetDialingPlansByDomain(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveDialingPlan", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveDialingPlanResponse")]
        DorsaLix.CDialingPlan TWS_SaveDialingPlan(DorsaLix.CDialingPlan dialingPlan);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveDialingPlan", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveDialingPlanResponse")]
        System.IAsyncResult BeginTWS_SaveDialingPlan(DorsaLix.CDialingPlan dialingPlan, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CDialingPlan EndTWS_SaveDialingPlan(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteDialingPlans", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteDialingPlansResponse")]
        int TWS_DeleteDialingPlans(string[] guidsDialingPlans);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DeleteDialingPlans", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteDialingPlansResponse")]
        System.IAsyncResult BeginTWS_DeleteDialingPlans(string[] guidsDialingPlans, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DeleteDialingPlans(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_ImportDialingPlanRules", ReplyAction="http://telvirex.fr/IAdminService/TWS_ImportDialingPlanRulesResponse")]
        int TWS_ImportDialingPlanRules(string guidDomain, RaldaNo.EDialingPlanRuleType type, string content);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_ImportDialingPlanRules", ReplyAction="http://telvirex.fr/IAdminService/TWS_ImportDialingPlanRulesResponse")]
        System.IAsyncResult BeginTWS_ImportDialingPlanRules(string guidDomain, RaldaNo.EDialingPlanRuleType type, string content, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_ImportDialingPlanRules(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_NormalizeNumberByDialingPlan", ReplyAction="http://telvirex.fr/IAdminService/TWS_NormalizeNumberByDialingPlanResponse")]
        string TWS_NormalizeNumberByDialingPlan(string guidDomain, string guidDialingPlan, string number, RaldaNo.EDialingPlanRuleType type, RaldaNo.EDialingPlanRuleDirection direction, bool useCache);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_NormalizeNumberByDialingPlan", ReplyAction="http://telvirex.fr/IAdminService/TWS_NormalizeNumberByDialingPlanResponse")]
        System.IAsyncResult BeginTWS_NormalizeNumberByDialingPlan(string guidDomain, string guidDialingPlan, string number, RaldaNo.EDialingPlanRuleType type, RaldaNo.EDialingPlanRuleDirection direction, bool useCache, System.AsyncCallback callback, object asyncState);
        
        string EndTWS_NormalizeNumberByDialingPlan(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_ExportDialingPlanRules", ReplyAction="http://telvirex.fr/IAdminService/TWS_ExportDialingPlanRulesResponse")]
        int TWS_ExportDialingPlanRules(string guidDomain, RaldaNo.EDialingPlanRuleType type);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_ExportDialingPlanRules", ReplyAction="http://telvirex.fr/IAdminService/TWS_ExportDialingPlanRulesResponse")]
        System.IAsyncResult BeginTWS_ExportDialingPlanRules(string guidDomain, RaldaNo.EDialingPlanRuleType type, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_ExportDialingPlanRules(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetBotsGroupByApplicationShortName", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetBotsGroupByApplicationShortNameResponse")]
        DorsaLix.CBotsGroup TWS_GetBotsGroupByApplicationShortName(string applicationShortName, string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetBotsGroupByApplicationShortName", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetBotsGroupByApplicationShortNameResponse")]
        System.IAsyncResult BeginTWS_GetBotsGroupByApplicationShortName(string applicationShortName, string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CBotsGroup EndTWS_GetBotsGroupByApplicationShortName(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveBotsGroup", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveBotsGroupResponse")]
        DorsaLix.CBotsGroup TWS_SaveBotsGroup(DorsaLix.CBotsGroup botsGroup);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveBotsGroup", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveBotsGroupResponse")]
        System.IAsyncResult BeginTWS_SaveBotsGroup(DorsaLix.CBotsGroup botsGroup, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CBotsGroup EndTWS_SaveBotsGroup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteBotsGroups", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteBotsGroupsResponse")]
        int TWS_DeleteBotsGroups(string[] guidsBotsGroups);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DeleteBotsGroups", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteBotsGroupsResponse")]
        System.IAsyncResult BeginTWS_DeleteBotsGroups(string[] guidsBotsGroups, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DeleteBotsGroups(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetCallbackGroupsByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetCallbackGroupsByDomainResponse")]
        DorsaLix.CCallbackGroup[] TWS_GetCallbackGroupsByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetCallbackGroupsByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetCallbackGroupsByDomainResponse")]
        System.IAsyncResult BeginTWS_GetCallbackGroupsByDomain(string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CCallbackGroup[] EndTWS_GetCallbackGroupsByDomain(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveCallbackGroup", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveCallbackGroupResponse")]
        DorsaLix.CCallbackGroup TWS_SaveCallbackGroup(DorsaLix.CCallbackGroup callbackGroup);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveCallbackGroup", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveCallbackGroupResponse")]
        System.IAsyncResult BeginTWS_SaveCallbackGroup(DorsaLix.CCallbackGroup callbackGroup, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CCallbackGroup EndTWS_SaveCallbackGroup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteCallbackGroups", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteCallbackGroupsResponse")]
        int TWS_DeleteCallbackGroups(string[] guidsCallbackGroups);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DeleteCallbackGroups", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteCallbackGroupsResponse")]
        System.IAsyncResult BeginTWS_DeleteCallbackGroups(string[] guidsCallbackGroups, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DeleteCallbackGroups(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetCollaborationServersByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetCollaborationServersByDomainResponse")]
        DorsaLix.CCollaborationServer[] TWS_GetCollaborationServersByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetCollaborationServersByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetCollaborationServersByDomainResponse")]
        System.IAsyncResult BeginTWS_GetCollaborationServersByDomain(string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CCollaborationServer[] EndTWS_GetCollaborationServersByDomain(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetCollaborationServerByGuid", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetCollaborationServerByGuidResponse")]
        DorsaLix.CCollaborationServer TWS_GetCollaborationServerByGuid(string guidCollaborationServer);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetCollaborationServerByGuid", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetCollaborationServerByGuidResponse")]
        System.IAsyncResult BeginTWS_GetCollaborationServerByGuid(string guidCollaborationServer, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CCollaborationServer EndTWS_GetCollaborationServerByGuid(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveCollaborationServer", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveCollaborationServerResponse")]
        DorsaLix.CCollaborationServer TWS_SaveCollaborationServer(DorsaLix.CCollaborationServer collaborationServer);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveCollaborationServer", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveCollaborationServerResponse")]
        System.IAsyncResult BeginTWS_SaveCollaborationServer(DorsaLix.CCollaborationServer collaborationServer, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CCollaborationServer EndTWS_SaveCollaborationServer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteCollaborationServers", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteCollaborationServersResponse")]
        int TWS_DeleteCollaborationServers(string[] guidsCollaborationServers);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DeleteCollaborationServers", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteCollaborationServersResponse")]
        System.IAsyncResult BeginTWS_DeleteCollaborationServers(string[] guidsCollaborationServers, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DeleteCollaborationServers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetIntercomGroupsByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetIntercomGroupsByDomainResponse")]
        DorsaLix.CIntercomGroup[] TWS_GetIntercomGroupsByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetIntercomGroupsByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetIntercomGroupsByDomainResponse")]
        System.IAsyncResult BeginTWS_GetIntercomGroupsByDomain(string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CIntercomGroup[] EndTWS_GetIntercomGroupsByDomain(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveIntercomGroup", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveIntercomGroupResponse")]
        DorsaLix.CIntercomGroup TWS_SaveIntercomGroup(DorsaLix.CIntercomGroup intercomGroup);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveIntercomGroup", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveIntercomGroupResponse")]
        System.IAsyncResult BeginTWS_SaveIntercomGroup(DorsaLix.CIntercomGroup intercomGroup, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CIntercomGroup EndTWS_SaveIntercomGroup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteIntercomGroups", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteIntercomGroupsResponse")]
        int TWS_DeleteIntercomGroups(string[] guidsIntercomGroups);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DeleteIntercomGroups", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteIntercomGroupsResponse")]
        System.IAsyncResult BeginTWS_DeleteIntercomGroups(string[] guidsIntercomGroups, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DeleteIntercomGroups(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetMailServersByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetMailServersByDomainResponse")]
        DorsaLix.CMailServer[] TWS_GetMailServersByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetMailServersByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetMailServersByDomainResponse")]
        System.IAsyncResult BeginTWS_GetMailServersByDomain(string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CMailServer[] EndTWS_GetMailServersByDomain(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SaveMailServer", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveMailServerResponse")]
        DorsaLix.CMailServer TWS_SaveMailServer(DorsaLix.CMailServer mailServer);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SaveMailServer", ReplyAction="http://telvirex.fr/IAdminService/TWS_SaveMailServerResponse")]
        System.IAsyncResult BeginTWS_SaveMailServer(DorsaLix.CMailServer mailServer, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CMailServer EndTWS_SaveMailServer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeleteMailServers", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteMailServersResponse")]
        int TWS_DeleteMailServers(string[] guidsMailServers);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DeleteMailServers", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeleteMailServersResponse")]
        System.IAsyncResult BeginTWS_DeleteMailServers(string[] guidsMailServers, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DeleteMailServers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetPhoneQueuesByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetPhoneQueuesByDomainResponse")]
        DorsaLix.CPhoneQueue[] TWS_GetPhoneQueuesByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetPhoneQueuesByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetPhoneQueuesByDomainResponse")]
        System.IAsyncResult BeginTWS_GetPhoneQueuesByDomain(string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CPhoneQueue[] EndTWS_GetPhoneQueuesByDomain(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_SavePhoneQueue", ReplyAction="http://telvirex.fr/IAdminService/TWS_SavePhoneQueueResponse")]
        DorsaLix.CPhoneQueue TWS_SavePhoneQueue(DorsaLix.CPhoneQueue phoneQueue);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_SavePhoneQueue", ReplyAction="http://telvirex.fr/IAdminService/TWS_SavePhoneQueueResponse")]
        System.IAsyncResult BeginTWS_SavePhoneQueue(DorsaLix.CPhoneQueue phoneQueue, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CPhoneQueue EndTWS_SavePhoneQueue(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_DeletePhoneQueues", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeletePhoneQueuesResponse")]
        int TWS_DeletePhoneQueues(string[] guidsPhoneQueues);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_DeletePhoneQueues", ReplyAction="http://telvirex.fr/IAdminService/TWS_DeletePhoneQueuesResponse")]
        System.IAsyncResult BeginTWS_DeletePhoneQueues(string[] guidsPhoneQueues, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_DeletePhoneQueues(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://telvirex.fr/IAdminService/TWS_GetScriptsByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetScriptsByDomainResponse")]
        DorsaLix.CScript[] TWS_GetScriptsByDomain(string guidDomain);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://telvirex.fr/IAdminService/TWS_GetScriptsByDomain", ReplyAction="http://telvirex.fr/IAdminService/TWS_GetScriptsByDomainResponse")]
        System.IAsyncResult BeginTWS_GetScriptsByDomain(string guidDomain, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CScript[] EndTWS_GetScriptsByDomain(System.IAsyncResult result);
    }
}
