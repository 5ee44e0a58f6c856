#pragma warning disable 1591

namespace LorsaLor {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class UserServiceClient : System.ServiceModel.ClientBase<IUserService>, IUserService {
        
        public void SELDAREX_GetPeopleByContactsListAsync(string guidToken, string guidContactsList, object userState) {
            if ((this.onBeginSELDAREX_GetPeopleByContactsListDelegate == null)) {
                this.onBeginSELDAREX_GetPeopleByContactsListDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_GetPeopleByContactsList);
            }
            if ((this.onEndSELDAREX_GetPeopleByContactsListDelegate == null)) {
                this.onEndSELDAREX_GetPeopleByContactsListDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_GetPeopleByContactsList);
            }
            if ((this.onSELDAREX_GetPeopleByContactsListCompletedDelegate == null)) {
                this.onSELDAREX_GetPeopleByContactsListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetPeopleByContactsListCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetPeopleByContactsListDelegate, new object[] {
                        guidToken,
                        guidContactsList}, this.onEndSELDAREX_GetPeopleByContactsListDelegate, this.onSELDAREX_GetPeopleByContactsListCompletedDelegate, userState);
        }
        
        public DorsaLix.CContact SELDAREX_AddPersonToContactsList(string guidToken, string guidContactsList, string guidPerson) {
            return base.Channel.SELDAREX_AddPersonToContactsList(guidToken, guidContactsList, guidPerson);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_AddPersonToContactsList(string guidToken, string guidContactsList, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_AddPersonToContactsList(guidToken, guidContactsList, guidPerson, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact EndSELDAREX_AddPersonToContactsList(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_AddPersonToContactsList(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_AddPersonToContactsList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidContactsList = ((string)(inValues[1]));
            string guidPerson = ((string)(inValues[2]));
            return this.BeginSELDAREX_AddPersonToContactsList(guidToken, guidContactsList, guidPerson, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_AddPersonToContactsList(System.IAsyncResult result) {
            DorsaLix.CContact retVal = this.EndSELDAREX_AddPersonToContactsList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_AddPersonToContactsListCompleted(object state) {
            if ((this.SELDAREX_AddPersonToContactsListCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_AddPersonToContactsListCompleted(this, new SELDAREX_AddPersonToContactsListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_AddPersonToContactsListAsync(string guidToken, string guidContactsList, string guidPerson) {
            this.SELDAREX_AddPersonToContactsListAsync(guidToken, guidContactsList, guidPerson, null);
        }
        
        public void SELDAREX_AddPersonToContactsListAsync(string guidToken, string guidContactsList, string guidPerson, object userState) {
            if ((this.onBeginSELDAREX_AddPersonToContactsListDelegate == null)) {
                this.onBeginSELDAREX_AddPersonToContactsListDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_AddPersonToContactsList);
            }
            if ((this.onEndSELDAREX_AddPersonToContactsListDelegate == null)) {
                this.onEndSELDAREX_AddPersonToContactsListDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_AddPersonToContactsList);
            }
            if ((this.onSELDAREX_AddPersonToContactsListCompletedDelegate == null)) {
                this.onSELDAREX_AddPersonToContactsListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_AddPersonToContactsListCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_AddPersonToContactsListDelegate, new object[] {
                        guidToken,
                        guidContactsList,
                        guidPerson}, this.onEndSELDAREX_AddPersonToContactsListDelegate, this.onSELDAREX_AddPersonToContactsListCompletedDelegate, userState);
        }
        
        public DorsaLix.CContact SELDAREX_SetPersonContactsLists(string guidToken, string[] guidContactsLists, string guidPerson) {
            return base.Channel.SELDAREX_SetPersonContactsLists(guidToken, guidContactsLists, guidPerson);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SetPersonContactsLists(string guidToken, string[] guidContactsLists, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetPersonContactsLists(guidToken, guidContactsLists, guidPerson, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact EndSELDAREX_SetPersonContactsLists(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetPersonContactsLists(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_SetPersonContactsLists(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string[] guidContactsLists = ((string[])(inValues[1]));
            string guidPerson = ((string)(inValues[2]));
            return this.BeginSELDAREX_SetPersonContactsLists(guidToken, guidContactsLists, guidPerson, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_SetPersonContactsLists(System.IAsyncResult result) {
            DorsaLix.CContact retVal = this.EndSELDAREX_SetPersonContactsLists(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_SetPersonContactsListsCompleted(object state) {
            if ((this.SELDAREX_SetPersonContactsListsCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SetPersonContactsListsCompleted(this, new SELDAREX_SetPersonContactsListsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_SetPersonContactsListsAsync(string guidToken, string[] guidContactsLists, string guidPerson) {
            this.SELDAREX_SetPersonContactsListsAsync(guidToken, guidContactsLists, guidPerson, null);
        }
        
        public void SELDAREX_SetPersonContactsListsAsync(string guidToken, string[] guidContactsLists, string guidPerson, object userState) {
            if ((this.onBeginSELDAREX_SetPersonContactsListsDelegate == null)) {
                this.onBeginSELDAREX_SetPersonContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_SetPersonContactsLists);
            }
            if ((this.onEndSELDAREX_SetPersonContactsListsDelegate == null)) {
                this.onEndSELDAREX_SetPersonContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_SetPersonContactsLists);
            }
            if ((this.onSELDAREX_SetPersonContactsListsCompletedDelegate == null)) {
                this.onSELDAREX_SetPersonContactsListsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SetPersonContactsListsCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_SetPersonContactsListsDelegate, new object[] {
                        guidToken,
                        guidContactsLists,
                        guidPerson}, this.onEndSELDAREX_SetPersonContactsListsDelegate, this.onSELDAREX_SetPersonContactsListsCompletedDelegate, userState);
        }
        
        public DorsaLix.CContact[] SELDAREX_SetPersonsContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons) {
            return base.Channel.SELDAREX_SetPersonsContactsLists(guidToken, guidContactsLists, guidPersons);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SetPersonsContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetPersonsContactsLists(guidToken, guidContactsLists, guidPersons, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact[] EndSELDAREX_SetPersonsContactsLists(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetPersonsContactsLists(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_SetPersonsContactsLists(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string[] guidContactsLists = ((string[])(inValues[1]));
            string[] guidPersons = ((string[])(inValues[2]));
            return this.BeginSELDAREX_SetPersonsContactsLists(guidToken, guidContactsLists, guidPersons, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_SetPersonsContactsLists(System.IAsyncResult result) {
            DorsaLix.CContact[] retVal = this.EndSELDAREX_SetPersonsContactsLists(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_SetPersonsContactsListsCompleted(object state) {
            if ((this.SELDAREX_SetPersonsContactsListsCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SetPersonsContactsListsCompleted(this, new SELDAREX_SetPersonsContactsListsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_SetPersonsContactsListsAsync(string guidToken, string[] guidContactsLists, string[] guidPersons) {
            this.SELDAREX_SetPersonsContactsListsAsync(guidToken, guidContactsLists, guidPersons, null);
        }
        
        public void SELDAREX_SetPersonsContactsListsAsync(string guidToken, string[] guidContactsLists, string[] guidPersons, object userState) {
            if ((this.onBeginSELDAREX_SetPersonsContactsListsDelegate == null)) {
                this.onBeginSELDAREX_SetPersonsContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_SetPersonsContactsLists);
            }
            if ((this.onEndSELDAREX_SetPersonsContactsListsDelegate == null)) {
                this.onEndSELDAREX_SetPersonsContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_SetPersonsContactsLists);
            }
            if ((this.onSELDAREX_SetPersonsContactsListsCompletedDelegate == null)) {
                this.onSELDAREX_SetPersonsContactsListsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SetPersonsContactsListsCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_SetPersonsContactsListsDelegate, new object[] {
                        guidToken,
                        guidContactsLists,
                        guidPersons}, this.onEndSELDAREX_SetPersonsContactsListsDelegate, this.onSELDAREX_SetPersonsContactsListsCompletedDelegate, userState);
        }
        
        public DorsaLix.CContact[] SELDAREX_AddPersonsInContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons) {
            return base.Channel.SELDAREX_AddPersonsInContactsLists(guidToken, guidContactsLists, guidPersons);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_AddPersonsInContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_AddPersonsInContactsLists(guidToken, guidContactsLists, guidPersons, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact[] EndSELDAREX_AddPersonsInContactsLists(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_AddPersonsInContactsLists(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_AddPersonsInContactsLists(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string[] guidContactsLists = ((string[])(inValues[1]));
            string[] guidPersons = ((string[])(inValues[2]));
            return this.BeginSELDAREX_AddPersonsInContactsLists(guidToken, guidContactsLists, guidPersons, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_AddPersonsInContactsLists(System.IAsyncResult result) {
            DorsaLix.CContact[] retVal = this.EndSELDAREX_AddPersonsInContactsLists(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_AddPersonsInContactsListsCompleted(object state) {
            if ((this.SELDAREX_AddPersonsInContactsListsCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_AddPersonsInContactsListsCompleted(this, new SELDAREX_AddPersonsInContactsListsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_AddPersonsInContactsListsAsync(string guidToken, string[] guidContactsLists, string[] guidPersons) {
            this.SELDAREX_AddPersonsInContactsListsAsync(guidToken, guidContactsLists, guidPersons, null);
        }
        
        public void SELDAREX_AddPersonsInContactsListsAsync(string guidToken, string[] guidContactsLists, string[] guidPersons, object userState) {
            if ((this.onBeginSELDAREX_AddPersonsInContactsListsDelegate == null)) {
                this.onBeginSELDAREX_AddPersonsInContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_AddPersonsInContactsLists);
            }
            if ((this.onEndSELDAREX_AddPersonsInContactsListsDelegate == null)) {
                this.onEndSELDAREX_AddPersonsInContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_AddPersonsInContactsLists);
            }
            if ((this.onSELDAREX_AddPersonsInContactsListsCompletedDelegate == null)) {
                this.onSELDAREX_AddPersonsInContactsListsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_AddPersonsInContactsListsCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_AddPersonsInContactsListsDelegate, new object[] {
                        guidToken,
                        guidContactsLists,
                        guidPersons}, this.onEndSELDAREX_AddPersonsInContactsListsDelegate, this.onSELDAREX_AddPersonsInContactsListsCompletedDelegate, userState);
        }
        
        public int SELDAREX_RemovePersonFromContactsList(string guidToken, string guidContactsList, string guidPerson) {
            return base.Channel.SELDAREX_RemovePersonFromContactsList(guidToken, guidContactsList, guidPerson);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_RemovePersonFromContactsList(string guidToken, string guidContactsList, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_RemovePersonFromContactsList(guidToken, guidContactsList, guidPerson, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndSELDAREX_RemovePersonFromContactsList(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_RemovePersonFromContactsList(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_RemovePersonFromContactsList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidContactsList = ((string)(inValues[1]));
            string guidPerson = ((string)(inValues[2]));
            return this.BeginSELDAREX_RemovePersonFromContactsList(guidToken, guidContactsList, guidPerson, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_RemovePersonFromContactsList(System.IAsyncResult result) {
            int retVal = this.EndSELDAREX_RemovePersonFromContactsList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_RemovePersonFromContactsListCompleted(object state) {
            if ((this.SELDAREX_RemovePersonFromContactsListCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_RemovePersonFromContactsListCompleted(this, new SELDAREX_RemovePersonFromContactsListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_RemovePersonFromContactsListAsync(string guidToken, string guidContactsList, string guidPerson) {
            this.SELDAREX_RemovePersonFromContactsListAsync(guidToken, guidContactsList, guidPerson, null);
        }
        
        public void SELDAREX_RemovePersonFromContactsListAsync(string guidToken, string guidContactsList, string guidPerson, object userState) {
            if ((this.onBeginSELDAREX_RemovePersonFromContactsListDelegate == null)) {
                this.onBeginSELDAREX_RemovePersonFromContactsListDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_RemovePersonFromContactsList);
            }
            if ((this.onEndSELDAREX_RemovePersonFromContactsListDelegate == null)) {
                this.onEndSELDAREX_RemovePersonFromContactsListDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_RemovePersonFromContactsList);
            }
            if ((this.onSELDAREX_RemovePersonFromContactsListCompletedDelegate == null)) {
                this.onSELDAREX_RemovePersonFromContactsListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_RemovePersonFromContactsListCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_RemovePersonFromContactsListDelegate, new object[] {
                        guidToken,
                        guidContactsList,
                        guidPerson}, this.onEndSELDAREX_RemovePersonFromContactsListDelegate, this.onSELDAREX_RemovePersonFromContactsListCompletedDelegate, userState);
        }
        
        public int SELDAREX_SavePersonDefaultPhone(string guidToken, string guidPerson, string defaultPhone) {
            return base.Channel.SELDAREX_SavePersonDefaultPhone(guidToken, guidPerson, defaultPhone);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SavePersonDefaultPhone(string guidToken, string guidPerson, string defaultPhone, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SavePersonDefaultPhone(guidToken, guidPerson, defaultPhone, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndSELDAREX_SavePersonDefaultPhone(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SavePersonDefaultPhone(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_SavePersonDefaultPhone(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidPerson = ((string)(inValues[1]));
            string defaultPhone = ((string)(inValues[2]));
            return this.BeginSELDAREX_SavePersonDefaultPhone(guidToken, guidPerson, defaultPhone, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_SavePersonDefaultPhone(System.IAsyncResult result) {
            int retVal = this.EndSELDAREX_SavePersonDefaultPhone(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_SavePersonDefaultPhoneCompleted(object state) {
            if ((this.SELDAREX_SavePersonDefaultPhoneCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SavePersonDefaultPhoneCompleted(this, new SELDAREX_SavePersonDefaultPhoneCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_SavePersonDefaultPhoneAsync(string guidToken, string guidPerson, string defaultPhone) {
            this.SELDAREX_SavePersonDefaultPhoneAsync(guidToken, guidPerson, defaultPhone, null);
        }
        
        public void SELDAREX_SavePersonDefaultPhoneAsync(string guidToken, string guidPerson, string defaultPhone, object userState) {
            if ((this.onBeginSELDAREX_SavePersonDefaultPhoneDelegate == null)) {
                this.onBeginSELDAREX_SavePersonDefaultPhoneDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_SavePersonDefaultPhone);
            }
            if ((this.onEndSELDAREX_SavePersonDefaultPhoneDelegate == null)) {
                this.onEndSELDAREX_SavePersonDefaultPhoneDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_SavePersonDefaultPhone);
            }
            if ((this.onSELDAREX_SavePersonDefaultPhoneCompletedDelegate == null)) {
                this.onSELDAREX_SavePersonDefaultPhoneCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SavePersonDefaultPhoneCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_SavePersonDefaultPhoneDelegate, new object[] {
                        guidToken,
                        guidPerson,
                        defaultPhone}, this.onEndSELDAREX_SavePersonDefaultPhoneDelegate, this.onSELDAREX_SavePersonDefaultPhoneCompletedDelegate, userState);
        }
        
        public int SELDAREX_SavePersonDisplayName(string guidToken, string guidPerson, string displayName) {
            return base.Channel.SELDAREX_SavePersonDisplayName(guidToken, guidPerson, displayName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SavePersonDisplayName(string guidToken, string guidPerson, string displayName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SavePersonDisplayName(guidToken, guidPerson, displayName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndSELDAREX_SavePersonDisplayName(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SavePersonDisplayName(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_SavePersonDisplayName(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidPerson = ((string)(inValues[1]));
            string displayName = ((string)(inValues[2]));
            return this.BeginSELDAREX_SavePersonDisplayName(guidToken, guidPerson, displayName, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_SavePersonDisplayName(System.IAsyncResult result) {
            int retVal = this.EndSELDAREX_SavePersonDisplayName(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_SavePersonDisplayNameCompleted(object state) {
            if ((this.SELDAREX_SavePersonDisplayNameCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SavePersonDisplayNameCompleted(this, new SELDAREX_SavePersonDisplayNameCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_SavePersonDisplayNameAsync(string guidToken, string guidPerson, string displayName) {
            this.SELDAREX_SavePersonDisplayNameAsync(guidToken, guidPerson, displayName, null);
        }
        
        public void SELDAREX_SavePersonDisplayNameAsync(string guidToken, string guidPerson, string displayName, object userState) {
            if ((this.onBeginSELDAREX_SavePersonDisplayNameDelegate == null)) {
                this.onBeginSELDAREX_SavePersonDisplayNameDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_SavePersonDisplayName);
            }
            if ((this.onEndSELDAREX_SavePersonDisplayNameDelegate == null)) {
                this.onEndSELDAREX_SavePersonDisplayNameDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_SavePersonDisplayName);
            }
            if ((this.onSELDAREX_SavePersonDisplayNameCompletedDelegate == null)) {
                this.onSELDAREX_SavePersonDisplayNameCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SavePersonDisplayNameCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_SavePersonDisplayNameDelegate, new object[] {
                        guidToken,
                        guidPerson,
                        displayName}, this.onEndSELDAREX_SavePersonDisplayNameDelegate, this.onSELDAREX_SavePersonDisplayNameCompletedDelegate, userState);
        }
        
        public DorsaLix.CSearchResult SELDAREX_SearchPeople(string guidToken, string search) {
            return base.Channel.SELDAREX_SearchPeople(guidToken, search);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SearchPeople(string guidToken, string search, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SearchPeople(guidToken, search, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CSearchResult EndSELDAREX_SearchPeople(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SearchPeople(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_SearchPeople(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string search = ((string)(inValues[1]));
            return this.BeginSELDAREX_SearchPeople(guidToken, search, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_SearchPeople(System.IAsyncResult result) {
            DorsaLix.CSearchResult retVal = this.EndSELDAREX_SearchPeople(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_SearchPeopleCompleted(object state) {
            if ((this.SELDAREX_SearchPeopleCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SearchPeopleCompleted(this, new SELDAREX_SearchPeopleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_SearchPeopleAsync(string guidToken, string search) {
            this.SELDAREX_SearchPeopleAsync(guidToken, search, null);
        }
        
        public void SELDAREX_SearchPeopleAsync(string guidToken, string search, object userState) {
            if ((this.onBeginSELDAREX_SearchPeopleDelegate == null)) {
                this.onBeginSELDAREX_SearchPeopleDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_SearchPeople);
            }
            if ((this.onEndSELDAREX_SearchPeopleDelegate == null)) {
                this.onEndSELDAREX_SearchPeopleDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_SearchPeople);
            }
            if ((this.onSELDAREX_SearchPeopleCompletedDelegate == null)) {
                this.onSELDAREX_SearchPeopleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SearchPeopleCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_SearchPeopleDelegate, new object[] {
                        guidToken,
                        search}, this.onEndSELDAREX_SearchPeopleDelegate, this.onSELDAREX_SearchPeopleCompletedDelegate, userState);
        }
        
        public DorsaLix.CSearchResult SELDAREX_SearchPeopleShrinked(string guidToken, string search, string[] keepProperties) {
            return base.Channel.SELDAREX_SearchPeopleShrinked(guidToken, search, keepProperties);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SearchPeopleShrinked(string guidToken, string search, string[] keepProperties, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SearchPeopleShrinked(guidToken, search, keepProperties, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CSearchResult EndSELDAREX_SearchPeopleShrinked(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SearchPeopleShrinked(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_SearchPeopleShrinked(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string search = ((string)(inValues[1]));
            string[] keepProperties = ((string[])(inValues[2]));
            return this.BeginSELDAREX_SearchPeopleShrinked(guidToken, search, keepProperties, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_SearchPeopleShrinked(System.IAsyncResult result) {
            DorsaLix.CSearchResult retVal = this.EndSELDAREX_SearchPeopleShrinked(result);
            return new object[] {
                    retVal};
        }
    }
}

#pragma warning restore 1591
