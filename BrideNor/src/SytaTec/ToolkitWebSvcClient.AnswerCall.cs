/*
 * Client-side proxy calls for a group of call-handling service operations. Each operation comes in
 * three forms, and all of them end in base.Channel. The blocking form passes its arguments through
 * and returns the service's int. The Begin/End pair does the same through the IAsyncResult
 * pattern. The event form (…Async plus a …Completed event) goes through ClientBase.InvokeAsync:
 * the arguments are packed into an object[] in a fixed order, an OnBegin method unpacks them by
 * position and calls Begin, an OnEnd method calls End and boxes the int into a one-element array,
 * and an OnCompleted method raises the event on the caller's synchronization context. The state
 * these methods share is three delegate fields per operation, created on first use, plus the
 * completion events.
 */
namespace SytaTec {
    public partial class ToolkitWebSvcClient : System.ServiceModel.ClientBase<IToolkitWebSvc>, IToolkitWebSvc {
        /// <summary>
        /// Starts TWS_Bis without blocking the caller. The callback runs when the reply arrives,
        /// and asyncState comes back as result.AsyncState. Every successful Begin must be matched
        /// by EndTWS_Bis with the same IAsyncResult to collect the int or the error. The attribute
        /// keeps the method out of the default IntelliSense listing.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_Bis(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_Bis(tokenGuid, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// Waits until the call started by BeginTWS_Bis has finished, then returns its int. A fault
        /// or communication failure from the call is thrown here, not from Begin. Passing an
        /// IAsyncResult that did not come from BeginTWS_Bis on this channel is not a valid pairing.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_Bis(System.IAsyncResult result) {
            return base.Channel.EndTWS_Bis(result);
        }
        
