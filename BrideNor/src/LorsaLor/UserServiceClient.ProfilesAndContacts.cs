namespace LorsaLor
{
    
    
    public partial class UserServiceClient : System.ServiceModel.ClientBase<LorsaLor.IUserService>, LorsaLor.IUserService
    {
        
        public void TWS_GetProfilesAsync(string guidToken, object userState) {
            if ((this.onBeginTWS_GetProfilesDelegate == null)) {
                this.onBeginTWS_GetProfilesDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetProfiles);
            }
            if ((this.onEndTWS_GetProfilesDelegate == null)) {
                this.onEndTWS_GetProfilesDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_GetProfiles);
            }
            if ((this.onTWS_GetProfilesCompletedDelegate == null)) {
                this.onTWS_GetProfilesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetProfilesCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetProfilesDelegate, new object[] {
                        guidToken}, this.onEndTWS_GetProfilesDelegate, this.onTWS_GetProfilesCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult TWS_SetActiveProfile(string guidToken, string guidProfile) {
            return base.Channel.TWS_SetActiveProfile(guidToken, guidProfile);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetActiveProfile(string guidToken, string guidProfile, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetActiveProfile(guidToken, guidProfile, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndTWS_SetActiveProfile(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetActiveProfile(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SetActiveProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidProfile = ((string)(inValues[1]));
            return this.BeginTWS_SetActiveProfile(guidToken, guidProfile, callback, asyncState);
        }
        
        private object[] OnEndTWS_SetActiveProfile(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndTWS_SetActiveProfile(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SetActiveProfileCompleted(object state) {
            if ((this.TWS_SetActiveProfileCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetActiveProfileCompleted(this, new TWS_SetActiveProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SetActiveProfileAsync(string guidToken, string guidProfile) {
            this.TWS_SetActiveProfileAsync(guidToken, guidProfile, null);
        }
        
        public void TWS_SetActiveProfileAsync(string guidToken, string guidProfile, object userState) {
            if ((this.onBeginTWS_SetActiveProfileDelegate == null)) {
                this.onBeginTWS_SetActiveProfileDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_SetActiveProfile);
            }
            if ((this.onEndTWS_SetActiveProfileDelegate == null)) {
                this.onEndTWS_SetActiveProfileDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_SetActiveProfile);
            }
            if ((this.onTWS_SetActiveProfileCompletedDelegate == null)) {
                this.onTWS_SetActiveProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetActiveProfileCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SetActiveProfileDelegate, new object[] {
                        guidToken,
                        guidProfile}, this.onEndTWS_SetActiveProfileDelegate, this.onTWS_SetActiveProfileCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult<DorsaLix.CProfile> TWS_SaveProfile(string guidToken, DorsaLix.CProfile profile) {
            return base.Channel.TWS_SaveProfile(guidToken, profile);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SaveProfile(string guidToken, DorsaLix.CProfile profile, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveProfile(guidToken, profile, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult<DorsaLix.CProfile> EndTWS_SaveProfile(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveProfile(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SaveProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            DorsaLix.CProfile profile = ((DorsaLix.CProfile)(inValues[1]));
            return this.BeginTWS_SaveProfile(guidToken, profile, callback, asyncState);
        }
        
        private object[] OnEndTWS_SaveProfile(System.IAsyncResult result) {
            DorsaLix.CResult<DorsaLix.CProfile> retVal = this.EndTWS_SaveProfile(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SaveProfileCompleted(object state) {
            if ((this.TWS_SaveProfileCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SaveProfileCompleted(this, new TWS_SaveProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SaveProfileAsync(string guidToken, DorsaLix.CProfile profile) {
            this.TWS_SaveProfileAsync(guidToken, profile, null);
        }
        
        public void TWS_SaveProfileAsync(string guidToken, DorsaLix.CProfile profile, object userState) {
            if ((this.onBeginTWS_SaveProfileDelegate == null)) {
                this.onBeginTWS_SaveProfileDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_SaveProfile);
            }
            if ((this.onEndTWS_SaveProfileDelegate == null)) {
                this.onEndTWS_SaveProfileDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_SaveProfile);
            }
            if ((this.onTWS_SaveProfileCompletedDelegate == null)) {
                this.onTWS_SaveProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SaveProfileCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SaveProfileDelegate, new object[] {
                        guidToken,
                        profile}, this.onEndTWS_SaveProfileDelegate, this.onTWS_SaveProfileCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult TWS_DeleteProfile(string guidToken, string guidProfile) {
            return base.Channel.TWS_DeleteProfile(guidToken, guidProfile);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_DeleteProfile(string guidToken, string guidProfile, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteProfile(guidToken, guidProfile, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndTWS_DeleteProfile(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteProfile(result);
        }
        
        private System.IAsyncResult OnBeginTWS_DeleteProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidProfile = ((string)(inValues[1]));
            return this.BeginTWS_DeleteProfile(guidToken, guidProfile, callback, asyncState);
        }
        
        private object[] OnEndTWS_DeleteProfile(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndTWS_DeleteProfile(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_DeleteProfileCompleted(object state) {
            if ((this.TWS_DeleteProfileCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_DeleteProfileCompleted(this, new TWS_DeleteProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_DeleteProfileAsync(string guidToken, string guidProfile) {
            this.TWS_DeleteProfileAsync(guidToken, guidProfile, null);
        }
        
        public void TWS_DeleteProfileAsync(string guidToken, string guidProfile, object userState) {
            if ((this.onBeginTWS_DeleteProfileDelegate == null)) {
                this.onBeginTWS_DeleteProfileDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_DeleteProfile);
            }
            if ((this.onEndTWS_DeleteProfileDelegate == null)) {
                this.onEndTWS_DeleteProfileDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_DeleteProfile);
            }
            if ((this.onTWS_DeleteProfileCompletedDelegate == null)) {
                this.onTWS_DeleteProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_DeleteProfileCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_DeleteProfileDelegate, new object[] {
                        guidToken,
                        guidProfile}, this.onEndTWS_DeleteProfileDelegate, this.onTWS_DeleteProfileCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult<DorsaLix.CContact> TWS_SaveContact(string guidToken, DorsaLix.CContact contact) {
            return base.Channel.TWS_SaveContact(guidToken, contact);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SaveContact(string guidToken, DorsaLix.CContact contact, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SaveContact(guidToken, contact, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult<DorsaLix.CContact> EndTWS_SaveContact(System.IAsyncResult result) {
            return base.Channel.EndTWS_SaveContact(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SaveContact(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            DorsaLix.CContact contact = ((DorsaLix.CContact)(inValues[1]));
            return this.BeginTWS_SaveContact(guidToken, contact, callback, asyncState);
        }
        
        private object[] OnEndTWS_SaveContact(System.IAsyncResult result) {
            DorsaLix.CResult<DorsaLix.CContact> retVal = this.EndTWS_SaveContact(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SaveContactCompleted(object state) {
            if ((this.TWS_SaveContactCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SaveContactCompleted(this, new TWS_SaveContactCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SaveContactAsync(string guidToken, DorsaLix.CContact contact) {
            this.TWS_SaveContactAsync(guidToken, contact, null);
        }
        
        public void TWS_SaveContactAsync(string guidToken, DorsaLix.CContact contact, object userState) {
            if ((this.onBeginTWS_SaveContactDelegate == null)) {
                this.onBeginTWS_SaveContactDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_SaveContact);
            }
            if ((this.onEndTWS_SaveContactDelegate == null)) {
                this.onEndTWS_SaveContactDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_SaveContact);
            }
            if ((this.onTWS_SaveContactCompletedDelegate == null)) {
                this.onTWS_SaveContactCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SaveContactCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SaveContactDelegate, new object[] {
                        guidToken,
                        contact}, this.onEndTWS_SaveContactDelegate, this.onTWS_SaveContactCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult TWS_DeleteContact(string guidToken, string guidContact) {
            return base.Channel.TWS_DeleteContact(guidToken, guidContact);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_DeleteContact(string guidToken, string guidContact, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DeleteContact(guidToken, guidContact, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndTWS_DeleteContact(System.IAsyncResult result) {
            return base.Channel.EndTWS_DeleteContact(result);
        }
        
        private System.IAsyncResult OnBeginTWS_DeleteContact(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidContact = ((string)(inValues[1]));
            return this.BeginTWS_DeleteContact(guidToken, guidContact, callback, asyncState);
        }
        
        private object[] OnEndTWS_DeleteContact(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndTWS_DeleteContact(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_DeleteContactCompleted(object state) {
            if ((this.TWS_DeleteContactCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_DeleteContactCompleted(this, new TWS_DeleteContactCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_DeleteContactAsync(string guidToken, string guidContact) {
            this.TWS_DeleteContactAsync(guidToken, guidContact, null);
        }
        
        public void TWS_DeleteContactAsync(string guidToken, string guidContact, object userState) {
            if ((this.onBeginTWS_DeleteContactDelegate == null)) {
                this.onBeginTWS_DeleteContactDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_DeleteContact);
            }
            if ((this.onEndTWS_DeleteContactDelegate == null)) {
                this.onEndTWS_DeleteContactDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_DeleteContact);
            }
            if ((this.onTWS_DeleteContactCompletedDelegate == null)) {
                this.onTWS_DeleteContactCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_DeleteContactCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_DeleteContactDelegate, new object[] {
                        guidToken,
                        guidContact}, this.onEndTWS_DeleteContactDelegate, this.onTWS_DeleteContactCompletedDelegate, userState);
        }
        
        public DorsaLix.CContact[] TWS_GetContactsByDirectory(string guidToken, string guidDirectory) {
            return base.Channel.TWS_GetContactsByDirectory(guidToken, guidDirectory);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetContactsByDirectory(string guidToken, string guidDirectory, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetContactsByDirectory(guidToken, guidDirectory, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact[] EndTWS_GetContactsByDirectory(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetContactsByDirectory(result);
        }
        
        private System.IAsyncResult OnBeginTWS_GetContactsByDirectory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidDirectory = ((string)(inValues[1]));
            return this.BeginTWS_GetContactsByDirectory(guidToken, guidDirectory, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetContactsByDirectory(System.IAsyncResult result) {
            DorsaLix.CContact[] retVal = this.EndTWS_GetContactsByDirectory(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_GetContactsByDirectoryCompleted(object state) {
            if ((this.TWS_GetContactsByDirectoryCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetContactsByDirectoryCompleted(this, new TWS_GetContactsByDirectoryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_GetContactsByDirectoryAsync(string guidToken, string guidDirectory) {
            this.TWS_GetContactsByDirectoryAsync(guidToken, guidDirectory, null);
        }
        
        public void TWS_GetContactsByDirectoryAsync(string guidToken, string guidDirectory, object userState) {
            if ((this.onBeginTWS_GetContactsByDirectoryDelegate == null)) {
                this.onBeginTWS_GetContactsByDirectoryDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetContactsByDirectory);
            }
            if ((this.onEndTWS_GetContactsByDirectoryDelegate == null)) {
                this.onEndTWS_GetContactsByDirectoryDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_GetContactsByDirectory);
            }
            if ((this.onTWS_GetContactsByDirectoryCompletedDelegate == null)) {
                this.onTWS_GetContactsByDirectoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetContactsByDirectoryCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetContactsByDirectoryDelegate, new object[] {
                        guidToken,
                        guidDirectory}, this.onEndTWS_GetContactsByDirectoryDelegate, this.onTWS_GetContactsByDirectoryCompletedDelegate, userState);
        }
        
        public DorsaLix.CContact[] TWS_GetPeopleByDirectory(string guidToken, string guidDirectory) {
            return base.Channel.TWS_GetPeopleByDirectory(guidToken, guidDirectory);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetPeopleByDirectory(string guidToken, string guidDirectory, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetPeopleByDirectory(guidToken, guidDirectory, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact[] EndTWS_GetPeopleByDirectory(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetPeopleByDirectory(result);
        }
        
        private System.IAsyncResult OnBeginTWS_GetPeopleByDirectory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidDirectory = ((string)(inValues[1]));
            return this.BeginTWS_GetPeopleByDirectory(guidToken, guidDirectory, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetPeopleByDirectory(System.IAsyncResult result) {
            DorsaLix.CContact[] retVal = this.EndTWS_GetPeopleByDirectory(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_GetPeopleByDirectoryCompleted(object state) {
            if ((this.TWS_GetPeopleByDirectoryCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetPeopleByDirectoryCompleted(this, new TWS_GetPeopleByDirectoryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_GetPeopleByDirectoryAsync(string guidToken, string guidDirectory) {
            this.TWS_GetPeopleByDirectoryAsync(guidToken, guidDirectory, null);
        }
        
        public void TWS_GetPeopleByDirectoryAsync(string guidToken, string guidDirectory, object userState) {
            if ((this.onBeginTWS_GetPeopleByDirectoryDelegate == null)) {
                this.onBeginTWS_GetPeopleByDirectoryDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetPeopleByDirectory);
            }
            if ((this.onEndTWS_GetPeopleByDirectoryDelegate == null)) {
                this.onEndTWS_GetPeopleByDirectoryDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_GetPeopleByDirectory);
            }
            if ((this.onTWS_GetPeopleByDirectoryCompletedDelegate == null)) {
                this.onTWS_GetPeopleByDirectoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetPeopleByDirectoryCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetPeopleByDirectoryDelegate, new object[] {
                        guidToken,
                        guidDirectory}, this.onEndTWS_GetPeopleByDirectoryDelegate, this.onTWS_GetPeopleByDirectoryCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult TWS_SetUserCulture(string guidToken, string newCulture) {
            return base.Channel.TWS_SetUserCulture(guidToken, newCulture);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetUserCulture(string guidToken, string newCulture, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetUserCulture(guidToken, newCulture, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndTWS_SetUserCulture(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetUserCulture(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SetUserCulture(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string newCulture = ((string)(inValues[1]));
            return this.BeginTWS_SetUserCulture(guidToken, newCulture, callback, asyncState);
        }
        
        private object[] OnEndTWS_SetUserCulture(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndTWS_SetUserCulture(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SetUserCultureCompleted(object state) {
            if ((this.TWS_SetUserCultureCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetUserCultureCompleted(this, new TWS_SetUserCultureCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SetUserCultureAsync(string guidToken, string newCulture) {
            this.TWS_SetUserCultureAsync(guidToken, newCulture, null);
        }
        
        public void TWS_SetUserCultureAsync(string guidToken, string newCulture, object userState) {
            if ((this.onBeginTWS_SetUserCultureDelegate == null)) {
                this.onBeginTWS_SetUserCultureDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_SetUserCulture);
            }
            if ((this.onEndTWS_SetUserCultureDelegate == null)) {
                this.onEndTWS_SetUserCultureDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_SetUserCulture);
            }
            if ((this.onTWS_SetUserCultureCompletedDelegate == null)) {
                this.onTWS_SetUserCultureCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetUserCultureCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SetUserCultureDelegate, new object[] {
                        guidToken,
                        newCulture}, this.onEndTWS_SetUserCultureDelegate, this.onTWS_SetUserCultureCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult TWS_SetUserDevicePassword(string guidToken, string deviceNumber, string newPassword) {
            return base.Channel.TWS_SetUserDevicePassword(guidToken, deviceNumber, newPassword);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetUserDevicePassword(string guidToken, string deviceNumber, string newPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetUserDevicePassword(guidToken, deviceNumber, newPassword, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndTWS_SetUserDevicePassword(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetUserDevicePassword(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SetUserDevicePassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string deviceNumber = ((string)(inValues[1]));
            string newPassword = ((string)(inValues[2]));
            return this.BeginTWS_SetUserDevicePassword(guidToken, deviceNumber, newPassword, callback, asyncState);
        }
        
        private object[] OnEndTWS_SetUserDevicePassword(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndTWS_SetUserDevicePassword(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SetUserDevicePasswordCompleted(object state) {
            if ((this.TWS_SetUserDevicePasswordCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetUserDevicePasswordCompleted(this, new TWS_SetUserDevicePasswordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SetUserDevicePasswordAsync(string guidToken, string deviceNumber, string newPassword) {
            this.TWS_SetUserDevicePasswordAsync(guidToken, deviceNumber, newPassword, null);
        }
        
        public void TWS_SetUserDevicePasswordAsync(string guidToken, string deviceNumber, string newPassword, object userState) {
            if ((this.onBeginTWS_SetUserDevicePasswordDelegate == null)) {
                this.onBeginTWS_SetUserDevicePasswordDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_SetUserDevicePassword);
            }
            if ((this.onEndTWS_SetUserDevicePasswordDelegate == null)) {
                this.onEndTWS_SetUserDevicePasswordDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_SetUserDevicePassword);
            }
            if ((this.onTWS_SetUserDevicePasswordCompletedDelegate == null)) {
                this.onTWS_SetUserDevicePasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetUserDevicePasswordCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SetUserDevicePasswordDelegate, new object[] {
                        guidToken,
                        deviceNumber,
                        newPassword}, this.onEndTWS_SetUserDevicePasswordDelegate, this.onTWS_SetUserDevicePasswordCompletedDelegate, userState);
        }
        
        public DorsaLix.CResult<DorsaLix.CDeviceInfos> TWS_GetUserDevicePassword(string guidToken, string deviceNumber, string newPassword) {
            return base.Channel.TWS_GetUserDevicePassword(guidToken, deviceNumber, newPassword);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetUserDevicePassword(string guidToken, string deviceNumber, string newPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetUserDevicePassword(guidToken, deviceNumber, newPassword, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult<DorsaLix.CDeviceInfos> EndTWS_GetUserDevicePassword(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetUserDevicePassword(result);
        }
    }
}
