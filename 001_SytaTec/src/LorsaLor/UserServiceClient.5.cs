namespace LorsaLor {
    using DorsaLix.Artifacts;
    using System.ServiceModel;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using DorsaLix;
    
    
    public partial class UserServiceClient : System.ServiceModel.ClientBase<IUserService>, IUserService {

        public void SELDAREX_GetUserDevicePasswordAsync(string guidToken, string deviceNumber, string newPassword) {
            this.SELDAREX_GetUserDevicePasswordAsync(guidToken, deviceNumber, newPassword, null);
        }

        public void SELDAREX_GetUserDevicePasswordAsync(string guidToken, string deviceNumber, string newPassword, object userState) {
            // The three delegates are created once and cached in fields, so repeated async calls
            // reuse them. Two threads racing here can only build identical delegates, so the one
            // that is kept does not matter.
            if ((this.onBeginSELDAREX_GetUserDevicePasswordDelegate == null)) {
                this.onBeginSELDAREX_GetUserDevicePasswordDelegate = new BeginOperationDelegate(this.OnBeginSELDAREX_GetUserDevicePassword);
            }
            if ((this.onEndSELDAREX_GetUserDevicePasswordDelegate == null)) {
                this.onEndSELDAREX_GetUserDevicePasswordDelegate = new EndOperationDelegate(this.OnEndSELDAREX_GetUserDevicePassword);
            }
            if ((this.onSELDAREX_GetUserDevicePasswordCompletedDelegate == null)) {
                this.onSELDAREX_GetUserDevicePasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetUserDevicePasswordCompleted);
            }
            // InvokeAsync captures the caller's synchronization context, so the completed callback
            // is posted back to it. On a UI thread, the event is raised on that thread.
            base.InvokeAsync(this.onBeginSELDAREX_GetUserDevicePasswordDelegate, new object[] {
                        guidToken,
                        deviceNumber,
                        newPassword}, this.onEndSELDAREX_GetUserDevicePasswordDelegate, this.onSELDAREX_GetUserDevicePasswordCompletedDelegate, userState);
        }

        /// <summary>
        /// This unpacks the array built by the Async method. Index 0 is the token, 1 is the device
        /// number and 2 is the password, in the same order they were packed.
        /// </summary>
        private System.IAsyncResult OnBeginSELDAREX_GetUserDevicePassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string deviceNumber = ((string)(inValues[1]));
            string newPassword = ((string)(inValues[2]));
            return this.BeginSELDAREX_GetUserDevicePassword(guidToken, deviceNumber, newPassword, callback, asyncState);
        }

        /// <summary>
        /// The single-element array returned here becomes e.Results in the completed callback. The
        /// event args read the result from index 0, so this stays a one-element array.
        /// </summary>
        private object[] OnEndSELDAREX_GetUserDevicePassword(System.IAsyncResult result) {
            DorsaLix.CResult<DorsaLix.CDeviceInfos> retVal = this.EndSELDAREX_GetUserDevicePassword(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// If nobody subscribed to the event, the result is dropped. Any error from the call is
        /// dropped too, because e.Error is only seen through the event.
        /// </summary>
        private void OnSELDAREX_GetUserDevicePasswordCompleted(object state) {
            if ((this.SELDAREX_GetUserDevicePasswordCompleted != null)) {
                // The state passed to a SendOrPostCallback by InvokeAsync is always an
                // InvokeAsyncCompletedEventArgs, so this cast holds.
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                // Results, Error, Cancelled and UserState are copied into the typed args. When
                // Error is set, reading the typed result from those args throws instead of
                // returning a value.
                this.SELDAREX_GetUserDevicePasswordCompleted(this, new SELDAREX_GetUserDevicePasswordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public DorsaLix.Artifacts.CDevicePbxLink SELDAREX_GetDevicePbxLink(string guidToken) {
            // base.Channel opens the channel on first use. A service fault or a communication
            // failure surfaces here as an exception, not as a return value.
            return base.Channel.SELDAREX_GetDevicePbxLink(guidToken);
        }

        /// <summary>
        /// Advanced hides the Begin/End pair from IntelliSense, which steers callers to the sync or
        /// event-based forms. The methods stay public and callable.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetDevicePbxLink(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetDevicePbxLink(guidToken, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.Artifacts.CDevicePbxLink EndSELDAREX_GetDevicePbxLink(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetDevicePbxLink(result);
        }

        public void SELDAREX_GetDevicePbxLinkAsync(string guidToken) {
            this.SELDAREX_GetDevicePbxLinkAsync(guidToken, null);
        }

        /// <summary>
        /// Each call passes its own userState. That value comes back unchanged in the completed
        /// args, which lets a caller with several calls in flight tell them apart.
        /// </summary>
        public void SELDAREX_GetDevicePbxLinkAsync(string guidToken, object userState) {
            if ((this.onBeginSELDAREX_GetDevicePbxLinkDelegate == null)) {
                this.onBeginSELDAREX_GetDevicePbxLinkDelegate = new BeginOperationDelegate(this.OnBeginSELDAREX_GetDevicePbxLink);
            }
            if ((this.onEndSELDAREX_GetDevicePbxLinkDelegate == null)) {
                this.onEndSELDAREX_GetDevicePbxLinkDelegate = new EndOperationDelegate(this.OnEndSELDAREX_GetDevicePbxLink);
            }
            if ((this.onSELDAREX_GetDevicePbxLinkCompletedDelegate == null)) {
                this.onSELDAREX_GetDevicePbxLinkCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetDevicePbxLinkCompleted);
            }
            // The single token is wrapped in a one-element array to match the index read in
            // OnBeginSELDAREX_GetDevicePbxLink.
            base.InvokeAsync(this.onBeginSELDAREX_GetDevicePbxLinkDelegate, new object[] {
                        guidToken}, this.onEndSELDAREX_GetDevicePbxLinkDelegate, this.onSELDAREX_GetDevicePbxLinkCompletedDelegate, userState);
        }

        /// <summary>
        /// Index 0 is the only value packed by SELDAREX_GetDevicePbxLinkAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSELDAREX_GetDevicePbxLink(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginSELDAREX_GetDevicePbxLink(guidToken, callback, asyncState);
        }

        /// <summary>
        /// The returned link is placed at index 0 for the completed event args.
        /// </summary>
        private object[] OnEndSELDAREX_GetDevicePbxLink(System.IAsyncResult result) {
            DorsaLix.Artifacts.CDevicePbxLink retVal = this.EndSELDAREX_GetDevicePbxLink(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// This is raised on the context captured at call time. Without a subscriber, both the
        /// result and any error are discarded.
        /// </summary>
        private void OnSELDAREX_GetDevicePbxLinkCompleted(object state) {
            if ((this.SELDAREX_GetDevicePbxLinkCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetDevicePbxLinkCompleted(this, new SELDAREX_GetDevicePbxLinkCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// The result is a CResult that the service fills in. A transport failure still throws
        /// rather than coming back inside the CResult.
        /// </summary>
        public DorsaLix.CResult SELDAREX_SetUserPassword(string guidToken, string newPassword) {
            return base.Channel.SELDAREX_SetUserPassword(guidToken, newPassword);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SetUserPassword(string guidToken, string newPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetUserPassword(guidToken, newPassword, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndSELDAREX_SetUserPassword(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetUserPassword(result);
        }

        public void SELDAREX_SetUserPasswordAsync(string guidToken, string newPassword) {
            this.SELDAREX_SetUserPasswordAsync(guidToken, newPassword, null);
        }

        /// <summary>
        /// The token goes at index 0 and the new password at index 1.
        /// OnBeginSELDAREX_SetUserPassword depends on this order.
        /// </summary>
        public void SELDAREX_SetUserPasswordAsync(string guidToken, string newPassword, object userState) {
            if ((this.onBeginSELDAREX_SetUserPasswordDelegate == null)) {
                this.onBeginSELDAREX_SetUserPasswordDelegate = new BeginOperationDelegate(this.OnBeginSELDAREX_SetUserPassword);
            }
            if ((this.onEndSELDAREX_SetUserPasswordDelegate == null)) {
                this.onEndSELDAREX_SetUserPasswordDelegate = new EndOperationDelegate(this.OnEndSELDAREX_SetUserPassword);
            }
            if ((this.onSELDAREX_SetUserPasswordCompletedDelegate == null)) {
                this.onSELDAREX_SetUserPasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SetUserPasswordCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_SetUserPasswordDelegate, new object[] {
                        guidToken,
                        newPassword}, this.onEndSELDAREX_SetUserPasswordDelegate, this.onSELDAREX_SetUserPasswordCompletedDelegate, userState);
        }

        /// <summary>
        /// Both values are strings, so a swapped index would not fail the cast. It would send the
        /// password as the token.
        /// </summary>
        private System.IAsyncResult OnBeginSELDAREX_SetUserPassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string newPassword = ((string)(inValues[1]));
            return this.BeginSELDAREX_SetUserPassword(guidToken, newPassword, callback, asyncState);
        }

        private object[] OnEndSELDAREX_SetUserPassword(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndSELDAREX_SetUserPassword(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Errors from the call reach the caller only through this event, so an unsubscribed caller
        /// never sees them.
        /// </summary>
        private void OnSELDAREX_SetUserPasswordCompleted(object state) {
            if ((this.SELDAREX_SetUserPasswordCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SetUserPasswordCompleted(this, new SELDAREX_SetUserPasswordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Unlike the other password calls, this one takes a username rather than a token.
        /// </summary>
        public DorsaLix.CResult SELDAREX_GenerateUserPassword(string username) {
            return base.Channel.SELDAREX_GenerateUserPassword(username);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GenerateUserPassword(string username, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GenerateUserPassword(username, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndSELDAREX_GenerateUserPassword(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GenerateUserPassword(result);
        }

        public void SELDAREX_GenerateUserPasswordAsync(string username) {
            this.SELDAREX_GenerateUserPasswordAsync(username, null);
        }

        /// <summary>
        /// Only the username is packed, at index 0.
        /// </summary>
        public void SELDAREX_GenerateUserPasswordAsync(string username, object userState) {
            if ((this.onBeginSELDAREX_GenerateUserPasswordDelegate == null)) {
                this.onBeginSELDAREX_GenerateUserPasswordDelegate = new BeginOperationDelegate(this.OnBeginSELDAREX_GenerateUserPassword);
            }
            if ((this.onEndSELDAREX_GenerateUserPasswordDelegate == null)) {
                this.onEndSELDAREX_GenerateUserPasswordDelegate = new EndOperationDelegate(this.OnEndSELDAREX_GenerateUserPassword);
            }
            if ((this.onSELDAREX_GenerateUserPasswordCompletedDelegate == null)) {
                this.onSELDAREX_GenerateUserPasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GenerateUserPasswordCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GenerateUserPasswordDelegate, new object[] {
                        username}, this.onEndSELDAREX_GenerateUserPasswordDelegate, this.onSELDAREX_GenerateUserPasswordCompletedDelegate, userState);
        }

        /// <summary>
        /// This reads index 0 as the username, matching the one-element array packed in
        /// SELDAREX_GenerateUserPasswordAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSELDAREX_GenerateUserPassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            return this.BeginSELDAREX_GenerateUserPassword(username, callback, asyncState);
        }

        private object[] OnEndSELDAREX_GenerateUserPassword(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndSELDAREX_GenerateUserPassword(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// The generated outcome is read by the handler from the typed args built here.
        /// </summary>
        private void OnSELDAREX_GenerateUserPasswordCompleted(object state) {
            if ((this.SELDAREX_GenerateUserPasswordCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GenerateUserPasswordCompleted(this, new SELDAREX_GenerateUserPasswordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public DorsaLix.CResult SELDAREX_SetUserVoicemailPassword(string guidToken, string newVoiceMailPassword) {
            return base.Channel.SELDAREX_SetUserVoicemailPassword(guidToken, newVoiceMailPassword);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SetUserVoicemailPassword(string guidToken, string newVoiceMailPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetUserVoicemailPassword(guidToken, newVoiceMailPassword, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndSELDAREX_SetUserVoicemailPassword(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetUserVoicemailPassword(result);
        }

        public void SELDAREX_SetUserVoicemailPasswordAsync(string guidToken, string newVoiceMailPassword) {
            this.SELDAREX_SetUserVoicemailPasswordAsync(guidToken, newVoiceMailPassword, null);
        }

        /// <summary>
        /// The token goes at index 0 and the voicemail password at index 1, matching
        /// OnBeginSELDAREX_SetUserVoicemailPassword.
        /// </summary>
        public void SELDAREX_SetUserVoicemailPasswordAsync(string guidToken, string newVoiceMailPassword, object userState) {
            if ((this.onBeginSELDAREX_SetUserVoicemailPasswordDelegate == null)) {
                this.onBeginSELDAREX_SetUserVoicemailPasswordDelegate = new BeginOperationDelegate(this.OnBeginSELDAREX_SetUserVoicemailPassword);
            }
            if ((this.onEndSELDAREX_SetUserVoicemailPasswordDelegate == null)) {
                this.onEndSELDAREX_SetUserVoicemailPasswordDelegate = new EndOperationDelegate(this.OnEndSELDAREX_SetUserVoicemailPassword);
            }
            if ((this.onSELDAREX_SetUserVoicemailPasswordCompletedDelegate == null)) {
                this.onSELDAREX_SetUserVoicemailPasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SetUserVoicemailPasswordCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_SetUserVoicemailPasswordDelegate, new object[] {
                        guidToken,
                        newVoiceMailPassword}, this.onEndSELDAREX_SetUserVoicemailPasswordDelegate, this.onSELDAREX_SetUserVoicemailPasswordCompletedDelegate, userState);
        }

        /// <summary>
        /// Both entries are strings, so their order here must track the packing order exactly.
        /// </summary>
        private System.IAsyncResult OnBeginSELDAREX_SetUserVoicemailPassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string newVoiceMailPassword = ((string)(inValues[1]));
            return this.BeginSELDAREX_SetUserVoicemailPassword(guidToken, newVoiceMailPassword, callback, asyncState);
        }

        private object[] OnEndSELDAREX_SetUserVoicemailPassword(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndSELDAREX_SetUserVoicemailPassword(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// The completed event fires only when a handler is attached. Otherwise the CResult is
        /// lost.
        /// </summary>
        private void OnSELDAREX_SetUserVoicemailPasswordCompleted(object state) {
            if ((this.SELDAREX_SetUserVoicemailPasswordCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SetUserVoicemailPasswordCompleted(this, new SELDAREX_SetUserVoicemailPasswordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// The presence object is serialized by the WCF data contract serializer when the call is
        /// sent.
        /// </summary>
        public DorsaLix.CResult SELDAREX_SetUserPresence(string guidToken, DorsaLix.CPresenceInfo presence) {
            return base.Channel.SELDAREX_SetUserPresence(guidToken, presence);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SetUserPresence(string guidToken, DorsaLix.CPresenceInfo presence, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetUserPresence(guidToken, presence, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndSELDAREX_SetUserPresence(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetUserPresence(result);
        }

        public void SELDAREX_SetUserPresenceAsync(string guidToken, DorsaLix.CPresenceInfo presence) {
            this.SELDAREX_SetUserPresenceAsync(guidToken, presence, null);
        }

        /// <summary>
        /// The presence object is held by reference in the array until the begin call runs.
        /// Changing it before then changes what is sent.
        /// </summary>
        public void SELDAREX_SetUserPresenceAsync(string guidToken, DorsaLix.CPresenceInfo presence, object userState) {
            if ((this.onBeginSELDAREX_SetUserPresenceDelegate == null)) {
                this.onBeginSELDAREX_SetUserPresenceDelegate = new BeginOperationDelegate(this.OnBeginSELDAREX_SetUserPresence);
            }
            if ((this.onEndSELDAREX_SetUserPresenceDelegate == null)) {
                this.onEndSELDAREX_SetUserPresenceDelegate = new EndOperationDelegate(this.OnEndSELDAREX_SetUserPresence);
            }
            if ((this.onSELDAREX_SetUserPresenceCompletedDelegate == null)) {
                this.onSELDAREX_SetUserPresenceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SetUserPresenceCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_SetUserPresenceDelegate, new object[] {
                        guidToken,
                        presence}, this.onEndSELDAREX_SetUserPresenceDelegate, this.onSELDAREX_SetUserPresenceCompletedDelegate, userState);
        }

        /// <summary>
        /// Index 1 is cast to CPresenceInfo. A null presence passes the cast and is sent as null.
        /// </summary>
        private System.IAsyncResult OnBeginSELDAREX_SetUserPresence(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            DorsaLix.CPresenceInfo presence = ((DorsaLix.CPresenceInfo)(inValues[1]));
            return this.BeginSELDAREX_SetUserPresence(guidToken, presence, callback, asyncState);
        }

        private object[] OnEndSELDAREX_SetUserPresence(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndSELDAREX_SetUserPresence(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// The CResult for the presence change reaches callers only through this event.
        /// </summary>
        private void OnSELDAREX_SetUserPresenceCompleted(object state) {
            if ((this.SELDAREX_SetUserPresenceCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SetUserPresenceCompleted(this, new SELDAREX_SetUserPresenceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// This returns a string named pictureURI in the async path, rather than a CResult.
        /// </summary>
        public string SELDAREX_SetUserPicture2(string guidToken, DorsaLix.CContactPicture picture) {
            return base.Channel.SELDAREX_SetUserPicture2(guidToken, picture);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SetUserPicture2(string guidToken, DorsaLix.CContactPicture picture, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetUserPicture2(guidToken, picture, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndSELDAREX_SetUserPicture2(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetUserPicture2(result);
        }

        public void SELDAREX_SetUserPicture2Async(string guidToken, DorsaLix.CContactPicture picture) {
            this.SELDAREX_SetUserPicture2Async(guidToken, picture, null);
        }

        /// <summary>
        /// The picture object stays referenced in the array until the begin call serializes it.
        /// </summary>
        public void SELDAREX_SetUserPicture2Async(string guidToken, DorsaLix.CContactPicture picture, object userState) {
            if ((this.onBeginSELDAREX_SetUserPicture2Delegate == null)) {
                this.onBeginSELDAREX_SetUserPicture2Delegate = new BeginOperationDelegate(this.OnBeginSELDAREX_SetUserPicture2);
            }
            if ((this.onEndSELDAREX_SetUserPicture2Delegate == null)) {
                this.onEndSELDAREX_SetUserPicture2Delegate = new EndOperationDelegate(this.OnEndSELDAREX_SetUserPicture2);
            }
            if ((this.onSELDAREX_SetUserPicture2CompletedDelegate == null)) {
                this.onSELDAREX_SetUserPicture2CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SetUserPicture2Completed);
            }
            base.InvokeAsync(this.onBeginSELDAREX_SetUserPicture2Delegate, new object[] {
                        guidToken,
                        picture}, this.onEndSELDAREX_SetUserPicture2Delegate, this.onSELDAREX_SetUserPicture2CompletedDelegate, userState);
        }

        /// <summary>
        /// Index 1 must be a CContactPicture. Any other type throws an InvalidCastException inside
        /// the async operation, and that exception is reported through the completed event.
        /// </summary>
        private System.IAsyncResult OnBeginSELDAREX_SetUserPicture2(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            DorsaLix.CContactPicture picture = ((DorsaLix.CContactPicture)(inValues[1]));
            return this.BeginSELDAREX_SetUserPicture2(guidToken, picture, callback, asyncState);
        }

        /// <summary>
        /// The picture URI string is placed at index 0 for the completed event args.
        /// </summary>
        private object[] OnEndSELDAREX_SetUserPicture2(System.IAsyncResult result) {
            string pictureURI = this.EndSELDAREX_SetUserPicture2(result);
            return new object[] {
                    pictureURI};
        }

        private void OnSELDAREX_SetUserPicture2Completed(object state) {
            if ((this.SELDAREX_SetUserPicture2Completed != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SetUserPicture2Completed(this, new SELDAREX_SetUserPicture2CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// The picture is sent as a raw byte array. Its size counts toward the binding's message
        /// size limits.
        /// </summary>
        public string SELDAREX_SetUserPicture(string guidToken, byte[] picture) {
            return base.Channel.SELDAREX_SetUserPicture(guidToken, picture);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SetUserPicture(string guidToken, byte[] picture, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetUserPicture(guidToken, picture, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndSELDAREX_SetUserPicture(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetUserPicture(result);
        }

        public void SELDAREX_SetUserPictureAsync(string guidToken, byte[] picture) {
            this.SELDAREX_SetUserPictureAsync(guidToken, picture, null);
        }

        /// <summary>
        /// The byte array is not copied here, so changing it before the request is serialized
        /// changes what is uploaded.
        /// </summary>
        public void SELDAREX_SetUserPictureAsync(string guidToken, byte[] picture, object userState) {
            if ((this.onBeginSELDAREX_SetUserPictureDelegate == null)) {
                this.onBeginSELDAREX_SetUserPictureDelegate = new BeginOperationDelegate(this.OnBeginSELDAREX_SetUserPicture);
            }
            if ((this.onEndSELDAREX_SetUserPictureDelegate == null)) {
                this.onEndSELDAREX_SetUserPictureDelegate = new EndOperationDelegate(this.OnEndSELDAREX_SetUserPicture);
            }
            if ((this.onSELDAREX_SetUserPictureCompletedDelegate == null)) {
                this.onSELDAREX_SetUserPictureCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SetUserPictureCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_SetUserPictureDelegate, new object[] {
                        guidToken,
                        picture}, this.onEndSELDAREX_SetUserPictureDelegate, this.onSELDAREX_SetUserPictureCompletedDelegate, userState);
        }

        /// <summary>
        /// This reads index 0 as the token and index 1 as the picture bytes.
        /// </summary>
        private System.IAsyncResult OnBeginSELDAREX_SetUserPicture(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            byte[] picture = ((byte[])(inValues[1]));
            return this.BeginSELDAREX_SetUserPicture(guidToken, picture, callback, asyncState);
        }

        /// <summary>
        /// The URI returned by the service is exposed as the typed result of the completed event.
        /// </summary>
        private object[] OnEndSELDAREX_SetUserPicture(System.IAsyncResult result) {
            string pictureURI = this.EndSELDAREX_SetUserPicture(result);
            return new object[] {
                    pictureURI};
        }

        /// <summary>
        /// Without a handler attached, the URI from the upload is discarded.
        /// </summary>
        private void OnSELDAREX_SetUserPictureCompleted(object state) {
            if ((this.SELDAREX_SetUserPictureCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SetUserPictureCompleted(this, new SELDAREX_SetUserPictureCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// The contact id, the picture bytes and the format string are passed through to the
        /// service as they are.
        /// </summary>
        public string SELDAREX_SetContactPicture(string guidToken, string guidContact, byte[] pictureData, string format) {
            return base.Channel.SELDAREX_SetContactPicture(guidToken, guidContact, pictureData, format);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SetContactPicture(string guidToken, string guidContact, byte[] pictureData, string format, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetContactPicture(guidToken, guidContact, pictureData, format, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndSELDAREX_SetContactPicture(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetContactPicture(result);
        }

        public void SELDAREX_SetContactPictureAsync(string guidToken, string guidContact, byte[] pictureData, string format) {
            this.SELDAREX_SetContactPictureAsync(guidToken, guidContact, pictureData, format, null);
        }

        /// <summary>
        /// Four values are packed in order: token, contact id, data and format.
        /// OnBeginSELDAREX_SetContactPicture reads them back by these same indexes.
        /// </summary>
        public void SELDAREX_SetContactPictureAsync(string guidToken, string guidContact, byte[] pictureData, string format, object userState) {
            if ((this.onBeginSELDAREX_SetContactPictureDelegate == null)) {
                this.onBeginSELDAREX_SetContactPictureDelegate = new BeginOperationDelegate(this.OnBeginSELDAREX_SetContactPicture);
            }
            if ((this.onEndSELDAREX_SetContactPictureDelegate == null)) {
                this.onEndSELDAREX_SetContactPictureDelegate = new EndOperationDelegate(this.OnEndSELDAREX_SetContactPicture);
            }
            if ((this.onSELDAREX_SetContactPictureCompletedDelegate == null)) {
                this.onSELDAREX_SetContactPictureCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SetContactPictureCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_SetContactPictureDelegate, new object[] {
                        guidToken,
                        guidContact,
                        pictureData,
                        format}, this.onEndSELDAREX_SetContactPictureDelegate, this.onSELDAREX_SetContactPictureCompletedDelegate, userState);
        }

        /// <summary>
        /// Indexes 0, 1 and 3 are all strings. Only index 2 would throw on a wrong type, so a
        /// mix-up among the strings goes unnoticed.
        /// </summary>
        private System.IAsyncResult OnBeginSELDAREX_SetContactPicture(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidContact = ((string)(inValues[1]));
            byte[] pictureData = ((byte[])(inValues[2]));
            string format = ((string)(inValues[3]));
            return this.BeginSELDAREX_SetContactPicture(guidToken, guidContact, pictureData, format, callback, asyncState);
        }

        /// <summary>
        /// The returned URI goes at index 0 for the completed event args.
        /// </summary>
        private object[] OnEndSELDAREX_SetContactPicture(System.IAsyncResult result) {
            string pictureURI = this.EndSELDAREX_SetContactPicture(result);
            return new object[] {
                    pictureURI};
        }

        /// <summary>
        /// The URI returned for the contact picture is delivered only to subscribers of this event.
        /// </summary>
        private void OnSELDAREX_SetContactPictureCompleted(object state) {
            if ((this.SELDAREX_SetContactPictureCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SetContactPictureCompleted(this, new SELDAREX_SetContactPictureCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// This returns an array of pictures for the given person. The shown code adds no handling
        /// of its own, so whatever the service returns is passed straight to the caller.
        /// </summary>
        public DorsaLix.CContactPicture[] SELDAREX_GetPictures(string guidToken, string guidPerson) {
            return base.Channel.SELDAREX_GetPictures(guidToken, guidPerson);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetPictures(string guidToken, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetPictures(guidToken, guidPerson, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContactPicture[] EndSELDAREX_GetPictures(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetPictures(result);
        }

        /// <summary>
        /// This passes null as the userState.
        /// </summary>
        public void SELDAREX_GetPicturesAsync(string guidToken, string guidPerson) {
            this.SELDAREX_GetPicturesAsync(guidToken, guidPerson, null);
        }

        /// <summary>
        /// This reads index 0 as the token and index 1 as the person id.
        /// </summary>
        private System.IAsyncResult OnBeginSELDAREX_GetPictures(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidPerson = ((string)(inValues[1]));
            return this.BeginSELDAREX_GetPictures(guidToken, guidPerson, callback, asyncState);
        }

        /// <summary>
        /// The whole picture array is a single result at index 0, not one entry per picture.
        /// </summary>
        private object[] OnEndSELDAREX_GetPictures(System.IAsyncResult result) {
            DorsaLix.CContactPicture[] retVal = this.EndSELDAREX_GetPictures(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// The picture array reaches the handler as the typed result of the args built here.
        /// </summary>
        private void OnSELDAREX_GetPicturesCompleted(object state) {
            if ((this.SELDAREX_GetPicturesCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetPicturesCompleted(this, new SELDAREX_GetPicturesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
    }
}