        /// <summary>
        /// InvokeAsync calls this with the array built in TWS_BisAsync, so index 0 must be
        /// tokenGuid and index 1 must be szDevice. Both casts are to string, so swapping the order
        /// in either place would not throw. The service would simply receive the device in the
        /// token slot.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_Bis(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            return this.BeginTWS_Bis(tokenGuid, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// The one-element array becomes InvokeAsyncCompletedEventArgs.Results, so the int result
        /// is at Results[0] when the completion runs. If EndTWS_Bis throws, ClientBase reports the
        /// exception through Error instead of throwing it to the code that called TWS_BisAsync.
        /// </summary>
        private object[] OnEndTWS_Bis(System.IAsyncResult result) {
            int retVal = this.EndTWS_Bis(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs as the SendOrPostCallback that InvokeAsync posts through the synchronization
        /// context captured when the call started. In a WinForms or WPF app that context is the UI
        /// thread, so handlers can touch controls. If no handler is attached, the result and any
        /// error are dropped without notice.
        /// </summary>
        private void OnTWS_BisCompleted(object state) {
            if ((this.TWS_BisCompleted != null)) {
                // state is the completion object that ClientBase built for this call. The cast
                // holds only because this method is registered solely as the completion callback
                // in TWS_BisAsync.
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                // Copies Results, Error, Cancelled and UserState into the operation-specific
                // event-args type, with this client as sender. Handlers should check Error before
                // reading the result.
                this.TWS_BisCompleted(this, new TWS_BisCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so handlers see e.UserState == null. Two overlapping TWS_Bis
        /// calls started this way cannot be told apart in the completed event.
        /// </summary>
        public void TWS_BisAsync(string tokenGuid, string szDevice) {
            this.TWS_BisAsync(tokenGuid, szDevice, null);
        }
        
        /// <summary>
        /// Returns immediately. The outcome arrives only through TWS_BisCompleted, so a handler
        /// must be attached before calling to observe it.
        /// </summary>
        public void TWS_BisAsync(string tokenGuid, string szDevice, object userState) {
            // The three delegates are created on the first call and kept in fields, so later calls
            // on the same client reuse them instead of allocating new ones. A newly constructed
            // client starts with all three null.
            if ((this.onBeginTWS_BisDelegate == null)) {
                this.onBeginTWS_BisDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_Bis);
            }
            if ((this.onEndTWS_BisDelegate == null)) {
                this.onEndTWS_BisDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_Bis);
            }
            if ((this.onTWS_BisCompletedDelegate == null)) {
                this.onTWS_BisCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_BisCompleted);
            }
            // The order of this array (tokenGuid, szDevice) is what OnBeginTWS_Bis reads back by
            // index. userState travels alongside the call and comes back untouched in the
            // completed event.
            base.InvokeAsync(this.onBeginTWS_BisDelegate, new object[] {
                        tokenGuid,
                        szDevice}, this.onEndTWS_BisDelegate, this.onTWS_BisCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks the calling thread for the full network round trip and throws if the service
        /// faults or the channel fails. The request carries only tokenGuid and no szDevice.
        /// </summary>
        public int TWS_BisByDefaultDevice(string tokenGuid) {
            return base.Channel.TWS_BisByDefaultDevice(tokenGuid);
        }
        
        /// <summary>
        /// Asynchronous start of the default-device variant. Like the other Begin methods, it must
        /// be paired with EndTWS_BisByDefaultDevice to get the int or the exception.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_BisByDefaultDevice(string tokenGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_BisByDefaultDevice(tokenGuid, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the int from the call started by BeginTWS_BisByDefaultDevice, and throws here if
        /// that call failed.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_BisByDefaultDevice(System.IAsyncResult result) {
            return base.Channel.EndTWS_BisByDefaultDevice(result);
        }
        
        /// <summary>
        /// The Async method packs a single element, so only inValues[0] is read. Adding a parameter
        /// to this operation means extending the packed array and these reads together.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_BisByDefaultDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            return this.BeginTWS_BisByDefaultDevice(tokenGuid, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the int into Results[0], the same layout every OnEnd method in this class uses.
        /// That layout lets the event-args types read the value at a fixed index.
        /// </summary>
        private object[] OnEndTWS_BisByDefaultDevice(System.IAsyncResult result) {
            int retVal = this.EndTWS_BisByDefaultDevice(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_BisByDefaultDeviceCompleted on the captured context. With no subscriber, the
        /// completion is discarded, including any error.
        /// </summary>
        private void OnTWS_BisByDefaultDeviceCompleted(object state) {
            if ((this.TWS_BisByDefaultDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_BisByDefaultDeviceCompleted(this, new TWS_BisByDefaultDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState. It suits callers that never have more than one of these
        /// requests in flight.
        /// </summary>
        public void TWS_BisByDefaultDeviceAsync(string tokenGuid) {
            this.TWS_BisByDefaultDeviceAsync(tokenGuid, null);
        }
        
        /// <summary>
        /// Same lazy delegate setup as the other Async methods, using its own three fields.
        /// Completions from this operation therefore never reach another operation's event.
        /// </summary>
        public void TWS_BisByDefaultDeviceAsync(string tokenGuid, object userState) {
            if ((this.onBeginTWS_BisByDefaultDeviceDelegate == null)) {
                this.onBeginTWS_BisByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_BisByDefaultDevice);
            }
            if ((this.onEndTWS_BisByDefaultDeviceDelegate == null)) {
                this.onEndTWS_BisByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_BisByDefaultDevice);
            }
            if ((this.onTWS_BisByDefaultDeviceCompletedDelegate == null)) {
                this.onTWS_BisByDefaultDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_BisByDefaultDeviceCompleted);
            }
            // Packs just tokenGuid at index 0, matching OnBeginTWS_BisByDefaultDevice.
            base.InvokeAsync(this.onBeginTWS_BisByDefaultDeviceDelegate, new object[] {
                        tokenGuid}, this.onEndTWS_BisByDefaultDeviceDelegate, this.onTWS_BisByDefaultDeviceCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking form that takes three strings in the order token, call, device and forwards
        /// them unchanged. The int is returned as the service sends it, with no check or mapping
        /// here.
        /// </summary>
        public int TWS_AnswerCall(string tokenGuid, string szCall, string szDevice) {
            return base.Channel.TWS_AnswerCall(tokenGuid, szCall, szDevice);
        }
        
        /// <summary>
        /// The argument order here must stay identical to the interface's BeginTWS_AnswerCall. All
        /// three parameters are strings, so a reordering still compiles.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_AnswerCall(string tokenGuid, string szCall, string szDevice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_AnswerCall(tokenGuid, szCall, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call started by BeginTWS_AnswerCall. Any failure of the call is thrown
        /// from here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_AnswerCall(System.IAsyncResult result) {
            return base.Channel.EndTWS_AnswerCall(result);
        }
        
        /// <summary>
        /// Reads three positions. If TWS_AnswerCallAsync packs {"t", "c", "d"}, this yields
        /// tokenGuid="t", szCall="c", szDevice="d". If the array were built as {"t", "d", "c"}, the
        /// call and device values would be swapped with no exception.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_AnswerCall(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szCall = ((string)(inValues[1]));
            string szDevice = ((string)(inValues[2]));
            return this.BeginTWS_AnswerCall(tokenGuid, szCall, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the int result as Results[0] for TWS_AnswerCallCompletedEventArgs.
        /// </summary>
        private object[] OnEndTWS_AnswerCall(System.IAsyncResult result) {
            int retVal = this.EndTWS_AnswerCall(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Dispatches the answer-call completion on the context captured by InvokeAsync, if any
        /// handler is attached.
        /// </summary>
        private void OnTWS_AnswerCallCompleted(object state) {
            if ((this.TWS_AnswerCallCompleted != null)) {
                // Relies on ClientBase passing its own completion object as state. A cancelled
                // call still arrives here, with Cancelled set.
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_AnswerCallCompleted(this, new TWS_AnswerCallCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null userState. Use the four-argument overload when several answer requests can be
        /// pending and handlers must match each reply to its request.
        /// </summary>
        public void TWS_AnswerCallAsync(string tokenGuid, string szCall, string szDevice) {
            this.TWS_AnswerCallAsync(tokenGuid, szCall, szDevice, null);
        }
        
        /// <summary>
        /// Lazily creates and caches this operation's begin, end and completion delegates before
        /// handing them to InvokeAsync.
        /// </summary>
        public void TWS_AnswerCallAsync(string tokenGuid, string szCall, string szDevice, object userState) {
            if ((this.onBeginTWS_AnswerCallDelegate == null)) {
                this.onBeginTWS_AnswerCallDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_AnswerCall);
            }
            if ((this.onEndTWS_AnswerCallDelegate == null)) {
                this.onEndTWS_AnswerCallDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_AnswerCall);
            }
            if ((this.onTWS_AnswerCallCompletedDelegate == null)) {
                this.onTWS_AnswerCallCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_AnswerCallCompleted);
            }
            // Packs token, call and device in that order. Indices 0, 1 and 2 must line up with
            // OnBeginTWS_AnswerCall.
            base.InvokeAsync(this.onBeginTWS_AnswerCallDelegate, new object[] {
                        tokenGuid,
                        szCall,
                        szDevice}, this.onEndTWS_AnswerCallDelegate, this.onTWS_AnswerCallCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that takes only a token and a device, with no call identifier.
        /// </summary>
        public int TWS_AnswerCallQueued(string tokenGuid, string szDevice) {
            return base.Channel.TWS_AnswerCallQueued(tokenGuid, szDevice);
        }
        
        /// <summary>
        /// Starts the queued-answer request asynchronously. Pair it with EndTWS_AnswerCallQueued.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_AnswerCallQueued(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_AnswerCallQueued(tokenGuid, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the int from the matching BeginTWS_AnswerCallQueued, or throws that call's
        /// error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_AnswerCallQueued(System.IAsyncResult result) {
            return base.Channel.EndTWS_AnswerCallQueued(result);
        }
        
        /// <summary>
        /// Index 0 is tokenGuid and index 1 is szDevice, mirroring the two-element array built in
        /// TWS_AnswerCallQueuedAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_AnswerCallQueued(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            return this.BeginTWS_AnswerCallQueued(tokenGuid, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the result into a one-element array so the completed event can expose it.
        /// </summary>
        private object[] OnEndTWS_AnswerCallQueued(System.IAsyncResult result) {
            int retVal = this.EndTWS_AnswerCallQueued(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_AnswerCallQueuedCompleted with the results, error, cancelled flag and user
        /// state copied from the base completion object.
        /// </summary>
        private void OnTWS_AnswerCallQueuedCompleted(object state) {
            if ((this.TWS_AnswerCallQueuedCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_AnswerCallQueuedCompleted(this, new TWS_AnswerCallQueuedCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void TWS_AnswerCallQueuedAsync(string tokenGuid, string szDevice) {
            this.TWS_AnswerCallQueuedAsync(tokenGuid, szDevice, null);
        }
        
        /// <summary>
        /// Reuses cached delegates once they exist. Only the first call on a client instance
        /// allocates them.
        /// </summary>
        public void TWS_AnswerCallQueuedAsync(string tokenGuid, string szDevice, object userState) {
            if ((this.onBeginTWS_AnswerCallQueuedDelegate == null)) {
                this.onBeginTWS_AnswerCallQueuedDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_AnswerCallQueued);
            }
            if ((this.onEndTWS_AnswerCallQueuedDelegate == null)) {
                this.onEndTWS_AnswerCallQueuedDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_AnswerCallQueued);
            }
            if ((this.onTWS_AnswerCallQueuedCompletedDelegate == null)) {
                this.onTWS_AnswerCallQueuedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_AnswerCallQueuedCompleted);
            }
            // Two-element array in the order token, device, which OnBeginTWS_AnswerCallQueued
            // reads back by index.
            base.InvokeAsync(this.onBeginTWS_AnswerCallQueuedDelegate, new object[] {
                        tokenGuid,
                        szDevice}, this.onEndTWS_AnswerCallQueuedDelegate, this.onTWS_AnswerCallQueuedCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking variant carrying only the token.
        /// </summary>
        public int TWS_AnswerCallQueuedByDefaultDevice(string tokenGuid) {
            return base.Channel.TWS_AnswerCallQueuedByDefaultDevice(tokenGuid);
        }
        
        /// <summary>
        /// Asynchronous start for the default-device queued answer. The matching End call must
        /// receive the IAsyncResult returned here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_AnswerCallQueuedByDefaultDevice(string tokenGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_AnswerCallQueuedByDefaultDevice(tokenGuid, callback, asyncState);
        }
        
        /// <summary>
        /// Throws the call's failure, if any, otherwise returns the service's int.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_AnswerCallQueuedByDefaultDevice(System.IAsyncResult result) {
            return base.Channel.EndTWS_AnswerCallQueuedByDefaultDevice(result);
        }
        
        /// <summary>
        /// Single-element unpack. The one read here matches the one value packed in the Async
        /// method.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_AnswerCallQueuedByDefaultDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            return this.BeginTWS_AnswerCallQueuedByDefaultDevice(tokenGuid, callback, asyncState);
        }
        
        /// <summary>
        /// Places the int at Results[0].
        /// </summary>
        private object[] OnEndTWS_AnswerCallQueuedByDefaultDevice(System.IAsyncResult result) {
            int retVal = this.EndTWS_AnswerCallQueuedByDefaultDevice(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion dispatch for this operation. Without a subscriber, the outcome is not
        /// surfaced anywhere.
        /// </summary>
        private void OnTWS_AnswerCallQueuedByDefaultDeviceCompleted(object state) {
            if ((this.TWS_AnswerCallQueuedByDefaultDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_AnswerCallQueuedByDefaultDeviceCompleted(this, new TWS_AnswerCallQueuedByDefaultDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null userState overload.
        /// </summary>
        public void TWS_AnswerCallQueuedByDefaultDeviceAsync(string tokenGuid) {
            this.TWS_AnswerCallQueuedByDefaultDeviceAsync(tokenGuid, null);
        }
        
        /// <summary>
        /// Builds this operation's delegates on first use, then starts the call without blocking.
        /// </summary>
        public void TWS_AnswerCallQueuedByDefaultDeviceAsync(string tokenGuid, object userState) {
            if ((this.onBeginTWS_AnswerCallQueuedByDefaultDeviceDelegate == null)) {
                this.onBeginTWS_AnswerCallQueuedByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_AnswerCallQueuedByDefaultDevice);
            }
            if ((this.onEndTWS_AnswerCallQueuedByDefaultDeviceDelegate == null)) {
                this.onEndTWS_AnswerCallQueuedByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_AnswerCallQueuedByDefaultDevice);
            }
            if ((this.onTWS_AnswerCallQueuedByDefaultDeviceCompletedDelegate == null)) {
                this.onTWS_AnswerCallQueuedByDefaultDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_AnswerCallQueuedByDefaultDeviceCompleted);
            }
            // One packed element, tokenGuid, which becomes inValues[0] in
            // OnBeginTWS_AnswerCallQueuedByDefaultDevice.
            base.InvokeAsync(this.onBeginTWS_AnswerCallQueuedByDefaultDeviceDelegate, new object[] {
                        tokenGuid}, this.onEndTWS_AnswerCallQueuedByDefaultDeviceDelegate, this.onTWS_AnswerCallQueuedByDefaultDeviceCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The parameter order is token, device, from. The device comes second here, unlike
        /// TWS_AnswerCall, where it is third.
        /// </summary>
        public int TWS_AutoAnswerCallFrom(string tokenGuid, string szDevice, string szFrom) {
            return base.Channel.TWS_AutoAnswerCallFrom(tokenGuid, szDevice, szFrom);
        }
        
        /// <summary>
        /// Asynchronous start with the same token, device, from order as the blocking form.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_AutoAnswerCallFrom(string tokenGuid, string szDevice, string szFrom, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_AutoAnswerCallFrom(tokenGuid, szDevice, szFrom, callback, asyncState);
        }
        
        /// <summary>
        /// Collects the int or the exception from the matching Begin call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_AutoAnswerCallFrom(System.IAsyncResult result) {
            return base.Channel.EndTWS_AutoAnswerCallFrom(result);
        }
        
        /// <summary>
        /// Index 1 is szDevice and index 2 is szFrom. Code copied from OnBeginTWS_AnswerCall, where
        /// index 2 is the device, would hand the device value to the wrong parameter here without
        /// any cast failing.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_AutoAnswerCallFrom(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            string szFrom = ((string)(inValues[2]));
            return this.BeginTWS_AutoAnswerCallFrom(tokenGuid, szDevice, szFrom, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the single int result.
        /// </summary>
        private object[] OnEndTWS_AutoAnswerCallFrom(System.IAsyncResult result) {
            int retVal = this.EndTWS_AutoAnswerCallFrom(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_AutoAnswerCallFromCompleted on the captured synchronization context.
        /// </summary>
        private void OnTWS_AutoAnswerCallFromCompleted(object state) {
            if ((this.TWS_AutoAnswerCallFromCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_AutoAnswerCallFromCompleted(this, new TWS_AutoAnswerCallFromCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null userState overload.
        /// </summary>
        public void TWS_AutoAnswerCallFromAsync(string tokenGuid, string szDevice, string szFrom) {
            this.TWS_AutoAnswerCallFromAsync(tokenGuid, szDevice, szFrom, null);
        }
        
        /// <summary>
        /// Caches this operation's three delegates on first use.
        /// </summary>
        public void TWS_AutoAnswerCallFromAsync(string tokenGuid, string szDevice, string szFrom, object userState) {
            if ((this.onBeginTWS_AutoAnswerCallFromDelegate == null)) {
                this.onBeginTWS_AutoAnswerCallFromDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_AutoAnswerCallFrom);
            }
            if ((this.onEndTWS_AutoAnswerCallFromDelegate == null)) {
                this.onEndTWS_AutoAnswerCallFromDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_AutoAnswerCallFrom);
            }
            if ((this.onTWS_AutoAnswerCallFromCompletedDelegate == null)) {
                this.onTWS_AutoAnswerCallFromCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_AutoAnswerCallFromCompleted);
            }
            // Packs token, device, from. Any change to this order must be mirrored in
            // OnBeginTWS_AutoAnswerCallFrom.
            base.InvokeAsync(this.onBeginTWS_AutoAnswerCallFromDelegate, new object[] {
                        tokenGuid,
                        szDevice,
                        szFrom}, this.onEndTWS_AutoAnswerCallFromDelegate, this.onTWS_AutoAnswerCallFromCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking variant that sends only token and from. Here szFrom is the second argument, not
        /// the third.
        /// </summary>
        public int TWS_AutoAnswerCallFromByDefaultDevice(string tokenGuid, string szFrom) {
            return base.Channel.TWS_AutoAnswerCallFromByDefaultDevice(tokenGuid, szFrom);
        }
        
        /// <summary>
        /// Asynchronous start of the default-device form, passing token and from.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_AutoAnswerCallFromByDefaultDevice(string tokenGuid, string szFrom, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_AutoAnswerCallFromByDefaultDevice(tokenGuid, szFrom, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the int or throws the error from the matching Begin call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_AutoAnswerCallFromByDefaultDevice(System.IAsyncResult result) {
            return base.Channel.EndTWS_AutoAnswerCallFromByDefaultDevice(result);
        }
        
        /// <summary>
        /// Two positions are read: index 0 is tokenGuid and index 1 is szFrom, because no device is
        /// packed for this variant.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_AutoAnswerCallFromByDefaultDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szFrom = ((string)(inValues[1]));
            return this.BeginTWS_AutoAnswerCallFromByDefaultDevice(tokenGuid, szFrom, callback, asyncState);
        }
        
        /// <summary>
        /// Places the int at Results[0] for the event args.
        /// </summary>
        private object[] OnEndTWS_AutoAnswerCallFromByDefaultDevice(System.IAsyncResult result) {
            int retVal = this.EndTWS_AutoAnswerCallFromByDefaultDevice(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Dispatches the completion if a handler exists. Otherwise the result and any error are
        /// dropped.
        /// </summary>
        private void OnTWS_AutoAnswerCallFromByDefaultDeviceCompleted(object state) {
            if ((this.TWS_AutoAnswerCallFromByDefaultDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_AutoAnswerCallFromByDefaultDeviceCompleted(this, new TWS_AutoAnswerCallFromByDefaultDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null userState overload.
        /// </summary>
        public void TWS_AutoAnswerCallFromByDefaultDeviceAsync(string tokenGuid, string szFrom) {
            this.TWS_AutoAnswerCallFromByDefaultDeviceAsync(tokenGuid, szFrom, null);
        }
        
        /// <summary>
        /// Same lazy delegate caching, using this operation's own fields.
        /// </summary>
        public void TWS_AutoAnswerCallFromByDefaultDeviceAsync(string tokenGuid, string szFrom, object userState) {
            if ((this.onBeginTWS_AutoAnswerCallFromByDefaultDeviceDelegate == null)) {
                this.onBeginTWS_AutoAnswerCallFromByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_AutoAnswerCallFromByDefaultDevice);
            }
            if ((this.onEndTWS_AutoAnswerCallFromByDefaultDeviceDelegate == null)) {
                this.onEndTWS_AutoAnswerCallFromByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_AutoAnswerCallFromByDefaultDevice);
            }
            if ((this.onTWS_AutoAnswerCallFromByDefaultDeviceCompletedDelegate == null)) {
                this.onTWS_AutoAnswerCallFromByDefaultDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_AutoAnswerCallFromByDefaultDeviceCompleted);
            }
            // Packs token then from, matching the two reads in
            // OnBeginTWS_AutoAnswerCallFromByDefaultDevice.
            base.InvokeAsync(this.onBeginTWS_AutoAnswerCallFromByDefaultDeviceDelegate, new object[] {
                        tokenGuid,
                        szFrom}, this.onEndTWS_AutoAnswerCallFromByDefaultDeviceDelegate, this.onTWS_AutoAnswerCallFromByDefaultDeviceCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking form with token, call, device, the same order as TWS_AnswerCall.
        /// </summary>
        public int TWS_CallbackConnection(string tokenGuid, string szCall, string szDevice) {
            return base.Channel.TWS_CallbackConnection(tokenGuid, szCall, szDevice);
        }
        
        /// <summary>
        /// Asynchronous start. Like every Begin here, it needs a matching End call on the returned
        /// IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_CallbackConnection(string tokenGuid, string szCall, string szDevice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_CallbackConnection(tokenGuid, szCall, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call and surfaces any fault as an exception.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_CallbackConnection(System.IAsyncResult result) {
            return base.Channel.EndTWS_CallbackConnection(result);
        }
        
        /// <summary>
        /// Three positional reads in the same layout as OnBeginTWS_AnswerCall: token at 0, call at
        /// 1, device at 2.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_CallbackConnection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szCall = ((string)(inValues[1]));
            string szDevice = ((string)(inValues[2]));
            return this.BeginTWS_CallbackConnection(tokenGuid, szCall, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the int result for the completed event.
        /// </summary>
        private object[] OnEndTWS_CallbackConnection(System.IAsyncResult result) {
            int retVal = this.EndTWS_CallbackConnection(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_CallbackConnectionCompleted on the context captured by InvokeAsync.
        /// </summary>
        private void OnTWS_CallbackConnectionCompleted(object state) {
            if ((this.TWS_CallbackConnectionCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_CallbackConnectionCompleted(this, new TWS_CallbackConnectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null userState overload.
        /// </summary>
        public void TWS_CallbackConnectionAsync(string tokenGuid, string szCall, string szDevice) {
            this.TWS_CallbackConnectionAsync(tokenGuid, szCall, szDevice, null);
        }
        
        /// <summary>
        /// Creates this operation's begin, end and completion delegates the first time they are
        /// needed.
        /// </summary>
        public void TWS_CallbackConnectionAsync(string tokenGuid, string szCall, string szDevice, object userState) {
            if ((this.onBeginTWS_CallbackConnectionDelegate == null)) {
                this.onBeginTWS_CallbackConnectionDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_CallbackConnection);
            }
            if ((this.onEndTWS_CallbackConnectionDelegate == null)) {
                this.onEndTWS_CallbackConnectionDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_CallbackConnection);
            }
            if ((this.onTWS_CallbackConnectionCompletedDelegate == null)) {
                this.onTWS_CallbackConnectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_CallbackConnectionCompleted);
            }
            // Array order token, call, device, which OnBeginTWS_CallbackConnection reads by index.
            base.InvokeAsync(this.onBeginTWS_CallbackConnectionDelegate, new object[] {
                        tokenGuid,
                        szCall,
                        szDevice}, this.onEndTWS_CallbackConnectionDelegate, this.onTWS_CallbackConnectionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking query with only a token and a device.
        /// </summary>
        public int TWS_CallbackConnectionActive(string tokenGuid, string szDevice) {
            return base.Channel.TWS_CallbackConnectionActive(tokenGuid, szDevice);
        }
        
        /// <summary>
        /// Asynchronous start, paired with EndTWS_CallbackConnectionActive.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_CallbackConnectionActive(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_CallbackConnectionActive(tokenGuid, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the int from the matching Begin call, or throws its error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_CallbackConnectionActive(System.IAsyncResult result) {
            return base.Channel.EndTWS_CallbackConnectionActive(result);
        }
        
        /// <summary>
        /// Reads token at 0 and device at 1.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_CallbackConnectionActive(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            return this.BeginTWS_CallbackConnectionActive(tokenGuid, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the result into Results[0].
        /// </summary>
        private object[] OnEndTWS_CallbackConnectionActive(System.IAsyncResult result) {
            int retVal = this.EndTWS_CallbackConnectionActive(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion dispatch for this operation. It does nothing when no handler is attached.
        /// </summary>
        private void OnTWS_CallbackConnectionActiveCompleted(object state) {
            if ((this.TWS_CallbackConnectionActiveCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_CallbackConnectionActiveCompleted(this, new TWS_CallbackConnectionActiveCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null userState overload.
        /// </summary>
        public void TWS_CallbackConnectionActiveAsync(string tokenGuid, string szDevice) {
            this.TWS_CallbackConnectionActiveAsync(tokenGuid, szDevice, null);
        }
        
        /// <summary>
        /// Lazily builds and caches this operation's three delegates before starting the call.
        /// </summary>
        public void TWS_CallbackConnectionActiveAsync(string tokenGuid, string szDevice, object userState) {
            if ((this.onBeginTWS_CallbackConnectionActiveDelegate == null)) {
                this.onBeginTWS_CallbackConnectionActiveDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_CallbackConnectionActive);
            }
            if ((this.onEndTWS_CallbackConnectionActiveDelegate == null)) {
                this.onEndTWS_CallbackConnectionActiveDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_CallbackConnectionActive);
            }
            if ((this.onTWS_CallbackConnectionActiveCompletedDelegate == null)) {
                this.onTWS_CallbackConnectionActiveCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_CallbackConnectionActiveCompleted);
            }
            // Two-element array, token then device, matching OnBeginTWS_CallbackConnectionActive.
            base.InvokeAsync(this.onBeginTWS_CallbackConnectionActiveDelegate, new object[] {
                        tokenGuid,
                        szDevice}, this.onEndTWS_CallbackConnectionActiveDelegate, this.onTWS_CallbackConnectionActiveCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking form with token, call, device in the same order as the other call-specific
        /// operations.
        /// </summary>
        public int TWS_ClearConnection(string tokenGuid, string szCall, string szDevice) {
            return base.Channel.TWS_ClearConnection(tokenGuid, szCall, szDevice);
        }
        
        /// <summary>
        /// Starts the clear request asynchronously. The returned IAsyncResult identifies the
        /// pending call until it is completed.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_ClearConnection(string tokenGuid, string szCall, string szDevice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ClearConnection(tokenGuid, szCall, szDevice, callback, asyncState);
        }
    }
}
