#pragma warning disable 1591

namespace LorsaLor {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class UserServiceClient : System.ServiceModel.ClientBase<IUserService>, IUserService {
        
        public void SELDAREX_GetPicturesAsync(string guidToken, string guidPerson, object userState) {
            if ((this.onBeginSELDAREX_GetPicturesDelegate == null)) {
                this.onBeginSELDAREX_GetPicturesDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_GetPictures);
            }
            if ((this.onEndSELDAREX_GetPicturesDelegate == null)) {
                this.onEndSELDAREX_GetPicturesDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_GetPictures);
            }
            if ((this.onSELDAREX_GetPicturesCompletedDelegate == null)) {
                this.onSELDAREX_GetPicturesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetPicturesCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetPicturesDelegate, new object[] {
                        guidToken,
                        guidPerson}, this.onEndSELDAREX_GetPicturesDelegate, this.onSELDAREX_GetPicturesCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult SELDAREX_SetDefaultPhone(string guidToken, string guidPerson, string defaultPhoneKey) {
            return base.Channel.SELDAREX_SetDefaultPhone(guidToken, guidPerson, defaultPhoneKey);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SetDefaultPhone(string guidToken, string guidPerson, string defaultPhoneKey, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetDefaultPhone(guidToken, guidPerson, defaultPhoneKey, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndSELDAREX_SetDefaultPhone(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetDefaultPhone(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_SetDefaultPhone(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidPerson = ((string)(inValues[1]));
            string defaultPhoneKey = ((string)(inValues[2]));
            return this.BeginSELDAREX_SetDefaultPhone(guidToken, guidPerson, defaultPhoneKey, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_SetDefaultPhone(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndSELDAREX_SetDefaultPhone(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_SetDefaultPhoneCompleted(object state) {
            if ((this.SELDAREX_SetDefaultPhoneCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SetDefaultPhoneCompleted(this, new SELDAREX_SetDefaultPhoneCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_SetDefaultPhoneAsync(string guidToken, string guidPerson, string defaultPhoneKey) {
            this.SELDAREX_SetDefaultPhoneAsync(guidToken, guidPerson, defaultPhoneKey, null);
        }
        
        public void SELDAREX_SetDefaultPhoneAsync(string guidToken, string guidPerson, string defaultPhoneKey, object userState) {
            if ((this.onBeginSELDAREX_SetDefaultPhoneDelegate == null)) {
                this.onBeginSELDAREX_SetDefaultPhoneDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_SetDefaultPhone);
            }
            if ((this.onEndSELDAREX_SetDefaultPhoneDelegate == null)) {
                this.onEndSELDAREX_SetDefaultPhoneDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_SetDefaultPhone);
            }
            if ((this.onSELDAREX_SetDefaultPhoneCompletedDelegate == null)) {
                this.onSELDAREX_SetDefaultPhoneCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SetDefaultPhoneCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_SetDefaultPhoneDelegate, new object[] {
                        guidToken,
                        guidPerson,
                        defaultPhoneKey}, this.onEndSELDAREX_SetDefaultPhoneDelegate, this.onSELDAREX_SetDefaultPhoneCompletedDelegate, userState);
        }
        
        public DorsaLix.CCollaborationInfos[] SELDAREX_GetCollaborationInfos(string guidToken) {
            return base.Channel.SELDAREX_GetCollaborationInfos(guidToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetCollaborationInfos(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetCollaborationInfos(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CCollaborationInfos[] EndSELDAREX_GetCollaborationInfos(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetCollaborationInfos(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetCollaborationInfos(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginSELDAREX_GetCollaborationInfos(guidToken, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_GetCollaborationInfos(System.IAsyncResult result) {
            DorsaLix.CCollaborationInfos[] retVal = this.EndSELDAREX_GetCollaborationInfos(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_GetCollaborationInfosCompleted(object state) {
            if ((this.SELDAREX_GetCollaborationInfosCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetCollaborationInfosCompleted(this, new SELDAREX_GetCollaborationInfosCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetCollaborationInfosAsync(string guidToken) {
            this.SELDAREX_GetCollaborationInfosAsync(guidToken, null);
        }
        
        public void SELDAREX_GetCollaborationInfosAsync(string guidToken, object userState) {
            if ((this.onBeginSELDAREX_GetCollaborationInfosDelegate == null)) {
                this.onBeginSELDAREX_GetCollaborationInfosDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_GetCollaborationInfos);
            }
            if ((this.onEndSELDAREX_GetCollaborationInfosDelegate == null)) {
                this.onEndSELDAREX_GetCollaborationInfosDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_GetCollaborationInfos);
            }
            if ((this.onSELDAREX_GetCollaborationInfosCompletedDelegate == null)) {
                this.onSELDAREX_GetCollaborationInfosCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetCollaborationInfosCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetCollaborationInfosDelegate, new object[] {
                        guidToken}, this.onEndSELDAREX_GetCollaborationInfosDelegate, this.onSELDAREX_GetCollaborationInfosCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult SELDAREX_SetCollaborationInfos(string guidToken, DorsaLix.CCollaborationInfos collaborationInfos) {
            return base.Channel.SELDAREX_SetCollaborationInfos(guidToken, collaborationInfos);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SetCollaborationInfos(string guidToken, DorsaLix.CCollaborationInfos collaborationInfos, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetCollaborationInfos(guidToken, collaborationInfos, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndSELDAREX_SetCollaborationInfos(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetCollaborationInfos(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_SetCollaborationInfos(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            DorsaLix.CCollaborationInfos collaborationInfos = ((DorsaLix.CCollaborationInfos)(inValues[1]));
            return this.BeginSELDAREX_SetCollaborationInfos(guidToken, collaborationInfos, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_SetCollaborationInfos(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndSELDAREX_SetCollaborationInfos(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_SetCollaborationInfosCompleted(object state) {
            if ((this.SELDAREX_SetCollaborationInfosCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SetCollaborationInfosCompleted(this, new SELDAREX_SetCollaborationInfosCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_SetCollaborationInfosAsync(string guidToken, DorsaLix.CCollaborationInfos collaborationInfos) {
            this.SELDAREX_SetCollaborationInfosAsync(guidToken, collaborationInfos, null);
        }
        
        public void SELDAREX_SetCollaborationInfosAsync(string guidToken, DorsaLix.CCollaborationInfos collaborationInfos, object userState) {
            if ((this.onBeginSELDAREX_SetCollaborationInfosDelegate == null)) {
                this.onBeginSELDAREX_SetCollaborationInfosDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_SetCollaborationInfos);
            }
            if ((this.onEndSELDAREX_SetCollaborationInfosDelegate == null)) {
                this.onEndSELDAREX_SetCollaborationInfosDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_SetCollaborationInfos);
            }
            if ((this.onSELDAREX_SetCollaborationInfosCompletedDelegate == null)) {
                this.onSELDAREX_SetCollaborationInfosCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SetCollaborationInfosCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_SetCollaborationInfosDelegate, new object[] {
                        guidToken,
                        collaborationInfos}, this.onEndSELDAREX_SetCollaborationInfosDelegate, this.onSELDAREX_SetCollaborationInfosCompletedDelegate, userState);
        }
        
        public DorsaLix.CContactsList SELDAREX_SaveContactsList(string guidToken, DorsaLix.CContactsList contactsList) {
            return base.Channel.SELDAREX_SaveContactsList(guidToken, contactsList);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SaveContactsList(string guidToken, DorsaLix.CContactsList contactsList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SaveContactsList(guidToken, contactsList, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContactsList EndSELDAREX_SaveContactsList(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SaveContactsList(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_SaveContactsList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            DorsaLix.CContactsList contactsList = ((DorsaLix.CContactsList)(inValues[1]));
            return this.BeginSELDAREX_SaveContactsList(guidToken, contactsList, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_SaveContactsList(System.IAsyncResult result) {
            DorsaLix.CContactsList retVal = this.EndSELDAREX_SaveContactsList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_SaveContactsListCompleted(object state) {
            if ((this.SELDAREX_SaveContactsListCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SaveContactsListCompleted(this, new SELDAREX_SaveContactsListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_SaveContactsListAsync(string guidToken, DorsaLix.CContactsList contactsList) {
            this.SELDAREX_SaveContactsListAsync(guidToken, contactsList, null);
        }
        
        public void SELDAREX_SaveContactsListAsync(string guidToken, DorsaLix.CContactsList contactsList, object userState) {
            if ((this.onBeginSELDAREX_SaveContactsListDelegate == null)) {
                this.onBeginSELDAREX_SaveContactsListDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_SaveContactsList);
            }
            if ((this.onEndSELDAREX_SaveContactsListDelegate == null)) {
                this.onEndSELDAREX_SaveContactsListDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_SaveContactsList);
            }
            if ((this.onSELDAREX_SaveContactsListCompletedDelegate == null)) {
                this.onSELDAREX_SaveContactsListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SaveContactsListCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_SaveContactsListDelegate, new object[] {
                        guidToken,
                        contactsList}, this.onEndSELDAREX_SaveContactsListDelegate, this.onSELDAREX_SaveContactsListCompletedDelegate, userState);
        }
        
        public DorsaLix.CContactsList[] SELDAREX_SaveContactsLists(string guidToken, DorsaLix.CContactsList[] contactsLists) {
            return base.Channel.SELDAREX_SaveContactsLists(guidToken, contactsLists);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SaveContactsLists(string guidToken, DorsaLix.CContactsList[] contactsLists, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SaveContactsLists(guidToken, contactsLists, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContactsList[] EndSELDAREX_SaveContactsLists(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SaveContactsLists(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_SaveContactsLists(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            DorsaLix.CContactsList[] contactsLists = ((DorsaLix.CContactsList[])(inValues[1]));
            return this.BeginSELDAREX_SaveContactsLists(guidToken, contactsLists, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_SaveContactsLists(System.IAsyncResult result) {
            DorsaLix.CContactsList[] retVal = this.EndSELDAREX_SaveContactsLists(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_SaveContactsListsCompleted(object state) {
            if ((this.SELDAREX_SaveContactsListsCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SaveContactsListsCompleted(this, new SELDAREX_SaveContactsListsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_SaveContactsListsAsync(string guidToken, DorsaLix.CContactsList[] contactsLists) {
            this.SELDAREX_SaveContactsListsAsync(guidToken, contactsLists, null);
        }
        
        public void SELDAREX_SaveContactsListsAsync(string guidToken, DorsaLix.CContactsList[] contactsLists, object userState) {
            if ((this.onBeginSELDAREX_SaveContactsListsDelegate == null)) {
                this.onBeginSELDAREX_SaveContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_SaveContactsLists);
            }
            if ((this.onEndSELDAREX_SaveContactsListsDelegate == null)) {
                this.onEndSELDAREX_SaveContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_SaveContactsLists);
            }
            if ((this.onSELDAREX_SaveContactsListsCompletedDelegate == null)) {
                this.onSELDAREX_SaveContactsListsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SaveContactsListsCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_SaveContactsListsDelegate, new object[] {
                        guidToken,
                        contactsLists}, this.onEndSELDAREX_SaveContactsListsDelegate, this.onSELDAREX_SaveContactsListsCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult SELDAREX_DeleteContactsLists(string guidToken, string[] guidsContactsLists) {
            return base.Channel.SELDAREX_DeleteContactsLists(guidToken, guidsContactsLists);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_DeleteContactsLists(string guidToken, string[] guidsContactsLists, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_DeleteContactsLists(guidToken, guidsContactsLists, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndSELDAREX_DeleteContactsLists(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_DeleteContactsLists(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_DeleteContactsLists(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string[] guidsContactsLists = ((string[])(inValues[1]));
            return this.BeginSELDAREX_DeleteContactsLists(guidToken, guidsContactsLists, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_DeleteContactsLists(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndSELDAREX_DeleteContactsLists(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_DeleteContactsListsCompleted(object state) {
            if ((this.SELDAREX_DeleteContactsListsCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_DeleteContactsListsCompleted(this, new SELDAREX_DeleteContactsListsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_DeleteContactsListsAsync(string guidToken, string[] guidsContactsLists) {
            this.SELDAREX_DeleteContactsListsAsync(guidToken, guidsContactsLists, null);
        }
        
        public void SELDAREX_DeleteContactsListsAsync(string guidToken, string[] guidsContactsLists, object userState) {
            if ((this.onBeginSELDAREX_DeleteContactsListsDelegate == null)) {
                this.onBeginSELDAREX_DeleteContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_DeleteContactsLists);
            }
            if ((this.onEndSELDAREX_DeleteContactsListsDelegate == null)) {
                this.onEndSELDAREX_DeleteContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_DeleteContactsLists);
            }
            if ((this.onSELDAREX_DeleteContactsListsCompletedDelegate == null)) {
                this.onSELDAREX_DeleteContactsListsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_DeleteContactsListsCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_DeleteContactsListsDelegate, new object[] {
                        guidToken,
                        guidsContactsLists}, this.onEndSELDAREX_DeleteContactsListsDelegate, this.onSELDAREX_DeleteContactsListsCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult SELDAREX_SetContactsListsPositions(string guidToken, string[] orderedGuidsContactsLists) {
            return base.Channel.SELDAREX_SetContactsListsPositions(guidToken, orderedGuidsContactsLists);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SetContactsListsPositions(string guidToken, string[] orderedGuidsContactsLists, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetContactsListsPositions(guidToken, orderedGuidsContactsLists, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndSELDAREX_SetContactsListsPositions(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetContactsListsPositions(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_SetContactsListsPositions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string[] orderedGuidsContactsLists = ((string[])(inValues[1]));
            return this.BeginSELDAREX_SetContactsListsPositions(guidToken, orderedGuidsContactsLists, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_SetContactsListsPositions(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndSELDAREX_SetContactsListsPositions(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_SetContactsListsPositionsCompleted(object state) {
            if ((this.SELDAREX_SetContactsListsPositionsCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SetContactsListsPositionsCompleted(this, new SELDAREX_SetContactsListsPositionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_SetContactsListsPositionsAsync(string guidToken, string[] orderedGuidsContactsLists) {
            this.SELDAREX_SetContactsListsPositionsAsync(guidToken, orderedGuidsContactsLists, null);
        }
        
        public void SELDAREX_SetContactsListsPositionsAsync(string guidToken, string[] orderedGuidsContactsLists, object userState) {
            if ((this.onBeginSELDAREX_SetContactsListsPositionsDelegate == null)) {
                this.onBeginSELDAREX_SetContactsListsPositionsDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_SetContactsListsPositions);
            }
            if ((this.onEndSELDAREX_SetContactsListsPositionsDelegate == null)) {
                this.onEndSELDAREX_SetContactsListsPositionsDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_SetContactsListsPositions);
            }
            if ((this.onSELDAREX_SetContactsListsPositionsCompletedDelegate == null)) {
                this.onSELDAREX_SetContactsListsPositionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SetContactsListsPositionsCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_SetContactsListsPositionsDelegate, new object[] {
                        guidToken,
                        orderedGuidsContactsLists}, this.onEndSELDAREX_SetContactsListsPositionsDelegate, this.onSELDAREX_SetContactsListsPositionsCompletedDelegate, userState);
        }
        
        public DorsaLix.CContactsList[] SELDAREX_GetPublicContactsLists(string guidToken) {
            return base.Channel.SELDAREX_GetPublicContactsLists(guidToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetPublicContactsLists(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetPublicContactsLists(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContactsList[] EndSELDAREX_GetPublicContactsLists(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetPublicContactsLists(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetPublicContactsLists(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginSELDAREX_GetPublicContactsLists(guidToken, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_GetPublicContactsLists(System.IAsyncResult result) {
            DorsaLix.CContactsList[] retVal = this.EndSELDAREX_GetPublicContactsLists(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_GetPublicContactsListsCompleted(object state) {
            if ((this.SELDAREX_GetPublicContactsListsCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetPublicContactsListsCompleted(this, new SELDAREX_GetPublicContactsListsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetPublicContactsListsAsync(string guidToken) {
            this.SELDAREX_GetPublicContactsListsAsync(guidToken, null);
        }
        
        public void SELDAREX_GetPublicContactsListsAsync(string guidToken, object userState) {
            if ((this.onBeginSELDAREX_GetPublicContactsListsDelegate == null)) {
                this.onBeginSELDAREX_GetPublicContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_GetPublicContactsLists);
            }
            if ((this.onEndSELDAREX_GetPublicContactsListsDelegate == null)) {
                this.onEndSELDAREX_GetPublicContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_GetPublicContactsLists);
            }
            if ((this.onSELDAREX_GetPublicContactsListsCompletedDelegate == null)) {
                this.onSELDAREX_GetPublicContactsListsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetPublicContactsListsCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetPublicContactsListsDelegate, new object[] {
                        guidToken}, this.onEndSELDAREX_GetPublicContactsListsDelegate, this.onSELDAREX_GetPublicContactsListsCompletedDelegate, userState);
        }
        
        public DorsaLix.CContact[] SELDAREX_GetPeopleByContactsList(string guidToken, string guidContactsList) {
            return base.Channel.SELDAREX_GetPeopleByContactsList(guidToken, guidContactsList);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetPeopleByContactsList(string guidToken, string guidContactsList, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetPeopleByContactsList(guidToken, guidContactsList, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact[] EndSELDAREX_GetPeopleByContactsList(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetPeopleByContactsList(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetPeopleByContactsList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidContactsList = ((string)(inValues[1]));
            return this.BeginSELDAREX_GetPeopleByContactsList(guidToken, guidContactsList, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_GetPeopleByContactsList(System.IAsyncResult result) {
            DorsaLix.CContact[] retVal = this.EndSELDAREX_GetPeopleByContactsList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_GetPeopleByContactsListCompleted(object state) {
            if ((this.SELDAREX_GetPeopleByContactsListCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetPeopleByContactsListCompleted(this, new SELDAREX_GetPeopleByContactsListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetPeopleByContactsListAsync(string guidToken, string guidContactsList) {
            this.SELDAREX_GetPeopleByContactsListAsync(guidToken, guidContactsList, null);
        }
    }
}
#pragma warning restore 1591
