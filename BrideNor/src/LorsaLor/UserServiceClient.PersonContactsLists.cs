#pragma warning disable 1591

namespace LorsaLor {
    
    
    public partial class UserServiceClient : System.ServiceModel.ClientBase<IUserService>, IUserService {
        
        public void TWS_GetPeopleByContactsListAsync(string guidToken, string guidContactsList, object userState) {
            if ((this.onBeginTWS_GetPeopleByContactsListDelegate == null)) {
                this.onBeginTWS_GetPeopleByContactsListDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetPeopleByContactsList);
            }
            if ((this.onEndTWS_GetPeopleByContactsListDelegate == null)) {
                this.onEndTWS_GetPeopleByContactsListDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_GetPeopleByContactsList);
            }
            if ((this.onTWS_GetPeopleByContactsListCompletedDelegate == null)) {
                this.onTWS_GetPeopleByContactsListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetPeopleByContactsListCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetPeopleByContactsListDelegate, new object[] {
                        guidToken,
                        guidContactsList}, this.onEndTWS_GetPeopleByContactsListDelegate, this.onTWS_GetPeopleByContactsListCompletedDelegate, userState);
        }
        
        public DorsaLix.CContact TWS_AddPersonToContactsList(string guidToken, string guidContactsList, string guidPerson) {
            return base.Channel.TWS_AddPersonToContactsList(guidToken, guidContactsList, guidPerson);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_AddPersonToContactsList(string guidToken, string guidContactsList, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_AddPersonToContactsList(guidToken, guidContactsList, guidPerson, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact EndTWS_AddPersonToContactsList(System.IAsyncResult result) {
            return base.Channel.EndTWS_AddPersonToContactsList(result);
        }
        
        private System.IAsyncResult OnBeginTWS_AddPersonToContactsList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidContactsList = ((string)(inValues[1]));
            string guidPerson = ((string)(inValues[2]));
            return this.BeginTWS_AddPersonToContactsList(guidToken, guidContactsList, guidPerson, callback, asyncState);
        }
        
        private object[] OnEndTWS_AddPersonToContactsList(System.IAsyncResult result) {
            DorsaLix.CContact retVal = this.EndTWS_AddPersonToContactsList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_AddPersonToContactsListCompleted(object state) {
            if ((this.TWS_AddPersonToContactsListCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_AddPersonToContactsListCompleted(this, new TWS_AddPersonToContactsListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_AddPersonToContactsListAsync(string guidToken, string guidContactsList, string guidPerson) {
            this.TWS_AddPersonToContactsListAsync(guidToken, guidContactsList, guidPerson, null);
        }
        
        public void TWS_AddPersonToContactsListAsync(string guidToken, string guidContactsList, string guidPerson, object userState) {
            if ((this.onBeginTWS_AddPersonToContactsListDelegate == null)) {
                this.onBeginTWS_AddPersonToContactsListDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_AddPersonToContactsList);
            }
            if ((this.onEndTWS_AddPersonToContactsListDelegate == null)) {
                this.onEndTWS_AddPersonToContactsListDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_AddPersonToContactsList);
            }
            if ((this.onTWS_AddPersonToContactsListCompletedDelegate == null)) {
                this.onTWS_AddPersonToContactsListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_AddPersonToContactsListCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_AddPersonToContactsListDelegate, new object[] {
                        guidToken,
                        guidContactsList,
                        guidPerson}, this.onEndTWS_AddPersonToContactsListDelegate, this.onTWS_AddPersonToContactsListCompletedDelegate, userState);
        }
        
        public DorsaLix.CContact TWS_SetPersonContactsLists(string guidToken, string[] guidContactsLists, string guidPerson) {
            return base.Channel.TWS_SetPersonContactsLists(guidToken, guidContactsLists, guidPerson);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetPersonContactsLists(string guidToken, string[] guidContactsLists, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetPersonContactsLists(guidToken, guidContactsLists, guidPerson, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact EndTWS_SetPersonContactsLists(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetPersonContactsLists(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SetPersonContactsLists(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string[] guidContactsLists = ((string[])(inValues[1]));
            string guidPerson = ((string)(inValues[2]));
            return this.BeginTWS_SetPersonContactsLists(guidToken, guidContactsLists, guidPerson, callback, asyncState);
        }
        
        private object[] OnEndTWS_SetPersonContactsLists(System.IAsyncResult result) {
            DorsaLix.CContact retVal = this.EndTWS_SetPersonContactsLists(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SetPersonContactsListsCompleted(object state) {
            if ((this.TWS_SetPersonContactsListsCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetPersonContactsListsCompleted(this, new TWS_SetPersonContactsListsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SetPersonContactsListsAsync(string guidToken, string[] guidContactsLists, string guidPerson) {
            this.TWS_SetPersonContactsListsAsync(guidToken, guidContactsLists, guidPerson, null);
        }
        
        public void TWS_SetPersonContactsListsAsync(string guidToken, string[] guidContactsLists, string guidPerson, object userState) {
            if ((this.onBeginTWS_SetPersonContactsListsDelegate == null)) {
                this.onBeginTWS_SetPersonContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_SetPersonContactsLists);
            }
            if ((this.onEndTWS_SetPersonContactsListsDelegate == null)) {
                this.onEndTWS_SetPersonContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_SetPersonContactsLists);
            }
            if ((this.onTWS_SetPersonContactsListsCompletedDelegate == null)) {
                this.onTWS_SetPersonContactsListsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetPersonContactsListsCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SetPersonContactsListsDelegate, new object[] {
                        guidToken,
                        guidContactsLists,
                        guidPerson}, this.onEndTWS_SetPersonContactsListsDelegate, this.onTWS_SetPersonContactsListsCompletedDelegate, userState);
        }
        
        public DorsaLix.CContact[] TWS_SetPersonsContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons) {
            return base.Channel.TWS_SetPersonsContactsLists(guidToken, guidContactsLists, guidPersons);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetPersonsContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetPersonsContactsLists(guidToken, guidContactsLists, guidPersons, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact[] EndTWS_SetPersonsContactsLists(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetPersonsContactsLists(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SetPersonsContactsLists(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string[] guidContactsLists = ((string[])(inValues[1]));
            string[] guidPersons = ((string[])(inValues[2]));
            return this.BeginTWS_SetPersonsContactsLists(guidToken, guidContactsLists, guidPersons, callback, asyncState);
        }
        
        private object[] OnEndTWS_SetPersonsContactsLists(System.IAsyncResult result) {
            DorsaLix.CContact[] retVal = this.EndTWS_SetPersonsContactsLists(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SetPersonsContactsListsCompleted(object state) {
            if ((this.TWS_SetPersonsContactsListsCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetPersonsContactsListsCompleted(this, new TWS_SetPersonsContactsListsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SetPersonsContactsListsAsync(string guidToken, string[] guidContactsLists, string[] guidPersons) {
            this.TWS_SetPersonsContactsListsAsync(guidToken, guidContactsLists, guidPersons, null);
        }
        
        public void TWS_SetPersonsContactsListsAsync(string guidToken, string[] guidContactsLists, string[] guidPersons, object userState) {
            if ((this.onBeginTWS_SetPersonsContactsListsDelegate == null)) {
                this.onBeginTWS_SetPersonsContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_SetPersonsContactsLists);
            }
            if ((this.onEndTWS_SetPersonsContactsListsDelegate == null)) {
                this.onEndTWS_SetPersonsContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_SetPersonsContactsLists);
            }
            if ((this.onTWS_SetPersonsContactsListsCompletedDelegate == null)) {
                this.onTWS_SetPersonsContactsListsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetPersonsContactsListsCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SetPersonsContactsListsDelegate, new object[] {
                        guidToken,
                        guidContactsLists,
                        guidPersons}, this.onEndTWS_SetPersonsContactsListsDelegate, this.onTWS_SetPersonsContactsListsCompletedDelegate, userState);
        }
        
        public DorsaLix.CContact[] TWS_AddPersonsInContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons) {
            return base.Channel.TWS_AddPersonsInContactsLists(guidToken, guidContactsLists, guidPersons);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_AddPersonsInContactsLists(string guidToken, string[] guidContactsLists, string[] guidPersons, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_AddPersonsInContactsLists(guidToken, guidContactsLists, guidPersons, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact[] EndTWS_AddPersonsInContactsLists(System.IAsyncResult result) {
            return base.Channel.EndTWS_AddPersonsInContactsLists(result);
        }
        
        private System.IAsyncResult OnBeginTWS_AddPersonsInContactsLists(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string[] guidContactsLists = ((string[])(inValues[1]));
            string[] guidPersons = ((string[])(inValues[2]));
            return this.BeginTWS_AddPersonsInContactsLists(guidToken, guidContactsLists, guidPersons, callback, asyncState);
        }
        
        private object[] OnEndTWS_AddPersonsInContactsLists(System.IAsyncResult result) {
            DorsaLix.CContact[] retVal = this.EndTWS_AddPersonsInContactsLists(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_AddPersonsInContactsListsCompleted(object state) {
            if ((this.TWS_AddPersonsInContactsListsCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_AddPersonsInContactsListsCompleted(this, new TWS_AddPersonsInContactsListsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_AddPersonsInContactsListsAsync(string guidToken, string[] guidContactsLists, string[] guidPersons) {
            this.TWS_AddPersonsInContactsListsAsync(guidToken, guidContactsLists, guidPersons, null);
        }
        
        public void TWS_AddPersonsInContactsListsAsync(string guidToken, string[] guidContactsLists, string[] guidPersons, object userState) {
            if ((this.onBeginTWS_AddPersonsInContactsListsDelegate == null)) {
                this.onBeginTWS_AddPersonsInContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_AddPersonsInContactsLists);
            }
            if ((this.onEndTWS_AddPersonsInContactsListsDelegate == null)) {
                this.onEndTWS_AddPersonsInContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_AddPersonsInContactsLists);
            }
            if ((this.onTWS_AddPersonsInContactsListsCompletedDelegate == null)) {
                this.onTWS_AddPersonsInContactsListsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_AddPersonsInContactsListsCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_AddPersonsInContactsListsDelegate, new object[] {
                        guidToken,
                        guidContactsLists,
                        guidPersons}, this.onEndTWS_AddPersonsInContactsListsDelegate, this.onTWS_AddPersonsInContactsListsCompletedDelegate, userState);
        }
        
        public int TWS_RemovePersonFromContactsList(string guidToken, string guidContactsList, string guidPerson) {
            return base.Channel.TWS_RemovePersonFromContactsList(guidToken, guidContactsList, guidPerson);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_RemovePersonFromContactsList(string guidToken, string guidContactsList, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_RemovePersonFromContactsList(guidToken, guidContactsList, guidPerson, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_RemovePersonFromContactsList(System.IAsyncResult result) {
            return base.Channel.EndTWS_RemovePersonFromContactsList(result);
        }
        
        private System.IAsyncResult OnBeginTWS_RemovePersonFromContactsList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidContactsList = ((string)(inValues[1]));
            string guidPerson = ((string)(inValues[2]));
            return this.BeginTWS_RemovePersonFromContactsList(guidToken, guidContactsList, guidPerson, callback, asyncState);
        }
        
        private object[] OnEndTWS_RemovePersonFromContactsList(System.IAsyncResult result) {
            int retVal = this.EndTWS_RemovePersonFromContactsList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_RemovePersonFromContactsListCompleted(object state) {
            if ((this.TWS_RemovePersonFromContactsListCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_RemovePersonFromContactsListCompleted(this, new TWS_RemovePersonFromContactsListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_RemovePersonFromContactsListAsync(string guidToken, string guidContactsList, string guidPerson) {
            this.TWS_RemovePersonFromContactsListAsync(guidToken, guidContactsList, guidPerson, null);
        }
        
        public void TWS_RemovePersonFromContactsListAsync(string guidToken, string guidContactsList, string guidPerson, object userState) {
            if ((this.onBeginTWS_RemovePersonFromContactsListDelegate == null)) {
                this.onBeginTWS_RemovePersonFromContactsListDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_RemovePersonFromContactsList);
            }
            if ((this.onEndTWS_RemovePersonFromContactsListDelegate == null)) {
                this.onEndTWS_RemovePersonFromContactsListDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_RemovePersonFromContactsList);
            }
            if ((this.onTWS_RemovePersonFromContactsListCompletedDelegate == null)) {
                this.onTWS_RemovePersonFromContactsListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_RemovePersonFromContactsListCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_RemovePersonFromContactsListDelegate, new object[] {
                        guidToken,
                        guidContactsList,
                        guidPerson}, this.onEndTWS_RemovePersonFromContactsListDelegate, this.onTWS_RemovePersonFromContactsListCompletedDelegate, userState);
        }
        
        public int TWS_SavePersonDefaultPhone(string guidToken, string guidPerson, string defaultPhone) {
            return base.Channel.TWS_SavePersonDefaultPhone(guidToken, guidPerson, defaultPhone);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SavePersonDefaultPhone(string guidToken, string guidPerson, string defaultPhone, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SavePersonDefaultPhone(guidToken, guidPerson, defaultPhone, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_SavePersonDefaultPhone(System.IAsyncResult result) {
            return base.Channel.EndTWS_SavePersonDefaultPhone(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SavePersonDefaultPhone(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidPerson = ((string)(inValues[1]));
            string defaultPhone = ((string)(inValues[2]));
            return this.BeginTWS_SavePersonDefaultPhone(guidToken, guidPerson, defaultPhone, callback, asyncState);
        }
        
        private object[] OnEndTWS_SavePersonDefaultPhone(System.IAsyncResult result) {
            int retVal = this.EndTWS_SavePersonDefaultPhone(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SavePersonDefaultPhoneCompleted(object state) {
            if ((this.TWS_SavePersonDefaultPhoneCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SavePersonDefaultPhoneCompleted(this, new TWS_SavePersonDefaultPhoneCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SavePersonDefaultPhoneAsync(string guidToken, string guidPerson, string defaultPhone) {
            this.TWS_SavePersonDefaultPhoneAsync(guidToken, guidPerson, defaultPhone, null);
        }
        
        public void TWS_SavePersonDefaultPhoneAsync(string guidToken, string guidPerson, string defaultPhone, object userState) {
            if ((this.onBeginTWS_SavePersonDefaultPhoneDelegate == null)) {
                this.onBeginTWS_SavePersonDefaultPhoneDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_SavePersonDefaultPhone);
            }
            if ((this.onEndTWS_SavePersonDefaultPhoneDelegate == null)) {
                this.onEndTWS_SavePersonDefaultPhoneDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_SavePersonDefaultPhone);
            }
            if ((this.onTWS_SavePersonDefaultPhoneCompletedDelegate == null)) {
                this.onTWS_SavePersonDefaultPhoneCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SavePersonDefaultPhoneCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SavePersonDefaultPhoneDelegate, new object[] {
                        guidToken,
                        guidPerson,
                        defaultPhone}, this.onEndTWS_SavePersonDefaultPhoneDelegate, this.onTWS_SavePersonDefaultPhoneCompletedDelegate, userState);
        }
        
        public int TWS_SavePersonDisplayName(string guidToken, string guidPerson, string displayName) {
            return base.Channel.TWS_SavePersonDisplayName(guidToken, guidPerson, displayName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SavePersonDisplayName(string guidToken, string guidPerson, string displayName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SavePersonDisplayName(guidToken, guidPerson, displayName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_SavePersonDisplayName(System.IAsyncResult result) {
            return base.Channel.EndTWS_SavePersonDisplayName(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SavePersonDisplayName(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidPerson = ((string)(inValues[1]));
            string displayName = ((string)(inValues[2]));
            return this.BeginTWS_SavePersonDisplayName(guidToken, guidPerson, displayName, callback, asyncState);
        }
        
        private object[] OnEndTWS_SavePersonDisplayName(System.IAsyncResult result) {
            int retVal = this.EndTWS_SavePersonDisplayName(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SavePersonDisplayNameCompleted(object state) {
            if ((this.TWS_SavePersonDisplayNameCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SavePersonDisplayNameCompleted(this, new TWS_SavePersonDisplayNameCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SavePersonDisplayNameAsync(string guidToken, string guidPerson, string displayName) {
            this.TWS_SavePersonDisplayNameAsync(guidToken, guidPerson, displayName, null);
        }
        
        public void TWS_SavePersonDisplayNameAsync(string guidToken, string guidPerson, string displayName, object userState) {
            if ((this.onBeginTWS_SavePersonDisplayNameDelegate == null)) {
                this.onBeginTWS_SavePersonDisplayNameDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_SavePersonDisplayName);
            }
            if ((this.onEndTWS_SavePersonDisplayNameDelegate == null)) {
                this.onEndTWS_SavePersonDisplayNameDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_SavePersonDisplayName);
            }
            if ((this.onTWS_SavePersonDisplayNameCompletedDelegate == null)) {
                this.onTWS_SavePersonDisplayNameCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SavePersonDisplayNameCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SavePersonDisplayNameDelegate, new object[] {
                        guidToken,
                        guidPerson,
                        displayName}, this.onEndTWS_SavePersonDisplayNameDelegate, this.onTWS_SavePersonDisplayNameCompletedDelegate, userState);
        }
        
        public DorsaLix.CSearchResult TWS_SearchPeople(string guidToken, string search) {
            return base.Channel.TWS_SearchPeople(guidToken, search);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SearchPeople(string guidToken, string search, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SearchPeople(guidToken, search, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CSearchResult EndTWS_SearchPeople(System.IAsyncResult result) {
            return base.Channel.EndTWS_SearchPeople(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SearchPeople(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string search = ((string)(inValues[1]));
            return this.BeginTWS_SearchPeople(guidToken, search, callback, asyncState);
        }
        
        private object[] OnEndTWS_SearchPeople(System.IAsyncResult result) {
            DorsaLix.CSearchResult retVal = this.EndTWS_SearchPeople(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SearchPeopleCompleted(object state) {
            if ((this.TWS_SearchPeopleCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SearchPeopleCompleted(this, new TWS_SearchPeopleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SearchPeopleAsync(string guidToken, string search) {
            this.TWS_SearchPeopleAsync(guidToken, search, null);
        }
        
        public void TWS_SearchPeopleAsync(string guidToken, string search, object userState) {
            if ((this.onBeginTWS_SearchPeopleDelegate == null)) {
                this.onBeginTWS_SearchPeopleDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_SearchPeople);
            }
            if ((this.onEndTWS_SearchPeopleDelegate == null)) {
                this.onEndTWS_SearchPeopleDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_SearchPeople);
            }
            if ((this.onTWS_SearchPeopleCompletedDelegate == null)) {
                this.onTWS_SearchPeopleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SearchPeopleCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SearchPeopleDelegate, new object[] {
                        guidToken,
                        search}, this.onEndTWS_SearchPeopleDelegate, this.onTWS_SearchPeopleCompletedDelegate, userState);
        }
        
        public DorsaLix.CSearchResult TWS_SearchPeopleShrinked(string guidToken, string search, string[] keepProperties) {
            return base.Channel.TWS_SearchPeopleShrinked(guidToken, search, keepProperties);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SearchPeopleShrinked(string guidToken, string search, string[] keepProperties, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SearchPeopleShrinked(guidToken, search, keepProperties, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CSearchResult EndTWS_SearchPeopleShrinked(System.IAsyncResult result) {
            return base.Channel.EndTWS_SearchPeopleShrinked(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SearchPeopleShrinked(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string search = ((string)(inValues[1]));
            string[] keepProperties = ((string[])(inValues[2]));
            return this.BeginTWS_SearchPeopleShrinked(guidToken, search, keepProperties, callback, asyncState);
        }
        
        private object[] OnEndTWS_SearchPeopleShrinked(System.IAsyncResult result) {
            DorsaLix.CSearchResult retVal = this.EndTWS_SearchPeopleShrinked(result);
            return new object[] {
                    retVal};
        }
    }
}

#pragma warning restore 1591
