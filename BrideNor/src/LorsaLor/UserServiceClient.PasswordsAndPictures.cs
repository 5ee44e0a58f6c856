/*
 * Wraps remote user-service operations behind a WCF client, offering three calling styles for
 * each. The operations cover device passwords, the device PBX link, account and voicemail
 * passwords, presence, and user and contact pictures. The blocking form and the Begin/End pair
 * forward straight to base.Channel, the proxy that ClientBase builds for IUserService. The
 * event-based form packs its arguments into an object array and hands it to ClientBase.InvokeAsync
 * together with three delegates cached in per-operation fields. Data then flows from that array
 * through an OnBegin unpacker, the channel's Begin and End calls, and a one-element results array,
 * and finally into a per-operation Completed event. Each Async method's packing order must
 * therefore match the index casts in its OnBegin method.
 */
namespace LorsaLor {
    using DorsaLix.Artifacts;
    using System.ServiceModel;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using DorsaLix;
    
    
    public partial class UserServiceClient : System.ServiceModel.ClientBase<IUserService>, IUserService {

        /// <summary>
        /// Convenience overload that passes null as userState. Handlers of
        /// TWS_GetUserDevicePasswordCompleted then get null in e.UserState and cannot use it to
        /// tell overlapping calls apart.
        /// </summary>
        public void TWS_GetUserDevicePasswordAsync(string guidToken, string deviceNumber, string newPassword) {
            this.TWS_GetUserDevicePasswordAsync(guidToken, deviceNumber, newPassword, null);
        }

        /// <summary>
        /// Event-based entry point that only starts the operation. The outcome arrives later
        /// through the TWS_GetUserDevicePasswordCompleted event. An exception thrown while ending
        /// the call is delivered in the event args' Error instead of being thrown to this caller.
        /// </summary>
        public void TWS_GetUserDevicePasswordAsync(string guidToken, string deviceNumber, string newPassword, object userState) {
            // The three delegates are built on the first call and kept in fields, so later calls
            // reuse the same delegate objects instead of allocating new ones.
            if ((this.onBeginTWS_GetUserDevicePasswordDelegate == null)) {
                this.onBeginTWS_GetUserDevicePasswordDelegate = new BeginOperationDelegate(this.OnBeginTWS_GetUserDevicePassword);
            }
            if ((this.onEndTWS_GetUserDevicePasswordDelegate == null)) {
                this.onEndTWS_GetUserDevicePasswordDelegate = new EndOperationDelegate(this.OnEndTWS_GetUserDevicePassword);
            }
            if ((this.onTWS_GetUserDevicePasswordCompletedDelegate == null)) {
                this.onTWS_GetUserDevicePasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetUserDevicePasswordCompleted);
            }
            // This array is the contract with OnBeginTWS_GetUserDevicePassword: token at 0, device
            // number at 1, new password at 2. All three are strings, so swapping two would throw
            // nothing. The service would simply receive, for example, the device number where the
            // token belongs.
            base.InvokeAsync(this.onBeginTWS_GetUserDevicePasswordDelegate, new object[] {
                        guidToken,
                        deviceNumber,
                        newPassword}, this.onEndTWS_GetUserDevicePasswordDelegate, this.onTWS_GetUserDevicePasswordCompletedDelegate, userState);
        }

