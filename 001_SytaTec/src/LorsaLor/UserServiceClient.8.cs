namespace LorsaLor {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class UserServiceClient : System.ServiceModel.ClientBase<IUserService>, IUserService {
        
        private void OnSELDAREX_SearchPeopleShrinkedCompleted(object state) {
            if ((this.SELDAREX_SearchPeopleShrinkedCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SearchPeopleShrinkedCompleted(this, new SELDAREX_SearchPeopleShrinkedCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_SearchPeopleShrinkedAsync(string guidToken, string search, string[] keepProperties) {
            this.SELDAREX_SearchPeopleShrinkedAsync(guidToken, search, keepProperties, null);
        }
        
        public void SELDAREX_SearchPeopleShrinkedAsync(string guidToken, string search, string[] keepProperties, object userState) {
            if ((this.onBeginSELDAREX_SearchPeopleShrinkedDelegate == null)) {
                this.onBeginSELDAREX_SearchPeopleShrinkedDelegate = new BeginOperationDelegate(this.OnBeginSELDAREX_SearchPeopleShrinked);
            }
            if ((this.onEndSELDAREX_SearchPeopleShrinkedDelegate == null)) {
                this.onEndSELDAREX_SearchPeopleShrinkedDelegate = new EndOperationDelegate(this.OnEndSELDAREX_SearchPeopleShrinked);
            }
            if ((this.onSELDAREX_SearchPeopleShrinkedCompletedDelegate == null)) {
                this.onSELDAREX_SearchPeopleShrinkedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SearchPeopleShrinkedCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_SearchPeopleShrinkedDelegate, new object[] {
                        guidToken,
                        search,
                        keepProperties}, this.onEndSELDAREX_SearchPeopleShrinkedDelegate, this.onSELDAREX_SearchPeopleShrinkedCompletedDelegate, userState);
        }
        
        public DorsaLix.CSearchResult SELDAREX_SearchPeopleAdvanced(string guidToken, string search, string[] guidsDirectories) {
            return base.Channel.SELDAREX_SearchPeopleAdvanced(guidToken, search, guidsDirectories);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SearchPeopleAdvanced(string guidToken, string search, string[] guidsDirectories, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SearchPeopleAdvanced(guidToken, search, guidsDirectories, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CSearchResult EndSELDAREX_SearchPeopleAdvanced(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SearchPeopleAdvanced(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_SearchPeopleAdvanced(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string search = ((string)(inValues[1]));
            string[] guidsDirectories = ((string[])(inValues[2]));
            return this.BeginSELDAREX_SearchPeopleAdvanced(guidToken, search, guidsDirectories, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_SearchPeopleAdvanced(System.IAsyncResult result) {
            DorsaLix.CSearchResult retVal = this.EndSELDAREX_SearchPeopleAdvanced(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_SearchPeopleAdvancedCompleted(object state) {
            if ((this.SELDAREX_SearchPeopleAdvancedCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SearchPeopleAdvancedCompleted(this, new SELDAREX_SearchPeopleAdvancedCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_SearchPeopleAdvancedAsync(string guidToken, string search, string[] guidsDirectories) {
            this.SELDAREX_SearchPeopleAdvancedAsync(guidToken, search, guidsDirectories, null);
        }
        
        public void SELDAREX_SearchPeopleAdvancedAsync(string guidToken, string search, string[] guidsDirectories, object userState) {
            if ((this.onBeginSELDAREX_SearchPeopleAdvancedDelegate == null)) {
                this.onBeginSELDAREX_SearchPeopleAdvancedDelegate = new BeginOperationDelegate(this.OnBeginSELDAREX_SearchPeopleAdvanced);
            }
            if ((this.onEndSELDAREX_SearchPeopleAdvancedDelegate == null)) {
                this.onEndSELDAREX_SearchPeopleAdvancedDelegate = new EndOperationDelegate(this.OnEndSELDAREX_SearchPeopleAdvanced);
            }
            if ((this.onSELDAREX_SearchPeopleAdvancedCompletedDelegate == null)) {
                this.onSELDAREX_SearchPeopleAdvancedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SearchPeopleAdvancedCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_SearchPeopleAdvancedDelegate, new object[] {
                        guidToken,
                        search,
                        guidsDirectories}, this.onEndSELDAREX_SearchPeopleAdvancedDelegate, this.onSELDAREX_SearchPeopleAdvancedCompletedDelegate, userState);
        }
        
        public DorsaLix.CContact SELDAREX_GetPerson(string guidToken, string guidPerson) {
            return base.Channel.SELDAREX_GetPerson(guidToken, guidPerson);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetPerson(string guidToken, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetPerson(guidToken, guidPerson, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact EndSELDAREX_GetPerson(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetPerson(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetPerson(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidPerson = ((string)(inValues[1]));
            return this.BeginSELDAREX_GetPerson(guidToken, guidPerson, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_GetPerson(System.IAsyncResult result) {
            DorsaLix.CContact retVal = this.EndSELDAREX_GetPerson(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_GetPersonCompleted(object state) {
            if ((this.SELDAREX_GetPersonCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetPersonCompleted(this, new SELDAREX_GetPersonCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetPersonAsync(string guidToken, string guidPerson) {
            this.SELDAREX_GetPersonAsync(guidToken, guidPerson, null);
        }
        
        public void SELDAREX_GetPersonAsync(string guidToken, string guidPerson, object userState) {
            if ((this.onBeginSELDAREX_GetPersonDelegate == null)) {
                this.onBeginSELDAREX_GetPersonDelegate = new BeginOperationDelegate(this.OnBeginSELDAREX_GetPerson);
            }
            if ((this.onEndSELDAREX_GetPersonDelegate == null)) {
                this.onEndSELDAREX_GetPersonDelegate = new EndOperationDelegate(this.OnEndSELDAREX_GetPerson);
            }
            if ((this.onSELDAREX_GetPersonCompletedDelegate == null)) {
                this.onSELDAREX_GetPersonCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetPersonCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetPersonDelegate, new object[] {
                        guidToken,
                        guidPerson}, this.onEndSELDAREX_GetPersonDelegate, this.onSELDAREX_GetPersonCompletedDelegate, userState);
        }
        
        public DorsaLix.CContact[] SELDAREX_GetPeople(string guidToken, string[] guidsPeople) {
            return base.Channel.SELDAREX_GetPeople(guidToken, guidsPeople);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetPeople(string guidToken, string[] guidsPeople, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetPeople(guidToken, guidsPeople, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact[] EndSELDAREX_GetPeople(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetPeople(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetPeople(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string[] guidsPeople = ((string[])(inValues[1]));
            return this.BeginSELDAREX_GetPeople(guidToken, guidsPeople, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_GetPeople(System.IAsyncResult result) {
            DorsaLix.CContact[] retVal = this.EndSELDAREX_GetPeople(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_GetPeopleCompleted(object state) {
            if ((this.SELDAREX_GetPeopleCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetPeopleCompleted(this, new SELDAREX_GetPeopleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetPeopleAsync(string guidToken, string[] guidsPeople) {
            this.SELDAREX_GetPeopleAsync(guidToken, guidsPeople, null);
        }
        
        public void SELDAREX_GetPeopleAsync(string guidToken, string[] guidsPeople, object userState) {
            if ((this.onBeginSELDAREX_GetPeopleDelegate == null)) {
                this.onBeginSELDAREX_GetPeopleDelegate = new BeginOperationDelegate(this.OnBeginSELDAREX_GetPeople);
            }
            if ((this.onEndSELDAREX_GetPeopleDelegate == null)) {
                this.onEndSELDAREX_GetPeopleDelegate = new EndOperationDelegate(this.OnEndSELDAREX_GetPeople);
            }
            if ((this.onSELDAREX_GetPeopleCompletedDelegate == null)) {
                this.onSELDAREX_GetPeopleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetPeopleCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetPeopleDelegate, new object[] {
                        guidToken,
                        guidsPeople}, this.onEndSELDAREX_GetPeopleDelegate, this.onSELDAREX_GetPeopleCompletedDelegate, userState);
        }
        
        public DorsaLix.CContact[] SELDAREX_GetContactsByPerson(string guidToken, string guidPerson) {
            return base.Channel.SELDAREX_GetContactsByPerson(guidToken, guidPerson);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetContactsByPerson(string guidToken, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetContactsByPerson(guidToken, guidPerson, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact[] EndSELDAREX_GetContactsByPerson(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetContactsByPerson(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetContactsByPerson(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidPerson = ((string)(inValues[1]));
            return this.BeginSELDAREX_GetContactsByPerson(guidToken, guidPerson, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_GetContactsByPerson(System.IAsyncResult result) {
            DorsaLix.CContact[] retVal = this.EndSELDAREX_GetContactsByPerson(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_GetContactsByPersonCompleted(object state) {
            if ((this.SELDAREX_GetContactsByPersonCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetContactsByPersonCompleted(this, new SELDAREX_GetContactsByPersonCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetContactsByPersonAsync(string guidToken, string guidPerson) {
            this.SELDAREX_GetContactsByPersonAsync(guidToken, guidPerson, null);
        }
        
        public void SELDAREX_GetContactsByPersonAsync(string guidToken, string guidPerson, object userState) {
            if ((this.onBeginSELDAREX_GetContactsByPersonDelegate == null)) {
                this.onBeginSELDAREX_GetContactsByPersonDelegate = new BeginOperationDelegate(this.OnBeginSELDAREX_GetContactsByPerson);
            }
            if ((this.onEndSELDAREX_GetContactsByPersonDelegate == null)) {
                this.onEndSELDAREX_GetContactsByPersonDelegate = new EndOperationDelegate(this.OnEndSELDAREX_GetContactsByPerson);
            }
            if ((this.onSELDAREX_GetContactsByPersonCompletedDelegate == null)) {
                this.onSELDAREX_GetContactsByPersonCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetContactsByPersonCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetContactsByPersonDelegate, new object[] {
                        guidToken,
                        guidPerson}, this.onEndSELDAREX_GetContactsByPersonDelegate, this.onSELDAREX_GetContactsByPersonCompletedDelegate, userState);
        }
        
        public DorsaLix.CUserPhone[] SELDAREX_GetUserPhones(string guidToken) {
            return base.Channel.SELDAREX_GetUserPhones(guidToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetUserPhones(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetUserPhones(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CUserPhone[] EndSELDAREX_GetUserPhones(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetUserPhones(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetUserPhones(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginSELDAREX_GetUserPhones(guidToken, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_GetUserPhones(System.IAsyncResult result) {
            DorsaLix.CUserPhone[] retVal = this.EndSELDAREX_GetUserPhones(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_GetUserPhonesCompleted(object state) {
            if ((this.SELDAREX_GetUserPhonesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetUserPhonesCompleted(this, new SELDAREX_GetUserPhonesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetUserPhonesAsync(string guidToken) {
            this.SELDAREX_GetUserPhonesAsync(guidToken, null);
        }
        
        public void SELDAREX_GetUserPhonesAsync(string guidToken, object userState) {
            if ((this.onBeginSELDAREX_GetUserPhonesDelegate == null)) {
                this.onBeginSELDAREX_GetUserPhonesDelegate = new BeginOperationDelegate(this.OnBeginSELDAREX_GetUserPhones);
            }
            if ((this.onEndSELDAREX_GetUserPhonesDelegate == null)) {
                this.onEndSELDAREX_GetUserPhonesDelegate = new EndOperationDelegate(this.OnEndSELDAREX_GetUserPhones);
            }
            if ((this.onSELDAREX_GetUserPhonesCompletedDelegate == null)) {
                this.onSELDAREX_GetUserPhonesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetUserPhonesCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetUserPhonesDelegate, new object[] {
                        guidToken}, this.onEndSELDAREX_GetUserPhonesDelegate, this.onSELDAREX_GetUserPhonesCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult<DorsaLix.CUserPhone> SELDAREX_SaveUserPhone(string guidToken, DorsaLix.CUserPhone userPhone) {
            return base.Channel.SELDAREX_SaveUserPhone(guidToken, userPhone);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SaveUserPhone(string guidToken, DorsaLix.CUserPhone userPhone, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SaveUserPhone(guidToken, userPhone, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult<DorsaLix.CUserPhone> EndSELDAREX_SaveUserPhone(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SaveUserPhone(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_SaveUserPhone(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            DorsaLix.CUserPhone userPhone = ((DorsaLix.CUserPhone)(inValues[1]));
            return this.BeginSELDAREX_SaveUserPhone(guidToken, userPhone, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_SaveUserPhone(System.IAsyncResult result) {
            DorsaLix.CResult<DorsaLix.CUserPhone> retVal = this.EndSELDAREX_SaveUserPhone(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_SaveUserPhoneCompleted(object state) {
            if ((this.SELDAREX_SaveUserPhoneCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SaveUserPhoneCompleted(this, new SELDAREX_SaveUserPhoneCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_SaveUserPhoneAsync(string guidToken, DorsaLix.CUserPhone userPhone) {
            this.SELDAREX_SaveUserPhoneAsync(guidToken, userPhone, null);
        }
        
        public void SELDAREX_SaveUserPhoneAsync(string guidToken, DorsaLix.CUserPhone userPhone, object userState) {
            if ((this.onBeginSELDAREX_SaveUserPhoneDelegate == null)) {
                this.onBeginSELDAREX_SaveUserPhoneDelegate = new BeginOperationDelegate(this.OnBeginSELDAREX_SaveUserPhone);
            }
            if ((this.onEndSELDAREX_SaveUserPhoneDelegate == null)) {
                this.onEndSELDAREX_SaveUserPhoneDelegate = new EndOperationDelegate(this.OnEndSELDAREX_SaveUserPhone);
            }
            if ((this.onSELDAREX_SaveUserPhoneCompletedDelegate == null)) {
                this.onSELDAREX_SaveUserPhoneCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SaveUserPhoneCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_SaveUserPhoneDelegate, new object[] {
                        guidToken,
                        userPhone}, this.onEndSELDAREX_SaveUserPhoneDelegate, this.onSELDAREX_SaveUserPhoneCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult SELDAREX_DeleteUserPhone(string guidToken, string guidUserPhone) {
            return base.Channel.SELDAREX_DeleteUserPhone(guidToken, guidUserPhone);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_DeleteUserPhone(string guidToken, string guidUserPhone, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_DeleteUserPhone(guidToken, guidUserPhone, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndSELDAREX_DeleteUserPhone(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_DeleteUserPhone(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_DeleteUserPhone(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidUserPhone = ((string)(inValues[1]));
            return this.BeginSELDAREX_DeleteUserPhone(guidToken, guidUserPhone, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_DeleteUserPhone(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndSELDAREX_DeleteUserPhone(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_DeleteUserPhoneCompleted(object state) {
            if ((this.SELDAREX_DeleteUserPhoneCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_DeleteUserPhoneCompleted(this, new SELDAREX_DeleteUserPhoneCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_DeleteUserPhoneAsync(string guidToken, string guidUserPhone) {
            this.SELDAREX_DeleteUserPhoneAsync(guidToken, guidUserPhone, null);
        }
        
        public void SELDAREX_DeleteUserPhoneAsync(string guidToken, string guidUserPhone, object userState) {
            if ((this.onBeginSELDAREX_DeleteUserPhoneDelegate == null)) {
                this.onBeginSELDAREX_DeleteUserPhoneDelegate = new BeginOperationDelegate(this.OnBeginSELDAREX_DeleteUserPhone);
            }
            if ((this.onEndSELDAREX_DeleteUserPhoneDelegate == null)) {
                this.onEndSELDAREX_DeleteUserPhoneDelegate = new EndOperationDelegate(this.OnEndSELDAREX_DeleteUserPhone);
            }
            if ((this.onSELDAREX_DeleteUserPhoneCompletedDelegate == null)) {
                this.onSELDAREX_DeleteUserPhoneCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_DeleteUserPhoneCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_DeleteUserPhoneDelegate, new object[] {
                        guidToken,
                        guidUserPhone}, this.onEndSELDAREX_DeleteUserPhoneDelegate, this.onSELDAREX_DeleteUserPhoneCompletedDelegate, userState);
        }
        
        public DorsaLix.CNotification[] SELDAREX_GetMyNotifications(string guidToken) {
            return base.Channel.SELDAREX_GetMyNotifications(guidToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetMyNotifications(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyNotifications(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CNotification[] EndSELDAREX_GetMyNotifications(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyNotifications(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetMyNotifications(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginSELDAREX_GetMyNotifications(guidToken, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_GetMyNotifications(System.IAsyncResult result) {
            DorsaLix.CNotification[] retVal = this.EndSELDAREX_GetMyNotifications(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_GetMyNotificationsCompleted(object state) {
            if ((this.SELDAREX_GetMyNotificationsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetMyNotificationsCompleted(this, new SELDAREX_GetMyNotificationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetMyNotificationsAsync(string guidToken) {
            this.SELDAREX_GetMyNotificationsAsync(guidToken, null);
        }
        
        public void SELDAREX_GetMyNotificationsAsync(string guidToken, object userState) {
            if ((this.onBeginSELDAREX_GetMyNotificationsDelegate == null)) {
                this.onBeginSELDAREX_GetMyNotificationsDelegate = new BeginOperationDelegate(this.OnBeginSELDAREX_GetMyNotifications);
            }
            if ((this.onEndSELDAREX_GetMyNotificationsDelegate == null)) {
                this.onEndSELDAREX_GetMyNotificationsDelegate = new EndOperationDelegate(this.OnEndSELDAREX_GetMyNotifications);
            }
            if ((this.onSELDAREX_GetMyNotificationsCompletedDelegate == null)) {
                this.onSELDAREX_GetMyNotificationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetMyNotificationsCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetMyNotificationsDelegate, new object[] {
                        guidToken}, this.onEndSELDAREX_GetMyNotificationsDelegate, this.onSELDAREX_GetMyNotificationsCompletedDelegate, userState);
        }
        
        public DorsaLix.CDocument[] SELDAREX_GetNewDocuments(string guidToken) {
            return base.Channel.SELDAREX_GetNewDocuments(guidToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetNewDocuments(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetNewDocuments(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CDocument[] EndSELDAREX_GetNewDocuments(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetNewDocuments(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetNewDocuments(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginSELDAREX_GetNewDocuments(guidToken, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_GetNewDocuments(System.IAsyncResult result) {
            DorsaLix.CDocument[] retVal = this.EndSELDAREX_GetNewDocuments(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_GetNewDocumentsCompleted(object state) {
            if ((this.SELDAREX_GetNewDocumentsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetNewDocumentsCompleted(this, new SELDAREX_GetNewDocumentsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetNewDocumentsAsync(string guidToken) {
            this.SELDAREX_GetNewDocumentsAsync(guidToken, null);
        }
        
        public void SELDAREX_GetNewDocumentsAsync(string guidToken, object userState) {
            if ((this.onBeginSELDAREX_GetNewDocumentsDelegate == null)) {
                this.onBeginSELDAREX_GetNewDocumentsDelegate = new BeginOperationDelegate(this.OnBeginSELDAREX_GetNewDocuments);
            }
            if ((this.onEndSELDAREX_GetNewDocumentsDelegate == null)) {
                this.onEndSELDAREX_GetNewDocumentsDelegate = new EndOperationDelegate(this.OnEndSELDAREX_GetNewDocuments);
            }
            if ((this.onSELDAREX_GetNewDocumentsCompletedDelegate == null)) {
                this.onSELDAREX_GetNewDocumentsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetNewDocumentsCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetNewDocumentsDelegate, new object[] {
                        guidToken}, this.onEndSELDAREX_GetNewDocumentsDelegate, this.onSELDAREX_GetNewDocumentsCompletedDelegate, userState);
        }
    }
}
