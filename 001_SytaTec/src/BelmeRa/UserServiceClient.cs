namespace BelmeRa {
    using System;

    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class UserServiceClient : System.ServiceModel.ClientBase<IUserService>, IUserService {
        public UserServiceClient() {
        }

        public UserServiceClient(string endpointConfigurationName) :
            base(endpointConfigurationName) {
        }

        public UserServiceClient(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress) {
        }

        public UserServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress) {
        }

        public UserServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
            base(binding, remoteAddress) {
        }

        public DorsaLix.CDocument[] SELDAREX_GetNewDocuments(string guidToken) {
            return base.Channel.SELDAREX_GetNewDocuments(guidToken);
        }

        public System.IAsyncResult BeginSELDAREX_GetNewDocuments(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetNewDocuments(guidToken, callback, asyncState);
        }

        public DorsaLix.CDocument[] EndSELDAREX_GetNewDocuments(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetNewDocuments(result);
        }

        public DorsaLix.CNotification[] SELDAREX_GetNotificationViews(string guidToken) {
            return base.Channel.SELDAREX_GetNotificationViews(guidToken);
        }

        public System.IAsyncResult BeginSELDAREX_GetNotificationViews(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetNotificationViews(guidToken, callback, asyncState);
        }

        public DorsaLix.CNotification[] EndSELDAREX_GetNotificationViews(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetNotificationViews(result);
        }

        public DorsaLix.CResult SELDAREX_AcknowledgeNotifications(string guidToken, string[] guidsNotifications) {
            return base.Channel.SELDAREX_AcknowledgeNotifications(guidToken, guidsNotifications);
        }

        public System.IAsyncResult BeginSELDAREX_AcknowledgeNotifications(string guidToken, string[] guidsNotifications, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_AcknowledgeNotifications(guidToken, guidsNotifications, callback, asyncState);
        }

        public DorsaLix.CResult EndSELDAREX_AcknowledgeNotifications(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_AcknowledgeNotifications(result);
        }

        public DorsaLix.CResult SELDAREX_SendNotification(string guidToken, DorsaLix.CNotification notification, bool includeOwner) {
            return base.Channel.SELDAREX_SendNotification(guidToken, notification, includeOwner);
        }

        public System.IAsyncResult BeginSELDAREX_SendNotification(string guidToken, DorsaLix.CNotification notification, bool includeOwner, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SendNotification(guidToken, notification, includeOwner, callback, asyncState);
        }

        public DorsaLix.CResult EndSELDAREX_SendNotification(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SendNotification(result);
        }

        public DorsaLix.CUserPresence[] SELDAREX_GetUserPresences(string guidToken) {
            return base.Channel.SELDAREX_GetUserPresences(guidToken);
        }

        public System.IAsyncResult BeginSELDAREX_GetUserPresences(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetUserPresences(guidToken, callback, asyncState);
        }

        public DorsaLix.CUserPresence[] EndSELDAREX_GetUserPresences(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetUserPresences(result);
        }

        public DorsaLix.CResult<DorsaLix.CUserPresence> SELDAREX_SaveUserPresence(string guidToken, DorsaLix.CUserPresence userPresence) {
            return base.Channel.SELDAREX_SaveUserPresence(guidToken, userPresence);
        }

        public System.IAsyncResult BeginSELDAREX_SaveUserPresence(string guidToken, DorsaLix.CUserPresence userPresence, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SaveUserPresence(guidToken, userPresence, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CUserPresence> EndSELDAREX_SaveUserPresence(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SaveUserPresence(result);
        }

        public DorsaLix.CResult SELDAREX_DeleteUserPresences(string guidToken, string[] guidsUserPresences) {
            return base.Channel.SELDAREX_DeleteUserPresences(guidToken, guidsUserPresences);
        }

        public System.IAsyncResult BeginSELDAREX_DeleteUserPresences(string guidToken, string[] guidsUserPresences, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_DeleteUserPresences(guidToken, guidsUserPresences, callback, asyncState);
        }

        public DorsaLix.CResult EndSELDAREX_DeleteUserPresences(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_DeleteUserPresences(result);
        }

        public bool SELDAREX_IsUserAuthorizedToCallLog(string guidUserRequester, string guidPerson) {
            return base.Channel.SELDAREX_IsUserAuthorizedToCallLog(guidUserRequester, guidPerson);
        }

        public System.IAsyncResult BeginSELDAREX_IsUserAuthorizedToCallLog(string guidUserRequester, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_IsUserAuthorizedToCallLog(guidUserRequester, guidPerson, callback, asyncState);
        }

        public bool EndSELDAREX_IsUserAuthorizedToCallLog(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_IsUserAuthorizedToCallLog(result);
        }

        public DorsaLix.CResult<DorsaLix.CConfigStandalone> SELDAREX_SaveConfigStandalone(DorsaLix.CConfigStandalone config) {
            return base.Channel.SELDAREX_SaveConfigStandalone(config);
        }

        public System.IAsyncResult BeginSELDAREX_SaveConfigStandalone(DorsaLix.CConfigStandalone config, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SaveConfigStandalone(config, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CConfigStandalone> EndSELDAREX_SaveConfigStandalone(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SaveConfigStandalone(result);
        }

        public DorsaLix.CConfigStandalone SELDAREX_GetConfigStandalone() {
            return base.Channel.SELDAREX_GetConfigStandalone();
        }

        public System.IAsyncResult BeginSELDAREX_GetConfigStandalone(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetConfigStandalone(callback, asyncState);
        }

        public DorsaLix.CConfigStandalone EndSELDAREX_GetConfigStandalone(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetConfigStandalone(result);
        }

        public DorsaLix.CResult SELDAREX_StoreFile(string guid, string filePath) {
            return base.Channel.SELDAREX_StoreFile(guid, filePath);
        }

        public System.IAsyncResult BeginSELDAREX_StoreFile(string guid, string filePath, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_StoreFile(guid, filePath, callback, asyncState);
        }

        public DorsaLix.CResult EndSELDAREX_StoreFile(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_StoreFile(result);
        }

        public DorsaLix.CResult<string> SELDAREX_GetFile(string guid) {
            return base.Channel.SELDAREX_GetFile(guid);
        }

        public System.IAsyncResult BeginSELDAREX_GetFile(string guid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetFile(guid, callback, asyncState);
        }

        public DorsaLix.CResult<string> EndSELDAREX_GetFile(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetFile(result);
        }

        public DorsaLix.CResult<DorsaLix.CPbxLink> SELDAREX_GetPbxLinkByGuid(string pbxLinkGuid) {
            return base.Channel.SELDAREX_GetPbxLinkByGuid(pbxLinkGuid);
        }

        public System.IAsyncResult BeginSELDAREX_GetPbxLinkByGuid(string pbxLinkGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetPbxLinkByGuid(pbxLinkGuid, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CPbxLink> EndSELDAREX_GetPbxLinkByGuid(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetPbxLinkByGuid(result);
        }

        public DorsaLix.CResult SELDAREX_SetDeviceAdminInfo(string guidToken, string deviceNumber, string adminUsername, string adminPassword) {
            return base.Channel.SELDAREX_SetDeviceAdminInfo(guidToken, deviceNumber, adminUsername, adminPassword);
        }

        public System.IAsyncResult BeginSELDAREX_SetDeviceAdminInfo(string guidToken, string deviceNumber, string adminUsername, string adminPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetDeviceAdminInfo(guidToken, deviceNumber, adminUsername, adminPassword, callback, asyncState);
        }

        public DorsaLix.CResult EndSELDAREX_SetDeviceAdminInfo(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetDeviceAdminInfo(result);
        }

        public DorsaLix.CResult SELDAREX_SetDeviceIp(string guidToken, string deviceNumber, string ip) {
            return base.Channel.SELDAREX_SetDeviceIp(guidToken, deviceNumber, ip);
        }

        public System.IAsyncResult BeginSELDAREX_SetDeviceIp(string guidToken, string deviceNumber, string ip, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetDeviceIp(guidToken, deviceNumber, ip, callback, asyncState);
        }

        public DorsaLix.CResult EndSELDAREX_SetDeviceIp(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetDeviceIp(result);
        }

        public string SELDAREX_GetVersion() {
            return base.Channel.SELDAREX_GetVersion();
        }

        public System.IAsyncResult BeginSELDAREX_GetVersion(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetVersion(callback, asyncState);
        }

        public string EndSELDAREX_GetVersion(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetVersion(result);
        }

        public DorsaLix.CApplication[] SELDAREX_GetAllApplications(string guidToken) {
            return base.Channel.SELDAREX_GetAllApplications(guidToken);
        }

        public System.IAsyncResult BeginSELDAREX_GetAllApplications(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetAllApplications(guidToken, callback, asyncState);
        }

        public DorsaLix.CApplication[] EndSELDAREX_GetAllApplications(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetAllApplications(result);
        }

        public DorsaLix.CMiniParameter SELDAREX_GetMiniParameter(string guidToken, string parameterName, string domainGuid) {
            return base.Channel.SELDAREX_GetMiniParameter(guidToken, parameterName, domainGuid);
        }

        public System.IAsyncResult BeginSELDAREX_GetMiniParameter(string guidToken, string parameterName, string domainGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMiniParameter(guidToken, parameterName, domainGuid, callback, asyncState);
        }

        public DorsaLix.CMiniParameter EndSELDAREX_GetMiniParameter(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMiniParameter(result);
        }

        public DorsaLix.CResult SELDAREX_SetMiniParameter(string guidToken, DorsaLix.CMiniParameter miniParameter) {
            return base.Channel.SELDAREX_SetMiniParameter(guidToken, miniParameter);
        }

        public System.IAsyncResult BeginSELDAREX_SetMiniParameter(string guidToken, DorsaLix.CMiniParameter miniParameter, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetMiniParameter(guidToken, miniParameter, callback, asyncState);
        }

        public DorsaLix.CResult EndSELDAREX_SetMiniParameter(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetMiniParameter(result);
        }

        public string SELDAREX_Test(string username) {
            return base.Channel.SELDAREX_Test(username);
        }

        public System.IAsyncResult BeginSELDAREX_Test(string username, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_Test(username, callback, asyncState);
        }

        public string EndSELDAREX_Test(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_Test(result);
        }

        public DorsaLix.CAutoConnectInfos SELDAREX_GetAutoConnectInfos(string username) {
            return base.Channel.SELDAREX_GetAutoConnectInfos(username);
        }

        public System.IAsyncResult BeginSELDAREX_GetAutoConnectInfos(string username, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetAutoConnectInfos(username, callback, asyncState);
        }

        public DorsaLix.CAutoConnectInfos EndSELDAREX_GetAutoConnectInfos(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetAutoConnectInfos(result);
        }

        public DorsaLix.CToken SELDAREX_GetMyToken(string username, string password) {
            return base.Channel.SELDAREX_GetMyToken(username, password);
        }

        public System.IAsyncResult BeginSELDAREX_GetMyToken(string username, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyToken(username, password, callback, asyncState);
        }

        public DorsaLix.CToken EndSELDAREX_GetMyToken(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyToken(result);
        }

        public DorsaLix.CResult<DorsaLix.CToken> SELDAREX_GetMyToken2(string apiKey, string username, string password) {
            return base.Channel.SELDAREX_GetMyToken2(apiKey, username, password);
        }

        public System.IAsyncResult BeginSELDAREX_GetMyToken2(string apiKey, string username, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyToken2(apiKey, username, password, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CToken> EndSELDAREX_GetMyToken2(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyToken2(result);
        }

        public DorsaLix.CResult<DorsaLix.CToken> SELDAREX_GetMyTokenAdmin(string apiKey, string adminUsername, string adminPassword, string username) {
            return base.Channel.SELDAREX_GetMyTokenAdmin(apiKey, adminUsername, adminPassword, username);
        }

        public System.IAsyncResult BeginSELDAREX_GetMyTokenAdmin(string apiKey, string adminUsername, string adminPassword, string username, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyTokenAdmin(apiKey, adminUsername, adminPassword, username, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CToken> EndSELDAREX_GetMyTokenAdmin(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyTokenAdmin(result);
        }

        public DorsaLix.CUserProfile SELDAREX_GetMyProfile(string guidToken) {
            return base.Channel.SELDAREX_GetMyProfile(guidToken);
        }

        public System.IAsyncResult BeginSELDAREX_GetMyProfile(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyProfile(guidToken, callback, asyncState);
        }

        public DorsaLix.CUserProfile EndSELDAREX_GetMyProfile(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyProfile(result);
        }

        public DorsaLix.CUserProfile SELDAREX_GetMyProfileByVersion(string guidToken, string appVersion) {
            return base.Channel.SELDAREX_GetMyProfileByVersion(guidToken, appVersion);
        }

        public System.IAsyncResult BeginSELDAREX_GetMyProfileByVersion(string guidToken, string appVersion, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyProfileByVersion(guidToken, appVersion, callback, asyncState);
        }

        public DorsaLix.CUserProfile EndSELDAREX_GetMyProfileByVersion(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyProfileByVersion(result);
        }

        public DorsaLix.CUserProfile SELDAREX_GetMyPorfileLite(string guidToken) {
            return base.Channel.SELDAREX_GetMyPorfileLite(guidToken);
        }

        public System.IAsyncResult BeginSELDAREX_GetMyPorfileLite(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyPorfileLite(guidToken, callback, asyncState);
        }

        public DorsaLix.CUserProfile EndSELDAREX_GetMyPorfileLite(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyPorfileLite(result);
        }

        public DorsaLix.CContact SELDAREX_GetMyUser(string guidToken) {
            return base.Channel.SELDAREX_GetMyUser(guidToken);
        }

        public System.IAsyncResult BeginSELDAREX_GetMyUser(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyUser(guidToken, callback, asyncState);
        }

        public DorsaLix.CContact EndSELDAREX_GetMyUser(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyUser(result);
        }

        public string SELDAREX_KeepAlive() {
            return base.Channel.SELDAREX_KeepAlive();
        }

        public System.IAsyncResult BeginSELDAREX_KeepAlive(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_KeepAlive(callback, asyncState);
        }

        public string EndSELDAREX_KeepAlive(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_KeepAlive(result);
        }

        public string SELDAREX_GetMyApplicationPages(string guidToken) {
            return base.Channel.SELDAREX_GetMyApplicationPages(guidToken);
        }

        public System.IAsyncResult BeginSELDAREX_GetMyApplicationPages(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyApplicationPages(guidToken, callback, asyncState);
        }

        public string EndSELDAREX_GetMyApplicationPages(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyApplicationPages(result);
        }

        public int SELDAREX_SetParametersForUser(string guidToken, DorsaLix.CMiniParameter[] miniParameters) {
            return base.Channel.SELDAREX_SetParametersForUser(guidToken, miniParameters);
        }

        public System.IAsyncResult BeginSELDAREX_SetParametersForUser(string guidToken, DorsaLix.CMiniParameter[] miniParameters, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetParametersForUser(guidToken, miniParameters, callback, asyncState);
        }

        public int EndSELDAREX_SetParametersForUser(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetParametersForUser(result);
        }

        public DorsaLix.CContactsList[] SELDAREX_GetMyContactsLists(string guidToken) {
            return base.Channel.SELDAREX_GetMyContactsLists(guidToken);
        }

        public System.IAsyncResult BeginSELDAREX_GetMyContactsLists(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyContactsLists(guidToken, callback, asyncState);
        }

        public DorsaLix.CContactsList[] EndSELDAREX_GetMyContactsLists(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyContactsLists(result);
        }

        public DorsaLix.CContact[] SELDAREX_GetMyPeople(string guidToken) {
            return base.Channel.SELDAREX_GetMyPeople(guidToken);
        }

        public System.IAsyncResult BeginSELDAREX_GetMyPeople(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyPeople(guidToken, callback, asyncState);
        }

        public DorsaLix.CContact[] EndSELDAREX_GetMyPeople(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyPeople(result);
        }

        public DorsaLix.CDirectory[] SELDAREX_GetMyDirectories(string guidToken) {
            return base.Channel.SELDAREX_GetMyDirectories(guidToken);
        }

        public System.IAsyncResult BeginSELDAREX_GetMyDirectories(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyDirectories(guidToken, callback, asyncState);
        }

        public DorsaLix.CDirectory[] EndSELDAREX_GetMyDirectories(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyDirectories(result);
        }

        public DorsaLix.CCollaborationServer[] SELDAREX_GetMyCollaborations(string guidToken) {
            return base.Channel.SELDAREX_GetMyCollaborations(guidToken);
        }

        public System.IAsyncResult BeginSELDAREX_GetMyCollaborations(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyCollaborations(guidToken, callback, asyncState);
        }

        public DorsaLix.CCollaborationServer[] EndSELDAREX_GetMyCollaborations(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyCollaborations(result);
        }

        public string SELDAREX_GetMyAlerter(string guidToken) {
            return base.Channel.SELDAREX_GetMyAlerter(guidToken);
        }

        public System.IAsyncResult BeginSELDAREX_GetMyAlerter(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyAlerter(guidToken, callback, asyncState);
        }

        public string EndSELDAREX_GetMyAlerter(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyAlerter(result);
        }

        public DorsaLix.CProfile[] SELDAREX_GetProfiles(string guidToken) {
            return base.Channel.SELDAREX_GetProfiles(guidToken);
        }

        public System.IAsyncResult BeginSELDAREX_GetProfiles(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetProfiles(guidToken, callback, asyncState);
        }

        public DorsaLix.CProfile[] EndSELDAREX_GetProfiles(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetProfiles(result);
        }

        public DorsaLix.CResult SELDAREX_SetActiveProfile(string guidToken, string guidProfile) {
            return base.Channel.SELDAREX_SetActiveProfile(guidToken, guidProfile);
        }

        public System.IAsyncResult BeginSELDAREX_SetActiveProfile(string guidToken, string guidProfile, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetActiveProfile(guidToken, guidProfile, callback, asyncState);
        }

        public DorsaLix.CResult EndSELDAREX_SetActiveProfile(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetActiveProfile(result);
        }

        public DorsaLix.CResult<DorsaLix.CProfile> SELDAREX_SaveProfile(string guidToken, DorsaLix.CProfile profile) {
            return base.Channel.SELDAREX_SaveProfile(guidToken, profile);
        }

        public System.IAsyncResult BeginSELDAREX_SaveProfile(string guidToken, DorsaLix.CProfile profile, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SaveProfile(guidToken, profile, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CProfile> EndSELDAREX_SaveProfile(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SaveProfile(result);
        }

        public DorsaLix.CResult SELDAREX_DeleteProfile(string guidToken, string guidProfile) {
            return base.Channel.SELDAREX_DeleteProfile(guidToken, guidProfile);
        }

        public System.IAsyncResult BeginSELDAREX_DeleteProfile(string guidToken, string guidProfile, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_DeleteProfile(guidToken, guidProfile, callback, asyncState);
        }

        public DorsaLix.CResult EndSELDAREX_DeleteProfile(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_DeleteProfile(result);
        }

        public DorsaLix.CResult<DorsaLix.CContact> SELDAREX_SaveContact(string guidToken, DorsaLix.CContact contact) {
            return base.Channel.SELDAREX_SaveContact(guidToken, contact);
        }

        public System.IAsyncResult BeginSELDAREX_SaveContact(string guidToken, DorsaLix.CContact contact, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SaveContact(guidToken, contact, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CContact> EndSELDAREX_SaveContact(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SaveContact(result);
        }

        public DorsaLix.CResult SELDAREX_DeleteContact(string guidToken, string guidContact) {
            return base.Channel.SELDAREX_DeleteContact(guidToken, guidContact);
        }

        public System.IAsyncResult BeginSELDAREX_DeleteContact(string guidToken, string guidContact, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_DeleteContact(guidToken, guidContact, callback, asyncState);
        }

        public DorsaLix.CResult EndSELDAREX_DeleteContact(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_DeleteContact(result);
        }

        public DorsaLix.CContact[] SELDAREX_GetContactsByDirectory(string guidToken, string guidDirectory) {
            return base.Channel.SELDAREX_GetContactsByDirectory(guidToken, guidDirectory);
        }

        public System.IAsyncResult BeginSELDAREX_GetContactsByDirectory(string guidToken, string guidDirectory, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetContactsByDirectory(guidToken, guidDirectory, callback, asyncState);
        }

        public DorsaLix.CContact[] EndSELDAREX_GetContactsByDirectory(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetContactsByDirectory(result);
        }

        public DorsaLix.CContact[] SELDAREX_GetPeopleByDirectory(string guidToken, string guidDirectory) {
            return base.Channel.SELDAREX_GetPeopleByDirectory(guidToken, guidDirectory);
        }

        public System.IAsyncResult BeginSELDAREX_GetPeopleByDirectory(string guidToken, string guidDirectory, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetPeopleByDirectory(guidToken, guidDirectory, callback, asyncState);
        }

        public DorsaLix.CContact[] EndSELDAREX_GetPeopleByDirectory(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetPeopleByDirectory(result);
        }

        public DorsaLix.CResult SELDAREX_SetUserCulture(string guidToken, string newCulture) {
            return base.Channel.SELDAREX_SetUserCulture(guidToken, newCulture);
        }

        public System.IAsyncResult BeginSELDAREX_SetUserCulture(string guidToken, string newCulture, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetUserCulture(guidToken, newCulture, callback, asyncState);
        }

        public DorsaLix.CResult EndSELDAREX_SetUserCulture(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetUserCulture(result);
        }

        public DorsaLix.CResult SELDAREX_SetUserDevicePassword(string guidToken, string deviceNumber, string newPassword) {
            return base.Channel.SELDAREX_SetUserDevicePassword(guidToken, deviceNumber, newPassword);
        }

        public System.IAsyncResult BeginSELDAREX_SetUserDevicePassword(string guidToken, string deviceNumber, string newPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetUserDevicePassword(guidToken, deviceNumber, newPassword, callback, asyncState);
        }

        public DorsaLix.CResult EndSELDAREX_SetUserDevicePassword(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetUserDevicePassword(result);
        }

        public DorsaLix.CResult<DorsaLix.CDeviceInfos> SELDAREX_GetUserDevicePassword(string guidToken, string deviceNumber, string newPassword) {
            return base.Channel.SELDAREX_GetUserDevicePassword(guidToken, deviceNumber, newPassword);
        }

        public System.IAsyncResult BeginSELDAREX_GetUserDevicePassword(string guidToken, string deviceNumber, string newPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetUserDevicePassword(guidToken, deviceNumber, newPassword, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CDeviceInfos> EndSELDAREX_GetUserDevicePassword(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetUserDevicePassword(result);
        }

        public DorsaLix.Artifacts.CDevicePbxLink SELDAREX_GetDevicePbxLink(string guidToken) {
            return base.Channel.SELDAREX_GetDevicePbxLink(guidToken);
        }

        public System.IAsyncResult BeginSELDAREX_GetDevicePbxLink(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetDevicePbxLink(guidToken, callback, asyncState);
        }

        public DorsaLix.Artifacts.CDevicePbxLink EndSELDAREX_GetDevicePbxLink(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetDevicePbxLink(result);
        }

        public DorsaLix.CResult SELDAREX_SetUserPassword(string guidToken, string newPassword) {
            return base.Channel.SELDAREX_SetUserPassword(guidToken, newPassword);
        }

        public System.IAsyncResult BeginSELDAREX_SetUserPassword(string guidToken, string newPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetUserPassword(guidToken, newPassword, callback, asyncState);
        }

        public DorsaLix.CResult EndSELDAREX_SetUserPassword(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetUserPassword(result);
        }

        public DorsaLix.CResult SELDAREX_GenerateUserPassword(string username) {
            return base.Channel.SELDAREX_GenerateUserPassword(username);
        }

        public System.IAsyncResult BeginSELDAREX_GenerateUserPassword(string username, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GenerateUserPassword(username, callback, asyncState);
        }

        public DorsaLix.CResult EndSELDAREX_GenerateUserPassword(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GenerateUserPassword(result);
        }

        public DorsaLix.CResult SELDAREX_SetUserVoicemailPassword(string guidToken, string newVoiceMailPassword) {
            return base.Channel.SELDAREX_SetUserVoicemailPassword(guidToken, newVoiceMailPassword);
        }

        public System.IAsyncResult BeginSELDAREX_SetUserVoicemailPassword(string guidToken, string newVoiceMailPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetUserVoicemailPassword(guidToken, newVoiceMailPassword, callback, asyncState);
        }

        public DorsaLix.CResult EndSELDAREX_SetUserVoicemailPassword(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetUserVoicemailPassword(result);
        }

        public DorsaLix.CResult SELDAREX_SetUserPresence(string guidToken, DorsaLix.CPresenceInfo presence) {
            return base.Channel.SELDAREX_SetUserPresence(guidToken, presence);
        }

        public System.IAsyncResult BeginSELDAREX_SetUserPresence(string guidToken, DorsaLix.CPresenceInfo presence, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetUserPresence(guidToken, presence, callback, asyncState);
        }

        public DorsaLix.CResult EndSELDAREX_SetUserPresence(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetUserPresence(result);
        }

        public string SELDAREX_SetUserPicture2(string guidToken, DorsaLix.CContactPicture picture) {
            return base.Channel.SELDAREX_SetUserPicture2(guidToken, picture);
        }

        public System.IAsyncResult BeginSELDAREX_SetUserPicture2(string guidToken, DorsaLix.CContactPicture picture, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetUserPicture2(guidToken, picture, callback, asyncState);
        }

        public string EndSELDAREX_SetUserPicture2(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetUserPicture2(result);
        }

        public string SELDAREX_SetUserPicture(string guidToken, byte[] picture) {
            return base.Channel.SELDAREX_SetUserPicture(guidToken, picture);
        }

        public System.IAsyncResult BeginSELDAREX_SetUserPicture(string guidToken, byte[] picture, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetUserPicture(guidToken, picture, callback, asyncState);
        }

        public string EndSELDAREX_SetUserPicture(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetUserPicture(result);
        }

        public string SELDAREX_SetContactPicture(string guidToken, string guidContact, byte[] pictureData, string format) {
            return base.Channel.SELDAREX_SetContactPicture(guidToken, guidContact, pictureData, format);
        }

        public System.IAsyncResult BeginSELDAREX_SetContactPicture(string guidToken, string guidContact, byte[] pictureData, string format, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetContactPicture(guidToken, guidContact, pictureData, format, callback, asyncState);
        }

        public string EndSELDAREX_SetContactPicture(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetContactPicture(result);
        }

        public DorsaLix.CContactPicture[] SELDAREX_GetPictures(string guidToken, string guidPerson) {
            return base.Channel.SELDAREX_GetPictures(guidToken, guidPerson);
        }

        public System.IAsyncResult BeginSELDAREX_GetPictures(string guidToken, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetPictures(guidToken, guidPerson, callback, asyncState);
        }

        public DorsaLix.CContactPicture[] EndSELDAREX_GetPictures(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetPictures(result);
        }

        public DorsaLix.CResult SELDAREX_SetDefaultPhone(string guidToken, string guidPerson, string defaultPhoneKey) {
            return base.Channel.SELDAREX_SetDefaultPhone(guidToken, guidPerson, defaultPhoneKey);
        }

        public System.IAsyncResult BeginSELDAREX_SetDefaultPhone(string guidToken, string guidPerson, string defaultPhoneKey, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetDefaultPhone(guidToken, guidPerson, defaultPhoneKey, callback, asyncState);
        }

        public DorsaLix.CResult EndSELDAREX_SetDefaultPhone(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetDefaultPhone(result);
        }

        public DorsaLix.CCollaborationInfos[] SELDAREX_GetCollaborationInfos(string guidToken) {
            return base.Channel.SELDAREX_GetCollaborationInfos(guidToken);
        }

        public System.IAsyncResult BeginSELDAREX_GetCollaborationInfos(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetCollaborationInfos(guidToken, callback, asyncState);
        }

        public DorsaLix.CCollaborationInfos[] EndSELDAREX_GetCollaborationInfos(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetCollaborationInfos(result);
        }

        public DorsaLix.CResult SELDAREX_SetCollaborationInfos(string guidToken, DorsaLix.CCollaborationInfos collaborationInfos) {
            return base.Channel.SELDAREX_SetCollaborationInfos(guidToken, collaborationInfos);
        }

        public System.IAsyncResult BeginSELDAREX_SetCollaborationInfos(string guidToken, DorsaLix.CCollaborationInfos collaborationInfos, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetCollaborationInfos(guidToken, collaborationInfos, callback, asyncState);
        }

        public DorsaLix.CResult EndSELDAREX_SetCollaborationInfos(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetCollaborationInfos(result);
        }

        public DorsaLix.CResult<DorsaLix.CCollaborationInfos> SELDAREX_SaveCollaborationInfos(string guidToken, DorsaLix.CCollaborationInfos collaborationInfos) {
            return base.Channel.SELDAREX_SaveCollaborationInfos(guidToken, collaborationInfos);
        }

        public System.IAsyncResult BeginSELDAREX_SaveCollaborationInfos(string guidToken, DorsaLix.CCollaborationInfos collaborationInfos, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SaveCollaborationInfos(guidToken, collaborationInfos, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CCollaborationInfos> EndSELDAREX_SaveCollaborationInfos(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SaveCollaborationInfos(result);
        }

        public DorsaLix.CContactsList SELDAREX_SaveContactsList(string guidToken, DorsaLix.CContactsList contactsList) {
            return base.Channel.SELDAREX_SaveContactsList(guidToken, contactsList);
        }

        public System.IAsyncResult BeginSELDAREX_SaveContactsList(string guidToken, DorsaLix.CContactsList contactsList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SaveContactsList(guidToken, contactsList, callback, asyncState);
        }

        public DorsaLix.CContactsList EndSELDAREX_SaveContactsList(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SaveContactsList(result);
        }

        public DorsaLix.CContactsList[] SELDAREX_SaveContactsLists(string guidToken, DorsaLix.CContactsList[] contactsLists) {
            return base.Channel.SELDAREX_SaveContactsLists(guidToken, contactsLists);
        }

        public System.IAsyncResult BeginSELDAREX_SaveContactsLists(string guidToken, DorsaLix.CContactsList[] contactsLists, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SaveContactsLists(guidToken, contactsLists, callback, asyncState);
        }

        public DorsaLix.CContactsList[] EndSELDAREX_SaveContactsLists(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SaveContactsLists(result);
        }

        public DorsaLix.CResult SELDAREX_DeleteContactsLists(string guidToken, string[] guidsContactsLists) {
            return base.Channel.SELDAREX_DeleteContactsLists(guidToken, guidsContactsLists);
        }

        public System.IAsyncResult BeginSELDAREX_DeleteContactsLists(string guidToken, string[] guidsContactsLists, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_DeleteContactsLists(guidToken, guidsContactsLists, callback, asyncState);
        }

        public DorsaLix.CResult EndSELDAREX_DeleteContactsLists(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_DeleteContactsLists(result);
        }

        public DorsaLix.CResult SELDAREX_SetContactsListsPositions(string guidToken, string[] orderedGuidsContactsLists) {
            return base.Channel.SELDAREX_SetContactsListsPositions(guidToken, orderedGuidsContactsLists);
        }

        public System.IAsyncResult BeginSELDAREX_SetContactsListsPositions(string guidToken, string[] orderedGuidsContactsLists, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetContactsListsPositions(guidToken, orderedGuidsContactsLists, callback, asyncState);
        }

        public DorsaLix.CResult EndSELDAREX_SetContactsListsPositions(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetContactsListsPositions(result);
        }

        public DorsaLix.CContactsList[] SELDAREX_GetPublicContactsLists(string guidToken) {
            return base.Channel.SELDAREX_GetPublicContactsLists(guidToken);
        }

        public System.IAsyncResult BeginSELDAREX_GetPublicContactsLists(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetPublicContactsLists(guidToken, callback, asyncState);
        }

        public DorsaLix.CContactsList[] EndSELDAREX_GetPublicContactsLists(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetPublicContactsLists(result);
        }

        public DorsaLix.CContact[] SELDAREX_GetPeopleByContactsList(string guidToken, string guidContactsList) {
            return base.Channel.SELDAREX_GetPeopleByContactsList(guidToken, guidContactsList);
        }

        public System.IAsyncResult BeginSELDAREX_GetPeopleByContactsList(string guidToken, string guidContactsList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetPeopleByContactsList(guidToken, guidContactsList, callback, asyncState);
        }

        public DorsaLix.CContact[] EndSELDAREX_GetPeopleByContactsList(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetPeopleByContactsList(result);
        }

        public DorsaLix.CContact SELDAREX_AddPersonToContactsList(string guidToken, string guidContactsList, string guidPerson) {
            return base.Channel.SELDAREX_AddPersonToContactsList(guidToken, guidContactsList, guidPerson);
        }

        public System.IAsyncResult BeginSELDAREX_AddPersonToContactsList(string guidToken, string guidContactsList, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_AddPersonToContactsList(guidToken, guidContactsList, guidPerson, callback, asyncState);
        }

        public DorsaLix.CContact EndSELDAREX_AddPersonToContactsList(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_AddPersonToContactsList(result);
        }

        public DorsaLix.CContact SELDAREX_SetPersonContactsLists(string guidToken, string[] guidContactsLists, string guidPerson) {
            return base.Channel.SELDAREX_SetPersonContactsLists(guidToken, guidContactsLists, guidPerson);
        }

        public System.IAsyncResult BeginSELDAREX_SetPersonContactsLists(string guidToken, string[] guidContactsLists, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetPersonContactsLists(guidToken, guidContactsLists, guidPerson, callback, asyncState);
        }

        public DorsaLix.CContact EndSELDAREX_SetPersonContactsLists(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetPersonContactsLists(result);
        }

        public DorsaLix.CContact[] SELDAREX_SetPersonsContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons) {
            return base.Channel.SELDAREX_SetPersonsContactsLists(guidToken, guidContactsLists, guidPersons);
        }

        public System.IAsyncResult BeginSELDAREX_SetPersonsContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetPersonsContactsLists(guidToken, guidContactsLists, guidPersons, callback, asyncState);
        }

        public DorsaLix.CContact[] EndSELDAREX_SetPersonsContactsLists(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetPersonsContactsLists(result);
        }

        public DorsaLix.CContact[] SELDAREX_AddPersonsInContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons) {
            return base.Channel.SELDAREX_AddPersonsInContactsLists(guidToken, guidContactsLists, guidPersons);
        }

        public System.IAsyncResult BeginSELDAREX_AddPersonsInContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_AddPersonsInContactsLists(guidToken, guidContactsLists, guidPersons, callback, asyncState);
        }

        public DorsaLix.CContact[] EndSELDAREX_AddPersonsInContactsLists(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_AddPersonsInContactsLists(result);
        }

        public int SELDAREX_RemovePersonFromContactsList(string guidToken, string guidContactsList, string guidPerson) {
            return base.Channel.SELDAREX_RemovePersonFromContactsList(guidToken, guidContactsList, guidPerson);
        }

        public System.IAsyncResult BeginSELDAREX_RemovePersonFromContactsList(string guidToken, string guidContactsList, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_RemovePersonFromContactsList(guidToken, guidContactsList, guidPerson, callback, asyncState);
        }

        public int EndSELDAREX_RemovePersonFromContactsList(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_RemovePersonFromContactsList(result);
        }

        public int SELDAREX_SavePersonDefaultPhone(string guidToken, string guidPerson, string defaultPhone) {
            return base.Channel.SELDAREX_SavePersonDefaultPhone(guidToken, guidPerson, defaultPhone);
        }

        public System.IAsyncResult BeginSELDAREX_SavePersonDefaultPhone(string guidToken, string guidPerson, string defaultPhone, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SavePersonDefaultPhone(guidToken, guidPerson, defaultPhone, callback, asyncState);
        }

        public int EndSELDAREX_SavePersonDefaultPhone(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SavePersonDefaultPhone(result);
        }

        public int SELDAREX_SavePersonDisplayName(string guidToken, string guidPerson, string displayName) {
            return base.Channel.SELDAREX_SavePersonDisplayName(guidToken, guidPerson, displayName);
        }

        public System.IAsyncResult BeginSELDAREX_SavePersonDisplayName(string guidToken, string guidPerson, string displayName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SavePersonDisplayName(guidToken, guidPerson, displayName, callback, asyncState);
        }

        public int EndSELDAREX_SavePersonDisplayName(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SavePersonDisplayName(result);
        }

        public DorsaLix.CSearchResult SELDAREX_SearchPeople(string guidToken, string search) {
            return base.Channel.SELDAREX_SearchPeople(guidToken, search);
        }

        public System.IAsyncResult BeginSELDAREX_SearchPeople(string guidToken, string search, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SearchPeople(guidToken, search, callback, asyncState);
        }

        public DorsaLix.CSearchResult EndSELDAREX_SearchPeople(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SearchPeople(result);
        }

        public DorsaLix.CSearchResult SELDAREX_SearchPeopleShrinked(string guidToken, string search, string[] keepProperties) {
            return base.Channel.SELDAREX_SearchPeopleShrinked(guidToken, search, keepProperties);
        }

        public System.IAsyncResult BeginSELDAREX_SearchPeopleShrinked(string guidToken, string search, string[] keepProperties, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SearchPeopleShrinked(guidToken, search, keepProperties, callback, asyncState);
        }

        public DorsaLix.CSearchResult EndSELDAREX_SearchPeopleShrinked(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SearchPeopleShrinked(result);
        }

        public DorsaLix.CSearchResult SELDAREX_SearchPeopleAdvanced(string guidToken, string search, string[] guidsDirectories) {
            return base.Channel.SELDAREX_SearchPeopleAdvanced(guidToken, search, guidsDirectories);
        }

        public System.IAsyncResult BeginSELDAREX_SearchPeopleAdvanced(string guidToken, string search, string[] guidsDirectories, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SearchPeopleAdvanced(guidToken, search, guidsDirectories, callback, asyncState);
        }

        public DorsaLix.CSearchResult EndSELDAREX_SearchPeopleAdvanced(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SearchPeopleAdvanced(result);
        }

        public DorsaLix.CContact SELDAREX_GetPerson(string guidToken, string guidPerson) {
            return base.Channel.SELDAREX_GetPerson(guidToken, guidPerson);
        }

        public System.IAsyncResult BeginSELDAREX_GetPerson(string guidToken, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetPerson(guidToken, guidPerson, callback, asyncState);
        }

        public DorsaLix.CContact EndSELDAREX_GetPerson(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetPerson(result);
        }

        public DorsaLix.CContact[] SELDAREX_GetPeople(string guidToken, string[] guidsPeople) {
            return base.Channel.SELDAREX_GetPeople(guidToken, guidsPeople);
        }

        public System.IAsyncResult BeginSELDAREX_GetPeople(string guidToken, string[] guidsPeople, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetPeople(guidToken, guidsPeople, callback, asyncState);
        }

        public DorsaLix.CContact[] EndSELDAREX_GetPeople(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetPeople(result);
        }

        public DorsaLix.CContact[] SELDAREX_GetContactsByPerson(string guidToken, string guidPerson) {
            return base.Channel.SELDAREX_GetContactsByPerson(guidToken, guidPerson);
        }

        public System.IAsyncResult BeginSELDAREX_GetContactsByPerson(string guidToken, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetContactsByPerson(guidToken, guidPerson, callback, asyncState);
        }

        public DorsaLix.CContact[] EndSELDAREX_GetContactsByPerson(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetContactsByPerson(result);
        }

        public DorsaLix.CUserPhone[] SELDAREX_GetUserPhones(string guidToken) {
            return base.Channel.SELDAREX_GetUserPhones(guidToken);
        }

        public System.IAsyncResult BeginSELDAREX_GetUserPhones(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetUserPhones(guidToken, callback, asyncState);
        }

        public DorsaLix.CUserPhone[] EndSELDAREX_GetUserPhones(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetUserPhones(result);
        }

        public DorsaLix.CResult<DorsaLix.CUserPhone> SELDAREX_SaveUserPhone(string guidToken, DorsaLix.CUserPhone userPhone) {
            return base.Channel.SELDAREX_SaveUserPhone(guidToken, userPhone);
        }

        public System.IAsyncResult BeginSELDAREX_SaveUserPhone(string guidToken, DorsaLix.CUserPhone userPhone, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SaveUserPhone(guidToken, userPhone, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CUserPhone> EndSELDAREX_SaveUserPhone(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SaveUserPhone(result);
        }

        public DorsaLix.CResult SELDAREX_DeleteUserPhone(string guidToken, string guidUserPhone) {
            return base.Channel.SELDAREX_DeleteUserPhone(guidToken, guidUserPhone);
        }

        public System.IAsyncResult BeginSELDAREX_DeleteUserPhone(string guidToken, string guidUserPhone, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_DeleteUserPhone(guidToken, guidUserPhone, callback, asyncState);
        }

        public DorsaLix.CResult EndSELDAREX_DeleteUserPhone(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_DeleteUserPhone(result);
        }

        public DorsaLix.CNotification[] SELDAREX_GetMyNotifications(string guidToken) {
            return base.Channel.SELDAREX_GetMyNotifications(guidToken);
        }

        public System.IAsyncResult BeginSELDAREX_GetMyNotifications(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyNotifications(guidToken, callback, asyncState);
        }

        public DorsaLix.CNotification[] EndSELDAREX_GetMyNotifications(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyNotifications(result);
        }

        public DorsaLix.CResult SELDAREX_SendEmailTo(string guidToken, string emailTo, string contactNameTo, string subject, string text, bool isHtml = true) {
            return base.Channel.SELDAREX_SendEmailTo(guidToken, emailTo, contactNameTo, subject, text, isHtml);
        }

        public System.IAsyncResult BeginSELDAREX_SendEmailTo(string guidToken, string emailTo, string contactNameTo, string subject, string text, bool isHtml, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SendEmailTo(guidToken, emailTo, contactNameTo, subject, text, isHtml, callback, asyncState);
        }

        public DorsaLix.CResult EndSELDAREX_SendEmailTo(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SendEmailTo(result);
        }
    }
}
