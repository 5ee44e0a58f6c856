namespace LorsaLor {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class UserServiceClient : System.ServiceModel.ClientBase<LorsaLor.IUserService>, LorsaLor.IUserService {
        
        public event System.EventHandler<LorsaLor.SELDAREX_DeleteContactCompletedEventArgs> SELDAREX_DeleteContactCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_GetContactsByDirectoryCompletedEventArgs> SELDAREX_GetContactsByDirectoryCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_GetPeopleByDirectoryCompletedEventArgs> SELDAREX_GetPeopleByDirectoryCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SetUserCultureCompletedEventArgs> SELDAREX_SetUserCultureCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SetUserDevicePasswordCompletedEventArgs> SELDAREX_SetUserDevicePasswordCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_GetUserDevicePasswordCompletedEventArgs> SELDAREX_GetUserDevicePasswordCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_GetDevicePbxLinkCompletedEventArgs> SELDAREX_GetDevicePbxLinkCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SetUserPasswordCompletedEventArgs> SELDAREX_SetUserPasswordCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_GenerateUserPasswordCompletedEventArgs> SELDAREX_GenerateUserPasswordCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SetUserVoicemailPasswordCompletedEventArgs> SELDAREX_SetUserVoicemailPasswordCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SetUserPresenceCompletedEventArgs> SELDAREX_SetUserPresenceCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SetUserPicture2CompletedEventArgs> SELDAREX_SetUserPicture2Completed;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SetUserPictureCompletedEventArgs> SELDAREX_SetUserPictureCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SetContactPictureCompletedEventArgs> SELDAREX_SetContactPictureCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_GetPicturesCompletedEventArgs> SELDAREX_GetPicturesCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SetDefaultPhoneCompletedEventArgs> SELDAREX_SetDefaultPhoneCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_GetCollaborationInfosCompletedEventArgs> SELDAREX_GetCollaborationInfosCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SetCollaborationInfosCompletedEventArgs> SELDAREX_SetCollaborationInfosCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SaveContactsListCompletedEventArgs> SELDAREX_SaveContactsListCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SaveContactsListsCompletedEventArgs> SELDAREX_SaveContactsListsCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_DeleteContactsListsCompletedEventArgs> SELDAREX_DeleteContactsListsCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SetContactsListsPositionsCompletedEventArgs> SELDAREX_SetContactsListsPositionsCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_GetPublicContactsListsCompletedEventArgs> SELDAREX_GetPublicContactsListsCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_GetPeopleByContactsListCompletedEventArgs> SELDAREX_GetPeopleByContactsListCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_AddPersonToContactsListCompletedEventArgs> SELDAREX_AddPersonToContactsListCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SetPersonContactsListsCompletedEventArgs> SELDAREX_SetPersonContactsListsCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SetPersonsContactsListsCompletedEventArgs> SELDAREX_SetPersonsContactsListsCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_AddPersonsInContactsListsCompletedEventArgs> SELDAREX_AddPersonsInContactsListsCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_RemovePersonFromContactsListCompletedEventArgs> SELDAREX_RemovePersonFromContactsListCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SavePersonDefaultPhoneCompletedEventArgs> SELDAREX_SavePersonDefaultPhoneCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SavePersonDisplayNameCompletedEventArgs> SELDAREX_SavePersonDisplayNameCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SearchPeopleCompletedEventArgs> SELDAREX_SearchPeopleCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SearchPeopleShrinkedCompletedEventArgs> SELDAREX_SearchPeopleShrinkedCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SearchPeopleAdvancedCompletedEventArgs> SELDAREX_SearchPeopleAdvancedCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_GetPersonCompletedEventArgs> SELDAREX_GetPersonCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_GetPeopleCompletedEventArgs> SELDAREX_GetPeopleCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_GetContactsByPersonCompletedEventArgs> SELDAREX_GetContactsByPersonCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_GetUserPhonesCompletedEventArgs> SELDAREX_GetUserPhonesCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SaveUserPhoneCompletedEventArgs> SELDAREX_SaveUserPhoneCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_DeleteUserPhoneCompletedEventArgs> SELDAREX_DeleteUserPhoneCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_GetMyNotificationsCompletedEventArgs> SELDAREX_GetMyNotificationsCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_GetNewDocumentsCompletedEventArgs> SELDAREX_GetNewDocumentsCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_GetNotificationViewsCompletedEventArgs> SELDAREX_GetNotificationViewsCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_AcknowledgeNotificationsCompletedEventArgs> SELDAREX_AcknowledgeNotificationsCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SendNotificationCompletedEventArgs> SELDAREX_SendNotificationCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_GetUserPresencesCompletedEventArgs> SELDAREX_GetUserPresencesCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SaveUserPresenceCompletedEventArgs> SELDAREX_SaveUserPresenceCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_DeleteUserPresencesCompletedEventArgs> SELDAREX_DeleteUserPresencesCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_IsUserAuthorizedToCallLogCompletedEventArgs> SELDAREX_IsUserAuthorizedToCallLogCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SaveConfigStandaloneCompletedEventArgs> SELDAREX_SaveConfigStandaloneCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_GetConfigStandaloneCompletedEventArgs> SELDAREX_GetConfigStandaloneCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_StoreFileCompletedEventArgs> SELDAREX_StoreFileCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_GetFileCompletedEventArgs> SELDAREX_GetFileCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_GetPbxLinkByGuidCompletedEventArgs> SELDAREX_GetPbxLinkByGuidCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SetDeviceAdminInfoCompletedEventArgs> SELDAREX_SetDeviceAdminInfoCompleted;
        
        public event System.EventHandler<LorsaLor.SELDAREX_SetDeviceIpCompletedEventArgs> SELDAREX_SetDeviceIpCompleted;
        
        public string SELDAREX_Test(string username) {
            return base.Channel.SELDAREX_Test(username);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_Test(string username, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_Test(username, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndSELDAREX_Test(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_Test(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_Test(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            return this.BeginSELDAREX_Test(username, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_Test(System.IAsyncResult result) {
            string retVal = this.EndSELDAREX_Test(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_TestCompleted(object state) {
            if ((this.SELDAREX_TestCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_TestCompleted(this, new LorsaLor.SELDAREX_TestCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_TestAsync(string username) {
            this.SELDAREX_TestAsync(username, null);
        }
        
        public void SELDAREX_TestAsync(string username, object userState) {
            if ((this.onBeginSELDAREX_TestDelegate == null)) {
                this.onBeginSELDAREX_TestDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_Test);
            }
            if ((this.onEndSELDAREX_TestDelegate == null)) {
                this.onEndSELDAREX_TestDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_Test);
            }
            if ((this.onSELDAREX_TestCompletedDelegate == null)) {
                this.onSELDAREX_TestCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_TestCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_TestDelegate, new object[] {
                        username}, this.onEndSELDAREX_TestDelegate, this.onSELDAREX_TestCompletedDelegate, userState);
        }
        
        public DorsaLix.CAutoConnectInfos SELDAREX_GetAutoConnectInfos(string username) {
            return base.Channel.SELDAREX_GetAutoConnectInfos(username);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetAutoConnectInfos(string username, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetAutoConnectInfos(username, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CAutoConnectInfos EndSELDAREX_GetAutoConnectInfos(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetAutoConnectInfos(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetAutoConnectInfos(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            return this.BeginSELDAREX_GetAutoConnectInfos(username, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_GetAutoConnectInfos(System.IAsyncResult result) {
            DorsaLix.CAutoConnectInfos retVal = this.EndSELDAREX_GetAutoConnectInfos(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_GetAutoConnectInfosCompleted(object state) {
            if ((this.SELDAREX_GetAutoConnectInfosCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetAutoConnectInfosCompleted(this, new LorsaLor.SELDAREX_GetAutoConnectInfosCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetAutoConnectInfosAsync(string username) {
            this.SELDAREX_GetAutoConnectInfosAsync(username, null);
        }
        
        public void SELDAREX_GetAutoConnectInfosAsync(string username, object userState) {
            if ((this.onBeginSELDAREX_GetAutoConnectInfosDelegate == null)) {
                this.onBeginSELDAREX_GetAutoConnectInfosDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_GetAutoConnectInfos);
            }
            if ((this.onEndSELDAREX_GetAutoConnectInfosDelegate == null)) {
                this.onEndSELDAREX_GetAutoConnectInfosDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_GetAutoConnectInfos);
            }
            if ((this.onSELDAREX_GetAutoConnectInfosCompletedDelegate == null)) {
                this.onSELDAREX_GetAutoConnectInfosCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetAutoConnectInfosCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetAutoConnectInfosDelegate, new object[] {
                        username}, this.onEndSELDAREX_GetAutoConnectInfosDelegate, this.onSELDAREX_GetAutoConnectInfosCompletedDelegate, userState);
        }
        
        public DorsaLix.CToken SELDAREX_GetMyToken(string username, string password) {
            return base.Channel.SELDAREX_GetMyToken(username, password);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetMyToken(string username, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyToken(username, password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CToken EndSELDAREX_GetMyToken(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyToken(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetMyToken(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            return this.BeginSELDAREX_GetMyToken(username, password, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_GetMyToken(System.IAsyncResult result) {
            DorsaLix.CToken retVal = this.EndSELDAREX_GetMyToken(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_GetMyTokenCompleted(object state) {
            if ((this.SELDAREX_GetMyTokenCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetMyTokenCompleted(this, new LorsaLor.SELDAREX_GetMyTokenCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetMyTokenAsync(string username, string password) {
            this.SELDAREX_GetMyTokenAsync(username, password, null);
        }
        
        public void SELDAREX_GetMyTokenAsync(string username, string password, object userState) {
            if ((this.onBeginSELDAREX_GetMyTokenDelegate == null)) {
                this.onBeginSELDAREX_GetMyTokenDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_GetMyToken);
            }
            if ((this.onEndSELDAREX_GetMyTokenDelegate == null)) {
                this.onEndSELDAREX_GetMyTokenDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_GetMyToken);
            }
            if ((this.onSELDAREX_GetMyTokenCompletedDelegate == null)) {
                this.onSELDAREX_GetMyTokenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetMyTokenCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetMyTokenDelegate, new object[] {
                        username,
                        password}, this.onEndSELDAREX_GetMyTokenDelegate, this.onSELDAREX_GetMyTokenCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult<DorsaLix.CToken> SELDAREX_GetMyToken2(string apiKey, string username, string password) {
            return base.Channel.SELDAREX_GetMyToken2(apiKey, username, password);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetMyToken2(string apiKey, string username, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyToken2(apiKey, username, password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult<DorsaLix.CToken> EndSELDAREX_GetMyToken2(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyToken2(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetMyToken2(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string apiKey = ((string)(inValues[0]));
            string username = ((string)(inValues[1]));
            string password = ((string)(inValues[2]));
            return this.BeginSELDAREX_GetMyToken2(apiKey, username, password, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_GetMyToken2(System.IAsyncResult result) {
            DorsaLix.CResult<DorsaLix.CToken> retVal = this.EndSELDAREX_GetMyToken2(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_GetMyToken2Completed(object state) {
            if ((this.SELDAREX_GetMyToken2Completed != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetMyToken2Completed(this, new LorsaLor.SELDAREX_GetMyToken2CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetMyToken2Async(string apiKey, string username, string password) {
            this.SELDAREX_GetMyToken2Async(apiKey, username, password, null);
        }
        
        public void SELDAREX_GetMyToken2Async(string apiKey, string username, string password, object userState) {
            if ((this.onBeginSELDAREX_GetMyToken2Delegate == null)) {
                this.onBeginSELDAREX_GetMyToken2Delegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_GetMyToken2);
            }
            if ((this.onEndSELDAREX_GetMyToken2Delegate == null)) {
                this.onEndSELDAREX_GetMyToken2Delegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_GetMyToken2);
            }
            if ((this.onSELDAREX_GetMyToken2CompletedDelegate == null)) {
                this.onSELDAREX_GetMyToken2CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetMyToken2Completed);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetMyToken2Delegate, new object[] {
                        apiKey,
                        username,
                        password}, this.onEndSELDAREX_GetMyToken2Delegate, this.onSELDAREX_GetMyToken2CompletedDelegate, userState);
        }
        
        public DorsaLix.CResult<DorsaLix.CToken> SELDAREX_GetMyTokenAdmin(string apiKey, string adminUsername, string adminPassword, string username) {
            return base.Channel.SELDAREX_GetMyTokenAdmin(apiKey, adminUsername, adminPassword, username);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetMyTokenAdmin(string apiKey, string adminUsername, string adminPassword, string username, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyTokenAdmin(apiKey, adminUsername, adminPassword, username, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult<DorsaLix.CToken> EndSELDAREX_GetMyTokenAdmin(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyTokenAdmin(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetMyTokenAdmin(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string apiKey = ((string)(inValues[0]));
            string adminUsername = ((string)(inValues[1]));
            string adminPassword = ((string)(inValues[2]));
            string username = ((string)(inValues[3]));
            return this.BeginSELDAREX_GetMyTokenAdmin(apiKey, adminUsername, adminPassword, username, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_GetMyTokenAdmin(System.IAsyncResult result) {
            DorsaLix.CResult<DorsaLix.CToken> retVal = this.EndSELDAREX_GetMyTokenAdmin(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_GetMyTokenAdminCompleted(object state) {
            if ((this.SELDAREX_GetMyTokenAdminCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetMyTokenAdminCompleted(this, new LorsaLor.SELDAREX_GetMyTokenAdminCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetMyTokenAdminAsync(string apiKey, string adminUsername, string adminPassword, string username) {
            this.SELDAREX_GetMyTokenAdminAsync(apiKey, adminUsername, adminPassword, username, null);
        }
        
        public void SELDAREX_GetMyTokenAdminAsync(string apiKey, string adminUsername, string adminPassword, string username, object userState) {
            if ((this.onBeginSELDAREX_GetMyTokenAdminDelegate == null)) {
                this.onBeginSELDAREX_GetMyTokenAdminDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_GetMyTokenAdmin);
            }
            if ((this.onEndSELDAREX_GetMyTokenAdminDelegate == null)) {
                this.onEndSELDAREX_GetMyTokenAdminDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_GetMyTokenAdmin);
            }
            if ((this.onSELDAREX_GetMyTokenAdminCompletedDelegate == null)) {
                this.onSELDAREX_GetMyTokenAdminCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetMyTokenAdminCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetMyTokenAdminDelegate, new object[] {
                        apiKey,
                        adminUsername,
                        adminPassword,
                        username}, this.onEndSELDAREX_GetMyTokenAdminDelegate, this.onSELDAREX_GetMyTokenAdminCompletedDelegate, userState);
        }
        
        public DorsaLix.CUserProfile SELDAREX_GetMyProfile(string guidToken) {
            return base.Channel.SELDAREX_GetMyProfile(guidToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetMyProfile(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyProfile(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CUserProfile EndSELDAREX_GetMyProfile(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyProfile(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetMyProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginSELDAREX_GetMyProfile(guidToken, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_GetMyProfile(System.IAsyncResult result) {
            DorsaLix.CUserProfile retVal = this.EndSELDAREX_GetMyProfile(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_GetMyProfileCompleted(object state) {
            if ((this.SELDAREX_GetMyProfileCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetMyProfileCompleted(this, new LorsaLor.SELDAREX_GetMyProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetMyProfileAsync(string guidToken) {
            this.SELDAREX_GetMyProfileAsync(guidToken, null);
        }
        
        public void SELDAREX_GetMyProfileAsync(string guidToken, object userState) {
            if ((this.onBeginSELDAREX_GetMyProfileDelegate == null)) {
                this.onBeginSELDAREX_GetMyProfileDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_GetMyProfile);
            }
            if ((this.onEndSELDAREX_GetMyProfileDelegate == null)) {
                this.onEndSELDAREX_GetMyProfileDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_GetMyProfile);
            }
            if ((this.onSELDAREX_GetMyProfileCompletedDelegate == null)) {
                this.onSELDAREX_GetMyProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetMyProfileCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetMyProfileDelegate, new object[] {
                        guidToken}, this.onEndSELDAREX_GetMyProfileDelegate, this.onSELDAREX_GetMyProfileCompletedDelegate, userState);
        }
        
        public DorsaLix.CUserProfile SELDAREX_GetMyProfileByVersion(string guidToken, string appVersion) {
            return base.Channel.SELDAREX_GetMyProfileByVersion(guidToken, appVersion);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetMyProfileByVersion(string guidToken, string appVersion, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyProfileByVersion(guidToken, appVersion, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CUserProfile EndSELDAREX_GetMyProfileByVersion(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyProfileByVersion(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetMyProfileByVersion(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string appVersion = ((string)(inValues[1]));
            return this.BeginSELDAREX_GetMyProfileByVersion(guidToken, appVersion, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_GetMyProfileByVersion(System.IAsyncResult result) {
            DorsaLix.CUserProfile retVal = this.EndSELDAREX_GetMyProfileByVersion(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_GetMyProfileByVersionCompleted(object state) {
            if ((this.SELDAREX_GetMyProfileByVersionCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetMyProfileByVersionCompleted(this, new LorsaLor.SELDAREX_GetMyProfileByVersionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetMyProfileByVersionAsync(string guidToken, string appVersion) {
            this.SELDAREX_GetMyProfileByVersionAsync(guidToken, appVersion, null);
        }
        
        public void SELDAREX_GetMyProfileByVersionAsync(string guidToken, string appVersion, object userState) {
            if ((this.onBeginSELDAREX_GetMyProfileByVersionDelegate == null)) {
                this.onBeginSELDAREX_GetMyProfileByVersionDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_GetMyProfileByVersion);
            }
            if ((this.onEndSELDAREX_GetMyProfileByVersionDelegate == null)) {
                this.onEndSELDAREX_GetMyProfileByVersionDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_GetMyProfileByVersion);
            }
            if ((this.onSELDAREX_GetMyProfileByVersionCompletedDelegate == null)) {
                this.onSELDAREX_GetMyProfileByVersionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetMyProfileByVersionCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetMyProfileByVersionDelegate, new object[] {
                        guidToken,
                        appVersion}, this.onEndSELDAREX_GetMyProfileByVersionDelegate, this.onSELDAREX_GetMyProfileByVersionCompletedDelegate, userState);
        }
        
        public DorsaLix.CUserProfile SELDAREX_GetMyPorfileLite(string guidToken) {
            return base.Channel.SELDAREX_GetMyPorfileLite(guidToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetMyPorfileLite(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyPorfileLite(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CUserProfile EndSELDAREX_GetMyPorfileLite(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyPorfileLite(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetMyPorfileLite(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginSELDAREX_GetMyPorfileLite(guidToken, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_GetMyPorfileLite(System.IAsyncResult result) {
            DorsaLix.CUserProfile retVal = this.EndSELDAREX_GetMyPorfileLite(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_GetMyPorfileLiteCompleted(object state) {
            if ((this.SELDAREX_GetMyPorfileLiteCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetMyPorfileLiteCompleted(this, new LorsaLor.SELDAREX_GetMyPorfileLiteCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetMyPorfileLiteAsync(string guidToken) {
            this.SELDAREX_GetMyPorfileLiteAsync(guidToken, null);
        }
    }
}
