namespace BelmeRa {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="DorsaLix.IUserService")]
    public interface IUserService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetNewDocuments", ReplyAction="http://tempuri.org/IUserService/TWS_GetNewDocumentsResponse")]
        DorsaLix.CDocument[] TWS_GetNewDocuments(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetNewDocuments", ReplyAction="http://tempuri.org/IUserService/TWS_GetNewDocumentsResponse")]
        System.IAsyncResult BeginTWS_GetNewDocuments(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CDocument[] EndTWS_GetNewDocuments(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetNotificationViews", ReplyAction="http://tempuri.org/IUserService/TWS_GetNotificationViewsResponse")]
        DorsaLix.CNotification[] TWS_GetNotificationViews(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetNotificationViews", ReplyAction="http://tempuri.org/IUserService/TWS_GetNotificationViewsResponse")]
        System.IAsyncResult BeginTWS_GetNotificationViews(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CNotification[] EndTWS_GetNotificationViews(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_AcknowledgeNotifications", ReplyAction="http://tempuri.org/IUserService/TWS_AcknowledgeNotificationsResponse")]
        DorsaLix.CResult TWS_AcknowledgeNotifications(string guidToken, string[] guidsNotifications);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_AcknowledgeNotifications", ReplyAction="http://tempuri.org/IUserService/TWS_AcknowledgeNotificationsResponse")]
        System.IAsyncResult BeginTWS_AcknowledgeNotifications(string guidToken, string[] guidsNotifications, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_AcknowledgeNotifications(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SendNotification", ReplyAction="http://tempuri.org/IUserService/TWS_SendNotificationResponse")]
        DorsaLix.CResult TWS_SendNotification(string guidToken, DorsaLix.CNotification notification, bool includeOwner);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SendNotification", ReplyAction="http://tempuri.org/IUserService/TWS_SendNotificationResponse")]
        System.IAsyncResult BeginTWS_SendNotification(string guidToken, DorsaLix.CNotification notification, bool includeOwner, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_SendNotification(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetUserPresences", ReplyAction="http://tempuri.org/IUserService/TWS_GetUserPresencesResponse")]
        DorsaLix.CUserPresence[] TWS_GetUserPresences(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetUserPresences", ReplyAction="http://tempuri.org/IUserService/TWS_GetUserPresencesResponse")]
        System.IAsyncResult BeginTWS_GetUserPresences(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CUserPresence[] EndTWS_GetUserPresences(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SaveUserPresence", ReplyAction="http://tempuri.org/IUserService/TWS_SaveUserPresenceResponse")]
        DorsaLix.CResult<DorsaLix.CUserPresence> TWS_SaveUserPresence(string guidToken, DorsaLix.CUserPresence userPresence);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SaveUserPresence", ReplyAction="http://tempuri.org/IUserService/TWS_SaveUserPresenceResponse")]
        System.IAsyncResult BeginTWS_SaveUserPresence(string guidToken, DorsaLix.CUserPresence userPresence, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CUserPresence> EndTWS_SaveUserPresence(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_DeleteUserPresences", ReplyAction="http://tempuri.org/IUserService/TWS_DeleteUserPresencesResponse")]
        DorsaLix.CResult TWS_DeleteUserPresences(string guidToken, string[] guidsUserPresences);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_DeleteUserPresences", ReplyAction="http://tempuri.org/IUserService/TWS_DeleteUserPresencesResponse")]
        System.IAsyncResult BeginTWS_DeleteUserPresences(string guidToken, string[] guidsUserPresences, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_DeleteUserPresences(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_IsUserAuthorizedToCallLog", ReplyAction="http://tempuri.org/IUserService/TWS_IsUserAuthorizedToCallLogResponse")]
        bool TWS_IsUserAuthorizedToCallLog(string guidUserRequester, string guidPerson);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_IsUserAuthorizedToCallLog", ReplyAction="http://tempuri.org/IUserService/TWS_IsUserAuthorizedToCallLogResponse")]
        System.IAsyncResult BeginTWS_IsUserAuthorizedToCallLog(string guidUserRequester, string guidPerson, System.AsyncCallback callback, object asyncState);
        
        bool EndTWS_IsUserAuthorizedToCallLog(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SaveConfigStandalone", ReplyAction="http://tempuri.org/IUserService/TWS_SaveConfigStandaloneResponse")]
        DorsaLix.CResult<DorsaLix.CConfigStandalone> TWS_SaveConfigStandalone(DorsaLix.CConfigStandalone config);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SaveConfigStandalone", ReplyAction="http://tempuri.org/IUserService/TWS_SaveConfigStandaloneResponse")]
        System.IAsyncResult BeginTWS_SaveConfigStandalone(DorsaLix.CConfigStandalone config, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CConfigStandalone> EndTWS_SaveConfigStandalone(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetConfigStandalone", ReplyAction="http://tempuri.org/IUserService/TWS_GetConfigStandaloneResponse")]
        DorsaLix.CConfigStandalone TWS_GetConfigStandalone();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetConfigStandalone", ReplyAction="http://tempuri.org/IUserService/TWS_GetConfigStandaloneResponse")]
        System.IAsyncResult BeginTWS_GetConfigStandalone(System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CConfigStandalone EndTWS_GetConfigStandalone(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_StoreFile", ReplyAction="http://tempuri.org/IUserService/TWS_StoreFileResponse")]
        DorsaLix.CResult TWS_StoreFile(string guid, string filePath);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_StoreFile", ReplyAction="http://tempuri.org/IUserService/TWS_StoreFileResponse")]
        System.IAsyncResult BeginTWS_StoreFile(string guid, string filePath, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_StoreFile(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetFile", ReplyAction="http://tempuri.org/IUserService/TWS_GetFileResponse")]
        DorsaLix.CResult<string> TWS_GetFile(string guid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetFile", ReplyAction="http://tempuri.org/IUserService/TWS_GetFileResponse")]
        System.IAsyncResult BeginTWS_GetFile(string guid, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<string> EndTWS_GetFile(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetPbxLinkByGuid", ReplyAction="http://tempuri.org/IUserService/TWS_GetPbxLinkByGuidResponse")]
        DorsaLix.CResult<DorsaLix.CPbxLink> TWS_GetPbxLinkByGuid(string pbxLinkGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetPbxLinkByGuid", ReplyAction="http://tempuri.org/IUserService/TWS_GetPbxLinkByGuidResponse")]
        System.IAsyncResult BeginTWS_GetPbxLinkByGuid(string pbxLinkGuid, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CPbxLink> EndTWS_GetPbxLinkByGuid(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SetDeviceAdminInfo", ReplyAction="http://tempuri.org/IUserService/TWS_SetDeviceAdminInfoResponse")]
        DorsaLix.CResult TWS_SetDeviceAdminInfo(string guidToken, string deviceNumber, string adminUsername, string adminPassword);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SetDeviceAdminInfo", ReplyAction="http://tempuri.org/IUserService/TWS_SetDeviceAdminInfoResponse")]
        System.IAsyncResult BeginTWS_SetDeviceAdminInfo(string guidToken, string deviceNumber, string adminUsername, string adminPassword, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_SetDeviceAdminInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SetDeviceIp", ReplyAction="http://tempuri.org/IUserService/TWS_SetDeviceIpResponse")]
        DorsaLix.CResult TWS_SetDeviceIp(string guidToken, string deviceNumber, string ip);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SetDeviceIp", ReplyAction="http://tempuri.org/IUserService/TWS_SetDeviceIpResponse")]
        System.IAsyncResult BeginTWS_SetDeviceIp(string guidToken, string deviceNumber, string ip, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_SetDeviceIp(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetVersion", ReplyAction="http://tempuri.org/IUserService/TWS_GetVersionResponse")]
        string TWS_GetVersion();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetVersion", ReplyAction="http://tempuri.org/IUserService/TWS_GetVersionResponse")]
        System.IAsyncResult BeginTWS_GetVersion(System.AsyncCallback callback, object asyncState);
        
        string EndTWS_GetVersion(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetAllApplications", ReplyAction="http://tempuri.org/IUserService/TWS_GetAllApplicationsResponse")]
        DorsaLix.CApplication[] TWS_GetAllApplications(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetAllApplications", ReplyAction="http://tempuri.org/IUserService/TWS_GetAllApplicationsResponse")]
        System.IAsyncResult BeginTWS_GetAllApplications(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CApplication[] EndTWS_GetAllApplications(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetMiniParameter", ReplyAction="http://tempuri.org/IUserService/TWS_GetMiniParameterResponse")]
        DorsaLix.CMiniParameter TWS_GetMiniParameter(string guidToken, string parameterName, string domainGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetMiniParameter", ReplyAction="http://tempuri.org/IUserService/TWS_GetMiniParameterResponse")]
        System.IAsyncResult BeginTWS_GetMiniParameter(string guidToken, string parameterName, string domainGuid, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CMiniParameter EndTWS_GetMiniParameter(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SetMiniParameter", ReplyAction="http://tempuri.org/IUserService/TWS_SetMiniParameterResponse")]
        DorsaLix.CResult TWS_SetMiniParameter(string guidToken, DorsaLix.CMiniParameter miniParameter);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SetMiniParameter", ReplyAction="http://tempuri.org/IUserService/TWS_SetMiniParameterResponse")]
        System.IAsyncResult BeginTWS_SetMiniParameter(string guidToken, DorsaLix.CMiniParameter miniParameter, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_SetMiniParameter(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_Test", ReplyAction="http://tempuri.org/IUserService/TWS_TestResponse")]
        string TWS_Test(string username);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_Test", ReplyAction="http://tempuri.org/IUserService/TWS_TestResponse")]
        System.IAsyncResult BeginTWS_Test(string username, System.AsyncCallback callback, object asyncState);
        
        string EndTWS_Test(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetAutoConnectInfos", ReplyAction="http://tempuri.org/IUserService/TWS_GetAutoConnectInfosResponse")]
        DorsaLix.CAutoConnectInfos TWS_GetAutoConnectInfos(string username);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetAutoConnectInfos", ReplyAction="http://tempuri.org/IUserService/TWS_GetAutoConnectInfosResponse")]
        System.IAsyncResult BeginTWS_GetAutoConnectInfos(string username, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CAutoConnectInfos EndTWS_GetAutoConnectInfos(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetMyToken", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyTokenResponse")]
        DorsaLix.CToken TWS_GetMyToken(string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetMyToken", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyTokenResponse")]
        System.IAsyncResult BeginTWS_GetMyToken(string username, string password, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CToken EndTWS_GetMyToken(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetMyToken2", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyToken2Response")]
        DorsaLix.CResult<DorsaLix.CToken> TWS_GetMyToken2(string apiKey, string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetMyToken2", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyToken2Response")]
        System.IAsyncResult BeginTWS_GetMyToken2(string apiKey, string username, string password, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CToken> EndTWS_GetMyToken2(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetMyTokenAdmin", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyTokenAdminResponse")]
        DorsaLix.CResult<DorsaLix.CToken> TWS_GetMyTokenAdmin(string apiKey, string adminUsername, string adminPassword, string username);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetMyTokenAdmin", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyTokenAdminResponse")]
        System.IAsyncResult BeginTWS_GetMyTokenAdmin(string apiKey, string adminUsername, string adminPassword, string username, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CToken> EndTWS_GetMyTokenAdmin(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetMyProfile", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyProfileResponse")]
        DorsaLix.CUserProfile TWS_GetMyProfile(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetMyProfile", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyProfileResponse")]
        System.IAsyncResult BeginTWS_GetMyProfile(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CUserProfile EndTWS_GetMyProfile(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetMyProfileByVersion", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyProfileByVersionResponse")]
        DorsaLix.CUserProfile TWS_GetMyProfileByVersion(string guidToken, string appVersion);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetMyProfileByVersion", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyProfileByVersionResponse")]
        System.IAsyncResult BeginTWS_GetMyProfileByVersion(string guidToken, string appVersion, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CUserProfile EndTWS_GetMyProfileByVersion(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetMyPorfileLite", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyPorfileLiteResponse")]
        DorsaLix.CUserProfile TWS_GetMyPorfileLite(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetMyPorfileLite", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyPorfileLiteResponse")]
        System.IAsyncResult BeginTWS_GetMyPorfileLite(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CUserProfile EndTWS_GetMyPorfileLite(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetMyUser", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyUserResponse")]
        DorsaLix.CContact TWS_GetMyUser(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetMyUser", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyUserResponse")]
        System.IAsyncResult BeginTWS_GetMyUser(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact EndTWS_GetMyUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_KeepAlive", ReplyAction="http://tempuri.org/IUserService/TWS_KeepAliveResponse")]
        string TWS_KeepAlive();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_KeepAlive", ReplyAction="http://tempuri.org/IUserService/TWS_KeepAliveResponse")]
        System.IAsyncResult BeginTWS_KeepAlive(System.AsyncCallback callback, object asyncState);
        
        string EndTWS_KeepAlive(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetMyApplicationPages", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyApplicationPagesResponse")]
        string TWS_GetMyApplicationPages(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetMyApplicationPages", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyApplicationPagesResponse")]
        System.IAsyncResult BeginTWS_GetMyApplicationPages(string guidToken, System.AsyncCallback callback, object asyncState);
        
        string EndTWS_GetMyApplicationPages(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SetParametersForUser", ReplyAction="http://tempuri.org/IUserService/TWS_SetParametersForUserResponse")]
        int TWS_SetParametersForUser(string guidToken, DorsaLix.CMiniParameter[] miniParameters);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SetParametersForUser", ReplyAction="http://tempuri.org/IUserService/TWS_SetParametersForUserResponse")]
        System.IAsyncResult BeginTWS_SetParametersForUser(string guidToken, DorsaLix.CMiniParameter[] miniParameters, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_SetParametersForUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetMyContactsLists", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyContactsListsResponse")]
        DorsaLix.CContactsList[] TWS_GetMyContactsLists(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetMyContactsLists", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyContactsListsResponse")]
        System.IAsyncResult BeginTWS_GetMyContactsLists(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContactsList[] EndTWS_GetMyContactsLists(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetMyPeople", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyPeopleResponse")]
        DorsaLix.CContact[] TWS_GetMyPeople(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetMyPeople", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyPeopleResponse")]
        System.IAsyncResult BeginTWS_GetMyPeople(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact[] EndTWS_GetMyPeople(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetMyDirectories", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyDirectoriesResponse")]
        DorsaLix.CDirectory[] TWS_GetMyDirectories(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetMyDirectories", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyDirectoriesResponse")]
        System.IAsyncResult BeginTWS_GetMyDirectories(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CDirectory[] EndTWS_GetMyDirectories(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetMyCollaborations", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyCollaborationsResponse")]
        DorsaLix.CCollaborationServer[] TWS_GetMyCollaborations(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetMyCollaborations", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyCollaborationsResponse")]
        System.IAsyncResult BeginTWS_GetMyCollaborations(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CCollaborationServer[] EndTWS_GetMyCollaborations(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetMyAlerter", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyAlerterResponse")]
        string TWS_GetMyAlerter(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetMyAlerter", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyAlerterResponse")]
        System.IAsyncResult BeginTWS_GetMyAlerter(string guidToken, System.AsyncCallback callback, object asyncState);
        
        string EndTWS_GetMyAlerter(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetProfiles", ReplyAction="http://tempuri.org/IUserService/TWS_GetProfilesResponse")]
        DorsaLix.CProfile[] TWS_GetProfiles(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetProfiles", ReplyAction="http://tempuri.org/IUserService/TWS_GetProfilesResponse")]
        System.IAsyncResult BeginTWS_GetProfiles(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CProfile[] EndTWS_GetProfiles(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SetActiveProfile", ReplyAction="http://tempuri.org/IUserService/TWS_SetActiveProfileResponse")]
        DorsaLix.CResult TWS_SetActiveProfile(string guidToken, string guidProfile);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SetActiveProfile", ReplyAction="http://tempuri.org/IUserService/TWS_SetActiveProfileResponse")]
        System.IAsyncResult BeginTWS_SetActiveProfile(string guidToken, string guidProfile, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_SetActiveProfile(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SaveProfile", ReplyAction="http://tempuri.org/IUserService/TWS_SaveProfileResponse")]
        DorsaLix.CResult<DorsaLix.CProfile> TWS_SaveProfile(string guidToken, DorsaLix.CProfile profile);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SaveProfile", ReplyAction="http://tempuri.org/IUserService/TWS_SaveProfileResponse")]
        System.IAsyncResult BeginTWS_SaveProfile(string guidToken, DorsaLix.CProfile profile, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CProfile> EndTWS_SaveProfile(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_DeleteProfile", ReplyAction="http://tempuri.org/IUserService/TWS_DeleteProfileResponse")]
        DorsaLix.CResult TWS_DeleteProfile(string guidToken, string guidProfile);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_DeleteProfile", ReplyAction="http://tempuri.org/IUserService/TWS_DeleteProfileResponse")]
        System.IAsyncResult BeginTWS_DeleteProfile(string guidToken, string guidProfile, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_DeleteProfile(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SaveContact", ReplyAction="http://tempuri.org/IUserService/TWS_SaveContactResponse")]
        DorsaLix.CResult<DorsaLix.CContact> TWS_SaveContact(string guidToken, DorsaLix.CContact contact);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SaveContact", ReplyAction="http://tempuri.org/IUserService/TWS_SaveContactResponse")]
        System.IAsyncResult BeginTWS_SaveContact(string guidToken, DorsaLix.CContact contact, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CContact> EndTWS_SaveContact(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_DeleteContact", ReplyAction="http://tempuri.org/IUserService/TWS_DeleteContactResponse")]
        DorsaLix.CResult TWS_DeleteContact(string guidToken, string guidContact);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_DeleteContact", ReplyAction="http://tempuri.org/IUserService/TWS_DeleteContactResponse")]
        System.IAsyncResult BeginTWS_DeleteContact(string guidToken, string guidContact, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_DeleteContact(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetContactsByDirectory", ReplyAction="http://tempuri.org/IUserService/TWS_GetContactsByDirectoryResponse")]
        DorsaLix.CContact[] TWS_GetContactsByDirectory(string guidToken, string guidDirectory);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetContactsByDirectory", ReplyAction="http://tempuri.org/IUserService/TWS_GetContactsByDirectoryResponse")]
        System.IAsyncResult BeginTWS_GetContactsByDirectory(string guidToken, string guidDirectory, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact[] EndTWS_GetContactsByDirectory(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetPeopleByDirectory", ReplyAction="http://tempuri.org/IUserService/TWS_GetPeopleByDirectoryResponse")]
        DorsaLix.CContact[] TWS_GetPeopleByDirectory(string guidToken, string guidDirectory);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetPeopleByDirectory", ReplyAction="http://tempuri.org/IUserService/TWS_GetPeopleByDirectoryResponse")]
        System.IAsyncResult BeginTWS_GetPeopleByDirectory(string guidToken, string guidDirectory, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact[] EndTWS_GetPeopleByDirectory(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SetUserCulture", ReplyAction="http://tempuri.org/IUserService/TWS_SetUserCultureResponse")]
        DorsaLix.CResult TWS_SetUserCulture(string guidToken, string newCulture);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SetUserCulture", ReplyAction="http://tempuri.org/IUserService/TWS_SetUserCultureResponse")]
        System.IAsyncResult BeginTWS_SetUserCulture(string guidToken, string newCulture, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_SetUserCulture(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SetUserDevicePassword", ReplyAction="http://tempuri.org/IUserService/TWS_SetUserDevicePasswordResponse")]
        DorsaLix.CResult TWS_SetUserDevicePassword(string guidToken, string deviceNumber, string newPassword);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SetUserDevicePassword", ReplyAction="http://tempuri.org/IUserService/TWS_SetUserDevicePasswordResponse")]
        System.IAsyncResult BeginTWS_SetUserDevicePassword(string guidToken, string deviceNumber, string newPassword, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_SetUserDevicePassword(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetUserDevicePassword", ReplyAction="http://tempuri.org/IUserService/TWS_GetUserDevicePasswordResponse")]
        DorsaLix.CResult<DorsaLix.CDeviceInfos> TWS_GetUserDevicePassword(string guidToken, string deviceNumber, string newPassword);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetUserDevicePassword", ReplyAction="http://tempuri.org/IUserService/TWS_GetUserDevicePasswordResponse")]
        System.IAsyncResult BeginTWS_GetUserDevicePassword(string guidToken, string deviceNumber, string newPassword, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CDeviceInfos> EndTWS_GetUserDevicePassword(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetDevicePbxLink", ReplyAction="http://tempuri.org/IUserService/TWS_GetDevicePbxLinkResponse")]
        DorsaLix.Artifacts.CDevicePbxLink TWS_GetDevicePbxLink(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetDevicePbxLink", ReplyAction="http://tempuri.org/IUserService/TWS_GetDevicePbxLinkResponse")]
        System.IAsyncResult BeginTWS_GetDevicePbxLink(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.Artifacts.CDevicePbxLink EndTWS_GetDevicePbxLink(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SetUserPassword", ReplyAction="http://tempuri.org/IUserService/TWS_SetUserPasswordResponse")]
        DorsaLix.CResult TWS_SetUserPassword(string guidToken, string newPassword);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SetUserPassword", ReplyAction="http://tempuri.org/IUserService/TWS_SetUserPasswordResponse")]
        System.IAsyncResult BeginTWS_SetUserPassword(string guidToken, string newPassword, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_SetUserPassword(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GenerateUserPassword", ReplyAction="http://tempuri.org/IUserService/TWS_GenerateUserPasswordResponse")]
        DorsaLix.CResult TWS_GenerateUserPassword(string username);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GenerateUserPassword", ReplyAction="http://tempuri.org/IUserService/TWS_GenerateUserPasswordResponse")]
        System.IAsyncResult BeginTWS_GenerateUserPassword(string username, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_GenerateUserPassword(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SetUserVoicemailPassword", ReplyAction="http://tempuri.org/IUserService/TWS_SetUserVoicemailPasswordResponse")]
        DorsaLix.CResult TWS_SetUserVoicemailPassword(string guidToken, string newVoiceMailPassword);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SetUserVoicemailPassword", ReplyAction="http://tempuri.org/IUserService/TWS_SetUserVoicemailPasswordResponse")]
        System.IAsyncResult BeginTWS_SetUserVoicemailPassword(string guidToken, string newVoiceMailPassword, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_SetUserVoicemailPassword(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SendEmailTo", ReplyAction="http://tempuri.org/IUserService/TWS_SendEmailToResponse")]
        DorsaLix.CResult TWS_SendEmailTo(string guidToken, string emailTo, string contactNameTo, string subject, string text, bool isHtml = true);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SendEmailTo", ReplyAction="http://tempuri.org/IUserService/TWS_SendEmailToResponse")]
        System.IAsyncResult BeginTWS_SendEmailTo(string guidToken, string emailTo, string contactNameTo, string subject, string text, bool isHtml, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_SendEmailTo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SetUserPresence", ReplyAction="http://tempuri.org/IUserService/TWS_SetUserPresenceResponse")]
        DorsaLix.CResult TWS_SetUserPresence(string guidToken, DorsaLix.CPresenceInfo presence);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SetUserPresence", ReplyAction="http://tempuri.org/IUserService/TWS_SetUserPresenceResponse")]
        System.IAsyncResult BeginTWS_SetUserPresence(string guidToken, DorsaLix.CPresenceInfo presence, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_SetUserPresence(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SetUserPicture2", ReplyAction="http://tempuri.org/IUserService/TWS_SetUserPicture2Response")]
        string TWS_SetUserPicture2(string guidToken, DorsaLix.CContactPicture picture);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SetUserPicture2", ReplyAction="http://tempuri.org/IUserService/TWS_SetUserPicture2Response")]
        System.IAsyncResult BeginTWS_SetUserPicture2(string guidToken, DorsaLix.CContactPicture picture, System.AsyncCallback callback, object asyncState);
        
        string EndTWS_SetUserPicture2(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SetUserPicture", ReplyAction="http://tempuri.org/IUserService/TWS_SetUserPictureResponse")]
        string TWS_SetUserPicture(string guidToken, byte[] picture);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SetUserPicture", ReplyAction="http://tempuri.org/IUserService/TWS_SetUserPictureResponse")]
        System.IAsyncResult BeginTWS_SetUserPicture(string guidToken, byte[] picture, System.AsyncCallback callback, object asyncState);
        
        string EndTWS_SetUserPicture(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SetContactPicture", ReplyAction="http://tempuri.org/IUserService/TWS_SetContactPictureResponse")]
        string TWS_SetContactPicture(string guidToken, string guidContact, byte[] pictureData, string format);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SetContactPicture", ReplyAction="http://tempuri.org/IUserService/TWS_SetContactPictureResponse")]
        System.IAsyncResult BeginTWS_SetContactPicture(string guidToken, string guidContact, byte[] pictureData, string format, System.AsyncCallback callback, object asyncState);
        
        string EndTWS_SetContactPicture(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetPictures", ReplyAction="http://tempuri.org/IUserService/TWS_GetPicturesResponse")]
        DorsaLix.CContactPicture[] TWS_GetPictures(string guidToken, string guidPerson);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetPictures", ReplyAction="http://tempuri.org/IUserService/TWS_GetPicturesResponse")]
        System.IAsyncResult BeginTWS_GetPictures(string guidToken, string guidPerson, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContactPicture[] EndTWS_GetPictures(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SetDefaultPhone", ReplyAction="http://tempuri.org/IUserService/TWS_SetDefaultPhoneResponse")]
        DorsaLix.CResult TWS_SetDefaultPhone(string guidToken, string guidPerson, string defaultPhoneKey);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SetDefaultPhone", ReplyAction="http://tempuri.org/IUserService/TWS_SetDefaultPhoneResponse")]
        System.IAsyncResult BeginTWS_SetDefaultPhone(string guidToken, string guidPerson, string defaultPhoneKey, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_SetDefaultPhone(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetCollaborationInfos", ReplyAction="http://tempuri.org/IUserService/TWS_GetCollaborationInfosResponse")]
        DorsaLix.CCollaborationInfos[] TWS_GetCollaborationInfos(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetCollaborationInfos", ReplyAction="http://tempuri.org/IUserService/TWS_GetCollaborationInfosResponse")]
        System.IAsyncResult BeginTWS_GetCollaborationInfos(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CCollaborationInfos[] EndTWS_GetCollaborationInfos(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SetCollaborationInfos", ReplyAction="http://tempuri.org/IUserService/TWS_SetCollaborationInfosResponse")]
        DorsaLix.CResult TWS_SetCollaborationInfos(string guidToken, DorsaLix.CCollaborationInfos collaborationInfos);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SetCollaborationInfos", ReplyAction="http://tempuri.org/IUserService/TWS_SetCollaborationInfosResponse")]
        System.IAsyncResult BeginTWS_SetCollaborationInfos(string guidToken, DorsaLix.CCollaborationInfos collaborationInfos, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_SetCollaborationInfos(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SaveCollaborationInfos", ReplyAction="http://tempuri.org/IUserService/TWS_SaveCollaborationInfosResponse")]
        DorsaLix.CResult<DorsaLix.CCollaborationInfos> TWS_SaveCollaborationInfos(string guidToken, DorsaLix.CCollaborationInfos collaborationInfos);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SaveCollaborationInfos", ReplyAction="http://tempuri.org/IUserService/TWS_SaveCollaborationInfosResponse")]
        System.IAsyncResult BeginTWS_SaveCollaborationInfos(string guidToken, DorsaLix.CCollaborationInfos collaborationInfos, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CCollaborationInfos> EndTWS_SaveCollaborationInfos(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SaveContactsList", ReplyAction="http://tempuri.org/IUserService/TWS_SaveContactsListResponse")]
        DorsaLix.CContactsList TWS_SaveContactsList(string guidToken, DorsaLix.CContactsList contactsList);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SaveContactsList", ReplyAction="http://tempuri.org/IUserService/TWS_SaveContactsListResponse")]
        System.IAsyncResult BeginTWS_SaveContactsList(string guidToken, DorsaLix.CContactsList contactsList, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContactsList EndTWS_SaveContactsList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SaveContactsLists", ReplyAction="http://tempuri.org/IUserService/TWS_SaveContactsListsResponse")]
        DorsaLix.CContactsList[] TWS_SaveContactsLists(string guidToken, DorsaLix.CContactsList[] contactsLists);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SaveContactsLists", ReplyAction="http://tempuri.org/IUserService/TWS_SaveContactsListsResponse")]
        System.IAsyncResult BeginTWS_SaveContactsLists(string guidToken, DorsaLix.CContactsList[] contactsLists, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContactsList[] EndTWS_SaveContactsLists(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_DeleteContactsLists", ReplyAction="http://tempuri.org/IUserService/TWS_DeleteContactsListsResponse")]
        DorsaLix.CResult TWS_DeleteContactsLists(string guidToken, string[] guidsContactsLists);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_DeleteContactsLists", ReplyAction="http://tempuri.org/IUserService/TWS_DeleteContactsListsResponse")]
        System.IAsyncResult BeginTWS_DeleteContactsLists(string guidToken, string[] guidsContactsLists, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_DeleteContactsLists(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SetContactsListsPositions", ReplyAction="http://tempuri.org/IUserService/TWS_SetContactsListsPositionsResponse")]
        DorsaLix.CResult TWS_SetContactsListsPositions(string guidToken, string[] orderedGuidsContactsLists);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SetContactsListsPositions", ReplyAction="http://tempuri.org/IUserService/TWS_SetContactsListsPositionsResponse")]
        System.IAsyncResult BeginTWS_SetContactsListsPositions(string guidToken, string[] orderedGuidsContactsLists, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_SetContactsListsPositions(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetPublicContactsLists", ReplyAction="http://tempuri.org/IUserService/TWS_GetPublicContactsListsResponse")]
        DorsaLix.CContactsList[] TWS_GetPublicContactsLists(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetPublicContactsLists", ReplyAction="http://tempuri.org/IUserService/TWS_GetPublicContactsListsResponse")]
        System.IAsyncResult BeginTWS_GetPublicContactsLists(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContactsList[] EndTWS_GetPublicContactsLists(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetPeopleByContactsList", ReplyAction="http://tempuri.org/IUserService/TWS_GetPeopleByContactsListResponse")]
        DorsaLix.CContact[] TWS_GetPeopleByContactsList(string guidToken, string guidContactsList);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetPeopleByContactsList", ReplyAction="http://tempuri.org/IUserService/TWS_GetPeopleByContactsListResponse")]
        System.IAsyncResult BeginTWS_GetPeopleByContactsList(string guidToken, string guidContactsList, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact[] EndTWS_GetPeopleByContactsList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_AddPersonToContactsList", ReplyAction="http://tempuri.org/IUserService/TWS_AddPersonToContactsListResponse")]
        DorsaLix.CContact TWS_AddPersonToContactsList(string guidToken, string guidContactsList, string guidPerson);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_AddPersonToContactsList", ReplyAction="http://tempuri.org/IUserService/TWS_AddPersonToContactsListResponse")]
        System.IAsyncResult BeginTWS_AddPersonToContactsList(string guidToken, string guidContactsList, string guidPerson, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact EndTWS_AddPersonToContactsList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SetPersonContactsLists", ReplyAction="http://tempuri.org/IUserService/TWS_SetPersonContactsListsResponse")]
        DorsaLix.CContact TWS_SetPersonContactsLists(string guidToken, string[] guidContactsLists, string guidPerson);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SetPersonContactsLists", ReplyAction="http://tempuri.org/IUserService/TWS_SetPersonContactsListsResponse")]
        System.IAsyncResult BeginTWS_SetPersonContactsLists(string guidToken, string[] guidContactsLists, string guidPerson, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact EndTWS_SetPersonContactsLists(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SetPersonsContactsLists", ReplyAction="http://tempuri.org/IUserService/TWS_SetPersonsContactsListsResponse")]
        DorsaLix.CContact[] TWS_SetPersonsContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SetPersonsContactsLists", ReplyAction="http://tempuri.org/IUserService/TWS_SetPersonsContactsListsResponse")]
        System.IAsyncResult BeginTWS_SetPersonsContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact[] EndTWS_SetPersonsContactsLists(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_AddPersonsInContactsLists", ReplyAction="http://tempuri.org/IUserService/TWS_AddPersonsInContactsListsResponse")]
        DorsaLix.CContact[] TWS_AddPersonsInContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_AddPersonsInContactsLists", ReplyAction="http://tempuri.org/IUserService/TWS_AddPersonsInContactsListsResponse")]
        System.IAsyncResult BeginTWS_AddPersonsInContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact[] EndTWS_AddPersonsInContactsLists(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_RemovePersonFromContactsList", ReplyAction="http://tempuri.org/IUserService/TWS_RemovePersonFromContactsListResponse")]
        int TWS_RemovePersonFromContactsList(string guidToken, string guidContactsList, string guidPerson);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_RemovePersonFromContactsList", ReplyAction="http://tempuri.org/IUserService/TWS_RemovePersonFromContactsListResponse")]
        System.IAsyncResult BeginTWS_RemovePersonFromContactsList(string guidToken, string guidContactsList, string guidPerson, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_RemovePersonFromContactsList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SavePersonDefaultPhone", ReplyAction="http://tempuri.org/IUserService/TWS_SavePersonDefaultPhoneResponse")]
        int TWS_SavePersonDefaultPhone(string guidToken, string guidPerson, string defaultPhone);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SavePersonDefaultPhone", ReplyAction="http://tempuri.org/IUserService/TWS_SavePersonDefaultPhoneResponse")]
        System.IAsyncResult BeginTWS_SavePersonDefaultPhone(string guidToken, string guidPerson, string defaultPhone, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_SavePersonDefaultPhone(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SavePersonDisplayName", ReplyAction="http://tempuri.org/IUserService/TWS_SavePersonDisplayNameResponse")]
        int TWS_SavePersonDisplayName(string guidToken, string guidPerson, string displayName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SavePersonDisplayName", ReplyAction="http://tempuri.org/IUserService/TWS_SavePersonDisplayNameResponse")]
        System.IAsyncResult BeginTWS_SavePersonDisplayName(string guidToken, string guidPerson, string displayName, System.AsyncCallback callback, object asyncState);
        
        int EndTWS_SavePersonDisplayName(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SearchPeople", ReplyAction="http://tempuri.org/IUserService/TWS_SearchPeopleResponse")]
        DorsaLix.CSearchResult TWS_SearchPeople(string guidToken, string search);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SearchPeople", ReplyAction="http://tempuri.org/IUserService/TWS_SearchPeopleResponse")]
        System.IAsyncResult BeginTWS_SearchPeople(string guidToken, string search, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CSearchResult EndTWS_SearchPeople(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SearchPeopleShrinked", ReplyAction="http://tempuri.org/IUserService/TWS_SearchPeopleShrinkedResponse")]
        DorsaLix.CSearchResult TWS_SearchPeopleShrinked(string guidToken, string search, string[] keepProperties);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SearchPeopleShrinked", ReplyAction="http://tempuri.org/IUserService/TWS_SearchPeopleShrinkedResponse")]
        System.IAsyncResult BeginTWS_SearchPeopleShrinked(string guidToken, string search, string[] keepProperties, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CSearchResult EndTWS_SearchPeopleShrinked(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SearchPeopleAdvanced", ReplyAction="http://tempuri.org/IUserService/TWS_SearchPeopleAdvancedResponse")]
        DorsaLix.CSearchResult TWS_SearchPeopleAdvanced(string guidToken, string search, string[] guidsDirectories);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SearchPeopleAdvanced", ReplyAction="http://tempuri.org/IUserService/TWS_SearchPeopleAdvancedResponse")]
        System.IAsyncResult BeginTWS_SearchPeopleAdvanced(string guidToken, string search, string[] guidsDirectories, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CSearchResult EndTWS_SearchPeopleAdvanced(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetPerson", ReplyAction="http://tempuri.org/IUserService/TWS_GetPersonResponse")]
        DorsaLix.CContact TWS_GetPerson(string guidToken, string guidPerson);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetPerson", ReplyAction="http://tempuri.org/IUserService/TWS_GetPersonResponse")]
        System.IAsyncResult BeginTWS_GetPerson(string guidToken, string guidPerson, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact EndTWS_GetPerson(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetPeople", ReplyAction="http://tempuri.org/IUserService/TWS_GetPeopleResponse")]
        DorsaLix.CContact[] TWS_GetPeople(string guidToken, string[] guidsPeople);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetPeople", ReplyAction="http://tempuri.org/IUserService/TWS_GetPeopleResponse")]
        System.IAsyncResult BeginTWS_GetPeople(string guidToken, string[] guidsPeople, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact[] EndTWS_GetPeople(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetContactsByPerson", ReplyAction="http://tempuri.org/IUserService/TWS_GetContactsByPersonResponse")]
        DorsaLix.CContact[] TWS_GetContactsByPerson(string guidToken, string guidPerson);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetContactsByPerson", ReplyAction="http://tempuri.org/IUserService/TWS_GetContactsByPersonResponse")]
        System.IAsyncResult BeginTWS_GetContactsByPerson(string guidToken, string guidPerson, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact[] EndTWS_GetContactsByPerson(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetUserPhones", ReplyAction="http://tempuri.org/IUserService/TWS_GetUserPhonesResponse")]
        DorsaLix.CUserPhone[] TWS_GetUserPhones(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetUserPhones", ReplyAction="http://tempuri.org/IUserService/TWS_GetUserPhonesResponse")]
        System.IAsyncResult BeginTWS_GetUserPhones(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CUserPhone[] EndTWS_GetUserPhones(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_SaveUserPhone", ReplyAction="http://tempuri.org/IUserService/TWS_SaveUserPhoneResponse")]
        DorsaLix.CResult<DorsaLix.CUserPhone> TWS_SaveUserPhone(string guidToken, DorsaLix.CUserPhone userPhone);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_SaveUserPhone", ReplyAction="http://tempuri.org/IUserService/TWS_SaveUserPhoneResponse")]
        System.IAsyncResult BeginTWS_SaveUserPhone(string guidToken, DorsaLix.CUserPhone userPhone, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CUserPhone> EndTWS_SaveUserPhone(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_DeleteUserPhone", ReplyAction="http://tempuri.org/IUserService/TWS_DeleteUserPhoneResponse")]
        DorsaLix.CResult TWS_DeleteUserPhone(string guidToken, string guidUserPhone);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_DeleteUserPhone", ReplyAction="http://tempuri.org/IUserService/TWS_DeleteUserPhoneResponse")]
        System.IAsyncResult BeginTWS_DeleteUserPhone(string guidToken, string guidUserPhone, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndTWS_DeleteUserPhone(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/TWS_GetMyNotifications", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyNotificationsResponse")]
        DorsaLix.CNotification[] TWS_GetMyNotifications(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/TWS_GetMyNotifications", ReplyAction="http://tempuri.org/IUserService/TWS_GetMyNotificationsResponse")]
        System.IAsyncResult BeginTWS_GetMyNotifications(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CNotification[] EndTWS_GetMyNotifications(System.IAsyncResult result);
    }
}
