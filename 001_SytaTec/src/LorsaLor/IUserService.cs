namespace LorsaLor {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="LorsaLor.IUserService")]
    public interface IUserService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_Test", ReplyAction="http://tempuri.org/IUserService/SELDAREX_TestResponse")]
        string SELDAREX_Test(string username);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_Test", ReplyAction="http://tempuri.org/IUserService/SELDAREX_TestResponse")]
        System.IAsyncResult BeginSELDAREX_Test(string username, System.AsyncCallback callback, object asyncState);
        
        string EndSELDAREX_Test(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetAutoConnectInfos", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetAutoConnectInfosResponse")]
        DorsaLix.CAutoConnectInfos SELDAREX_GetAutoConnectInfos(string username);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetAutoConnectInfos", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetAutoConnectInfosResponse")]
        System.IAsyncResult BeginSELDAREX_GetAutoConnectInfos(string username, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CAutoConnectInfos EndSELDAREX_GetAutoConnectInfos(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetMyToken", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyTokenResponse")]
        DorsaLix.CToken SELDAREX_GetMyToken(string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetMyToken", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyTokenResponse")]
        System.IAsyncResult BeginSELDAREX_GetMyToken(string username, string password, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CToken EndSELDAREX_GetMyToken(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetMyToken2", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyToken2Response")]
        DorsaLix.CResult<DorsaLix.CToken> SELDAREX_GetMyToken2(string apiKey, string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetMyToken2", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyToken2Response")]
        System.IAsyncResult BeginSELDAREX_GetMyToken2(string apiKey, string username, string password, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CToken> EndSELDAREX_GetMyToken2(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetMyTokenAdmin", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyTokenAdminResponse")]
        DorsaLix.CResult<DorsaLix.CToken> SELDAREX_GetMyTokenAdmin(string apiKey, string adminUsername, string adminPassword, string username);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetMyTokenAdmin", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyTokenAdminResponse")]
        System.IAsyncResult BeginSELDAREX_GetMyTokenAdmin(string apiKey, string adminUsername, string adminPassword, string username, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CToken> EndSELDAREX_GetMyTokenAdmin(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetMyProfile", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyProfileResponse")]
        DorsaLix.CUserProfile SELDAREX_GetMyProfile(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetMyProfile", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyProfileResponse")]
        System.IAsyncResult BeginSELDAREX_GetMyProfile(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CUserProfile EndSELDAREX_GetMyProfile(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetMyProfileByVersion", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyProfileByVersionResponse")]
        DorsaLix.CUserProfile SELDAREX_GetMyProfileByVersion(string guidToken, string appVersion);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetMyProfileByVersion", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyProfileByVersionResponse")]
        System.IAsyncResult BeginSELDAREX_GetMyProfileByVersion(string guidToken, string appVersion, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CUserProfile EndSELDAREX_GetMyProfileByVersion(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetMyPorfileLite", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyPorfileLiteResponse")]
        DorsaLix.CUserProfile SELDAREX_GetMyPorfileLite(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetMyPorfileLite", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyPorfileLiteResponse")]
        System.IAsyncResult BeginSELDAREX_GetMyPorfileLite(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CUserProfile EndSELDAREX_GetMyPorfileLite(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetMyUser", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyUserResponse")]
        DorsaLix.CContact SELDAREX_GetMyUser(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetMyUser", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyUserResponse")]
        System.IAsyncResult BeginSELDAREX_GetMyUser(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact EndSELDAREX_GetMyUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_KeepAlive", ReplyAction="http://tempuri.org/IUserService/SELDAREX_KeepAliveResponse")]
        string SELDAREX_KeepAlive();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_KeepAlive", ReplyAction="http://tempuri.org/IUserService/SELDAREX_KeepAliveResponse")]
        System.IAsyncResult BeginSELDAREX_KeepAlive(System.AsyncCallback callback, object asyncState);
        
        string EndSELDAREX_KeepAlive(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetMyApplicationPages", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyApplicationPagesResponse")]
        string SELDAREX_GetMyApplicationPages(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetMyApplicationPages", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyApplicationPagesResponse")]
        System.IAsyncResult BeginSELDAREX_GetMyApplicationPages(string guidToken, System.AsyncCallback callback, object asyncState);
        
        string EndSELDAREX_GetMyApplicationPages(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SetParametersForUser", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetParametersForUserResponse")]
        int SELDAREX_SetParametersForUser(string guidToken, DorsaLix.CMiniParameter[] miniParameters);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SetParametersForUser", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetParametersForUserResponse")]
        System.IAsyncResult BeginSELDAREX_SetParametersForUser(string guidToken, DorsaLix.CMiniParameter[] miniParameters, System.AsyncCallback callback, object asyncState);
        
        int EndSELDAREX_SetParametersForUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetMyContactsLists", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyContactsListsResponse")]
        DorsaLix.CContactsList[] SELDAREX_GetMyContactsLists(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetMyContactsLists", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyContactsListsResponse")]
        System.IAsyncResult BeginSELDAREX_GetMyContactsLists(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContactsList[] EndSELDAREX_GetMyContactsLists(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetMyPeople", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyPeopleResponse")]
        DorsaLix.CContact[] SELDAREX_GetMyPeople(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetMyPeople", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyPeopleResponse")]
        System.IAsyncResult BeginSELDAREX_GetMyPeople(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact[] EndSELDAREX_GetMyPeople(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetMyDirectories", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyDirectoriesResponse")]
        DorsaLix.CDirectory[] SELDAREX_GetMyDirectories(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetMyDirectories", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyDirectoriesResponse")]
        System.IAsyncResult BeginSELDAREX_GetMyDirectories(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CDirectory[] EndSELDAREX_GetMyDirectories(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetMyCollaborations", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyCollaborationsResponse")]
        DorsaLix.CCollaborationServer[] SELDAREX_GetMyCollaborations(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetMyCollaborations", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyCollaborationsResponse")]
        System.IAsyncResult BeginSELDAREX_GetMyCollaborations(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CCollaborationServer[] EndSELDAREX_GetMyCollaborations(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetMyAlerter", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyAlerterResponse")]
        string SELDAREX_GetMyAlerter(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetMyAlerter", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyAlerterResponse")]
        System.IAsyncResult BeginSELDAREX_GetMyAlerter(string guidToken, System.AsyncCallback callback, object asyncState);
        
        string EndSELDAREX_GetMyAlerter(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetProfiles", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetProfilesResponse")]
        DorsaLix.CProfile[] SELDAREX_GetProfiles(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetProfiles", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetProfilesResponse")]
        System.IAsyncResult BeginSELDAREX_GetProfiles(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CProfile[] EndSELDAREX_GetProfiles(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SetActiveProfile", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetActiveProfileResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CProfile>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CContact>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CDeviceInfos>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPhone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPresence>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CConfigStandalone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CPbxLink>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CToken>))]
        DorsaLix.CResult SELDAREX_SetActiveProfile(string guidToken, string guidProfile);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SetActiveProfile", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetActiveProfileResponse")]
        System.IAsyncResult BeginSELDAREX_SetActiveProfile(string guidToken, string guidProfile, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_SetActiveProfile(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SaveProfile", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SaveProfileResponse")]
        DorsaLix.CResult<DorsaLix.CProfile> SELDAREX_SaveProfile(string guidToken, DorsaLix.CProfile profile);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SaveProfile", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SaveProfileResponse")]
        System.IAsyncResult BeginSELDAREX_SaveProfile(string guidToken, DorsaLix.CProfile profile, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CProfile> EndSELDAREX_SaveProfile(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_DeleteProfile", ReplyAction="http://tempuri.org/IUserService/SELDAREX_DeleteProfileResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CProfile>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CContact>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CDeviceInfos>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPhone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPresence>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CConfigStandalone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CPbxLink>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CToken>))]
        DorsaLix.CResult SELDAREX_DeleteProfile(string guidToken, string guidProfile);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_DeleteProfile", ReplyAction="http://tempuri.org/IUserService/SELDAREX_DeleteProfileResponse")]
        System.IAsyncResult BeginSELDAREX_DeleteProfile(string guidToken, string guidProfile, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_DeleteProfile(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SaveContact", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SaveContactResponse")]
        DorsaLix.CResult<DorsaLix.CContact> SELDAREX_SaveContact(string guidToken, DorsaLix.CContact contact);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SaveContact", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SaveContactResponse")]
        System.IAsyncResult BeginSELDAREX_SaveContact(string guidToken, DorsaLix.CContact contact, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CContact> EndSELDAREX_SaveContact(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_DeleteContact", ReplyAction="http://tempuri.org/IUserService/SELDAREX_DeleteContactResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CProfile>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CContact>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CDeviceInfos>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPhone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPresence>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CConfigStandalone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CPbxLink>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CToken>))]
        DorsaLix.CResult SELDAREX_DeleteContact(string guidToken, string guidContact);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_DeleteContact", ReplyAction="http://tempuri.org/IUserService/SELDAREX_DeleteContactResponse")]
        System.IAsyncResult BeginSELDAREX_DeleteContact(string guidToken, string guidContact, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_DeleteContact(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetContactsByDirectory", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetContactsByDirectoryResponse")]
        DorsaLix.CContact[] SELDAREX_GetContactsByDirectory(string guidToken, string guidDirectory);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetContactsByDirectory", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetContactsByDirectoryResponse")]
        System.IAsyncResult BeginSELDAREX_GetContactsByDirectory(string guidToken, string guidDirectory, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact[] EndSELDAREX_GetContactsByDirectory(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetPeopleByDirectory", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetPeopleByDirectoryResponse")]
        DorsaLix.CContact[] SELDAREX_GetPeopleByDirectory(string guidToken, string guidDirectory);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetPeopleByDirectory", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetPeopleByDirectoryResponse")]
        System.IAsyncResult BeginSELDAREX_GetPeopleByDirectory(string guidToken, string guidDirectory, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact[] EndSELDAREX_GetPeopleByDirectory(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SetUserCulture", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetUserCultureResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CProfile>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CContact>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CDeviceInfos>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPhone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPresence>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CConfigStandalone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CPbxLink>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CToken>))]
        DorsaLix.CResult SELDAREX_SetUserCulture(string guidToken, string newCulture);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SetUserCulture", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetUserCultureResponse")]
        System.IAsyncResult BeginSELDAREX_SetUserCulture(string guidToken, string newCulture, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_SetUserCulture(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SetUserDevicePassword", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetUserDevicePasswordResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CProfile>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CContact>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CDeviceInfos>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPhone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPresence>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CConfigStandalone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CPbxLink>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CToken>))]
        DorsaLix.CResult SELDAREX_SetUserDevicePassword(string guidToken, string deviceNumber, string newPassword);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SetUserDevicePassword", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetUserDevicePasswordResponse")]
        System.IAsyncResult BeginSELDAREX_SetUserDevicePassword(string guidToken, string deviceNumber, string newPassword, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_SetUserDevicePassword(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetUserDevicePassword", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetUserDevicePasswordResponse")]
        DorsaLix.CResult<DorsaLix.CDeviceInfos> SELDAREX_GetUserDevicePassword(string guidToken, string deviceNumber, string newPassword);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetUserDevicePassword", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetUserDevicePasswordResponse")]
        System.IAsyncResult BeginSELDAREX_GetUserDevicePassword(string guidToken, string deviceNumber, string newPassword, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CDeviceInfos> EndSELDAREX_GetUserDevicePassword(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetDevicePbxLink", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetDevicePbxLinkResponse")]
        DorsaLix.Artifacts.CDevicePbxLink SELDAREX_GetDevicePbxLink(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetDevicePbxLink", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetDevicePbxLinkResponse")]
        System.IAsyncResult BeginSELDAREX_GetDevicePbxLink(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.Artifacts.CDevicePbxLink EndSELDAREX_GetDevicePbxLink(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SetUserPassword", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetUserPasswordResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CProfile>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CContact>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CDeviceInfos>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPhone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPresence>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CConfigStandalone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CPbxLink>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CToken>))]
        DorsaLix.CResult SELDAREX_SetUserPassword(string guidToken, string newPassword);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SetUserPassword", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetUserPasswordResponse")]
        System.IAsyncResult BeginSELDAREX_SetUserPassword(string guidToken, string newPassword, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_SetUserPassword(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GenerateUserPassword", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GenerateUserPasswordResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CProfile>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CContact>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CDeviceInfos>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPhone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPresence>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CConfigStandalone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CPbxLink>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CToken>))]
        DorsaLix.CResult SELDAREX_GenerateUserPassword(string username);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GenerateUserPassword", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GenerateUserPasswordResponse")]
        System.IAsyncResult BeginSELDAREX_GenerateUserPassword(string username, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_GenerateUserPassword(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SetUserVoicemailPassword", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetUserVoicemailPasswordResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CProfile>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CContact>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CDeviceInfos>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPhone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPresence>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CConfigStandalone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CPbxLink>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CToken>))]
        DorsaLix.CResult SELDAREX_SetUserVoicemailPassword(string guidToken, string newVoiceMailPassword);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SetUserVoicemailPassword", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetUserVoicemailPasswordResponse")]
        System.IAsyncResult BeginSELDAREX_SetUserVoicemailPassword(string guidToken, string newVoiceMailPassword, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_SetUserVoicemailPassword(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SetUserPresence", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetUserPresenceResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CProfile>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CContact>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CDeviceInfos>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPhone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPresence>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CConfigStandalone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CPbxLink>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CToken>))]
        DorsaLix.CResult SELDAREX_SetUserPresence(string guidToken, DorsaLix.CPresenceInfo presence);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SetUserPresence", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetUserPresenceResponse")]
        System.IAsyncResult BeginSELDAREX_SetUserPresence(string guidToken, DorsaLix.CPresenceInfo presence, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_SetUserPresence(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SetUserPicture2", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetUserPicture2Response")]
        string SELDAREX_SetUserPicture2(string guidToken, DorsaLix.CContactPicture picture);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SetUserPicture2", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetUserPicture2Response")]
        System.IAsyncResult BeginSELDAREX_SetUserPicture2(string guidToken, DorsaLix.CContactPicture picture, System.AsyncCallback callback, object asyncState);
        
        string EndSELDAREX_SetUserPicture2(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SetUserPicture", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetUserPictureResponse")]
        string SELDAREX_SetUserPicture(string guidToken, byte[] picture);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SetUserPicture", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetUserPictureResponse")]
        System.IAsyncResult BeginSELDAREX_SetUserPicture(string guidToken, byte[] picture, System.AsyncCallback callback, object asyncState);
        
        string EndSELDAREX_SetUserPicture(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SetContactPicture", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetContactPictureResponse")]
        string SELDAREX_SetContactPicture(string guidToken, string guidContact, byte[] pictureData, string format);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SetContactPicture", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetContactPictureResponse")]
        System.IAsyncResult BeginSELDAREX_SetContactPicture(string guidToken, string guidContact, byte[] pictureData, string format, System.AsyncCallback callback, object asyncState);
        
        string EndSELDAREX_SetContactPicture(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetPictures", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetPicturesResponse")]
        DorsaLix.CContactPicture[] SELDAREX_GetPictures(string guidToken, string guidPerson);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetPictures", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetPicturesResponse")]
        System.IAsyncResult BeginSELDAREX_GetPictures(string guidToken, string guidPerson, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContactPicture[] EndSELDAREX_GetPictures(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SetDefaultPhone", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetDefaultPhoneResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CProfile>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CContact>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CDeviceInfos>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPhone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPresence>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CConfigStandalone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CPbxLink>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CToken>))]
        DorsaLix.CResult SELDAREX_SetDefaultPhone(string guidToken, string guidPerson, string defaultPhoneKey);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SetDefaultPhone", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetDefaultPhoneResponse")]
        System.IAsyncResult BeginSELDAREX_SetDefaultPhone(string guidToken, string guidPerson, string defaultPhoneKey, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_SetDefaultPhone(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetCollaborationInfos", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetCollaborationInfosResponse")]
        DorsaLix.CCollaborationInfos[] SELDAREX_GetCollaborationInfos(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetCollaborationInfos", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetCollaborationInfosResponse")]
        System.IAsyncResult BeginSELDAREX_GetCollaborationInfos(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CCollaborationInfos[] EndSELDAREX_GetCollaborationInfos(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SetCollaborationInfos", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetCollaborationInfosResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CProfile>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CContact>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CDeviceInfos>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPhone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPresence>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CConfigStandalone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CPbxLink>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CToken>))]
        DorsaLix.CResult SELDAREX_SetCollaborationInfos(string guidToken, DorsaLix.CCollaborationInfos collaborationInfos);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SetCollaborationInfos", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetCollaborationInfosResponse")]
        System.IAsyncResult BeginSELDAREX_SetCollaborationInfos(string guidToken, DorsaLix.CCollaborationInfos collaborationInfos, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_SetCollaborationInfos(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SaveContactsList", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SaveContactsListResponse")]
        DorsaLix.CContactsList SELDAREX_SaveContactsList(string guidToken, DorsaLix.CContactsList contactsList);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SaveContactsList", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SaveContactsListResponse")]
        System.IAsyncResult BeginSELDAREX_SaveContactsList(string guidToken, DorsaLix.CContactsList contactsList, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContactsList EndSELDAREX_SaveContactsList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SaveContactsLists", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SaveContactsListsResponse")]
        DorsaLix.CContactsList[] SELDAREX_SaveContactsLists(string guidToken, DorsaLix.CContactsList[] contactsLists);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SaveContactsLists", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SaveContactsListsResponse")]
        System.IAsyncResult BeginSELDAREX_SaveContactsLists(string guidToken, DorsaLix.CContactsList[] contactsLists, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContactsList[] EndSELDAREX_SaveContactsLists(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_DeleteContactsLists", ReplyAction="http://tempuri.org/IUserService/SELDAREX_DeleteContactsListsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CProfile>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CContact>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CDeviceInfos>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPhone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPresence>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CConfigStandalone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CPbxLink>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CToken>))]
        DorsaLix.CResult SELDAREX_DeleteContactsLists(string guidToken, string[] guidsContactsLists);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_DeleteContactsLists", ReplyAction="http://tempuri.org/IUserService/SELDAREX_DeleteContactsListsResponse")]
        System.IAsyncResult BeginSELDAREX_DeleteContactsLists(string guidToken, string[] guidsContactsLists, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_DeleteContactsLists(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SetContactsListsPositions", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetContactsListsPositionsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CProfile>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CContact>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CDeviceInfos>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPhone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPresence>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CConfigStandalone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CPbxLink>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CToken>))]
        DorsaLix.CResult SELDAREX_SetContactsListsPositions(string guidToken, string[] orderedGuidsContactsLists);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SetContactsListsPositions", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetContactsListsPositionsResponse")]
        System.IAsyncResult BeginSELDAREX_SetContactsListsPositions(string guidToken, string[] orderedGuidsContactsLists, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_SetContactsListsPositions(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetPublicContactsLists", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetPublicContactsListsResponse")]
        DorsaLix.CContactsList[] SELDAREX_GetPublicContactsLists(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetPublicContactsLists", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetPublicContactsListsResponse")]
        System.IAsyncResult BeginSELDAREX_GetPublicContactsLists(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContactsList[] EndSELDAREX_GetPublicContactsLists(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetPeopleByContactsList", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetPeopleByContactsListResponse")]
        DorsaLix.CContact[] SELDAREX_GetPeopleByContactsList(string guidToken, string guidContactsList);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetPeopleByContactsList", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetPeopleByContactsListResponse")]
        System.IAsyncResult BeginSELDAREX_GetPeopleByContactsList(string guidToken, string guidContactsList, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact[] EndSELDAREX_GetPeopleByContactsList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_AddPersonToContactsList", ReplyAction="http://tempuri.org/IUserService/SELDAREX_AddPersonToContactsListResponse")]
        DorsaLix.CContact SELDAREX_AddPersonToContactsList(string guidToken, string guidContactsList, string guidPerson);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_AddPersonToContactsList", ReplyAction="http://tempuri.org/IUserService/SELDAREX_AddPersonToContactsListResponse")]
        System.IAsyncResult BeginSELDAREX_AddPersonToContactsList(string guidToken, string guidContactsList, string guidPerson, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact EndSELDAREX_AddPersonToContactsList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SetPersonContactsLists", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetPersonContactsListsResponse")]
        DorsaLix.CContact SELDAREX_SetPersonContactsLists(string guidToken, string[] guidContactsLists, string guidPerson);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SetPersonContactsLists", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetPersonContactsListsResponse")]
        System.IAsyncResult BeginSELDAREX_SetPersonContactsLists(string guidToken, string[] guidContactsLists, string guidPerson, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact EndSELDAREX_SetPersonContactsLists(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SetPersonsContactsLists", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetPersonsContactsListsResponse")]
        DorsaLix.CContact[] SELDAREX_SetPersonsContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SetPersonsContactsLists", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetPersonsContactsListsResponse")]
        System.IAsyncResult BeginSELDAREX_SetPersonsContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact[] EndSELDAREX_SetPersonsContactsLists(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_AddPersonsInContactsLists", ReplyAction="http://tempuri.org/IUserService/SELDAREX_AddPersonsInContactsListsResponse")]
        DorsaLix.CContact[] SELDAREX_AddPersonsInContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_AddPersonsInContactsLists", ReplyAction="http://tempuri.org/IUserService/SELDAREX_AddPersonsInContactsListsResponse")]
        System.IAsyncResult BeginSELDAREX_AddPersonsInContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact[] EndSELDAREX_AddPersonsInContactsLists(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_RemovePersonFromContactsList", ReplyAction="http://tempuri.org/IUserService/SELDAREX_RemovePersonFromContactsListResponse")]
        int SELDAREX_RemovePersonFromContactsList(string guidToken, string guidContactsList, string guidPerson);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_RemovePersonFromContactsList", ReplyAction="http://tempuri.org/IUserService/SELDAREX_RemovePersonFromContactsListResponse")]
        System.IAsyncResult BeginSELDAREX_RemovePersonFromContactsList(string guidToken, string guidContactsList, string guidPerson, System.AsyncCallback callback, object asyncState);
        
        int EndSELDAREX_RemovePersonFromContactsList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SavePersonDefaultPhone", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SavePersonDefaultPhoneResponse")]
        int SELDAREX_SavePersonDefaultPhone(string guidToken, string guidPerson, string defaultPhone);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SavePersonDefaultPhone", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SavePersonDefaultPhoneResponse")]
        System.IAsyncResult BeginSELDAREX_SavePersonDefaultPhone(string guidToken, string guidPerson, string defaultPhone, System.AsyncCallback callback, object asyncState);
        
        int EndSELDAREX_SavePersonDefaultPhone(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SavePersonDisplayName", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SavePersonDisplayNameResponse")]
        int SELDAREX_SavePersonDisplayName(string guidToken, string guidPerson, string displayName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SavePersonDisplayName", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SavePersonDisplayNameResponse")]
        System.IAsyncResult BeginSELDAREX_SavePersonDisplayName(string guidToken, string guidPerson, string displayName, System.AsyncCallback callback, object asyncState);
        
        int EndSELDAREX_SavePersonDisplayName(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SearchPeople", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SearchPeopleResponse")]
        DorsaLix.CSearchResult SELDAREX_SearchPeople(string guidToken, string search);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SearchPeople", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SearchPeopleResponse")]
        System.IAsyncResult BeginSELDAREX_SearchPeople(string guidToken, string search, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CSearchResult EndSELDAREX_SearchPeople(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SearchPeopleShrinked", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SearchPeopleShrinkedResponse")]
        DorsaLix.CSearchResult SELDAREX_SearchPeopleShrinked(string guidToken, string search, string[] keepProperties);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SearchPeopleShrinked", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SearchPeopleShrinkedResponse")]
        System.IAsyncResult BeginSELDAREX_SearchPeopleShrinked(string guidToken, string search, string[] keepProperties, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CSearchResult EndSELDAREX_SearchPeopleShrinked(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SearchPeopleAdvanced", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SearchPeopleAdvancedResponse")]
        DorsaLix.CSearchResult SELDAREX_SearchPeopleAdvanced(string guidToken, string search, string[] guidsDirectories);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SearchPeopleAdvanced", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SearchPeopleAdvancedResponse")]
        System.IAsyncResult BeginSELDAREX_SearchPeopleAdvanced(string guidToken, string search, string[] guidsDirectories, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CSearchResult EndSELDAREX_SearchPeopleAdvanced(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetPerson", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetPersonResponse")]
        DorsaLix.CContact SELDAREX_GetPerson(string guidToken, string guidPerson);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetPerson", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetPersonResponse")]
        System.IAsyncResult BeginSELDAREX_GetPerson(string guidToken, string guidPerson, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact EndSELDAREX_GetPerson(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetPeople", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetPeopleResponse")]
        DorsaLix.CContact[] SELDAREX_GetPeople(string guidToken, string[] guidsPeople);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetPeople", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetPeopleResponse")]
        System.IAsyncResult BeginSELDAREX_GetPeople(string guidToken, string[] guidsPeople, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact[] EndSELDAREX_GetPeople(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetContactsByPerson", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetContactsByPersonResponse")]
        DorsaLix.CContact[] SELDAREX_GetContactsByPerson(string guidToken, string guidPerson);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetContactsByPerson", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetContactsByPersonResponse")]
        System.IAsyncResult BeginSELDAREX_GetContactsByPerson(string guidToken, string guidPerson, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CContact[] EndSELDAREX_GetContactsByPerson(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetUserPhones", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetUserPhonesResponse")]
        DorsaLix.CUserPhone[] SELDAREX_GetUserPhones(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetUserPhones", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetUserPhonesResponse")]
        System.IAsyncResult BeginSELDAREX_GetUserPhones(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CUserPhone[] EndSELDAREX_GetUserPhones(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SaveUserPhone", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SaveUserPhoneResponse")]
        DorsaLix.CResult<DorsaLix.CUserPhone> SELDAREX_SaveUserPhone(string guidToken, DorsaLix.CUserPhone userPhone);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SaveUserPhone", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SaveUserPhoneResponse")]
        System.IAsyncResult BeginSELDAREX_SaveUserPhone(string guidToken, DorsaLix.CUserPhone userPhone, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CUserPhone> EndSELDAREX_SaveUserPhone(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_DeleteUserPhone", ReplyAction="http://tempuri.org/IUserService/SELDAREX_DeleteUserPhoneResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CProfile>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CContact>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CDeviceInfos>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPhone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPresence>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CConfigStandalone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CPbxLink>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CToken>))]
        DorsaLix.CResult SELDAREX_DeleteUserPhone(string guidToken, string guidUserPhone);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_DeleteUserPhone", ReplyAction="http://tempuri.org/IUserService/SELDAREX_DeleteUserPhoneResponse")]
        System.IAsyncResult BeginSELDAREX_DeleteUserPhone(string guidToken, string guidUserPhone, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_DeleteUserPhone(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetMyNotifications", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyNotificationsResponse")]
        DorsaLix.CNotification[] SELDAREX_GetMyNotifications(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetMyNotifications", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetMyNotificationsResponse")]
        System.IAsyncResult BeginSELDAREX_GetMyNotifications(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CNotification[] EndSELDAREX_GetMyNotifications(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetNewDocuments", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetNewDocumentsResponse")]
        DorsaLix.CDocument[] SELDAREX_GetNewDocuments(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetNewDocuments", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetNewDocumentsResponse")]
        System.IAsyncResult BeginSELDAREX_GetNewDocuments(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CDocument[] EndSELDAREX_GetNewDocuments(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetNotificationViews", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetNotificationViewsResponse")]
        DorsaLix.CNotification[] SELDAREX_GetNotificationViews(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetNotificationViews", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetNotificationViewsResponse")]
        System.IAsyncResult BeginSELDAREX_GetNotificationViews(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CNotification[] EndSELDAREX_GetNotificationViews(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_AcknowledgeNotifications", ReplyAction="http://tempuri.org/IUserService/SELDAREX_AcknowledgeNotificationsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CProfile>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CContact>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CDeviceInfos>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPhone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPresence>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CConfigStandalone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CPbxLink>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CToken>))]
        DorsaLix.CResult SELDAREX_AcknowledgeNotifications(string guidToken, string[] guidsNotifications);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_AcknowledgeNotifications", ReplyAction="http://tempuri.org/IUserService/SELDAREX_AcknowledgeNotificationsResponse")]
        System.IAsyncResult BeginSELDAREX_AcknowledgeNotifications(string guidToken, string[] guidsNotifications, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_AcknowledgeNotifications(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SendNotification", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SendNotificationResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CProfile>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CContact>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CDeviceInfos>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPhone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPresence>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CConfigStandalone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CPbxLink>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CToken>))]
        DorsaLix.CResult SELDAREX_SendNotification(string guidToken, DorsaLix.CNotification notification, bool includeOwner);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SendNotification", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SendNotificationResponse")]
        System.IAsyncResult BeginSELDAREX_SendNotification(string guidToken, DorsaLix.CNotification notification, bool includeOwner, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_SendNotification(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetUserPresences", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetUserPresencesResponse")]
        DorsaLix.CUserPresence[] SELDAREX_GetUserPresences(string guidToken);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetUserPresences", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetUserPresencesResponse")]
        System.IAsyncResult BeginSELDAREX_GetUserPresences(string guidToken, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CUserPresence[] EndSELDAREX_GetUserPresences(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SaveUserPresence", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SaveUserPresenceResponse")]
        DorsaLix.CResult<DorsaLix.CUserPresence> SELDAREX_SaveUserPresence(string guidToken, DorsaLix.CUserPresence userPresence);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SaveUserPresence", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SaveUserPresenceResponse")]
        System.IAsyncResult BeginSELDAREX_SaveUserPresence(string guidToken, DorsaLix.CUserPresence userPresence, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CUserPresence> EndSELDAREX_SaveUserPresence(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_DeleteUserPresences", ReplyAction="http://tempuri.org/IUserService/SELDAREX_DeleteUserPresencesResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CProfile>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CContact>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CDeviceInfos>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPhone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPresence>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CConfigStandalone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CPbxLink>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CToken>))]
        DorsaLix.CResult SELDAREX_DeleteUserPresences(string guidToken, string[] guidsUserPresences);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_DeleteUserPresences", ReplyAction="http://tempuri.org/IUserService/SELDAREX_DeleteUserPresencesResponse")]
        System.IAsyncResult BeginSELDAREX_DeleteUserPresences(string guidToken, string[] guidsUserPresences, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_DeleteUserPresences(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_IsUserAuthorizedToCallLog", ReplyAction="http://tempuri.org/IUserService/SELDAREX_IsUserAuthorizedToCallLogResponse")]
        bool SELDAREX_IsUserAuthorizedToCallLog(string guidUserRequester, string guidPerson);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_IsUserAuthorizedToCallLog", ReplyAction="http://tempuri.org/IUserService/SELDAREX_IsUserAuthorizedToCallLogResponse")]
        System.IAsyncResult BeginSELDAREX_IsUserAuthorizedToCallLog(string guidUserRequester, string guidPerson, System.AsyncCallback callback, object asyncState);
        
        bool EndSELDAREX_IsUserAuthorizedToCallLog(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SaveConfigStandalone", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SaveConfigStandaloneResponse")]
        DorsaLix.CResult<DorsaLix.CConfigStandalone> SELDAREX_SaveConfigStandalone(DorsaLix.CConfigStandalone config);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SaveConfigStandalone", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SaveConfigStandaloneResponse")]
        System.IAsyncResult BeginSELDAREX_SaveConfigStandalone(DorsaLix.CConfigStandalone config, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CConfigStandalone> EndSELDAREX_SaveConfigStandalone(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetConfigStandalone", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetConfigStandaloneResponse")]
        DorsaLix.CConfigStandalone SELDAREX_GetConfigStandalone();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetConfigStandalone", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetConfigStandaloneResponse")]
        System.IAsyncResult BeginSELDAREX_GetConfigStandalone(System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CConfigStandalone EndSELDAREX_GetConfigStandalone(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_StoreFile", ReplyAction="http://tempuri.org/IUserService/SELDAREX_StoreFileResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CProfile>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CContact>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CDeviceInfos>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPhone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPresence>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CConfigStandalone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CPbxLink>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CToken>))]
        DorsaLix.CResult SELDAREX_StoreFile(string guid, string filePath);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_StoreFile", ReplyAction="http://tempuri.org/IUserService/SELDAREX_StoreFileResponse")]
        System.IAsyncResult BeginSELDAREX_StoreFile(string guid, string filePath, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_StoreFile(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetFile", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetFileResponse")]
        DorsaLix.CResult<string> SELDAREX_GetFile(string guid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetFile", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetFileResponse")]
        System.IAsyncResult BeginSELDAREX_GetFile(string guid, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<string> EndSELDAREX_GetFile(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_GetPbxLinkByGuid", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetPbxLinkByGuidResponse")]
        DorsaLix.CResult<DorsaLix.CPbxLink> SELDAREX_GetPbxLinkByGuid(string pbxLinkGuid);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_GetPbxLinkByGuid", ReplyAction="http://tempuri.org/IUserService/SELDAREX_GetPbxLinkByGuidResponse")]
        System.IAsyncResult BeginSELDAREX_GetPbxLinkByGuid(string pbxLinkGuid, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult<DorsaLix.CPbxLink> EndSELDAREX_GetPbxLinkByGuid(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SetDeviceAdminInfo", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetDeviceAdminInfoResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CProfile>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CContact>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CDeviceInfos>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPhone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPresence>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CConfigStandalone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CPbxLink>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CToken>))]
        DorsaLix.CResult SELDAREX_SetDeviceAdminInfo(string guidToken, string deviceNumber, string adminUsername, string adminPassword);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SetDeviceAdminInfo", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetDeviceAdminInfoResponse")]
        System.IAsyncResult BeginSELDAREX_SetDeviceAdminInfo(string guidToken, string deviceNumber, string adminUsername, string adminPassword, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_SetDeviceAdminInfo(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUserService/SELDAREX_SetDeviceIp", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetDeviceIpResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CProfile>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CContact>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CDeviceInfos>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPhone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CUserPresence>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CConfigStandalone>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CPbxLink>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DorsaLix.CResult<DorsaLix.CToken>))]
        DorsaLix.CResult SELDAREX_SetDeviceIp(string guidToken, string deviceNumber, string ip);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IUserService/SELDAREX_SetDeviceIp", ReplyAction="http://tempuri.org/IUserService/SELDAREX_SetDeviceIpResponse")]
        System.IAsyncResult BeginSELDAREX_SetDeviceIp(string guidToken, string deviceNumber, string ip, System.AsyncCallback callback, object asyncState);
        
        DorsaLix.CResult EndSELDAREX_SetDeviceIp(System.IAsyncResult result);
    }
}
