namespace LorsaLor {
    using System;
    
    
    public partial class UserServiceClient : System.ServiceModel.ClientBase<IUserService>, IUserService {
        
        private void OnTWS_SearchPeopleShrinkedCompleted(object state) {
            if ((this.TWS_SearchPeopleShrinkedCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SearchPeopleShrinkedCompleted(this, new TWS_SearchPeopleShrinkedCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SearchPeopleShrinkedAsync(string guidToken, string search, string[] keepProperties) {
            this.TWS_SearchPeopleShrinkedAsync(guidToken, search, keepProperties, null);
        }
        
        public void TWS_SearchPeopleShrinkedAsync(string guidToken, string search, string[] keepProperties, object userState) {
            if ((this.onBeginTWS_SearchPeopleShrinkedDelegate == null)) {
                this.onBeginTWS_SearchPeopleShrinkedDelegate = new BeginOperationDelegate(this.OnBeginTWS_SearchPeopleShrinked);
            }
            if ((this.onEndTWS_SearchPeopleShrinkedDelegate == null)) {
                this.onEndTWS_SearchPeopleShrinkedDelegate = new EndOperationDelegate(this.OnEndTWS_SearchPeopleShrinked);
            }
            if ((this.onTWS_SearchPeopleShrinkedCompletedDelegate == null)) {
                this.onTWS_SearchPeopleShrinkedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SearchPeopleShrinkedCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SearchPeopleShrinkedDelegate, new object[] {
                        guidToken,
                        search,
                        keepProperties}, this.onEndTWS_SearchPeopleShrinkedDelegate, this.onTWS_SearchPeopleShrinkedCompletedDelegate, userState);
        }
        
        public DorsaLix.CSearchResult TWS_SearchPeopleAdvanced(string guidToken, string search, string[] guidsDirectories) {
            return base.Channel.TWS_SearchPeopleAdvanced(guidToken, search, guidsDirectories);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SearchPeopleAdvanced(string guidToken, string search, string[] guidsDirectories, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SearchPeopleAdvanced(guidToken, search, guidsDirectories, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CSearchResult EndTWS_SearchPeopleAdvanced(System.IAsyncResult result) {
            return base.Channel.EndTWS_SearchPeopleAdvanced(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SearchPeopleAdvanced(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string search = ((string)(inValues[1]));
            string[] guidsDirectories = ((string[])(inValues[2]));
            return this.BeginTWS_SearchPeopleAdvanced(guidToken, search, guidsDirectories, callback, asyncState);
        }
        
        private object[] OnEndTWS_SearchPeopleAdvanced(System.IAsyncResult result) {
            DorsaLix.CSearchResult retVal = this.EndTWS_SearchPeopleAdvanced(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SearchPeopleAdvancedCompleted(object state) {
            if ((this.TWS_SearchPeopleAdvancedCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SearchPeopleAdvancedCompleted(this, new TWS_SearchPeopleAdvancedCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SearchPeopleAdvancedAsync(string guidToken, string search, string[] guidsDirectories) {
            this.TWS_SearchPeopleAdvancedAsync(guidToken, search, guidsDirectories, null);
        }
        
        public void TWS_SearchPeopleAdvancedAsync(string guidToken, string search, string[] guidsDirectories, object userState) {
            if ((this.onBeginTWS_SearchPeopleAdvancedDelegate == null)) {
                this.onBeginTWS_SearchPeopleAdvancedDelegate = new BeginOperationDelegate(this.OnBeginTWS_SearchPeopleAdvanced);
            }
            if ((this.onEndTWS_SearchPeopleAdvancedDelegate == null)) {
                this.onEndTWS_SearchPeopleAdvancedDelegate = new EndOperationDelegate(this.OnEndTWS_SearchPeopleAdvanced);
            }
            if ((this.onTWS_SearchPeopleAdvancedCompletedDelegate == null)) {
                this.onTWS_SearchPeopleAdvancedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SearchPeopleAdvancedCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SearchPeopleAdvancedDelegate, new object[] {
                        guidToken,
                        search,
                        guidsDirectories}, this.onEndTWS_SearchPeopleAdvancedDelegate, this.onTWS_SearchPeopleAdvancedCompletedDelegate, userState);
        }
        
        public DorsaLix.CContact TWS_GetPerson(string guidToken, string guidPerson) {
            return base.Channel.TWS_GetPerson(guidToken, guidPerson);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetPerson(string guidToken, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetPerson(guidToken, guidPerson, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact EndTWS_GetPerson(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetPerson(result);
        }
        
        private System.IAsyncResult OnBeginTWS_GetPerson(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidPerson = ((string)(inValues[1]));
            return this.BeginTWS_GetPerson(guidToken, guidPerson, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetPerson(System.IAsyncResult result) {
            DorsaLix.CContact retVal = this.EndTWS_GetPerson(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_GetPersonCompleted(object state) {
            if ((this.TWS_GetPersonCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetPersonCompleted(this, new TWS_GetPersonCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_GetPersonAsync(string guidToken, string guidPerson) {
            this.TWS_GetPersonAsync(guidToken, guidPerson, null);
        }
        
        public void TWS_GetPersonAsync(string guidToken, string guidPerson, object userState) {
            if ((this.onBeginTWS_GetPersonDelegate == null)) {
                this.onBeginTWS_GetPersonDelegate = new BeginOperationDelegate(this.OnBeginTWS_GetPerson);
            }
            if ((this.onEndTWS_GetPersonDelegate == null)) {
                this.onEndTWS_GetPersonDelegate = new EndOperationDelegate(this.OnEndTWS_GetPerson);
            }
            if ((this.onTWS_GetPersonCompletedDelegate == null)) {
                this.onTWS_GetPersonCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetPersonCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetPersonDelegate, new object[] {
                        guidToken,
                        guidPerson}, this.onEndTWS_GetPersonDelegate, this.onTWS_GetPersonCompletedDelegate, userState);
        }
        
        public DorsaLix.CContact[] TWS_GetPeople(string guidToken, string[] guidsPeople) {
            return base.Channel.TWS_GetPeople(guidToken, guidsPeople);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetPeople(string guidToken, string[] guidsPeople, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetPeople(guidToken, guidsPeople, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact[] EndTWS_GetPeople(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetPeople(result);
        }
        
        private System.IAsyncResult OnBeginTWS_GetPeople(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string[] guidsPeople = ((string[])(inValues[1]));
            return this.BeginTWS_GetPeople(guidToken, guidsPeople, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetPeople(System.IAsyncResult result) {
            DorsaLix.CContact[] retVal = this.EndTWS_GetPeople(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_GetPeopleCompleted(object state) {
            if ((this.TWS_GetPeopleCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetPeopleCompleted(this, new TWS_GetPeopleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_GetPeopleAsync(string guidToken, string[] guidsPeople) {
            this.TWS_GetPeopleAsync(guidToken, guidsPeople, null);
        }
        
        public void TWS_GetPeopleAsync(string guidToken, string[] guidsPeople, object userState) {
            if ((this.onBeginTWS_GetPeopleDelegate == null)) {
                this.onBeginTWS_GetPeopleDelegate = new BeginOperationDelegate(this.OnBeginTWS_GetPeople);
            }
            if ((this.onEndTWS_GetPeopleDelegate == null)) {
                this.onEndTWS_GetPeopleDelegate = new EndOperationDelegate(this.OnEndTWS_GetPeople);
            }
            if ((this.onTWS_GetPeopleCompletedDelegate == null)) {
                this.onTWS_GetPeopleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetPeopleCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetPeopleDelegate, new object[] {
                        guidToken,
                        guidsPeople}, this.onEndTWS_GetPeopleDelegate, this.onTWS_GetPeopleCompletedDelegate, userState);
        }
        
        public DorsaLix.CContact[] TWS_GetContactsByPerson(string guidToken, string guidPerson) {
            return base.Channel.TWS_GetContactsByPerson(guidToken, guidPerson);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetContactsByPerson(string guidToken, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetContactsByPerson(guidToken, guidPerson, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact[] EndTWS_GetContactsByPerson(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetContactsByPerson(result);
        }
        
        private System.IAsyncResult OnBeginTWS_GetContactsByPerson(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidPerson = ((string)(inValues[1]));
            return this.BeginTWS_GetContactsByPerson(guidToken, guidPerson, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetContactsByPerson(System.IAsyncResult result) {
            DorsaLix.CContact[] retVal = this.EndTWS_GetContactsByPerson(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_GetContactsByPersonCompleted(object state) {
            if ((this.TWS_GetContactsByPersonCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetContactsByPersonCompleted(this, new TWS_GetContactsByPersonCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_GetContactsByPersonAsync(string guidToken, string guidPerson) {
            this.TWS_GetContactsByPersonAsync(guidToken, guidPerson, null);
        }
        
        public void TWS_GetContactsByPersonAsync(string guidToken, string guidPerson, object userState) {
            if ((this.onBeginTWS_GetContactsByPersonDelegate == null)) {
                this.onBeginTWS_GetContactsByPersonDelegate = new BeginOperationDelegate(this.OnBeginTWS_GetContactsByPerson);
            }
            if ((this.onEndTWS_GetContactsByPersonDelegate == null)) {
                this.onEndTWS_GetContactsByPersonDelegate = new EndOperationDelegate(this.OnEndTWS_GetContactsByPerson);
            }
            if ((this.onTWS_GetContactsByPersonCompletedDelegate == null)) {
                this.onTWS_GetContactsByPersonCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetContactsByPersonCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetContactsByPersonDelegate, new object[] {
                        guidToken,
                        guidPerson}, this.onEndTWS_GetContactsByPersonDelegate, this.onTWS_GetContactsByPersonCompletedDelegate, userState);
        }
        
        public DorsaLix.CUserPhone[] TWS_GetUserPhones(string guidToken) {
            return base.Channel.TWS_GetUserPhones(guidToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetUserPhones(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetUserPhones(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CUserPhone[] EndTWS_GetUserPhones(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetUserPhones(result);
        }
        
        private System.IAsyncResult OnBeginTWS_GetUserPhones(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginTWS_GetUserPhones(guidToken, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetUserPhones(System.IAsyncResult result) {
            DorsaLix.CUserPhone[] retVal = this.EndTWS_GetUserPhones(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_GetUserPhonesCompleted(object state) {
            if ((this.TWS_GetUserPhonesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetUserPhonesCompleted(this, new TWS_GetUserPhonesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_GetUserPhonesAsync(string guidToken) {
            this.TWS_GetUserPhonesAsync(guidToken, null);
        }
        
        public void TWS_GetUserPhonesAsync(string guidToken, object userState) {
            if ((this.onBeginTWS_GetUserPhonesDelegate == null)) {
                this.onBeginTWS_GetUserPhonesDelegate = new BeginOperationDelegate(this.OnBeginTWS_GetUserPhones);
            }
            if ((this.onEndTWS_GetUserPhonesDelegate == null)) {
                this.onEndTWS_GetUserPhonesDelegate = new EndOperationDelegate(this.OnEndTWS_GetUserPhones);
            }
            if ((this.onTWS_GetUserPhonesCompletedDelegate == null)) {
                this.onTWS_GetUserPhonesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetUserPhonesCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetUserPhonesDelegate, new object[] {
                        guidToken}, this.onEndTWS_GetUserPhonesDelegate, this.onTWS_GetUserPhonesCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult<DorsaLix.CUserPhone> TWS_SaveUserPhone(string guidToken, DorsaLix.CUserPhone userPhone) {
            return base.Channel.TWS_SaveUserPhone(guidToken, userPhone);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SaveUserPhone(string guidToken, DorsaLix.CUserPhone userPhone, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveUserPhone(guidToken, userPhone, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult<DorsaLix.CUserPhone> EndTWS_SaveUserPhone(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveUserPhone(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SaveUserPhone(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            DorsaLix.CUserPhone userPhone = ((DorsaLix.CUserPhone)(inValues[1]));
            return this.BeginTWS_SaveUserPhone(guidToken, userPhone, callback, asyncState);
        }
        
        private object[] OnEndTWS_SaveUserPhone(System.IAsyncResult result) {
            DorsaLix.CResult<DorsaLix.CUserPhone> retVal = this.EndTWS_SaveUserPhone(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SaveUserPhoneCompleted(object state) {
            if ((this.TWS_SaveUserPhoneCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SaveUserPhoneCompleted(this, new TWS_SaveUserPhoneCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SaveUserPhoneAsync(string guidToken, DorsaLix.CUserPhone userPhone) {
            this.TWS_SaveUserPhoneAsync(guidToken, userPhone, null);
        }
        
        public void TWS_SaveUserPhoneAsync(string guidToken, DorsaLix.CUserPhone userPhone, object userState) {
            if ((this.onBeginTWS_SaveUserPhoneDelegate == null)) {
                this.onBeginTWS_SaveUserPhoneDelegate = new BeginOperationDelegate(this.OnBeginTWS_SaveUserPhone);
            }
            if ((this.onEndTWS_SaveUserPhoneDelegate == null)) {
                this.onEndTWS_SaveUserPhoneDelegate = new EndOperationDelegate(this.OnEndTWS_SaveUserPhone);
            }
            if ((this.onTWS_SaveUserPhoneCompletedDelegate == null)) {
                this.onTWS_SaveUserPhoneCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SaveUserPhoneCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SaveUserPhoneDelegate, new object[] {
                        guidToken,
                        userPhone}, this.onEndTWS_SaveUserPhoneDelegate, this.onTWS_SaveUserPhoneCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult TWS_DeleteUserPhone(string guidToken, string guidUserPhone) {
            return base.Channel.TWS_DeleteUserPhone(guidToken, guidUserPhone);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_DeleteUserPhone(string guidToken, string guidUserPhone, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteUserPhone(guidToken, guidUserPhone, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndTWS_DeleteUserPhone(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteUserPhone(result);
        }
        
        private System.IAsyncResult OnBeginTWS_DeleteUserPhone(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidUserPhone = ((string)(inValues[1]));
            return this.BeginTWS_DeleteUserPhone(guidToken, guidUserPhone, callback, asyncState);
        }
        
        private object[] OnEndTWS_DeleteUserPhone(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndTWS_DeleteUserPhone(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_DeleteUserPhoneCompleted(object state) {
            if ((this.TWS_DeleteUserPhoneCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.TWS_DeleteUserPhoneCompleted(this, new TWS_DeleteUserPhoneCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_DeleteUserPhoneAsync(string guidToken, string guidUserPhone) {
            this.TWS_DeleteUserPhoneAsync(guidToken, guidUserPhone, null);
        }
        
        public void TWS_DeleteUserPhoneAsync(string guidToken, string guidUserPhone, object userState) {
            if ((this.onBeginTWS_DeleteUserPhoneDelegate == null)) {
                this.onBeginTWS_DeleteUserPhoneDelegate = new BeginOperationDelegate(this.OnBeginTWS_DeleteUserPhone);
            }
            if ((this.onEndTWS_DeleteUserPhoneDelegate == null)) {
                this.onEndTWS_DeleteUserPhoneDelegate = new EndOperationDelegate(this.OnEndTWS_DeleteUserPhone);
            }
            if ((this.onTWS_DeleteUserPhoneCompletedDelegate == null)) {
                this.onTWS_DeleteUserPhoneCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_DeleteUserPhoneCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_DeleteUserPhoneDelegate, new object[] {
                        guidToken,
                        guidUserPhone}, this.onEndTWS_DeleteUserPhoneDelegate, this.onTWS_DeleteUserPhoneCompletedDelegate, userState);
        }
        
        public DorsaLix.CNotification[] TWS_GetMyNotifications(string guidToken) {
            return base.Channel.TWS_GetMyNotifications(guidToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetMyNotifications(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyNotifications(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CNotification[] EndTWS_GetMyNotifications(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyNotifications(result);
        }
        
        private System.IAsyncResult OnBeginTWS_GetMyNotifications(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginTWS_GetMyNotifications(guidToken, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetMyNotifications(System.IAsyncResult result) {
            DorsaLix.CNotification[] retVal = this.EndTWS_GetMyNotifications(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_GetMyNotificationsCompleted(object state) {
            if ((this.TWS_GetMyNotificationsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetMyNotificationsCompleted(this, new TWS_GetMyNotificationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_GetMyNotificationsAsync(string guidToken) {
            this.TWS_GetMyNotificationsAsync(guidToken, null);
        }
        
        public void TWS_GetMyNotificationsAsync(string guidToken, object userState) {
            if ((this.onBeginTWS_GetMyNotificationsDelegate == null)) {
                this.onBeginTWS_GetMyNotificationsDelegate = new BeginOperationDelegate(this.OnBeginTWS_GetMyNotifications);
            }
            if ((this.onEndTWS_GetMyNotificationsDelegate == null)) {
                this.onEndTWS_GetMyNotificationsDelegate = new EndOperationDelegate(this.OnEndTWS_GetMyNotifications);
            }
            if ((this.onTWS_GetMyNotificationsCompletedDelegate == null)) {
                this.onTWS_GetMyNotificationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetMyNotificationsCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetMyNotificationsDelegate, new object[] {
                        guidToken}, this.onEndTWS_GetMyNotificationsDelegate, this.onTWS_GetMyNotificationsCompletedDelegate, userState);
        }
        
        public DorsaLix.CDocument[] TWS_GetNewDocuments(string guidToken) {
            return base.Channel.TWS_GetNewDocuments(guidToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetNewDocuments(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetNewDocuments(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CDocument[] EndTWS_GetNewDocuments(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetNewDocuments(result);
        }
        
        private System.IAsyncResult OnBeginTWS_GetNewDocuments(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginTWS_GetNewDocuments(guidToken, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetNewDocuments(System.IAsyncResult result) {
            DorsaLix.CDocument[] retVal = this.EndTWS_GetNewDocuments(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_GetNewDocumentsCompleted(object state) {
            if ((this.TWS_GetNewDocumentsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetNewDocumentsCompleted(this, new TWS_GetNewDocumentsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_GetNewDocumentsAsync(string guidToken) {
            this.TWS_GetNewDocumentsAsync(guidToken, null);
        }
        
        public void TWS_GetNewDocumentsAsync(string guidToken, object userState) {
            if ((this.onBeginTWS_GetNewDocumentsDelegate == null)) {
                this.onBeginTWS_GetNewDocumentsDelegate = new BeginOperationDelegate(this.OnBeginTWS_GetNewDocuments);
            }
            if ((this.onEndTWS_GetNewDocumentsDelegate == null)) {
                this.onEndTWS_GetNewDocumentsDelegate = new EndOperationDelegate(this.OnEndTWS_GetNewDocuments);
            }
            if ((this.onTWS_GetNewDocumentsCompletedDelegate == null)) {
                this.onTWS_GetNewDocumentsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetNewDocumentsCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetNewDocumentsDelegate, new object[] {
                        guidToken}, this.onEndTWS_GetNewDocumentsDelegate, this.onTWS_GetNewDocumentsCompletedDelegate, userState);
        }
    }
}
