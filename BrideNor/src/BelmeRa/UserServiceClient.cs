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

        public DorsaLix.CDocument[] TWS_GetNewDocuments(string guidToken) {
            return base.Channel.TWS_GetNewDocuments(guidToken);
        }

        public System.IAsyncResult BeginTWS_GetNewDocuments(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetNewDocuments(guidToken, callback, asyncState);
        }

        public DorsaLix.CDocument[] EndTWS_GetNewDocuments(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetNewDocuments(result);
        }

        public DorsaLix.CNotification[] TWS_GetNotificationViews(string guidToken) {
            return base.Channel.TWS_GetNotificationViews(guidToken);
        }

        public System.IAsyncResult BeginTWS_GetNotificationViews(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetNotificationViews(guidToken, callback, asyncState);
        }

        public DorsaLix.CNotification[] EndTWS_GetNotificationViews(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetNotificationViews(result);
        }

        public DorsaLix.CResult TWS_AcknowledgeNotifications(string guidToken, string[] guidsNotifications) {
            return base.Channel.TWS_AcknowledgeNotifications(guidToken, guidsNotifications);
        }

        public System.IAsyncResult BeginTWS_AcknowledgeNotifications(string guidToken, string[] guidsNotifications, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_AcknowledgeNotifications(guidToken, guidsNotifications, callback, asyncState);
        }

        public DorsaLix.CResult EndTWS_AcknowledgeNotifications(System.IAsyncResult result) {
            return base.Channel.EndTWS_AcknowledgeNotifications(result);
        }

        public DorsaLix.CResult TWS_SendNotification(string guidToken, DorsaLix.CNotification notification, bool includeOwner) {
            return base.Channel.TWS_SendNotification(guidToken, notification, includeOwner);
        }

        public System.IAsyncResult BeginTWS_SendNotification(string guidToken, DorsaLix.CNotification notification, bool includeOwner, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SendNotification(guidToken, notification, includeOwner, callback, asyncState);
        }

        public DorsaLix.CResult EndTWS_SendNotification(System.IAsyncResult result) {
            return base.Channel.EndTWS_SendNotification(result);
        }

        public DorsaLix.CUserPresence[] TWS_GetUserPresences(string guidToken) {
            return base.Channel.TWS_GetUserPresences(guidToken);
        }

        public System.IAsyncResult BeginTWS_GetUserPresences(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetUserPresences(guidToken, callback, asyncState);
        }

        public DorsaLix.CUserPresence[] EndTWS_GetUserPresences(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetUserPresences(result);
        }

        public DorsaLix.CResult<DorsaLix.CUserPresence> TWS_SaveUserPresence(string guidToken, DorsaLix.CUserPresence userPresence) {
            return base.Channel.TWS_SaveUserPresence(guidToken, userPresence);
        }

        public System.IAsyncResult BeginTWS_SaveUserPresence(string guidToken, DorsaLix.CUserPresence userPresence, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveUserPresence(guidToken, userPresence, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CUserPresence> EndTWS_SaveUserPresence(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveUserPresence(result);
        }

        public DorsaLix.CResult TWS_DeleteUserPresences(string guidToken, string[] guidsUserPresences) {
            return base.Channel.TWS_DeleteUserPresences(guidToken, guidsUserPresences);
        }

        public System.IAsyncResult BeginTWS_DeleteUserPresences(string guidToken, string[] guidsUserPresences, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteUserPresences(guidToken, guidsUserPresences, callback, asyncState);
        }

        public DorsaLix.CResult EndTWS_DeleteUserPresences(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteUserPresences(result);
        }

        public bool TWS_IsUserAuthorizedToCallLog(string guidUserRequester, string guidPerson) {
            return base.Channel.TWS_IsUserAuthorizedToCallLog(guidUserRequester, guidPerson);
        }

        public System.IAsyncResult BeginTWS_IsUserAuthorizedToCallLog(string guidUserRequester, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_IsUserAuthorizedToCallLog(guidUserRequester, guidPerson, callback, asyncState);
        }

        public bool EndTWS_IsUserAuthorizedToCallLog(System.IAsyncResult result) {
            return base.Channel.EndTWS_IsUserAuthorizedToCallLog(result);
        }

        public DorsaLix.CResult<DorsaLix.CConfigStandalone> TWS_SaveConfigStandalone(DorsaLix.CConfigStandalone config) {
            return base.Channel.TWS_SaveConfigStandalone(config);
        }

        public System.IAsyncResult BeginTWS_SaveConfigStandalone(DorsaLix.CConfigStandalone config, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveConfigStandalone(config, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CConfigStandalone> EndTWS_SaveConfigStandalone(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveConfigStandalone(result);
        }

        public DorsaLix.CConfigStandalone TWS_GetConfigStandalone() {
            return base.Channel.TWS_GetConfigStandalone();
        }

        public System.IAsyncResult BeginTWS_GetConfigStandalone(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetConfigStandalone(callback, asyncState);
        }

        public DorsaLix.CConfigStandalone EndTWS_GetConfigStandalone(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetConfigStandalone(result);
        }

        public DorsaLix.CResult TWS_StoreFile(string guid, string filePath) {
            return base.Channel.TWS_StoreFile(guid, filePath);
        }

        public System.IAsyncResult BeginTWS_StoreFile(string guid, string filePath, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_StoreFile(guid, filePath, callback, asyncState);
        }

        public DorsaLix.CResult EndTWS_StoreFile(System.IAsyncResult result) {
            return base.Channel.EndTWS_StoreFile(result);
        }

        public DorsaLix.CResult<string> TWS_GetFile(string guid) {
            return base.Channel.TWS_GetFile(guid);
        }

        public System.IAsyncResult BeginTWS_GetFile(string guid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetFile(guid, callback, asyncState);
        }

        public DorsaLix.CResult<string> EndTWS_GetFile(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetFile(result);
        }

        public DorsaLix.CResult<DorsaLix.CPbxLink> TWS_GetPbxLinkByGuid(string pbxLinkGuid) {
            return base.Channel.TWS_GetPbxLinkByGuid(pbxLinkGuid);
        }

        public System.IAsyncResult BeginTWS_GetPbxLinkByGuid(string pbxLinkGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetPbxLinkByGuid(pbxLinkGuid, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CPbxLink> EndTWS_GetPbxLinkByGuid(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetPbxLinkByGuid(result);
        }

        public DorsaLix.CResult TWS_SetDeviceAdminInfo(string guidToken, string deviceNumber, string adminUsername, string adminPassword) {
            return base.Channel.TWS_SetDeviceAdminInfo(guidToken, deviceNumber, adminUsername, adminPassword);
        }

        public System.IAsyncResult BeginTWS_SetDeviceAdminInfo(string guidToken, string deviceNumber, string adminUsername, string adminPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetDeviceAdminInfo(guidToken, deviceNumber, adminUsername, adminPassword, callback, asyncState);
        }

        public DorsaLix.CResult EndTWS_SetDeviceAdminInfo(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetDeviceAdminInfo(result);
        }

        public DorsaLix.CResult TWS_SetDeviceIp(string guidToken, string deviceNumber, string ip) {
            return base.Channel.TWS_SetDeviceIp(guidToken, deviceNumber, ip);
        }

        public System.IAsyncResult BeginTWS_SetDeviceIp(string guidToken, string deviceNumber, string ip, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetDeviceIp(guidToken, deviceNumber, ip, callback, asyncState);
        }

        public DorsaLix.CResult EndTWS_SetDeviceIp(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetDeviceIp(result);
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

        public DorsaLix.CApplication[] TWS_GetAllApplications(string guidToken) {
            return base.Channel.TWS_GetAllApplications(guidToken);
        }

        public System.IAsyncResult BeginTWS_GetAllApplications(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetAllApplications(guidToken, callback, asyncState);
        }

        public DorsaLix.CApplication[] EndTWS_GetAllApplications(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetAllApplications(result);
        }

        public DorsaLix.CMiniParameter TWS_GetMiniParameter(string guidToken, string parameterName, string domainGuid) {
            return base.Channel.TWS_GetMiniParameter(guidToken, parameterName, domainGuid);
        }

        public System.IAsyncResult BeginTWS_GetMiniParameter(string guidToken, string parameterName, string domainGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMiniParameter(guidToken, parameterName, domainGuid, callback, asyncState);
        }

        public DorsaLix.CMiniParameter EndTWS_GetMiniParameter(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMiniParameter(result);
        }

        public DorsaLix.CResult TWS_SetMiniParameter(string guidToken, DorsaLix.CMiniParameter miniParameter) {
            return base.Channel.TWS_SetMiniParameter(guidToken, miniParameter);
        }

        public System.IAsyncResult BeginTWS_SetMiniParameter(string guidToken, DorsaLix.CMiniParameter miniParameter, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetMiniParameter(guidToken, miniParameter, callback, asyncState);
        }

        public DorsaLix.CResult EndTWS_SetMiniParameter(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetMiniParameter(result);
        }

        public string TWS_Test(string username) {
            return base.Channel.TWS_Test(username);
        }

        public System.IAsyncResult BeginTWS_Test(string username, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_Test(username, callback, asyncState);
        }

        public string EndTWS_Test(System.IAsyncResult result) {
            return base.Channel.EndTWS_Test(result);
        }

        public DorsaLix.CAutoConnectInfos TWS_GetAutoConnectInfos(string username) {
            return base.Channel.TWS_GetAutoConnectInfos(username);
        }

        public System.IAsyncResult BeginTWS_GetAutoConnectInfos(string username, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetAutoConnectInfos(username, callback, asyncState);
        }

        public DorsaLix.CAutoConnectInfos EndTWS_GetAutoConnectInfos(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetAutoConnectInfos(result);
        }

        public DorsaLix.CToken TWS_GetMyToken(string username, string password) {
            return base.Channel.TWS_GetMyToken(username, password);
        }

        public System.IAsyncResult BeginTWS_GetMyToken(string username, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyToken(username, password, callback, asyncState);
        }

        public DorsaLix.CToken EndTWS_GetMyToken(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyToken(result);
        }

        public DorsaLix.CResult<DorsaLix.CToken> TWS_GetMyToken2(string apiKey, string username, string password) {
            return base.Channel.TWS_GetMyToken2(apiKey, username, password);
        }

        public System.IAsyncResult BeginTWS_GetMyToken2(string apiKey, string username, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyToken2(apiKey, username, password, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CToken> EndTWS_GetMyToken2(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyToken2(result);
        }

        public DorsaLix.CResult<DorsaLix.CToken> TWS_GetMyTokenAdmin(string apiKey, string adminUsername, string adminPassword, string username) {
            return base.Channel.TWS_GetMyTokenAdmin(apiKey, adminUsername, adminPassword, username);
        }

        public System.IAsyncResult BeginTWS_GetMyTokenAdmin(string apiKey, string adminUsername, string adminPassword, string username, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyTokenAdmin(apiKey, adminUsername, adminPassword, username, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CToken> EndTWS_GetMyTokenAdmin(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyTokenAdmin(result);
        }

        public DorsaLix.CUserProfile TWS_GetMyProfile(string guidToken) {
            return base.Channel.TWS_GetMyProfile(guidToken);
        }

        public System.IAsyncResult BeginTWS_GetMyProfile(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyProfile(guidToken, callback, asyncState);
        }

        public DorsaLix.CUserProfile EndTWS_GetMyProfile(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyProfile(result);
        }

        public DorsaLix.CUserProfile TWS_GetMyProfileByVersion(string guidToken, string appVersion) {
            return base.Channel.TWS_GetMyProfileByVersion(guidToken, appVersion);
        }

        public System.IAsyncResult BeginTWS_GetMyProfileByVersion(string guidToken, string appVersion, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyProfileByVersion(guidToken, appVersion, callback, asyncState);
        }

        public DorsaLix.CUserProfile EndTWS_GetMyProfileByVersion(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyProfileByVersion(result);
        }

        public DorsaLix.CUserProfile TWS_GetMyPorfileLite(string guidToken) {
            return base.Channel.TWS_GetMyPorfileLite(guidToken);
        }

        public System.IAsyncResult BeginTWS_GetMyPorfileLite(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyPorfileLite(guidToken, callback, asyncState);
        }

        public DorsaLix.CUserProfile EndTWS_GetMyPorfileLite(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyPorfileLite(result);
        }

        public DorsaLix.CContact TWS_GetMyUser(string guidToken) {
            return base.Channel.TWS_GetMyUser(guidToken);
        }

        public System.IAsyncResult BeginTWS_GetMyUser(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyUser(guidToken, callback, asyncState);
        }

        public DorsaLix.CContact EndTWS_GetMyUser(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyUser(result);
        }

        public string TWS_KeepAlive() {
            return base.Channel.TWS_KeepAlive();
        }

        public System.IAsyncResult BeginTWS_KeepAlive(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_KeepAlive(callback, asyncState);
        }

        public string EndTWS_KeepAlive(System.IAsyncResult result) {
            return base.Channel.EndTWS_KeepAlive(result);
        }

        public string TWS_GetMyApplicationPages(string guidToken) {
            return base.Channel.TWS_GetMyApplicationPages(guidToken);
        }

        public System.IAsyncResult BeginTWS_GetMyApplicationPages(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyApplicationPages(guidToken, callback, asyncState);
        }

        public string EndTWS_GetMyApplicationPages(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyApplicationPages(result);
        }

        public int TWS_SetParametersForUser(string guidToken, DorsaLix.CMiniParameter[] miniParameters) {
            return base.Channel.TWS_SetParametersForUser(guidToken, miniParameters);
        }

        public System.IAsyncResult BeginTWS_SetParametersForUser(string guidToken, DorsaLix.CMiniParameter[] miniParameters, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetParametersForUser(guidToken, miniParameters, callback, asyncState);
        }

        public int EndTWS_SetParametersForUser(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetParametersForUser(result);
        }

        public DorsaLix.CContactsList[] TWS_GetMyContactsLists(string guidToken) {
            return base.Channel.TWS_GetMyContactsLists(guidToken);
        }

        public System.IAsyncResult BeginTWS_GetMyContactsLists(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyContactsLists(guidToken, callback, asyncState);
        }

        public DorsaLix.CContactsList[] EndTWS_GetMyContactsLists(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyContactsLists(result);
        }

        public DorsaLix.CContact[] TWS_GetMyPeople(string guidToken) {
            return base.Channel.TWS_GetMyPeople(guidToken);
        }

        public System.IAsyncResult BeginTWS_GetMyPeople(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyPeople(guidToken, callback, asyncState);
        }

        public DorsaLix.CContact[] EndTWS_GetMyPeople(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyPeople(result);
        }

        public DorsaLix.CDirectory[] TWS_GetMyDirectories(string guidToken) {
            return base.Channel.TWS_GetMyDirectories(guidToken);
        }

        public System.IAsyncResult BeginTWS_GetMyDirectories(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyDirectories(guidToken, callback, asyncState);
        }

        public DorsaLix.CDirectory[] EndTWS_GetMyDirectories(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyDirectories(result);
        }

        public DorsaLix.CCollaborationServer[] TWS_GetMyCollaborations(string guidToken) {
            return base.Channel.TWS_GetMyCollaborations(guidToken);
        }

        public System.IAsyncResult BeginTWS_GetMyCollaborations(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyCollaborations(guidToken, callback, asyncState);
        }

        public DorsaLix.CCollaborationServer[] EndTWS_GetMyCollaborations(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyCollaborations(result);
        }

        public string TWS_GetMyAlerter(string guidToken) {
            return base.Channel.TWS_GetMyAlerter(guidToken);
        }

        public System.IAsyncResult BeginTWS_GetMyAlerter(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyAlerter(guidToken, callback, asyncState);
        }

        public string EndTWS_GetMyAlerter(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyAlerter(result);
        }

        public DorsaLix.CProfile[] TWS_GetProfiles(string guidToken) {
            return base.Channel.TWS_GetProfiles(guidToken);
        }

        public System.IAsyncResult BeginTWS_GetProfiles(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetProfiles(guidToken, callback, asyncState);
        }

        public DorsaLix.CProfile[] EndTWS_GetProfiles(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetProfiles(result);
        }

        public DorsaLix.CResult TWS_SetActiveProfile(string guidToken, string guidProfile) {
            return base.Channel.TWS_SetActiveProfile(guidToken, guidProfile);
        }

        public System.IAsyncResult BeginTWS_SetActiveProfile(string guidToken, string guidProfile, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetActiveProfile(guidToken, guidProfile, callback, asyncState);
        }

        public DorsaLix.CResult EndTWS_SetActiveProfile(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetActiveProfile(result);
        }

        public DorsaLix.CResult<DorsaLix.CProfile> TWS_SaveProfile(string guidToken, DorsaLix.CProfile profile) {
            return base.Channel.TWS_SaveProfile(guidToken, profile);
        }

        public System.IAsyncResult BeginTWS_SaveProfile(string guidToken, DorsaLix.CProfile profile, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveProfile(guidToken, profile, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CProfile> EndTWS_SaveProfile(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveProfile(result);
        }

        public DorsaLix.CResult TWS_DeleteProfile(string guidToken, string guidProfile) {
            return base.Channel.TWS_DeleteProfile(guidToken, guidProfile);
        }

        public System.IAsyncResult BeginTWS_DeleteProfile(string guidToken, string guidProfile, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteProfile(guidToken, guidProfile, callback, asyncState);
        }

        public DorsaLix.CResult EndTWS_DeleteProfile(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteProfile(result);
        }

        public DorsaLix.CResult<DorsaLix.CContact> TWS_SaveContact(string guidToken, DorsaLix.CContact contact) {
            return base.Channel.TWS_SaveContact(guidToken, contact);
        }

        public System.IAsyncResult BeginTWS_SaveContact(string guidToken, DorsaLix.CContact contact, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveContact(guidToken, contact, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CContact> EndTWS_SaveContact(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveContact(result);
        }

        public DorsaLix.CResult TWS_DeleteContact(string guidToken, string guidContact) {
            return base.Channel.TWS_DeleteContact(guidToken, guidContact);
        }

        public System.IAsyncResult BeginTWS_DeleteContact(string guidToken, string guidContact, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteContact(guidToken, guidContact, callback, asyncState);
        }

        public DorsaLix.CResult EndTWS_DeleteContact(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteContact(result);
        }

        public DorsaLix.CContact[] TWS_GetContactsByDirectory(string guidToken, string guidDirectory) {
            return base.Channel.TWS_GetContactsByDirectory(guidToken, guidDirectory);
        }

        public System.IAsyncResult BeginTWS_GetContactsByDirectory(string guidToken, string guidDirectory, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetContactsByDirectory(guidToken, guidDirectory, callback, asyncState);
        }

        public DorsaLix.CContact[] EndTWS_GetContactsByDirectory(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetContactsByDirectory(result);
        }

        public DorsaLix.CContact[] TWS_GetPeopleByDirectory(string guidToken, string guidDirectory) {
            return base.Channel.TWS_GetPeopleByDirectory(guidToken, guidDirectory);
        }

        public System.IAsyncResult BeginTWS_GetPeopleByDirectory(string guidToken, string guidDirectory, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetPeopleByDirectory(guidToken, guidDirectory, callback, asyncState);
        }

        public DorsaLix.CContact[] EndTWS_GetPeopleByDirectory(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetPeopleByDirectory(result);
        }

        public DorsaLix.CResult TWS_SetUserCulture(string guidToken, string newCulture) {
            return base.Channel.TWS_SetUserCulture(guidToken, newCulture);
        }

        public System.IAsyncResult BeginTWS_SetUserCulture(string guidToken, string newCulture, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetUserCulture(guidToken, newCulture, callback, asyncState);
        }

        public DorsaLix.CResult EndTWS_SetUserCulture(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetUserCulture(result);
        }

        public DorsaLix.CResult TWS_SetUserDevicePassword(string guidToken, string deviceNumber, string newPassword) {
            return base.Channel.TWS_SetUserDevicePassword(guidToken, deviceNumber, newPassword);
        }

        public System.IAsyncResult BeginTWS_SetUserDevicePassword(string guidToken, string deviceNumber, string newPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetUserDevicePassword(guidToken, deviceNumber, newPassword, callback, asyncState);
        }

        public DorsaLix.CResult EndTWS_SetUserDevicePassword(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetUserDevicePassword(result);
        }

        public DorsaLix.CResult<DorsaLix.CDeviceInfos> TWS_GetUserDevicePassword(string guidToken, string deviceNumber, string newPassword) {
            return base.Channel.TWS_GetUserDevicePassword(guidToken, deviceNumber, newPassword);
        }

        public System.IAsyncResult BeginTWS_GetUserDevicePassword(string guidToken, string deviceNumber, string newPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetUserDevicePassword(guidToken, deviceNumber, newPassword, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CDeviceInfos> EndTWS_GetUserDevicePassword(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetUserDevicePassword(result);
        }

        public DorsaLix.Artifacts.CDevicePbxLink TWS_GetDevicePbxLink(string guidToken) {
            return base.Channel.TWS_GetDevicePbxLink(guidToken);
        }

        public System.IAsyncResult BeginTWS_GetDevicePbxLink(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetDevicePbxLink(guidToken, callback, asyncState);
        }

        public DorsaLix.Artifacts.CDevicePbxLink EndTWS_GetDevicePbxLink(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetDevicePbxLink(result);
        }

        public DorsaLix.CResult TWS_SetUserPassword(string guidToken, string newPassword) {
            return base.Channel.TWS_SetUserPassword(guidToken, newPassword);
        }

        public System.IAsyncResult BeginTWS_SetUserPassword(string guidToken, string newPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetUserPassword(guidToken, newPassword, callback, asyncState);
        }

        public DorsaLix.CResult EndTWS_SetUserPassword(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetUserPassword(result);
        }

        public DorsaLix.CResult TWS_GenerateUserPassword(string username) {
            return base.Channel.TWS_GenerateUserPassword(username);
        }

        public System.IAsyncResult BeginTWS_GenerateUserPassword(string username, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GenerateUserPassword(username, callback, asyncState);
        }

        public DorsaLix.CResult EndTWS_GenerateUserPassword(System.IAsyncResult result) {
            return base.Channel.EndTWS_GenerateUserPassword(result);
        }

        public DorsaLix.CResult TWS_SetUserVoicemailPassword(string guidToken, string newVoiceMailPassword) {
            return base.Channel.TWS_SetUserVoicemailPassword(guidToken, newVoiceMailPassword);
        }

        public System.IAsyncResult BeginTWS_SetUserVoicemailPassword(string guidToken, string newVoiceMailPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetUserVoicemailPassword(guidToken, newVoiceMailPassword, callback, asyncState);
        }

        public DorsaLix.CResult EndTWS_SetUserVoicemailPassword(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetUserVoicemailPassword(result);
        }

        public DorsaLix.CResult TWS_SetUserPresence(string guidToken, DorsaLix.CPresenceInfo presence) {
            return base.Channel.TWS_SetUserPresence(guidToken, presence);
        }

        public System.IAsyncResult BeginTWS_SetUserPresence(string guidToken, DorsaLix.CPresenceInfo presence, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetUserPresence(guidToken, presence, callback, asyncState);
        }

        public DorsaLix.CResult EndTWS_SetUserPresence(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetUserPresence(result);
        }

        public string TWS_SetUserPicture2(string guidToken, DorsaLix.CContactPicture picture) {
            return base.Channel.TWS_SetUserPicture2(guidToken, picture);
        }

        public System.IAsyncResult BeginTWS_SetUserPicture2(string guidToken, DorsaLix.CContactPicture picture, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetUserPicture2(guidToken, picture, callback, asyncState);
        }

        public string EndTWS_SetUserPicture2(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetUserPicture2(result);
        }

        public string TWS_SetUserPicture(string guidToken, byte[] picture) {
            return base.Channel.TWS_SetUserPicture(guidToken, picture);
        }

        public System.IAsyncResult BeginTWS_SetUserPicture(string guidToken, byte[] picture, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetUserPicture(guidToken, picture, callback, asyncState);
        }

        public string EndTWS_SetUserPicture(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetUserPicture(result);
        }

        public string TWS_SetContactPicture(string guidToken, string guidContact, byte[] pictureData, string format) {
            return base.Channel.TWS_SetContactPicture(guidToken, guidContact, pictureData, format);
        }

        public System.IAsyncResult BeginTWS_SetContactPicture(string guidToken, string guidContact, byte[] pictureData, string format, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetContactPicture(guidToken, guidContact, pictureData, format, callback, asyncState);
        }

        public string EndTWS_SetContactPicture(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetContactPicture(result);
        }

        public DorsaLix.CContactPicture[] TWS_GetPictures(string guidToken, string guidPerson) {
            return base.Channel.TWS_GetPictures(guidToken, guidPerson);
        }

        public System.IAsyncResult BeginTWS_GetPictures(string guidToken, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetPictures(guidToken, guidPerson, callback, asyncState);
        }

        public DorsaLix.CContactPicture[] EndTWS_GetPictures(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetPictures(result);
        }

        public DorsaLix.CResult TWS_SetDefaultPhone(string guidToken, string guidPerson, string defaultPhoneKey) {
            return base.Channel.TWS_SetDefaultPhone(guidToken, guidPerson, defaultPhoneKey);
        }

        public System.IAsyncResult BeginTWS_SetDefaultPhone(string guidToken, string guidPerson, string defaultPhoneKey, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetDefaultPhone(guidToken, guidPerson, defaultPhoneKey, callback, asyncState);
        }

        public DorsaLix.CResult EndTWS_SetDefaultPhone(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetDefaultPhone(result);
        }

        public DorsaLix.CCollaborationInfos[] TWS_GetCollaborationInfos(string guidToken) {
            return base.Channel.TWS_GetCollaborationInfos(guidToken);
        }

        public System.IAsyncResult BeginTWS_GetCollaborationInfos(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetCollaborationInfos(guidToken, callback, asyncState);
        }

        public DorsaLix.CCollaborationInfos[] EndTWS_GetCollaborationInfos(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetCollaborationInfos(result);
        }

        public DorsaLix.CResult TWS_SetCollaborationInfos(string guidToken, DorsaLix.CCollaborationInfos collaborationInfos) {
            return base.Channel.TWS_SetCollaborationInfos(guidToken, collaborationInfos);
        }

        public System.IAsyncResult BeginTWS_SetCollaborationInfos(string guidToken, DorsaLix.CCollaborationInfos collaborationInfos, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetCollaborationInfos(guidToken, collaborationInfos, callback, asyncState);
        }

        public DorsaLix.CResult EndTWS_SetCollaborationInfos(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetCollaborationInfos(result);
        }

        public DorsaLix.CResult<DorsaLix.CCollaborationInfos> TWS_SaveCollaborationInfos(string guidToken, DorsaLix.CCollaborationInfos collaborationInfos) {
            return base.Channel.TWS_SaveCollaborationInfos(guidToken, collaborationInfos);
        }

        public System.IAsyncResult BeginTWS_SaveCollaborationInfos(string guidToken, DorsaLix.CCollaborationInfos collaborationInfos, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveCollaborationInfos(guidToken, collaborationInfos, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CCollaborationInfos> EndTWS_SaveCollaborationInfos(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveCollaborationInfos(result);
        }

        public DorsaLix.CContactsList TWS_SaveContactsList(string guidToken, DorsaLix.CContactsList contactsList) {
            return base.Channel.TWS_SaveContactsList(guidToken, contactsList);
        }

        public System.IAsyncResult BeginTWS_SaveContactsList(string guidToken, DorsaLix.CContactsList contactsList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveContactsList(guidToken, contactsList, callback, asyncState);
        }

        public DorsaLix.CContactsList EndTWS_SaveContactsList(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveContactsList(result);
        }

        public DorsaLix.CContactsList[] TWS_SaveContactsLists(string guidToken, DorsaLix.CContactsList[] contactsLists) {
            return base.Channel.TWS_SaveContactsLists(guidToken, contactsLists);
        }

        public System.IAsyncResult BeginTWS_SaveContactsLists(string guidToken, DorsaLix.CContactsList[] contactsLists, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveContactsLists(guidToken, contactsLists, callback, asyncState);
        }

        public DorsaLix.CContactsList[] EndTWS_SaveContactsLists(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveContactsLists(result);
        }

        public DorsaLix.CResult TWS_DeleteContactsLists(string guidToken, string[] guidsContactsLists) {
            return base.Channel.TWS_DeleteContactsLists(guidToken, guidsContactsLists);
        }

        public System.IAsyncResult BeginTWS_DeleteContactsLists(string guidToken, string[] guidsContactsLists, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteContactsLists(guidToken, guidsContactsLists, callback, asyncState);
        }

        public DorsaLix.CResult EndTWS_DeleteContactsLists(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteContactsLists(result);
        }

        public DorsaLix.CResult TWS_SetContactsListsPositions(string guidToken, string[] orderedGuidsContactsLists) {
            return base.Channel.TWS_SetContactsListsPositions(guidToken, orderedGuidsContactsLists);
        }

        public System.IAsyncResult BeginTWS_SetContactsListsPositions(string guidToken, string[] orderedGuidsContactsLists, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetContactsListsPositions(guidToken, orderedGuidsContactsLists, callback, asyncState);
        }

        public DorsaLix.CResult EndTWS_SetContactsListsPositions(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetContactsListsPositions(result);
        }

        public DorsaLix.CContactsList[] TWS_GetPublicContactsLists(string guidToken) {
            return base.Channel.TWS_GetPublicContactsLists(guidToken);
        }

        public System.IAsyncResult BeginTWS_GetPublicContactsLists(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetPublicContactsLists(guidToken, callback, asyncState);
        }

        public DorsaLix.CContactsList[] EndTWS_GetPublicContactsLists(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetPublicContactsLists(result);
        }

        public DorsaLix.CContact[] TWS_GetPeopleByContactsList(string guidToken, string guidContactsList) {
            return base.Channel.TWS_GetPeopleByContactsList(guidToken, guidContactsList);
        }

        public System.IAsyncResult BeginTWS_GetPeopleByContactsList(string guidToken, string guidContactsList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetPeopleByContactsList(guidToken, guidContactsList, callback, asyncState);
        }

        public DorsaLix.CContact[] EndTWS_GetPeopleByContactsList(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetPeopleByContactsList(result);
        }

        public DorsaLix.CContact TWS_AddPersonToContactsList(string guidToken, string guidContactsList, string guidPerson) {
            return base.Channel.TWS_AddPersonToContactsList(guidToken, guidContactsList, guidPerson);
        }

        public System.IAsyncResult BeginTWS_AddPersonToContactsList(string guidToken, string guidContactsList, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_AddPersonToContactsList(guidToken, guidContactsList, guidPerson, callback, asyncState);
        }

        public DorsaLix.CContact EndTWS_AddPersonToContactsList(System.IAsyncResult result) {
            return base.Channel.EndTWS_AddPersonToContactsList(result);
        }

        public DorsaLix.CContact TWS_SetPersonContactsLists(string guidToken, string[] guidContactsLists, string guidPerson) {
            return base.Channel.TWS_SetPersonContactsLists(guidToken, guidContactsLists, guidPerson);
        }

        public System.IAsyncResult BeginTWS_SetPersonContactsLists(string guidToken, string[] guidContactsLists, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetPersonContactsLists(guidToken, guidContactsLists, guidPerson, callback, asyncState);
        }

        public DorsaLix.CContact EndTWS_SetPersonContactsLists(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetPersonContactsLists(result);
        }

        public DorsaLix.CContact[] TWS_SetPersonsContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons) {
            return base.Channel.TWS_SetPersonsContactsLists(guidToken, guidContactsLists, guidPersons);
        }

        public System.IAsyncResult BeginTWS_SetPersonsContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetPersonsContactsLists(guidToken, guidContactsLists, guidPersons, callback, asyncState);
        }

        public DorsaLix.CContact[] EndTWS_SetPersonsContactsLists(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetPersonsContactsLists(result);
        }

        public DorsaLix.CContact[] TWS_AddPersonsInContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons) {
            return base.Channel.TWS_AddPersonsInContactsLists(guidToken, guidContactsLists, guidPersons);
        }

        public System.IAsyncResult BeginTWS_AddPersonsInContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_AddPersonsInContactsLists(guidToken, guidContactsLists, guidPersons, callback, asyncState);
        }

        public DorsaLix.CContact[] EndTWS_AddPersonsInContactsLists(System.IAsyncResult result) {
            return base.Channel.EndTWS_AddPersonsInContactsLists(result);
        }

        public int TWS_RemovePersonFromContactsList(string guidToken, string guidContactsList, string guidPerson) {
            return base.Channel.TWS_RemovePersonFromContactsList(guidToken, guidContactsList, guidPerson);
        }

        public System.IAsyncResult BeginTWS_RemovePersonFromContactsList(string guidToken, string guidContactsList, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_RemovePersonFromContactsList(guidToken, guidContactsList, guidPerson, callback, asyncState);
        }

        public int EndTWS_RemovePersonFromContactsList(System.IAsyncResult result) {
            return base.Channel.EndTWS_RemovePersonFromContactsList(result);
        }

        public int TWS_SavePersonDefaultPhone(string guidToken, string guidPerson, string defaultPhone) {
            return base.Channel.TWS_SavePersonDefaultPhone(guidToken, guidPerson, defaultPhone);
        }

        public System.IAsyncResult BeginTWS_SavePersonDefaultPhone(string guidToken, string guidPerson, string defaultPhone, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SavePersonDefaultPhone(guidToken, guidPerson, defaultPhone, callback, asyncState);
        }

        public int EndTWS_SavePersonDefaultPhone(System.IAsyncResult result) {
            return base.Channel.EndTWS_SavePersonDefaultPhone(result);
        }

        public int TWS_SavePersonDisplayName(string guidToken, string guidPerson, string displayName) {
            return base.Channel.TWS_SavePersonDisplayName(guidToken, guidPerson, displayName);
        }

        public System.IAsyncResult BeginTWS_SavePersonDisplayName(string guidToken, string guidPerson, string displayName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SavePersonDisplayName(guidToken, guidPerson, displayName, callback, asyncState);
        }

        public int EndTWS_SavePersonDisplayName(System.IAsyncResult result) {
            return base.Channel.EndTWS_SavePersonDisplayName(result);
        }

        public DorsaLix.CSearchResult TWS_SearchPeople(string guidToken, string search) {
            return base.Channel.TWS_SearchPeople(guidToken, search);
        }

        public System.IAsyncResult BeginTWS_SearchPeople(string guidToken, string search, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SearchPeople(guidToken, search, callback, asyncState);
        }

        public DorsaLix.CSearchResult EndTWS_SearchPeople(System.IAsyncResult result) {
            return base.Channel.EndTWS_SearchPeople(result);
        }

        public DorsaLix.CSearchResult TWS_SearchPeopleShrinked(string guidToken, string search, string[] keepProperties) {
            return base.Channel.TWS_SearchPeopleShrinked(guidToken, search, keepProperties);
        }

        public System.IAsyncResult BeginTWS_SearchPeopleShrinked(string guidToken, string search, string[] keepProperties, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SearchPeopleShrinked(guidToken, search, keepProperties, callback, asyncState);
        }

        public DorsaLix.CSearchResult EndTWS_SearchPeopleShrinked(System.IAsyncResult result) {
            return base.Channel.EndTWS_SearchPeopleShrinked(result);
        }

        public DorsaLix.CSearchResult TWS_SearchPeopleAdvanced(string guidToken, string search, string[] guidsDirectories) {
            return base.Channel.TWS_SearchPeopleAdvanced(guidToken, search, guidsDirectories);
        }

        public System.IAsyncResult BeginTWS_SearchPeopleAdvanced(string guidToken, string search, string[] guidsDirectories, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SearchPeopleAdvanced(guidToken, search, guidsDirectories, callback, asyncState);
        }

        public DorsaLix.CSearchResult EndTWS_SearchPeopleAdvanced(System.IAsyncResult result) {
            return base.Channel.EndTWS_SearchPeopleAdvanced(result);
        }

        public DorsaLix.CContact TWS_GetPerson(string guidToken, string guidPerson) {
            return base.Channel.TWS_GetPerson(guidToken, guidPerson);
        }

        public System.IAsyncResult BeginTWS_GetPerson(string guidToken, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetPerson(guidToken, guidPerson, callback, asyncState);
        }

        public DorsaLix.CContact EndTWS_GetPerson(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetPerson(result);
        }

        public DorsaLix.CContact[] TWS_GetPeople(string guidToken, string[] guidsPeople) {
            return base.Channel.TWS_GetPeople(guidToken, guidsPeople);
        }

        public System.IAsyncResult BeginTWS_GetPeople(string guidToken, string[] guidsPeople, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetPeople(guidToken, guidsPeople, callback, asyncState);
        }

        public DorsaLix.CContact[] EndTWS_GetPeople(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetPeople(result);
        }

        public DorsaLix.CContact[] TWS_GetContactsByPerson(string guidToken, string guidPerson) {
            return base.Channel.TWS_GetContactsByPerson(guidToken, guidPerson);
        }

        public System.IAsyncResult BeginTWS_GetContactsByPerson(string guidToken, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetContactsByPerson(guidToken, guidPerson, callback, asyncState);
        }

        public DorsaLix.CContact[] EndTWS_GetContactsByPerson(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetContactsByPerson(result);
        }

        public DorsaLix.CUserPhone[] TWS_GetUserPhones(string guidToken) {
            return base.Channel.TWS_GetUserPhones(guidToken);
        }

        public System.IAsyncResult BeginTWS_GetUserPhones(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetUserPhones(guidToken, callback, asyncState);
        }

        public DorsaLix.CUserPhone[] EndTWS_GetUserPhones(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetUserPhones(result);
        }

        public DorsaLix.CResult<DorsaLix.CUserPhone> TWS_SaveUserPhone(string guidToken, DorsaLix.CUserPhone userPhone) {
            return base.Channel.TWS_SaveUserPhone(guidToken, userPhone);
        }

        public System.IAsyncResult BeginTWS_SaveUserPhone(string guidToken, DorsaLix.CUserPhone userPhone, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveUserPhone(guidToken, userPhone, callback, asyncState);
        }

        public DorsaLix.CResult<DorsaLix.CUserPhone> EndTWS_SaveUserPhone(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveUserPhone(result);
        }

        public DorsaLix.CResult TWS_DeleteUserPhone(string guidToken, string guidUserPhone) {
            return base.Channel.TWS_DeleteUserPhone(guidToken, guidUserPhone);
        }

        public System.IAsyncResult BeginTWS_DeleteUserPhone(string guidToken, string guidUserPhone, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteUserPhone(guidToken, guidUserPhone, callback, asyncState);
        }

        public DorsaLix.CResult EndTWS_DeleteUserPhone(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteUserPhone(result);
        }

        public DorsaLix.CNotification[] TWS_GetMyNotifications(string guidToken) {
            return base.Channel.TWS_GetMyNotifications(guidToken);
        }

        public System.IAsyncResult BeginTWS_GetMyNotifications(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyNotifications(guidToken, callback, asyncState);
        }

        public DorsaLix.CNotification[] EndTWS_GetMyNotifications(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyNotifications(result);
        }

        public DorsaLix.CResult TWS_SendEmailTo(string guidToken, string emailTo, string contactNameTo, string subject, string text, bool isHtml = true) {
            return base.Channel.TWS_SendEmailTo(guidToken, emailTo, contactNameTo, subject, text, isHtml);
        }

        public System.IAsyncResult BeginTWS_SendEmailTo(string guidToken, string emailTo, string contactNameTo, string subject, string text, bool isHtml, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SendEmailTo(guidToken, emailTo, contactNameTo, subject, text, isHtml, callback, asyncState);
        }

        public DorsaLix.CResult EndTWS_SendEmailTo(System.IAsyncResult result) {
            return base.Channel.EndTWS_SendEmailTo(result);
        }
    }
}
