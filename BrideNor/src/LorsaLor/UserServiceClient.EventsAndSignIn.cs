namespace LorsaLor {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    public partial class UserServiceClient : System.ServiceModel.ClientBase<LorsaLor.IUserService>, LorsaLor.IUserService {
        
        public event System.EventHandler<LorsaLor.TWS_DeleteContactCompletedEventArgs> TWS_DeleteContactCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_GetContactsByDirectoryCompletedEventArgs> TWS_GetContactsByDirectoryCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_GetPeopleByDirectoryCompletedEventArgs> TWS_GetPeopleByDirectoryCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_SetUserCultureCompletedEventArgs> TWS_SetUserCultureCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_SetUserDevicePasswordCompletedEventArgs> TWS_SetUserDevicePasswordCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_GetUserDevicePasswordCompletedEventArgs> TWS_GetUserDevicePasswordCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_GetDevicePbxLinkCompletedEventArgs> TWS_GetDevicePbxLinkCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_SetUserPasswordCompletedEventArgs> TWS_SetUserPasswordCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_GenerateUserPasswordCompletedEventArgs> TWS_GenerateUserPasswordCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_SetUserVoicemailPasswordCompletedEventArgs> TWS_SetUserVoicemailPasswordCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_SetUserPresenceCompletedEventArgs> TWS_SetUserPresenceCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_SetUserPicture2CompletedEventArgs> TWS_SetUserPicture2Completed;
        
        public event System.EventHandler<LorsaLor.TWS_SetUserPictureCompletedEventArgs> TWS_SetUserPictureCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_SetContactPictureCompletedEventArgs> TWS_SetContactPictureCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_GetPicturesCompletedEventArgs> TWS_GetPicturesCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_SetDefaultPhoneCompletedEventArgs> TWS_SetDefaultPhoneCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_GetCollaborationInfosCompletedEventArgs> TWS_GetCollaborationInfosCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_SetCollaborationInfosCompletedEventArgs> TWS_SetCollaborationInfosCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_SaveContactsListCompletedEventArgs> TWS_SaveContactsListCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_SaveContactsListsCompletedEventArgs> TWS_SaveContactsListsCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_DeleteContactsListsCompletedEventArgs> TWS_DeleteContactsListsCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_SetContactsListsPositionsCompletedEventArgs> TWS_SetContactsListsPositionsCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_GetPublicContactsListsCompletedEventArgs> TWS_GetPublicContactsListsCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_GetPeopleByContactsListCompletedEventArgs> TWS_GetPeopleByContactsListCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_AddPersonToContactsListCompletedEventArgs> TWS_AddPersonToContactsListCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_SetPersonContactsListsCompletedEventArgs> TWS_SetPersonContactsListsCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_SetPersonsContactsListsCompletedEventArgs> TWS_SetPersonsContactsListsCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_AddPersonsInContactsListsCompletedEventArgs> TWS_AddPersonsInContactsListsCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_RemovePersonFromContactsListCompletedEventArgs> TWS_RemovePersonFromContactsListCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_SavePersonDefaultPhoneCompletedEventArgs> TWS_SavePersonDefaultPhoneCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_SavePersonDisplayNameCompletedEventArgs> TWS_SavePersonDisplayNameCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_SearchPeopleCompletedEventArgs> TWS_SearchPeopleCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_SearchPeopleShrinkedCompletedEventArgs> TWS_SearchPeopleShrinkedCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_SearchPeopleAdvancedCompletedEventArgs> TWS_SearchPeopleAdvancedCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_GetPersonCompletedEventArgs> TWS_GetPersonCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_GetPeopleCompletedEventArgs> TWS_GetPeopleCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_GetContactsByPersonCompletedEventArgs> TWS_GetContactsByPersonCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_GetUserPhonesCompletedEventArgs> TWS_GetUserPhonesCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_SaveUserPhoneCompletedEventArgs> TWS_SaveUserPhoneCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_DeleteUserPhoneCompletedEventArgs> TWS_DeleteUserPhoneCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_GetMyNotificationsCompletedEventArgs> TWS_GetMyNotificationsCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_GetNewDocumentsCompletedEventArgs> TWS_GetNewDocumentsCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_GetNotificationViewsCompletedEventArgs> TWS_GetNotificationViewsCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_AcknowledgeNotificationsCompletedEventArgs> TWS_AcknowledgeNotificationsCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_SendNotificationCompletedEventArgs> TWS_SendNotificationCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_GetUserPresencesCompletedEventArgs> TWS_GetUserPresencesCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_SaveUserPresenceCompletedEventArgs> TWS_SaveUserPresenceCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_DeleteUserPresencesCompletedEventArgs> TWS_DeleteUserPresencesCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_IsUserAuthorizedToCallLogCompletedEventArgs> TWS_IsUserAuthorizedToCallLogCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_SaveConfigStandaloneCompletedEventArgs> TWS_SaveConfigStandaloneCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_GetConfigStandaloneCompletedEventArgs> TWS_GetConfigStandaloneCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_StoreFileCompletedEventArgs> TWS_StoreFileCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_GetFileCompletedEventArgs> TWS_GetFileCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_GetPbxLinkByGuidCompletedEventArgs> TWS_GetPbxLinkByGuidCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_SetDeviceAdminInfoCompletedEventArgs> TWS_SetDeviceAdminInfoCompleted;
        
        public event System.EventHandler<LorsaLor.TWS_SetDeviceIpCompletedEventArgs> TWS_SetDeviceIpCompleted;
        
        public string TWS_Test(string username) {
            return base.Channel.TWS_Test(username);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_Test(string username, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_Test(username, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndTWS_Test(System.IAsyncResult result) {
            return base.Channel.EndTWS_Test(result);
        }
        
        private System.IAsyncResult OnBeginTWS_Test(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            return this.BeginTWS_Test(username, callback, asyncState);
        }
        
        private object[] OnEndTWS_Test(System.IAsyncResult result) {
            string retVal = this.EndTWS_Test(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_TestCompleted(object state) {
            if ((this.TWS_TestCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_TestCompleted(this, new LorsaLor.TWS_TestCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_TestAsync(string username) {
            this.TWS_TestAsync(username, null);
        }
        
        public void TWS_TestAsync(string username, object userState) {
            if ((this.onBeginTWS_TestDelegate == null)) {
                this.onBeginTWS_TestDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_Test);
            }
            if ((this.onEndTWS_TestDelegate == null)) {
                this.onEndTWS_TestDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_Test);
            }
            if ((this.onTWS_TestCompletedDelegate == null)) {
                this.onTWS_TestCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_TestCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_TestDelegate, new object[] {
                        username}, this.onEndTWS_TestDelegate, this.onTWS_TestCompletedDelegate, userState);
        }
        
        public DorsaLix.CAutoConnectInfos TWS_GetAutoConnectInfos(string username) {
            return base.Channel.TWS_GetAutoConnectInfos(username);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetAutoConnectInfos(string username, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetAutoConnectInfos(username, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CAutoConnectInfos EndTWS_GetAutoConnectInfos(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetAutoConnectInfos(result);
        }
        
        private System.IAsyncResult OnBeginTWS_GetAutoConnectInfos(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            return this.BeginTWS_GetAutoConnectInfos(username, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetAutoConnectInfos(System.IAsyncResult result) {
            DorsaLix.CAutoConnectInfos retVal = this.EndTWS_GetAutoConnectInfos(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_GetAutoConnectInfosCompleted(object state) {
            if ((this.TWS_GetAutoConnectInfosCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetAutoConnectInfosCompleted(this, new LorsaLor.TWS_GetAutoConnectInfosCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_GetAutoConnectInfosAsync(string username) {
            this.TWS_GetAutoConnectInfosAsync(username, null);
        }
        
        public void TWS_GetAutoConnectInfosAsync(string username, object userState) {
            if ((this.onBeginTWS_GetAutoConnectInfosDelegate == null)) {
                this.onBeginTWS_GetAutoConnectInfosDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetAutoConnectInfos);
            }
            if ((this.onEndTWS_GetAutoConnectInfosDelegate == null)) {
                this.onEndTWS_GetAutoConnectInfosDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_GetAutoConnectInfos);
            }
            if ((this.onTWS_GetAutoConnectInfosCompletedDelegate == null)) {
                this.onTWS_GetAutoConnectInfosCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetAutoConnectInfosCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetAutoConnectInfosDelegate, new object[] {
                        username}, this.onEndTWS_GetAutoConnectInfosDelegate, this.onTWS_GetAutoConnectInfosCompletedDelegate, userState);
        }
        
        public DorsaLix.CToken TWS_GetMyToken(string username, string password) {
            return base.Channel.TWS_GetMyToken(username, password);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetMyToken(string username, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyToken(username, password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CToken EndTWS_GetMyToken(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyToken(result);
        }
        
        private System.IAsyncResult OnBeginTWS_GetMyToken(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            return this.BeginTWS_GetMyToken(username, password, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetMyToken(System.IAsyncResult result) {
            DorsaLix.CToken retVal = this.EndTWS_GetMyToken(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_GetMyTokenCompleted(object state) {
            if ((this.TWS_GetMyTokenCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetMyTokenCompleted(this, new LorsaLor.TWS_GetMyTokenCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_GetMyTokenAsync(string username, string password) {
            this.TWS_GetMyTokenAsync(username, password, null);
        }
        
        public void TWS_GetMyTokenAsync(string username, string password, object userState) {
            if ((this.onBeginTWS_GetMyTokenDelegate == null)) {
                this.onBeginTWS_GetMyTokenDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetMyToken);
            }
            if ((this.onEndTWS_GetMyTokenDelegate == null)) {
                this.onEndTWS_GetMyTokenDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_GetMyToken);
            }
            if ((this.onTWS_GetMyTokenCompletedDelegate == null)) {
                this.onTWS_GetMyTokenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetMyTokenCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetMyTokenDelegate, new object[] {
                        username,
                        password}, this.onEndTWS_GetMyTokenDelegate, this.onTWS_GetMyTokenCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult<DorsaLix.CToken> TWS_GetMyToken2(string apiKey, string username, string password) {
            return base.Channel.TWS_GetMyToken2(apiKey, username, password);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetMyToken2(string apiKey, string username, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyToken2(apiKey, username, password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult<DorsaLix.CToken> EndTWS_GetMyToken2(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyToken2(result);
        }
        
        private System.IAsyncResult OnBeginTWS_GetMyToken2(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string apiKey = ((string)(inValues[0]));
            string username = ((string)(inValues[1]));
            string password = ((string)(inValues[2]));
            return this.BeginTWS_GetMyToken2(apiKey, username, password, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetMyToken2(System.IAsyncResult result) {
            DorsaLix.CResult<DorsaLix.CToken> retVal = this.EndTWS_GetMyToken2(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_GetMyToken2Completed(object state) {
            if ((this.TWS_GetMyToken2Completed != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetMyToken2Completed(this, new LorsaLor.TWS_GetMyToken2CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_GetMyToken2Async(string apiKey, string username, string password) {
            this.TWS_GetMyToken2Async(apiKey, username, password, null);
        }
        
        public void TWS_GetMyToken2Async(string apiKey, string username, string password, object userState) {
            if ((this.onBeginTWS_GetMyToken2Delegate == null)) {
                this.onBeginTWS_GetMyToken2Delegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetMyToken2);
            }
            if ((this.onEndTWS_GetMyToken2Delegate == null)) {
                this.onEndTWS_GetMyToken2Delegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_GetMyToken2);
            }
            if ((this.onTWS_GetMyToken2CompletedDelegate == null)) {
                this.onTWS_GetMyToken2CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetMyToken2Completed);
            }
            base.InvokeAsync(this.onBeginTWS_GetMyToken2Delegate, new object[] {
                        apiKey,
                        username,
                        password}, this.onEndTWS_GetMyToken2Delegate, this.onTWS_GetMyToken2CompletedDelegate, userState);
        }
        
        public DorsaLix.CResult<DorsaLix.CToken> TWS_GetMyTokenAdmin(string apiKey, string adminUsername, string adminPassword, string username) {
            return base.Channel.TWS_GetMyTokenAdmin(apiKey, adminUsername, adminPassword, username);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetMyTokenAdmin(string apiKey, string adminUsername, string adminPassword, string username, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyTokenAdmin(apiKey, adminUsername, adminPassword, username, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult<DorsaLix.CToken> EndTWS_GetMyTokenAdmin(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyTokenAdmin(result);
        }
        
        private System.IAsyncResult OnBeginTWS_GetMyTokenAdmin(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string apiKey = ((string)(inValues[0]));
            string adminUsername = ((string)(inValues[1]));
            string adminPassword = ((string)(inValues[2]));
            string username = ((string)(inValues[3]));
            return this.BeginTWS_GetMyTokenAdmin(apiKey, adminUsername, adminPassword, username, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetMyTokenAdmin(System.IAsyncResult result) {
            DorsaLix.CResult<DorsaLix.CToken> retVal = this.EndTWS_GetMyTokenAdmin(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_GetMyTokenAdminCompleted(object state) {
            if ((this.TWS_GetMyTokenAdminCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetMyTokenAdminCompleted(this, new LorsaLor.TWS_GetMyTokenAdminCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_GetMyTokenAdminAsync(string apiKey, string adminUsername, string adminPassword, string username) {
            this.TWS_GetMyTokenAdminAsync(apiKey, adminUsername, adminPassword, username, null);
        }
        
        public void TWS_GetMyTokenAdminAsync(string apiKey, string adminUsername, string adminPassword, string username, object userState) {
            if ((this.onBeginTWS_GetMyTokenAdminDelegate == null)) {
                this.onBeginTWS_GetMyTokenAdminDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetMyTokenAdmin);
            }
            if ((this.onEndTWS_GetMyTokenAdminDelegate == null)) {
                this.onEndTWS_GetMyTokenAdminDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_GetMyTokenAdmin);
            }
            if ((this.onTWS_GetMyTokenAdminCompletedDelegate == null)) {
                this.onTWS_GetMyTokenAdminCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetMyTokenAdminCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetMyTokenAdminDelegate, new object[] {
                        apiKey,
                        adminUsername,
                        adminPassword,
                        username}, this.onEndTWS_GetMyTokenAdminDelegate, this.onTWS_GetMyTokenAdminCompletedDelegate, userState);
        }
        
        public DorsaLix.CUserProfile TWS_GetMyProfile(string guidToken) {
            return base.Channel.TWS_GetMyProfile(guidToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetMyProfile(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyProfile(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CUserProfile EndTWS_GetMyProfile(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyProfile(result);
        }
        
        private System.IAsyncResult OnBeginTWS_GetMyProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginTWS_GetMyProfile(guidToken, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetMyProfile(System.IAsyncResult result) {
            DorsaLix.CUserProfile retVal = this.EndTWS_GetMyProfile(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_GetMyProfileCompleted(object state) {
            if ((this.TWS_GetMyProfileCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetMyProfileCompleted(this, new LorsaLor.TWS_GetMyProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_GetMyProfileAsync(string guidToken) {
            this.TWS_GetMyProfileAsync(guidToken, null);
        }
        
        public void TWS_GetMyProfileAsync(string guidToken, object userState) {
            if ((this.onBeginTWS_GetMyProfileDelegate == null)) {
                this.onBeginTWS_GetMyProfileDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetMyProfile);
            }
            if ((this.onEndTWS_GetMyProfileDelegate == null)) {
                this.onEndTWS_GetMyProfileDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_GetMyProfile);
            }
            if ((this.onTWS_GetMyProfileCompletedDelegate == null)) {
                this.onTWS_GetMyProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetMyProfileCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetMyProfileDelegate, new object[] {
                        guidToken}, this.onEndTWS_GetMyProfileDelegate, this.onTWS_GetMyProfileCompletedDelegate, userState);
        }
        
        public DorsaLix.CUserProfile TWS_GetMyProfileByVersion(string guidToken, string appVersion) {
            return base.Channel.TWS_GetMyProfileByVersion(guidToken, appVersion);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetMyProfileByVersion(string guidToken, string appVersion, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyProfileByVersion(guidToken, appVersion, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CUserProfile EndTWS_GetMyProfileByVersion(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyProfileByVersion(result);
        }
        
        private System.IAsyncResult OnBeginTWS_GetMyProfileByVersion(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string appVersion = ((string)(inValues[1]));
            return this.BeginTWS_GetMyProfileByVersion(guidToken, appVersion, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetMyProfileByVersion(System.IAsyncResult result) {
            DorsaLix.CUserProfile retVal = this.EndTWS_GetMyProfileByVersion(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_GetMyProfileByVersionCompleted(object state) {
            if ((this.TWS_GetMyProfileByVersionCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetMyProfileByVersionCompleted(this, new LorsaLor.TWS_GetMyProfileByVersionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_GetMyProfileByVersionAsync(string guidToken, string appVersion) {
            this.TWS_GetMyProfileByVersionAsync(guidToken, appVersion, null);
        }
        
        public void TWS_GetMyProfileByVersionAsync(string guidToken, string appVersion, object userState) {
            if ((this.onBeginTWS_GetMyProfileByVersionDelegate == null)) {
                this.onBeginTWS_GetMyProfileByVersionDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetMyProfileByVersion);
            }
            if ((this.onEndTWS_GetMyProfileByVersionDelegate == null)) {
                this.onEndTWS_GetMyProfileByVersionDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_GetMyProfileByVersion);
            }
            if ((this.onTWS_GetMyProfileByVersionCompletedDelegate == null)) {
                this.onTWS_GetMyProfileByVersionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetMyProfileByVersionCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetMyProfileByVersionDelegate, new object[] {
                        guidToken,
                        appVersion}, this.onEndTWS_GetMyProfileByVersionDelegate, this.onTWS_GetMyProfileByVersionCompletedDelegate, userState);
        }
        
        public DorsaLix.CUserProfile TWS_GetMyPorfileLite(string guidToken) {
            return base.Channel.TWS_GetMyPorfileLite(guidToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetMyPorfileLite(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyPorfileLite(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CUserProfile EndTWS_GetMyPorfileLite(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyPorfileLite(result);
        }
        
        private System.IAsyncResult OnBeginTWS_GetMyPorfileLite(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginTWS_GetMyPorfileLite(guidToken, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetMyPorfileLite(System.IAsyncResult result) {
            DorsaLix.CUserProfile retVal = this.EndTWS_GetMyPorfileLite(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_GetMyPorfileLiteCompleted(object state) {
            if ((this.TWS_GetMyPorfileLiteCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetMyPorfileLiteCompleted(this, new LorsaLor.TWS_GetMyPorfileLiteCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_GetMyPorfileLiteAsync(string guidToken) {
            this.TWS_GetMyPorfileLiteAsync(guidToken, null);
        }
    }
}
