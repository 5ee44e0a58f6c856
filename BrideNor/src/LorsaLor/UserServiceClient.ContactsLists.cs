#pragma warning disable 1591

namespace LorsaLor {
    
    public partial class UserServiceClient : System.ServiceModel.ClientBase<IUserService>, IUserService {
        
        public void TWS_GetPicturesAsync(string guidToken, string guidPerson, object userState) {
            if ((this.onBeginTWS_GetPicturesDelegate == null)) {
                this.onBeginTWS_GetPicturesDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetPictures);
            }
            if ((this.onEndTWS_GetPicturesDelegate == null)) {
                this.onEndTWS_GetPicturesDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_GetPictures);
            }
            if ((this.onTWS_GetPicturesCompletedDelegate == null)) {
                this.onTWS_GetPicturesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetPicturesCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetPicturesDelegate, new object[] {
                        guidToken,
                        guidPerson}, this.onEndTWS_GetPicturesDelegate, this.onTWS_GetPicturesCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult TWS_SetDefaultPhone(string guidToken, string guidPerson, string defaultPhoneKey) {
            return base.Channel.TWS_SetDefaultPhone(guidToken, guidPerson, defaultPhoneKey);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetDefaultPhone(string guidToken, string guidPerson, string defaultPhoneKey, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetDefaultPhone(guidToken, guidPerson, defaultPhoneKey, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndTWS_SetDefaultPhone(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetDefaultPhone(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SetDefaultPhone(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidPerson = ((string)(inValues[1]));
            string defaultPhoneKey = ((string)(inValues[2]));
            return this.BeginTWS_SetDefaultPhone(guidToken, guidPerson, defaultPhoneKey, callback, asyncState);
        }
        
        private object[] OnEndTWS_SetDefaultPhone(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndTWS_SetDefaultPhone(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SetDefaultPhoneCompleted(object state) {
            if ((this.TWS_SetDefaultPhoneCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetDefaultPhoneCompleted(this, new TWS_SetDefaultPhoneCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SetDefaultPhoneAsync(string guidToken, string guidPerson, string defaultPhoneKey) {
            this.TWS_SetDefaultPhoneAsync(guidToken, guidPerson, defaultPhoneKey, null);
        }
        
        public void TWS_SetDefaultPhoneAsync(string guidToken, string guidPerson, string defaultPhoneKey, object userState) {
            if ((this.onBeginTWS_SetDefaultPhoneDelegate == null)) {
                this.onBeginTWS_SetDefaultPhoneDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_SetDefaultPhone);
            }
            if ((this.onEndTWS_SetDefaultPhoneDelegate == null)) {
                this.onEndTWS_SetDefaultPhoneDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_SetDefaultPhone);
            }
            if ((this.onTWS_SetDefaultPhoneCompletedDelegate == null)) {
                this.onTWS_SetDefaultPhoneCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetDefaultPhoneCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SetDefaultPhoneDelegate, new object[] {
                        guidToken,
                        guidPerson,
                        defaultPhoneKey}, this.onEndTWS_SetDefaultPhoneDelegate, this.onTWS_SetDefaultPhoneCompletedDelegate, userState);
        }
        
        public DorsaLix.CCollaborationInfos[] TWS_GetCollaborationInfos(string guidToken) {
            return base.Channel.TWS_GetCollaborationInfos(guidToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetCollaborationInfos(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetCollaborationInfos(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CCollaborationInfos[] EndTWS_GetCollaborationInfos(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetCollaborationInfos(result);
        }
        
        private System.IAsyncResult OnBeginTWS_GetCollaborationInfos(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginTWS_GetCollaborationInfos(guidToken, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetCollaborationInfos(System.IAsyncResult result) {
            DorsaLix.CCollaborationInfos[] retVal = this.EndTWS_GetCollaborationInfos(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_GetCollaborationInfosCompleted(object state) {
            if ((this.TWS_GetCollaborationInfosCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetCollaborationInfosCompleted(this, new TWS_GetCollaborationInfosCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_GetCollaborationInfosAsync(string guidToken) {
            this.TWS_GetCollaborationInfosAsync(guidToken, null);
        }
        
        public void TWS_GetCollaborationInfosAsync(string guidToken, object userState) {
            if ((this.onBeginTWS_GetCollaborationInfosDelegate == null)) {
                this.onBeginTWS_GetCollaborationInfosDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetCollaborationInfos);
            }
            if ((this.onEndTWS_GetCollaborationInfosDelegate == null)) {
                this.onEndTWS_GetCollaborationInfosDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_GetCollaborationInfos);
            }
            if ((this.onTWS_GetCollaborationInfosCompletedDelegate == null)) {
                this.onTWS_GetCollaborationInfosCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetCollaborationInfosCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetCollaborationInfosDelegate, new object[] {
                        guidToken}, this.onEndTWS_GetCollaborationInfosDelegate, this.onTWS_GetCollaborationInfosCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult TWS_SetCollaborationInfos(string guidToken, DorsaLix.CCollaborationInfos collaborationInfos) {
            return base.Channel.TWS_SetCollaborationInfos(guidToken, collaborationInfos);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetCollaborationInfos(string guidToken, DorsaLix.CCollaborationInfos collaborationInfos, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetCollaborationInfos(guidToken, collaborationInfos, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndTWS_SetCollaborationInfos(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetCollaborationInfos(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SetCollaborationInfos(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            DorsaLix.CCollaborationInfos collaborationInfos = ((DorsaLix.CCollaborationInfos)(inValues[1]));
            return this.BeginTWS_SetCollaborationInfos(guidToken, collaborationInfos, callback, asyncState);
        }
        
        private object[] OnEndTWS_SetCollaborationInfos(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndTWS_SetCollaborationInfos(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SetCollaborationInfosCompleted(object state) {
            if ((this.TWS_SetCollaborationInfosCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetCollaborationInfosCompleted(this, new TWS_SetCollaborationInfosCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SetCollaborationInfosAsync(string guidToken, DorsaLix.CCollaborationInfos collaborationInfos) {
            this.TWS_SetCollaborationInfosAsync(guidToken, collaborationInfos, null);
        }
        
        public void TWS_SetCollaborationInfosAsync(string guidToken, DorsaLix.CCollaborationInfos collaborationInfos, object userState) {
            if ((this.onBeginTWS_SetCollaborationInfosDelegate == null)) {
                this.onBeginTWS_SetCollaborationInfosDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_SetCollaborationInfos);
            }
            if ((this.onEndTWS_SetCollaborationInfosDelegate == null)) {
                this.onEndTWS_SetCollaborationInfosDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_SetCollaborationInfos);
            }
            if ((this.onTWS_SetCollaborationInfosCompletedDelegate == null)) {
                this.onTWS_SetCollaborationInfosCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetCollaborationInfosCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SetCollaborationInfosDelegate, new object[] {
                        guidToken,
                        collaborationInfos}, this.onEndTWS_SetCollaborationInfosDelegate, this.onTWS_SetCollaborationInfosCompletedDelegate, userState);
        }
        
        public DorsaLix.CContactsList TWS_SaveContactsList(string guidToken, DorsaLix.CContactsList contactsList) {
            return base.Channel.TWS_SaveContactsList(guidToken, contactsList);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SaveContactsList(string guidToken, DorsaLix.CContactsList contactsList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveContactsList(guidToken, contactsList, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContactsList EndTWS_SaveContactsList(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveContactsList(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SaveContactsList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            DorsaLix.CContactsList contactsList = ((DorsaLix.CContactsList)(inValues[1]));
            return this.BeginTWS_SaveContactsList(guidToken, contactsList, callback, asyncState);
        }
        
        private object[] OnEndTWS_SaveContactsList(System.IAsyncResult result) {
            DorsaLix.CContactsList retVal = this.EndTWS_SaveContactsList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SaveContactsListCompleted(object state) {
            if ((this.TWS_SaveContactsListCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SaveContactsListCompleted(this, new TWS_SaveContactsListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SaveContactsListAsync(string guidToken, DorsaLix.CContactsList contactsList) {
            this.TWS_SaveContactsListAsync(guidToken, contactsList, null);
        }
        
        public void TWS_SaveContactsListAsync(string guidToken, DorsaLix.CContactsList contactsList, object userState) {
            if ((this.onBeginTWS_SaveContactsListDelegate == null)) {
                this.onBeginTWS_SaveContactsListDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_SaveContactsList);
            }
            if ((this.onEndTWS_SaveContactsListDelegate == null)) {
                this.onEndTWS_SaveContactsListDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_SaveContactsList);
            }
            if ((this.onTWS_SaveContactsListCompletedDelegate == null)) {
                this.onTWS_SaveContactsListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SaveContactsListCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SaveContactsListDelegate, new object[] {
                        guidToken,
                        contactsList}, this.onEndTWS_SaveContactsListDelegate, this.onTWS_SaveContactsListCompletedDelegate, userState);
        }
        
        public DorsaLix.CContactsList[] TWS_SaveContactsLists(string guidToken, DorsaLix.CContactsList[] contactsLists) {
            return base.Channel.TWS_SaveContactsLists(guidToken, contactsLists);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SaveContactsLists(string guidToken, DorsaLix.CContactsList[] contactsLists, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveContactsLists(guidToken, contactsLists, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContactsList[] EndTWS_SaveContactsLists(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveContactsLists(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SaveContactsLists(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            DorsaLix.CContactsList[] contactsLists = ((DorsaLix.CContactsList[])(inValues[1]));
            return this.BeginTWS_SaveContactsLists(guidToken, contactsLists, callback, asyncState);
        }
        
        private object[] OnEndTWS_SaveContactsLists(System.IAsyncResult result) {
            DorsaLix.CContactsList[] retVal = this.EndTWS_SaveContactsLists(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SaveContactsListsCompleted(object state) {
            if ((this.TWS_SaveContactsListsCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SaveContactsListsCompleted(this, new TWS_SaveContactsListsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SaveContactsListsAsync(string guidToken, DorsaLix.CContactsList[] contactsLists) {
            this.TWS_SaveContactsListsAsync(guidToken, contactsLists, null);
        }
        
        public void TWS_SaveContactsListsAsync(string guidToken, DorsaLix.CContactsList[] contactsLists, object userState) {
            if ((this.onBeginTWS_SaveContactsListsDelegate == null)) {
                this.onBeginTWS_SaveContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_SaveContactsLists);
            }
            if ((this.onEndTWS_SaveContactsListsDelegate == null)) {
                this.onEndTWS_SaveContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_SaveContactsLists);
            }
            if ((this.onTWS_SaveContactsListsCompletedDelegate == null)) {
                this.onTWS_SaveContactsListsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SaveContactsListsCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SaveContactsListsDelegate, new object[] {
                        guidToken,
                        contactsLists}, this.onEndTWS_SaveContactsListsDelegate, this.onTWS_SaveContactsListsCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult TWS_DeleteContactsLists(string guidToken, string[] guidsContactsLists) {
            return base.Channel.TWS_DeleteContactsLists(guidToken, guidsContactsLists);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_DeleteContactsLists(string guidToken, string[] guidsContactsLists, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteContactsLists(guidToken, guidsContactsLists, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndTWS_DeleteContactsLists(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteContactsLists(result);
        }
        
        private System.IAsyncResult OnBeginTWS_DeleteContactsLists(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string[] guidsContactsLists = ((string[])(inValues[1]));
            return this.BeginTWS_DeleteContactsLists(guidToken, guidsContactsLists, callback, asyncState);
        }
        
        private object[] OnEndTWS_DeleteContactsLists(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndTWS_DeleteContactsLists(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_DeleteContactsListsCompleted(object state) {
            if ((this.TWS_DeleteContactsListsCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_DeleteContactsListsCompleted(this, new TWS_DeleteContactsListsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_DeleteContactsListsAsync(string guidToken, string[] guidsContactsLists) {
            this.TWS_DeleteContactsListsAsync(guidToken, guidsContactsLists, null);
        }
        
        public void TWS_DeleteContactsListsAsync(string guidToken, string[] guidsContactsLists, object userState) {
            if ((this.onBeginTWS_DeleteContactsListsDelegate == null)) {
                this.onBeginTWS_DeleteContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_DeleteContactsLists);
            }
            if ((this.onEndTWS_DeleteContactsListsDelegate == null)) {
                this.onEndTWS_DeleteContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_DeleteContactsLists);
            }
            if ((this.onTWS_DeleteContactsListsCompletedDelegate == null)) {
                this.onTWS_DeleteContactsListsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_DeleteContactsListsCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_DeleteContactsListsDelegate, new object[] {
                        guidToken,
                        guidsContactsLists}, this.onEndTWS_DeleteContactsListsDelegate, this.onTWS_DeleteContactsListsCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult TWS_SetContactsListsPositions(string guidToken, string[] orderedGuidsContactsLists) {
            return base.Channel.TWS_SetContactsListsPositions(guidToken, orderedGuidsContactsLists);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetContactsListsPositions(string guidToken, string[] orderedGuidsContactsLists, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetContactsListsPositions(guidToken, orderedGuidsContactsLists, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndTWS_SetContactsListsPositions(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetContactsListsPositions(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SetContactsListsPositions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string[] orderedGuidsContactsLists = ((string[])(inValues[1]));
            return this.BeginTWS_SetContactsListsPositions(guidToken, orderedGuidsContactsLists, callback, asyncState);
        }
        
        private object[] OnEndTWS_SetContactsListsPositions(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndTWS_SetContactsListsPositions(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SetContactsListsPositionsCompleted(object state) {
            if ((this.TWS_SetContactsListsPositionsCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetContactsListsPositionsCompleted(this, new TWS_SetContactsListsPositionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SetContactsListsPositionsAsync(string guidToken, string[] orderedGuidsContactsLists) {
            this.TWS_SetContactsListsPositionsAsync(guidToken, orderedGuidsContactsLists, null);
        }
        
        public void TWS_SetContactsListsPositionsAsync(string guidToken, string[] orderedGuidsContactsLists, object userState) {
            if ((this.onBeginTWS_SetContactsListsPositionsDelegate == null)) {
                this.onBeginTWS_SetContactsListsPositionsDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_SetContactsListsPositions);
            }
            if ((this.onEndTWS_SetContactsListsPositionsDelegate == null)) {
                this.onEndTWS_SetContactsListsPositionsDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_SetContactsListsPositions);
            }
            if ((this.onTWS_SetContactsListsPositionsCompletedDelegate == null)) {
                this.onTWS_SetContactsListsPositionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetContactsListsPositionsCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SetContactsListsPositionsDelegate, new object[] {
                        guidToken,
                        orderedGuidsContactsLists}, this.onEndTWS_SetContactsListsPositionsDelegate, this.onTWS_SetContactsListsPositionsCompletedDelegate, userState);
        }
        
        public DorsaLix.CContactsList[] TWS_GetPublicContactsLists(string guidToken) {
            return base.Channel.TWS_GetPublicContactsLists(guidToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetPublicContactsLists(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetPublicContactsLists(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContactsList[] EndTWS_GetPublicContactsLists(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetPublicContactsLists(result);
        }
        
        private System.IAsyncResult OnBeginTWS_GetPublicContactsLists(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginTWS_GetPublicContactsLists(guidToken, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetPublicContactsLists(System.IAsyncResult result) {
            DorsaLix.CContactsList[] retVal = this.EndTWS_GetPublicContactsLists(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_GetPublicContactsListsCompleted(object state) {
            if ((this.TWS_GetPublicContactsListsCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetPublicContactsListsCompleted(this, new TWS_GetPublicContactsListsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_GetPublicContactsListsAsync(string guidToken) {
            this.TWS_GetPublicContactsListsAsync(guidToken, null);
        }
        
        public void TWS_GetPublicContactsListsAsync(string guidToken, object userState) {
            if ((this.onBeginTWS_GetPublicContactsListsDelegate == null)) {
                this.onBeginTWS_GetPublicContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetPublicContactsLists);
            }
            if ((this.onEndTWS_GetPublicContactsListsDelegate == null)) {
                this.onEndTWS_GetPublicContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_GetPublicContactsLists);
            }
            if ((this.onTWS_GetPublicContactsListsCompletedDelegate == null)) {
                this.onTWS_GetPublicContactsListsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetPublicContactsListsCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetPublicContactsListsDelegate, new object[] {
                        guidToken}, this.onEndTWS_GetPublicContactsListsDelegate, this.onTWS_GetPublicContactsListsCompletedDelegate, userState);
        }
        
        public DorsaLix.CContact[] TWS_GetPeopleByContactsList(string guidToken, string guidContactsList) {
            return base.Channel.TWS_GetPeopleByContactsList(guidToken, guidContactsList);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetPeopleByContactsList(string guidToken, string guidContactsList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetPeopleByContactsList(guidToken, guidContactsList, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact[] EndTWS_GetPeopleByContactsList(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetPeopleByContactsList(result);
        }
        
        private System.IAsyncResult OnBeginTWS_GetPeopleByContactsList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidContactsList = ((string)(inValues[1]));
            return this.BeginTWS_GetPeopleByContactsList(guidToken, guidContactsList, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetPeopleByContactsList(System.IAsyncResult result) {
            DorsaLix.CContact[] retVal = this.EndTWS_GetPeopleByContactsList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_GetPeopleByContactsListCompleted(object state) {
            if ((this.TWS_GetPeopleByContactsListCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetPeopleByContactsListCompleted(this, new TWS_GetPeopleByContactsListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_GetPeopleByContactsListAsync(string guidToken, string guidContactsList) {
            this.TWS_GetPeopleByContactsListAsync(guidToken, guidContactsList, null);
        }
    }
}
#pragma warning restore 1591
