namespace LorsaLor
{
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class UserServiceClient : System.ServiceModel.ClientBase<LorsaLor.IUserService>, LorsaLor.IUserService
    {
        
        public void SELDAREX_GetProfilesAsync(string guidToken, object userState) {
            if ((this.onBeginSELDAREX_GetProfilesDelegate == null)) {
                this.onBeginSELDAREX_GetProfilesDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_GetProfiles);
            }
            if ((this.onEndSELDAREX_GetProfilesDelegate == null)) {
                this.onEndSELDAREX_GetProfilesDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_GetProfiles);
            }
            if ((this.onSELDAREX_GetProfilesCompletedDelegate == null)) {
                this.onSELDAREX_GetProfilesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetProfilesCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetProfilesDelegate, new object[] {
                        guidToken}, this.onEndSELDAREX_GetProfilesDelegate, this.onSELDAREX_GetProfilesCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult SELDAREX_SetActiveProfile(string guidToken, string guidProfile) {
            return base.Channel.SELDAREX_SetActiveProfile(guidToken, guidProfile);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SetActiveProfile(string guidToken, string guidProfile, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetActiveProfile(guidToken, guidProfile, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndSELDAREX_SetActiveProfile(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetActiveProfile(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_SetActiveProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidProfile = ((string)(inValues[1]));
            return this.BeginSELDAREX_SetActiveProfile(guidToken, guidProfile, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_SetActiveProfile(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndSELDAREX_SetActiveProfile(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_SetActiveProfileCompleted(object state) {
            if ((this.SELDAREX_SetActiveProfileCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SetActiveProfileCompleted(this, new SELDAREX_SetActiveProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_SetActiveProfileAsync(string guidToken, string guidProfile) {
            this.SELDAREX_SetActiveProfileAsync(guidToken, guidProfile, null);
        }
        
        public void SELDAREX_SetActiveProfileAsync(string guidToken, string guidProfile, object userState) {
            if ((this.onBeginSELDAREX_SetActiveProfileDelegate == null)) {
                this.onBeginSELDAREX_SetActiveProfileDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_SetActiveProfile);
            }
            if ((this.onEndSELDAREX_SetActiveProfileDelegate == null)) {
                this.onEndSELDAREX_SetActiveProfileDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_SetActiveProfile);
            }
            if ((this.onSELDAREX_SetActiveProfileCompletedDelegate == null)) {
                this.onSELDAREX_SetActiveProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SetActiveProfileCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_SetActiveProfileDelegate, new object[] {
                        guidToken,
                        guidProfile}, this.onEndSELDAREX_SetActiveProfileDelegate, this.onSELDAREX_SetActiveProfileCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult<DorsaLix.CProfile> SELDAREX_SaveProfile(string guidToken, DorsaLix.CProfile profile) {
            return base.Channel.SELDAREX_SaveProfile(guidToken, profile);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SaveProfile(string guidToken, DorsaLix.CProfile profile, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SaveProfile(guidToken, profile, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult<DorsaLix.CProfile> EndSELDAREX_SaveProfile(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SaveProfile(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_SaveProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            DorsaLix.CProfile profile = ((DorsaLix.CProfile)(inValues[1]));
            return this.BeginSELDAREX_SaveProfile(guidToken, profile, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_SaveProfile(System.IAsyncResult result) {
            DorsaLix.CResult<DorsaLix.CProfile> retVal = this.EndSELDAREX_SaveProfile(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_SaveProfileCompleted(object state) {
            if ((this.SELDAREX_SaveProfileCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SaveProfileCompleted(this, new SELDAREX_SaveProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_SaveProfileAsync(string guidToken, DorsaLix.CProfile profile) {
            this.SELDAREX_SaveProfileAsync(guidToken, profile, null);
        }
        
        public void SELDAREX_SaveProfileAsync(string guidToken, DorsaLix.CProfile profile, object userState) {
            if ((this.onBeginSELDAREX_SaveProfileDelegate == null)) {
                this.onBeginSELDAREX_SaveProfileDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_SaveProfile);
            }
            if ((this.onEndSELDAREX_SaveProfileDelegate == null)) {
                this.onEndSELDAREX_SaveProfileDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_SaveProfile);
            }
            if ((this.onSELDAREX_SaveProfileCompletedDelegate == null)) {
                this.onSELDAREX_SaveProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SaveProfileCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_SaveProfileDelegate, new object[] {
                        guidToken,
                        profile}, this.onEndSELDAREX_SaveProfileDelegate, this.onSELDAREX_SaveProfileCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult SELDAREX_DeleteProfile(string guidToken, string guidProfile) {
            return base.Channel.SELDAREX_DeleteProfile(guidToken, guidProfile);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_DeleteProfile(string guidToken, string guidProfile, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_DeleteProfile(guidToken, guidProfile, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndSELDAREX_DeleteProfile(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_DeleteProfile(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_DeleteProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidProfile = ((string)(inValues[1]));
            return this.BeginSELDAREX_DeleteProfile(guidToken, guidProfile, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_DeleteProfile(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndSELDAREX_DeleteProfile(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_DeleteProfileCompleted(object state) {
            if ((this.SELDAREX_DeleteProfileCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_DeleteProfileCompleted(this, new SELDAREX_DeleteProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_DeleteProfileAsync(string guidToken, string guidProfile) {
            this.SELDAREX_DeleteProfileAsync(guidToken, guidProfile, null);
        }
        
        public void SELDAREX_DeleteProfileAsync(string guidToken, string guidProfile, object userState) {
            if ((this.onBeginSELDAREX_DeleteProfileDelegate == null)) {
                this.onBeginSELDAREX_DeleteProfileDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_DeleteProfile);
            }
            if ((this.onEndSELDAREX_DeleteProfileDelegate == null)) {
                this.onEndSELDAREX_DeleteProfileDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_DeleteProfile);
            }
            if ((this.onSELDAREX_DeleteProfileCompletedDelegate == null)) {
                this.onSELDAREX_DeleteProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_DeleteProfileCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_DeleteProfileDelegate, new object[] {
                        guidToken,
                        guidProfile}, this.onEndSELDAREX_DeleteProfileDelegate, this.onSELDAREX_DeleteProfileCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult<DorsaLix.CContact> SELDAREX_SaveContact(string guidToken, DorsaLix.CContact contact) {
            return base.Channel.SELDAREX_SaveContact(guidToken, contact);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SaveContact(string guidToken, DorsaLix.CContact contact, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SaveContact(guidToken, contact, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult<DorsaLix.CContact> EndSELDAREX_SaveContact(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SaveContact(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_SaveContact(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            DorsaLix.CContact contact = ((DorsaLix.CContact)(inValues[1]));
            return this.BeginSELDAREX_SaveContact(guidToken, contact, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_SaveContact(System.IAsyncResult result) {
            DorsaLix.CResult<DorsaLix.CContact> retVal = this.EndSELDAREX_SaveContact(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_SaveContactCompleted(object state) {
            if ((this.SELDAREX_SaveContactCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SaveContactCompleted(this, new SELDAREX_SaveContactCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_SaveContactAsync(string guidToken, DorsaLix.CContact contact) {
            this.SELDAREX_SaveContactAsync(guidToken, contact, null);
        }
        
        public void SELDAREX_SaveContactAsync(string guidToken, DorsaLix.CContact contact, object userState) {
            if ((this.onBeginSELDAREX_SaveContactDelegate == null)) {
                this.onBeginSELDAREX_SaveContactDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_SaveContact);
            }
            if ((this.onEndSELDAREX_SaveContactDelegate == null)) {
                this.onEndSELDAREX_SaveContactDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_SaveContact);
            }
            if ((this.onSELDAREX_SaveContactCompletedDelegate == null)) {
                this.onSELDAREX_SaveContactCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SaveContactCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_SaveContactDelegate, new object[] {
                        guidToken,
                        contact}, this.onEndSELDAREX_SaveContactDelegate, this.onSELDAREX_SaveContactCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult SELDAREX_DeleteContact(string guidToken, string guidContact) {
            return base.Channel.SELDAREX_DeleteContact(guidToken, guidContact);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_DeleteContact(string guidToken, string guidContact, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_DeleteContact(guidToken, guidContact, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndSELDAREX_DeleteContact(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_DeleteContact(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_DeleteContact(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidContact = ((string)(inValues[1]));
            return this.BeginSELDAREX_DeleteContact(guidToken, guidContact, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_DeleteContact(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndSELDAREX_DeleteContact(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_DeleteContactCompleted(object state) {
            if ((this.SELDAREX_DeleteContactCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_DeleteContactCompleted(this, new SELDAREX_DeleteContactCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_DeleteContactAsync(string guidToken, string guidContact) {
            this.SELDAREX_DeleteContactAsync(guidToken, guidContact, null);
        }
        
        public void SELDAREX_DeleteContactAsync(string guidToken, string guidContact, object userState) {
            if ((this.onBeginSELDAREX_DeleteContactDelegate == null)) {
                this.onBeginSELDAREX_DeleteContactDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_DeleteContact);
            }
            if ((this.onEndSELDAREX_DeleteContactDelegate == null)) {
                this.onEndSELDAREX_DeleteContactDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_DeleteContact);
            }
            if ((this.onSELDAREX_DeleteContactCompletedDelegate == null)) {
                this.onSELDAREX_DeleteContactCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_DeleteContactCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_DeleteContactDelegate, new object[] {
                        guidToken,
                        guidContact}, this.onEndSELDAREX_DeleteContactDelegate, this.onSELDAREX_DeleteContactCompletedDelegate, userState);
        }
        
        public DorsaLix.CContact[] SELDAREX_GetContactsByDirectory(string guidToken, string guidDirectory) {
            return base.Channel.SELDAREX_GetContactsByDirectory(guidToken, guidDirectory);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetContactsByDirectory(string guidToken, string guidDirectory, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetContactsByDirectory(guidToken, guidDirectory, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact[] EndSELDAREX_GetContactsByDirectory(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetContactsByDirectory(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetContactsByDirectory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidDirectory = ((string)(inValues[1]));
            return this.BeginSELDAREX_GetContactsByDirectory(guidToken, guidDirectory, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_GetContactsByDirectory(System.IAsyncResult result) {
            DorsaLix.CContact[] retVal = this.EndSELDAREX_GetContactsByDirectory(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_GetContactsByDirectoryCompleted(object state) {
            if ((this.SELDAREX_GetContactsByDirectoryCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetContactsByDirectoryCompleted(this, new SELDAREX_GetContactsByDirectoryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetContactsByDirectoryAsync(string guidToken, string guidDirectory) {
            this.SELDAREX_GetContactsByDirectoryAsync(guidToken, guidDirectory, null);
        }
        
        public void SELDAREX_GetContactsByDirectoryAsync(string guidToken, string guidDirectory, object userState) {
            if ((this.onBeginSELDAREX_GetContactsByDirectoryDelegate == null)) {
                this.onBeginSELDAREX_GetContactsByDirectoryDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_GetContactsByDirectory);
            }
            if ((this.onEndSELDAREX_GetContactsByDirectoryDelegate == null)) {
                this.onEndSELDAREX_GetContactsByDirectoryDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_GetContactsByDirectory);
            }
            if ((this.onSELDAREX_GetContactsByDirectoryCompletedDelegate == null)) {
                this.onSELDAREX_GetContactsByDirectoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetContactsByDirectoryCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetContactsByDirectoryDelegate, new object[] {
                        guidToken,
                        guidDirectory}, this.onEndSELDAREX_GetContactsByDirectoryDelegate, this.onSELDAREX_GetContactsByDirectoryCompletedDelegate, userState);
        }
        
        public DorsaLix.CContact[] SELDAREX_GetPeopleByDirectory(string guidToken, string guidDirectory) {
            return base.Channel.SELDAREX_GetPeopleByDirectory(guidToken, guidDirectory);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetPeopleByDirectory(string guidToken, string guidDirectory, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetPeopleByDirectory(guidToken, guidDirectory, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact[] EndSELDAREX_GetPeopleByDirectory(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetPeopleByDirectory(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetPeopleByDirectory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidDirectory = ((string)(inValues[1]));
            return this.BeginSELDAREX_GetPeopleByDirectory(guidToken, guidDirectory, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_GetPeopleByDirectory(System.IAsyncResult result) {
            DorsaLix.CContact[] retVal = this.EndSELDAREX_GetPeopleByDirectory(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_GetPeopleByDirectoryCompleted(object state) {
            if ((this.SELDAREX_GetPeopleByDirectoryCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetPeopleByDirectoryCompleted(this, new SELDAREX_GetPeopleByDirectoryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetPeopleByDirectoryAsync(string guidToken, string guidDirectory) {
            this.SELDAREX_GetPeopleByDirectoryAsync(guidToken, guidDirectory, null);
        }
        
        public void SELDAREX_GetPeopleByDirectoryAsync(string guidToken, string guidDirectory, object userState) {
            if ((this.onBeginSELDAREX_GetPeopleByDirectoryDelegate == null)) {
                this.onBeginSELDAREX_GetPeopleByDirectoryDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_GetPeopleByDirectory);
            }
            if ((this.onEndSELDAREX_GetPeopleByDirectoryDelegate == null)) {
                this.onEndSELDAREX_GetPeopleByDirectoryDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_GetPeopleByDirectory);
            }
            if ((this.onSELDAREX_GetPeopleByDirectoryCompletedDelegate == null)) {
                this.onSELDAREX_GetPeopleByDirectoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetPeopleByDirectoryCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetPeopleByDirectoryDelegate, new object[] {
                        guidToken,
                        guidDirectory}, this.onEndSELDAREX_GetPeopleByDirectoryDelegate, this.onSELDAREX_GetPeopleByDirectoryCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult SELDAREX_SetUserCulture(string guidToken, string newCulture) {
            return base.Channel.SELDAREX_SetUserCulture(guidToken, newCulture);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SetUserCulture(string guidToken, string newCulture, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetUserCulture(guidToken, newCulture, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndSELDAREX_SetUserCulture(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetUserCulture(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_SetUserCulture(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string newCulture = ((string)(inValues[1]));
            return this.BeginSELDAREX_SetUserCulture(guidToken, newCulture, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_SetUserCulture(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndSELDAREX_SetUserCulture(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_SetUserCultureCompleted(object state) {
            if ((this.SELDAREX_SetUserCultureCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SetUserCultureCompleted(this, new SELDAREX_SetUserCultureCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_SetUserCultureAsync(string guidToken, string newCulture) {
            this.SELDAREX_SetUserCultureAsync(guidToken, newCulture, null);
        }
        
        public void SELDAREX_SetUserCultureAsync(string guidToken, string newCulture, object userState) {
            if ((this.onBeginSELDAREX_SetUserCultureDelegate == null)) {
                this.onBeginSELDAREX_SetUserCultureDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_SetUserCulture);
            }
            if ((this.onEndSELDAREX_SetUserCultureDelegate == null)) {
                this.onEndSELDAREX_SetUserCultureDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_SetUserCulture);
            }
            if ((this.onSELDAREX_SetUserCultureCompletedDelegate == null)) {
                this.onSELDAREX_SetUserCultureCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SetUserCultureCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_SetUserCultureDelegate, new object[] {
                        guidToken,
                        newCulture}, this.onEndSELDAREX_SetUserCultureDelegate, this.onSELDAREX_SetUserCultureCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult SELDAREX_SetUserDevicePassword(string guidToken, string deviceNumber, string newPassword) {
            return base.Channel.SELDAREX_SetUserDevicePassword(guidToken, deviceNumber, newPassword);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SetUserDevicePassword(string guidToken, string deviceNumber, string newPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetUserDevicePassword(guidToken, deviceNumber, newPassword, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndSELDAREX_SetUserDevicePassword(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetUserDevicePassword(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_SetUserDevicePassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string deviceNumber = ((string)(inValues[1]));
            string newPassword = ((string)(inValues[2]));
            return this.BeginSELDAREX_SetUserDevicePassword(guidToken, deviceNumber, newPassword, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_SetUserDevicePassword(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndSELDAREX_SetUserDevicePassword(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_SetUserDevicePasswordCompleted(object state) {
            if ((this.SELDAREX_SetUserDevicePasswordCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SetUserDevicePasswordCompleted(this, new SELDAREX_SetUserDevicePasswordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_SetUserDevicePasswordAsync(string guidToken, string deviceNumber, string newPassword) {
            this.SELDAREX_SetUserDevicePasswordAsync(guidToken, deviceNumber, newPassword, null);
        }
        
        public void SELDAREX_SetUserDevicePasswordAsync(string guidToken, string deviceNumber, string newPassword, object userState) {
            if ((this.onBeginSELDAREX_SetUserDevicePasswordDelegate == null)) {
                this.onBeginSELDAREX_SetUserDevicePasswordDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_SetUserDevicePassword);
            }
            if ((this.onEndSELDAREX_SetUserDevicePasswordDelegate == null)) {
                this.onEndSELDAREX_SetUserDevicePasswordDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_SetUserDevicePassword);
            }
            if ((this.onSELDAREX_SetUserDevicePasswordCompletedDelegate == null)) {
                this.onSELDAREX_SetUserDevicePasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SetUserDevicePasswordCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_SetUserDevicePasswordDelegate, new object[] {
                        guidToken,
                        deviceNumber,
                        newPassword}, this.onEndSELDAREX_SetUserDevicePasswordDelegate, this.onSELDAREX_SetUserDevicePasswordCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult<DorsaLix.CDeviceInfos> SELDAREX_GetUserDevicePassword(string guidToken, string deviceNumber, string newPassword) {
            return base.Channel.SELDAREX_GetUserDevicePassword(guidToken, deviceNumber, newPassword);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetUserDevicePassword(string guidToken, string deviceNumber, string newPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetUserDevicePassword(guidToken, deviceNumber, newPassword, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult<DorsaLix.CDeviceInfos> EndSELDAREX_GetUserDevicePassword(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetUserDevicePassword(result);
        }
    }
}