        /// <summary>
        /// InvokeAsync calls this with the packed array. It rebuilds typed arguments and starts the
        /// channel's Begin call with the callback and state that InvokeAsync supplies, which is how
        /// completion is routed back into ClientBase.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_GetUserDevicePassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Casting a null element to string yields null without error, so a null token passes
            // through to the channel unchanged.
            string guidToken = ((string)(inValues[0]));
            string deviceNumber = ((string)(inValues[1]));
            string newPassword = ((string)(inValues[2]));
            return this.BeginTWS_GetUserDevicePassword(guidToken, deviceNumber, newPassword, callback, asyncState);
        }

        /// <summary>
        /// Ends the call and wraps the typed result in a one-element array. InvokeAsync later
        /// exposes that array as e.Results to the completion callback.
        /// </summary>
        private object[] OnEndTWS_GetUserDevicePassword(System.IAsyncResult result) {
            // If the service call faulted, this End call throws. InvokeAsync captures that
            // exception and reports it as the completion's Error, with no results array.
            DorsaLix.CResult<DorsaLix.CDeviceInfos> retVal = this.EndTWS_GetUserDevicePassword(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// InvokeAsync posts this back through the SendOrPostCallback with an
        /// InvokeAsyncCompletedEventArgs as state. If no handler is subscribed, the result and any
        /// error are silently dropped.
        /// </summary>
        private void OnTWS_GetUserDevicePasswordCompleted(object state) {
            if ((this.TWS_GetUserDevicePasswordCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                // Copies Results, Error, Cancelled and UserState into the operation-specific args
                // type, so subscribers get all four values from one object.
                this.TWS_GetUserDevicePasswordCompleted(this, new TWS_GetUserDevicePasswordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Blocking form: waits on the channel for the reply and returns it directly. A fault
        /// surfaces here as an exception, whereas the event-based form reports it in the event
        /// args.
        /// </summary>
        public DorsaLix.Artifacts.CDevicePbxLink TWS_GetDevicePbxLink(string guidToken) {
            return base.Channel.TWS_GetDevicePbxLink(guidToken);
        }

        /// <summary>
        /// Marked Advanced so editors may hide it from completion lists. Callers drive this pair
        /// themselves by passing the IAsyncResult from this method to EndTWS_GetDevicePbxLink.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetDevicePbxLink(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetDevicePbxLink(guidToken, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.Artifacts.CDevicePbxLink EndTWS_GetDevicePbxLink(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetDevicePbxLink(result);
        }

        /// <summary>
        /// Passes null as userState, so e.UserState in the completion event will be null.
        /// </summary>
        public void TWS_GetDevicePbxLinkAsync(string guidToken) {
            this.TWS_GetDevicePbxLinkAsync(guidToken, null);
        }

        public void TWS_GetDevicePbxLinkAsync(string guidToken, object userState) {
            // Created once and reused, like the other two delegates below, so repeated calls share
            // the same delegate instances.
            if ((this.onBeginTWS_GetDevicePbxLinkDelegate == null)) {
                this.onBeginTWS_GetDevicePbxLinkDelegate = new BeginOperationDelegate(this.OnBeginTWS_GetDevicePbxLink);
            }
            if ((this.onEndTWS_GetDevicePbxLinkDelegate == null)) {
                this.onEndTWS_GetDevicePbxLinkDelegate = new EndOperationDelegate(this.OnEndTWS_GetDevicePbxLink);
            }
            if ((this.onTWS_GetDevicePbxLinkCompletedDelegate == null)) {
                this.onTWS_GetDevicePbxLinkCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetDevicePbxLinkCompleted);
            }
            // The single token is wrapped in a one-element array to match the index read in
            // OnBeginTWS_GetDevicePbxLink.
            base.InvokeAsync(this.onBeginTWS_GetDevicePbxLinkDelegate, new object[] {
                        guidToken}, this.onEndTWS_GetDevicePbxLinkDelegate, this.onTWS_GetDevicePbxLinkCompletedDelegate, userState);
        }

        /// <summary>
        /// Index 0 is the only value packed by TWS_GetDevicePbxLinkAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_GetDevicePbxLink(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginTWS_GetDevicePbxLink(guidToken, callback, asyncState);
        }

        /// <summary>
        /// The link object becomes the only element of the results array that InvokeAsync hands to
        /// the completion callback.
        /// </summary>
        private object[] OnEndTWS_GetDevicePbxLink(System.IAsyncResult result) {
            DorsaLix.Artifacts.CDevicePbxLink retVal = this.EndTWS_GetDevicePbxLink(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Does nothing when TWS_GetDevicePbxLinkCompleted has no subscriber, so an unobserved call
        /// leaves no trace of its result or error.
        /// </summary>
        private void OnTWS_GetDevicePbxLinkCompleted(object state) {
            if ((this.TWS_GetDevicePbxLinkCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                // Results, Error, Cancelled and UserState are passed through unchanged into the
                // operation-specific args.
                this.TWS_GetDevicePbxLinkCompleted(this, new TWS_GetDevicePbxLinkCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Sends the token and new password in one blocking call and returns the service's CResult
        /// as received.
        /// </summary>
        public DorsaLix.CResult TWS_SetUserPassword(string guidToken, string newPassword) {
            return base.Channel.TWS_SetUserPassword(guidToken, newPassword);
        }

        /// <summary>
        /// Takes the same two arguments as the blocking call, then the callback and state that the
        /// channel uses to signal completion.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetUserPassword(string guidToken, string newPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetUserPassword(guidToken, newPassword, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndTWS_SetUserPassword(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetUserPassword(result);
        }

        /// <summary>
        /// Passes null as userState to the full overload.
        /// </summary>
        public void TWS_SetUserPasswordAsync(string guidToken, string newPassword) {
            this.TWS_SetUserPasswordAsync(guidToken, newPassword, null);
        }

        /// <summary>
        /// The token goes at index 0 and the new password at index 1.
        /// OnBeginTWS_SetUserPassword depends on this order.
        /// </summary>
        public void TWS_SetUserPasswordAsync(string guidToken, string newPassword, object userState) {
            // Lazy caching, as in the other operations: each delegate field is filled once and
            // reused by every later call on this client.
            if ((this.onBeginTWS_SetUserPasswordDelegate == null)) {
                this.onBeginTWS_SetUserPasswordDelegate = new BeginOperationDelegate(this.OnBeginTWS_SetUserPassword);
            }
            if ((this.onEndTWS_SetUserPasswordDelegate == null)) {
                this.onEndTWS_SetUserPasswordDelegate = new EndOperationDelegate(this.OnEndTWS_SetUserPassword);
            }
            if ((this.onTWS_SetUserPasswordCompletedDelegate == null)) {
                this.onTWS_SetUserPasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetUserPasswordCompleted);
            }
            // Example: token "t" and password "p" pack as {"t", "p"}. Because both are strings,
            // reversing these lines would raise no cast error, and the service would receive "p"
            // as the token.
            base.InvokeAsync(this.onBeginTWS_SetUserPasswordDelegate, new object[] {
                        guidToken,
                        newPassword}, this.onEndTWS_SetUserPasswordDelegate, this.onTWS_SetUserPasswordCompletedDelegate, userState);
        }

        /// <summary>
        /// Reads the two strings back by the indexes the Async method used and starts the channel
        /// call with the ClientBase callback and state.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_SetUserPassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string newPassword = ((string)(inValues[1]));
            return this.BeginTWS_SetUserPassword(guidToken, newPassword, callback, asyncState);
        }

        private object[] OnEndTWS_SetUserPassword(System.IAsyncResult result) {
            // A faulted call throws here, and InvokeAsync turns that exception into the
            // completion's Error.
            DorsaLix.CResult retVal = this.EndTWS_SetUserPassword(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises TWS_SetUserPasswordCompleted only if it has a handler; otherwise the CResult is
        /// discarded.
        /// </summary>
        private void OnTWS_SetUserPasswordCompleted(object state) {
            if ((this.TWS_SetUserPasswordCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                // The state object is the InvokeAsyncCompletedEventArgs that InvokeAsync built, so
                // this cast matches what ClientBase passes in.
                this.TWS_SetUserPasswordCompleted(this, new TWS_SetUserPasswordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Takes only a username and no token, unlike the other operations here, and returns the
        /// service's CResult.
        /// </summary>
        public DorsaLix.CResult TWS_GenerateUserPassword(string username) {
            return base.Channel.TWS_GenerateUserPassword(username);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GenerateUserPassword(string username, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GenerateUserPassword(username, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndTWS_GenerateUserPassword(System.IAsyncResult result) {
            return base.Channel.EndTWS_GenerateUserPassword(result);
        }

        /// <summary>
        /// Passes null as userState to the full overload.
        /// </summary>
        public void TWS_GenerateUserPasswordAsync(string username) {
            this.TWS_GenerateUserPasswordAsync(username, null);
        }

        public void TWS_GenerateUserPasswordAsync(string username, object userState) {
            // Delegate fields are filled on the first call and reused afterwards.
            if ((this.onBeginTWS_GenerateUserPasswordDelegate == null)) {
                this.onBeginTWS_GenerateUserPasswordDelegate = new BeginOperationDelegate(this.OnBeginTWS_GenerateUserPassword);
            }
            if ((this.onEndTWS_GenerateUserPasswordDelegate == null)) {
                this.onEndTWS_GenerateUserPasswordDelegate = new EndOperationDelegate(this.OnEndTWS_GenerateUserPassword);
            }
            if ((this.onTWS_GenerateUserPasswordCompletedDelegate == null)) {
                this.onTWS_GenerateUserPasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GenerateUserPasswordCompleted);
            }
            // The username is the array's only element, so OnBeginTWS_GenerateUserPassword reads
            // nothing past index 0.
            base.InvokeAsync(this.onBeginTWS_GenerateUserPasswordDelegate, new object[] {
                        username}, this.onEndTWS_GenerateUserPasswordDelegate, this.onTWS_GenerateUserPasswordCompletedDelegate, userState);
        }

        /// <summary>
        /// This reads index 0 as the username, matching the one-element array packed in
        /// TWS_GenerateUserPasswordAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_GenerateUserPassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            return this.BeginTWS_GenerateUserPassword(username, callback, asyncState);
        }

        private object[] OnEndTWS_GenerateUserPassword(System.IAsyncResult result) {
            // Any fault from the service is thrown here and reported through the completion's
            // Error, not to the original caller.
            DorsaLix.CResult retVal = this.EndTWS_GenerateUserPassword(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Without a subscriber on TWS_GenerateUserPasswordCompleted, the result of this call is
        /// lost.
        /// </summary>
        private void OnTWS_GenerateUserPasswordCompleted(object state) {
            if ((this.TWS_GenerateUserPasswordCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GenerateUserPasswordCompleted(this, new TWS_GenerateUserPasswordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Blocking call that sends the token and new voicemail password and returns the service's
        /// CResult.
        /// </summary>
        public DorsaLix.CResult TWS_SetUserVoicemailPassword(string guidToken, string newVoiceMailPassword) {
            return base.Channel.TWS_SetUserVoicemailPassword(guidToken, newVoiceMailPassword);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetUserVoicemailPassword(string guidToken, string newVoiceMailPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetUserVoicemailPassword(guidToken, newVoiceMailPassword, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndTWS_SetUserVoicemailPassword(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetUserVoicemailPassword(result);
        }

        /// <summary>
        /// Passes null as userState to the full overload.
        /// </summary>
        public void TWS_SetUserVoicemailPasswordAsync(string guidToken, string newVoiceMailPassword) {
            this.TWS_SetUserVoicemailPasswordAsync(guidToken, newVoiceMailPassword, null);
        }

        /// <summary>
        /// The token goes at index 0 and the voicemail password at index 1, matching
        /// OnBeginTWS_SetUserVoicemailPassword.
        /// </summary>
        public void TWS_SetUserVoicemailPasswordAsync(string guidToken, string newVoiceMailPassword, object userState) {
            // Each delegate is created on first use and cached for later calls.
            if ((this.onBeginTWS_SetUserVoicemailPasswordDelegate == null)) {
                this.onBeginTWS_SetUserVoicemailPasswordDelegate = new BeginOperationDelegate(this.OnBeginTWS_SetUserVoicemailPassword);
            }
            if ((this.onEndTWS_SetUserVoicemailPasswordDelegate == null)) {
                this.onEndTWS_SetUserVoicemailPasswordDelegate = new EndOperationDelegate(this.OnEndTWS_SetUserVoicemailPassword);
            }
            if ((this.onTWS_SetUserVoicemailPasswordCompletedDelegate == null)) {
                this.onTWS_SetUserVoicemailPasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetUserVoicemailPasswordCompleted);
            }
            // Both values are strings, so a reversed order here would still pass the casts in
            // OnBeginTWS_SetUserVoicemailPassword and silently send the password as the token.
            base.InvokeAsync(this.onBeginTWS_SetUserVoicemailPasswordDelegate, new object[] {
                        guidToken,
                        newVoiceMailPassword}, this.onEndTWS_SetUserVoicemailPasswordDelegate, this.onTWS_SetUserVoicemailPasswordCompletedDelegate, userState);
        }

        /// <summary>
        /// Unpacks token and voicemail password by index and starts the channel call.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_SetUserVoicemailPassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string newVoiceMailPassword = ((string)(inValues[1]));
            return this.BeginTWS_SetUserVoicemailPassword(guidToken, newVoiceMailPassword, callback, asyncState);
        }

        private object[] OnEndTWS_SetUserVoicemailPassword(System.IAsyncResult result) {
            // A faulted service call throws here and reaches handlers as e.Error.
            DorsaLix.CResult retVal = this.EndTWS_SetUserVoicemailPassword(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises TWS_SetUserVoicemailPasswordCompleted only when it has a subscriber.
        /// </summary>
        private void OnTWS_SetUserVoicemailPasswordCompleted(object state) {
            if ((this.TWS_SetUserVoicemailPasswordCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetUserVoicemailPasswordCompleted(this, new TWS_SetUserVoicemailPasswordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Sends a CPresenceInfo object along with the token and returns the service's CResult.
        /// </summary>
        public DorsaLix.CResult TWS_SetUserPresence(string guidToken, DorsaLix.CPresenceInfo presence) {
            return base.Channel.TWS_SetUserPresence(guidToken, presence);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetUserPresence(string guidToken, DorsaLix.CPresenceInfo presence, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetUserPresence(guidToken, presence, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndTWS_SetUserPresence(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetUserPresence(result);
        }

        /// <summary>
        /// Passes null as userState to the full overload.
        /// </summary>
        public void TWS_SetUserPresenceAsync(string guidToken, DorsaLix.CPresenceInfo presence) {
            this.TWS_SetUserPresenceAsync(guidToken, presence, null);
        }

        public void TWS_SetUserPresenceAsync(string guidToken, DorsaLix.CPresenceInfo presence, object userState) {
            // Delegate fields are filled once and reused on later calls.
            if ((this.onBeginTWS_SetUserPresenceDelegate == null)) {
                this.onBeginTWS_SetUserPresenceDelegate = new BeginOperationDelegate(this.OnBeginTWS_SetUserPresence);
            }
            if ((this.onEndTWS_SetUserPresenceDelegate == null)) {
                this.onEndTWS_SetUserPresenceDelegate = new EndOperationDelegate(this.OnEndTWS_SetUserPresence);
            }
            if ((this.onTWS_SetUserPresenceCompletedDelegate == null)) {
                this.onTWS_SetUserPresenceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetUserPresenceCompleted);
            }
            // The presence object is stored in the array by reference, and the cast in
            // OnBeginTWS_SetUserPresence recovers that same instance.
            base.InvokeAsync(this.onBeginTWS_SetUserPresenceDelegate, new object[] {
                        guidToken,
                        presence}, this.onEndTWS_SetUserPresenceDelegate, this.onTWS_SetUserPresenceCompletedDelegate, userState);
        }

        /// <summary>
        /// Reads token at 0 and presence at 1 and starts the channel call with the ClientBase
        /// callback and state.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_SetUserPresence(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            // A non-null element at index 1 that is not a CPresenceInfo throws
            // InvalidCastException here. Misordered packing therefore fails loudly for this
            // operation, unlike the all-string ones.
            DorsaLix.CPresenceInfo presence = ((DorsaLix.CPresenceInfo)(inValues[1]));
            return this.BeginTWS_SetUserPresence(guidToken, presence, callback, asyncState);
        }

        private object[] OnEndTWS_SetUserPresence(System.IAsyncResult result) {
            // The CResult becomes the single element of the results array.
            DorsaLix.CResult retVal = this.EndTWS_SetUserPresence(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// If TWS_SetUserPresenceCompleted has no handler, the result and any error are dropped.
        /// </summary>
        private void OnTWS_SetUserPresenceCompleted(object state) {
            if ((this.TWS_SetUserPresenceCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetUserPresenceCompleted(this, new TWS_SetUserPresenceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Sends a CContactPicture object and returns the string that OnEndTWS_SetUserPicture2
        /// calls pictureURI.
        /// </summary>
        public string TWS_SetUserPicture2(string guidToken, DorsaLix.CContactPicture picture) {
            return base.Channel.TWS_SetUserPicture2(guidToken, picture);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetUserPicture2(string guidToken, DorsaLix.CContactPicture picture, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetUserPicture2(guidToken, picture, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndTWS_SetUserPicture2(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetUserPicture2(result);
        }

        /// <summary>
        /// Passes null as userState to the full overload.
        /// </summary>
        public void TWS_SetUserPicture2Async(string guidToken, DorsaLix.CContactPicture picture) {
            this.TWS_SetUserPicture2Async(guidToken, picture, null);
        }

        public void TWS_SetUserPicture2Async(string guidToken, DorsaLix.CContactPicture picture, object userState) {
            // Each delegate is built on first use and kept for later calls.
            if ((this.onBeginTWS_SetUserPicture2Delegate == null)) {
                this.onBeginTWS_SetUserPicture2Delegate = new BeginOperationDelegate(this.OnBeginTWS_SetUserPicture2);
            }
            if ((this.onEndTWS_SetUserPicture2Delegate == null)) {
                this.onEndTWS_SetUserPicture2Delegate = new EndOperationDelegate(this.OnEndTWS_SetUserPicture2);
            }
            if ((this.onTWS_SetUserPicture2CompletedDelegate == null)) {
                this.onTWS_SetUserPicture2CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetUserPicture2Completed);
            }
            // The picture object goes in by reference at index 1, after the token at index 0.
            base.InvokeAsync(this.onBeginTWS_SetUserPicture2Delegate, new object[] {
                        guidToken,
                        picture}, this.onEndTWS_SetUserPicture2Delegate, this.onTWS_SetUserPicture2CompletedDelegate, userState);
        }

        /// <summary>
        /// A wrong type at index 1 throws InvalidCastException on the CContactPicture cast.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_SetUserPicture2(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            DorsaLix.CContactPicture picture = ((DorsaLix.CContactPicture)(inValues[1]));
            return this.BeginTWS_SetUserPicture2(guidToken, picture, callback, asyncState);
        }

        private object[] OnEndTWS_SetUserPicture2(System.IAsyncResult result) {
            // The returned string is the only element of the results array passed to the
            // completion callback.
            string pictureURI = this.EndTWS_SetUserPicture2(result);
            return new object[] {
                    pictureURI};
        }

        /// <summary>
        /// Raises TWS_SetUserPicture2Completed only if someone is subscribed.
        /// </summary>
        private void OnTWS_SetUserPicture2Completed(object state) {
            if ((this.TWS_SetUserPicture2Completed != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetUserPicture2Completed(this, new TWS_SetUserPicture2CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Variant of TWS_SetUserPicture2 that takes raw bytes instead of a CContactPicture. It
        /// likewise returns a string that OnEndTWS_SetUserPicture names pictureURI.
        /// </summary>
        public string TWS_SetUserPicture(string guidToken, byte[] picture) {
            return base.Channel.TWS_SetUserPicture(guidToken, picture);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetUserPicture(string guidToken, byte[] picture, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetUserPicture(guidToken, picture, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndTWS_SetUserPicture(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetUserPicture(result);
        }

        /// <summary>
        /// Passes null as userState to the full overload.
        /// </summary>
        public void TWS_SetUserPictureAsync(string guidToken, byte[] picture) {
            this.TWS_SetUserPictureAsync(guidToken, picture, null);
        }

        public void TWS_SetUserPictureAsync(string guidToken, byte[] picture, object userState) {
            // Delegate fields are filled once and reused.
            if ((this.onBeginTWS_SetUserPictureDelegate == null)) {
                this.onBeginTWS_SetUserPictureDelegate = new BeginOperationDelegate(this.OnBeginTWS_SetUserPicture);
            }
            if ((this.onEndTWS_SetUserPictureDelegate == null)) {
                this.onEndTWS_SetUserPictureDelegate = new EndOperationDelegate(this.OnEndTWS_SetUserPicture);
            }
            if ((this.onTWS_SetUserPictureCompletedDelegate == null)) {
                this.onTWS_SetUserPictureCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetUserPictureCompleted);
            }
            // The byte array is placed in the packed array by reference, not copied, so
            // OnBeginTWS_SetUserPicture receives the caller's own array.
            base.InvokeAsync(this.onBeginTWS_SetUserPictureDelegate, new object[] {
                        guidToken,
                        picture}, this.onEndTWS_SetUserPictureDelegate, this.onTWS_SetUserPictureCompletedDelegate, userState);
        }

        private System.IAsyncResult OnBeginTWS_SetUserPicture(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            // A value that is not a byte[] at index 1 would throw InvalidCastException here; a
            // null casts without error.
            byte[] picture = ((byte[])(inValues[1]));
            return this.BeginTWS_SetUserPicture(guidToken, picture, callback, asyncState);
        }

        private object[] OnEndTWS_SetUserPicture(System.IAsyncResult result) {
            // A faulted call throws here and reaches handlers as e.Error.
            string pictureURI = this.EndTWS_SetUserPicture(result);
            return new object[] {
                    pictureURI};
        }

        /// <summary>
        /// Without a subscriber on TWS_SetUserPictureCompleted, the returned string is discarded.
        /// </summary>
        private void OnTWS_SetUserPictureCompleted(object state) {
            if ((this.TWS_SetUserPictureCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetUserPictureCompleted(this, new TWS_SetUserPictureCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Takes the token, a contact id, raw picture bytes and a format string, and returns the
        /// service's string reply.
        /// </summary>
        public string TWS_SetContactPicture(string guidToken, string guidContact, byte[] pictureData, string format) {
            return base.Channel.TWS_SetContactPicture(guidToken, guidContact, pictureData, format);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetContactPicture(string guidToken, string guidContact, byte[] pictureData, string format, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetContactPicture(guidToken, guidContact, pictureData, format, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndTWS_SetContactPicture(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetContactPicture(result);
        }

        /// <summary>
        /// Passes null as userState to the full overload.
        /// </summary>
        public void TWS_SetContactPictureAsync(string guidToken, string guidContact, byte[] pictureData, string format) {
            this.TWS_SetContactPictureAsync(guidToken, guidContact, pictureData, format, null);
        }

        /// <summary>
        /// Four values are packed in order: token, contact id, data and format.
        /// OnBeginTWS_SetContactPicture reads them back by these same indexes.
        /// </summary>
        public void TWS_SetContactPictureAsync(string guidToken, string guidContact, byte[] pictureData, string format, object userState) {
            // Each delegate is created on first use and cached for later calls.
            if ((this.onBeginTWS_SetContactPictureDelegate == null)) {
                this.onBeginTWS_SetContactPictureDelegate = new BeginOperationDelegate(this.OnBeginTWS_SetContactPicture);
            }
            if ((this.onEndTWS_SetContactPictureDelegate == null)) {
                this.onEndTWS_SetContactPictureDelegate = new EndOperationDelegate(this.OnEndTWS_SetContactPicture);
            }
            if ((this.onTWS_SetContactPictureCompletedDelegate == null)) {
                this.onTWS_SetContactPictureCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetContactPictureCompleted);
            }
            // Three of the four values are strings, so only the byte[] cast at index 2 could catch
            // a misordering. Swapping the token, contact id or format would go unnoticed and send
            // wrong values.
            base.InvokeAsync(this.onBeginTWS_SetContactPictureDelegate, new object[] {
                        guidToken,
                        guidContact,
                        pictureData,
                        format}, this.onEndTWS_SetContactPictureDelegate, this.onTWS_SetContactPictureCompletedDelegate, userState);
        }

        /// <summary>
        /// Reads the four values by index 0 to 3 and starts the channel call.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_SetContactPicture(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidContact = ((string)(inValues[1]));
            // The only cast here that is not a string cast; a string or other object at index 2
            // would throw InvalidCastException.
            byte[] pictureData = ((byte[])(inValues[2]));
            string format = ((string)(inValues[3]));
            return this.BeginTWS_SetContactPicture(guidToken, guidContact, pictureData, format, callback, asyncState);
        }

        private object[] OnEndTWS_SetContactPicture(System.IAsyncResult result) {
            // The string reply becomes the single element of the results array.
            string pictureURI = this.EndTWS_SetContactPicture(result);
            return new object[] {
                    pictureURI};
        }

        /// <summary>
        /// Raises TWS_SetContactPictureCompleted only when it has a handler.
        /// </summary>
        private void OnTWS_SetContactPictureCompleted(object state) {
            if ((this.TWS_SetContactPictureCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetContactPictureCompleted(this, new TWS_SetContactPictureCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Returns the CContactPicture array for guidPerson exactly as the channel delivers it;
        /// nothing here checks it for null or empty.
        /// </summary>
        public DorsaLix.CContactPicture[] TWS_GetPictures(string guidToken, string guidPerson) {
            return base.Channel.TWS_GetPictures(guidToken, guidPerson);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetPictures(string guidToken, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetPictures(guidToken, guidPerson, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContactPicture[] EndTWS_GetPictures(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetPictures(result);
        }

        /// <summary>
        /// Forwards to the overload that takes userState, passing null.
        /// </summary>
        public void TWS_GetPicturesAsync(string guidToken, string guidPerson) {
            this.TWS_GetPicturesAsync(guidToken, guidPerson, null);
        }

        /// <summary>
        /// Expects the token at index 0 and the person id at 1. Both are strings, so a reversed
        /// packing order would go undetected.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_GetPictures(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string guidPerson = ((string)(inValues[1]));
            return this.BeginTWS_GetPictures(guidToken, guidPerson, callback, asyncState);
        }

        private object[] OnEndTWS_GetPictures(System.IAsyncResult result) {
            // The picture array is wrapped as the single element of the results array, so
            // e.Results holds one element, itself an array.
            DorsaLix.CContactPicture[] retVal = this.EndTWS_GetPictures(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// If TWS_GetPicturesCompleted has no subscriber, the pictures and any error are dropped.
        /// </summary>
        private void OnTWS_GetPicturesCompleted(object state) {
            if ((this.TWS_GetPicturesCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetPicturesCompleted(this, new TWS_GetPicturesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
    }
}
