/*
 * Forwards call-control operations of the IToolkitWebSvc contract through the WCF channel, in
 * three forms: a blocking call, a Begin/End pair, and an event-based Async method. An Async method
 * hands ClientBase.InvokeAsync three delegates. An OnBegin adapter unpacks the packed object[]
 * arguments by position and calls the Begin method. An OnEnd adapter calls the End method and
 * wraps its int result in a one-element array, and an On...Completed callback raises the matching
 * Completed event with that array. Every Async overload here that calls InvokeAsync keeps its own
 * three delegate fields, created on first use and reused afterwards.
 */
namespace SytaTec {
    using System;
    
    
    public partial class ToolkitWebSvcClient : System.ServiceModel.ClientBase<IToolkitWebSvc>, IToolkitWebSvc {
        /// <summary>
        /// Blocks until the service replies and returns its int result unchanged. A fault or
        /// communication failure on the channel surfaces here as an exception, not as a return
        /// value.
        /// </summary>
        public int TWS_ConsultationCallActiveByDefaultDevice(string tokenGuid, string szTo) {
            return base.Channel.TWS_ConsultationCallActiveByDefaultDevice(tokenGuid, szTo);
        }
        
        /// <summary>
        /// Starts the same operation without blocking. The returned IAsyncResult must later be
        /// handed to EndTWS_ConsultationCallActiveByDefaultDevice to get the result, and callback
        /// is given it once the reply is in.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_ConsultationCallActiveByDefaultDevice(string tokenGuid, string szTo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ConsultationCallActiveByDefaultDevice(tokenGuid, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a call begun by the Begin method above. result must be the object that Begin
        /// returned, and an error from the operation is thrown here rather than at Begin.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_ConsultationCallActiveByDefaultDevice(System.IAsyncResult result) {
            return base.Channel.EndTWS_ConsultationCallActiveByDefaultDevice(result);
        }
        
        /// <summary>
        /// The positions must match the packing order in
        /// TWS_ConsultationCallActiveByDefaultDeviceAsync: index 0 is tokenGuid and index 1 is
        /// szTo. Both are strings, so swapping the order on one side only would compile and
        /// silently send each value to the wrong parameter.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_ConsultationCallActiveByDefaultDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szTo = ((string)(inValues[1]));
            return this.BeginTWS_ConsultationCallActiveByDefaultDevice(tokenGuid, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// InvokeAsync expects outputs as an object[], so the single int is boxed into a
        /// one-element array. For example, a reply of 3 becomes {3}, which later reaches the event
        /// args as Results.
        /// </summary>
        private object[] OnEndTWS_ConsultationCallActiveByDefaultDevice(System.IAsyncResult result) {
            int retVal = this.EndTWS_ConsultationCallActiveByDefaultDevice(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs through SendOrPostCallback with the InvokeAsyncCompletedEventArgs that InvokeAsync
        /// built. With no handler attached, the outcome, including any error, is dropped without
        /// notice.
        /// </summary>
        private void OnTWS_ConsultationCallActiveByDefaultDeviceCompleted(object state) {
            if ((this.TWS_ConsultationCallActiveByDefaultDeviceCompleted != null)) {
                // The cast holds because InvokeAsync always passes its own completed-args object
                // as the state of this callback.
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_ConsultationCallActiveByDefaultDeviceCompleted(this, new TWS_ConsultationCallActiveByDefaultDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so handlers cannot tell overlapping calls of this operation
        /// apart by their state.
        /// </summary>
        public void TWS_ConsultationCallActiveByDefaultDeviceAsync(string tokenGuid, string szTo) {
            this.TWS_ConsultationCallActiveByDefaultDeviceAsync(tokenGuid, szTo, null);
        }
        
        /// <summary>
        /// Returns at once. The result, an error or a cancellation is reported only through the
        /// TWS_ConsultationCallActiveByDefaultDeviceCompleted event.
        /// </summary>
        public void TWS_ConsultationCallActiveByDefaultDeviceAsync(string tokenGuid, string szTo, object userState) {
            // The delegates are built lazily and kept in fields, so later calls reuse them instead
            // of allocating three new delegates each time.
            if ((this.onBeginTWS_ConsultationCallActiveByDefaultDeviceDelegate == null)) {
                this.onBeginTWS_ConsultationCallActiveByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_ConsultationCallActiveByDefaultDevice);
            }
            if ((this.onEndTWS_ConsultationCallActiveByDefaultDeviceDelegate == null)) {
                this.onEndTWS_ConsultationCallActiveByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_ConsultationCallActiveByDefaultDevice);
            }
            if ((this.onTWS_ConsultationCallActiveByDefaultDeviceCompletedDelegate == null)) {
                this.onTWS_ConsultationCallActiveByDefaultDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_ConsultationCallActiveByDefaultDeviceCompleted);
            }
            // InvokeAsync calls the OnBegin delegate with this array, then the OnEnd delegate when
            // the reply arrives. It then posts the completed callback through the synchronization
            // context captured for this call, so under a UI context the Completed event runs on
            // that thread.
            base.InvokeAsync(this.onBeginTWS_ConsultationCallActiveByDefaultDeviceDelegate, new object[] {
                        tokenGuid,
                        szTo}, this.onEndTWS_ConsultationCallActiveByDefaultDeviceDelegate, this.onTWS_ConsultationCallActiveByDefaultDeviceCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the four strings to the service in this order and returns its int reply as is.
        /// </summary>
        public int TWS_DivertCall(string tokenGuid, string szCall, string szDevice, string szTo) {
            return base.Channel.TWS_DivertCall(tokenGuid, szCall, szDevice, szTo);
        }
        
        /// <summary>
        /// Non-blocking start of TWS_DivertCall. It must be paired with EndTWS_DivertCall on the
        /// returned IAsyncResult to collect the reply or the error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_DivertCall(string tokenGuid, string szCall, string szDevice, string szTo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DivertCall(tokenGuid, szCall, szDevice, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// Throws whatever the service call produced as an error. Otherwise it returns the int
        /// reply.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_DivertCall(System.IAsyncResult result) {
            return base.Channel.EndTWS_DivertCall(result);
        }
        
        /// <summary>
        /// Unpacks the array that TWS_DivertCallAsync built. Index 0 is tokenGuid, 1 is szCall, 2
        /// is szDevice and 3 is szTo, so a call with ("t", "c", "d", "x") yields szDevice = "d".
        /// </summary>
        private System.IAsyncResult OnBeginTWS_DivertCall(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szCall = ((string)(inValues[1]));
            string szDevice = ((string)(inValues[2]));
            string szTo = ((string)(inValues[3]));
            return this.BeginTWS_DivertCall(tokenGuid, szCall, szDevice, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the reply in a one-element array; the completed args read element 0 of it.
        /// </summary>
        private object[] OnEndTWS_DivertCall(System.IAsyncResult result) {
            int retVal = this.EndTWS_DivertCall(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The event args keep Results, Error, Cancelled and UserState from the InvokeAsync
        /// outcome. When Error is set, Results holds no reply.
        /// </summary>
        private void OnTWS_DivertCallCompleted(object state) {
            if ((this.TWS_DivertCallCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_DivertCallCompleted(this, new TWS_DivertCallCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Delegates to the five-argument overload with a null userState.
        /// </summary>
        public void TWS_DivertCallAsync(string tokenGuid, string szCall, string szDevice, string szTo) {
            this.TWS_DivertCallAsync(tokenGuid, szCall, szDevice, szTo, null);
        }
        
        /// <summary>
        /// Fire-and-forget from the caller's view: the reply arrives only through
        /// TWS_DivertCallCompleted.
        /// </summary>
        public void TWS_DivertCallAsync(string tokenGuid, string szCall, string szDevice, string szTo, object userState) {
            if ((this.onBeginTWS_DivertCallDelegate == null)) {
                this.onBeginTWS_DivertCallDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_DivertCall);
            }
            if ((this.onEndTWS_DivertCallDelegate == null)) {
                this.onEndTWS_DivertCallDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_DivertCall);
            }
            if ((this.onTWS_DivertCallCompletedDelegate == null)) {
                this.onTWS_DivertCallCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_DivertCallCompleted);
            }
            // The argument order here must stay in step with the indexes read in
            // OnBeginTWS_DivertCall.
            base.InvokeAsync(this.onBeginTWS_DivertCallDelegate, new object[] {
                        tokenGuid,
                        szCall,
                        szDevice,
                        szTo}, this.onEndTWS_DivertCallDelegate, this.onTWS_DivertCallCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same four-string shape as TWS_DivertCall but a distinct service operation. The arguments
        /// go over in the order given and the int reply comes back untouched.
        /// </summary>
        public int TWS_DivertCallFromQueue(string tokenGuid, string szCall, string szDevice, string szTo) {
            return base.Channel.TWS_DivertCallFromQueue(tokenGuid, szCall, szDevice, szTo);
        }
        
        /// <summary>
        /// Begins TWS_DivertCallFromQueue asynchronously. callback fires when it completes, and
        /// asyncState is passed through to it unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_DivertCallFromQueue(string tokenGuid, string szCall, string szDevice, string szTo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DivertCallFromQueue(tokenGuid, szCall, szDevice, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BeginTWS_DivertCallFromQueue. It blocks if the
        /// operation has not yet finished.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_DivertCallFromQueue(System.IAsyncResult result) {
            return base.Channel.EndTWS_DivertCallFromQueue(result);
        }
        
        /// <summary>
        /// Indexes 0 to 3 map to tokenGuid, szCall, szDevice and szTo, matching the array in
        /// TWS_DivertCallFromQueueAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_DivertCallFromQueue(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szCall = ((string)(inValues[1]));
            string szDevice = ((string)(inValues[2]));
            string szTo = ((string)(inValues[3]));
            return this.BeginTWS_DivertCallFromQueue(tokenGuid, szCall, szDevice, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the int reply into the single-element output array that InvokeAsync passes on.
        /// </summary>
        private object[] OnEndTWS_DivertCallFromQueue(System.IAsyncResult result) {
            int retVal = this.EndTWS_DivertCallFromQueue(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_DivertCallFromQueueCompleted only when a handler is attached.
        /// </summary>
        private void OnTWS_DivertCallFromQueueCompleted(object state) {
            if ((this.TWS_DivertCallFromQueueCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_DivertCallFromQueueCompleted(this, new TWS_DivertCallFromQueueCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Shorthand overload with a null userState.
        /// </summary>
        public void TWS_DivertCallFromQueueAsync(string tokenGuid, string szCall, string szDevice, string szTo) {
            this.TWS_DivertCallFromQueueAsync(tokenGuid, szCall, szDevice, szTo, null);
        }
        
        /// <summary>
        /// Lazily creates and caches this operation's three delegates, then starts the call without
        /// blocking.
        /// </summary>
        public void TWS_DivertCallFromQueueAsync(string tokenGuid, string szCall, string szDevice, string szTo, object userState) {
            if ((this.onBeginTWS_DivertCallFromQueueDelegate == null)) {
                this.onBeginTWS_DivertCallFromQueueDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_DivertCallFromQueue);
            }
            if ((this.onEndTWS_DivertCallFromQueueDelegate == null)) {
                this.onEndTWS_DivertCallFromQueueDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_DivertCallFromQueue);
            }
            if ((this.onTWS_DivertCallFromQueueCompletedDelegate == null)) {
                this.onTWS_DivertCallFromQueueCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_DivertCallFromQueueCompleted);
            }
            // tokenGuid, szCall, szDevice and szTo are packed at indexes 0 to 3 for
            // OnBeginTWS_DivertCallFromQueue.
            base.InvokeAsync(this.onBeginTWS_DivertCallFromQueueDelegate, new object[] {
                        tokenGuid,
                        szCall,
                        szDevice,
                        szTo}, this.onEndTWS_DivertCallFromQueueDelegate, this.onTWS_DivertCallFromQueueCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Variant of TWS_DivertCallFromQueue with a fifth string, szCaller, sent after szTo. It
        /// returns the service's int reply directly.
        /// </summary>
        public int TWS_DivertCallFromQueue2(string tokenGuid, string szCall, string szDevice, string szTo, string szCaller) {
            return base.Channel.TWS_DivertCallFromQueue2(tokenGuid, szCall, szDevice, szTo, szCaller);
        }
        
        /// <summary>
        /// Starts the five-argument operation asynchronously. Its result is collected only through
        /// EndTWS_DivertCallFromQueue2.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_DivertCallFromQueue2(string tokenGuid, string szCall, string szDevice, string szTo, string szCaller, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DivertCallFromQueue2(tokenGuid, szCall, szDevice, szTo, szCaller, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the call begun by BeginTWS_DivertCallFromQueue2 and rethrows any error it met.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_DivertCallFromQueue2(System.IAsyncResult result) {
            return base.Channel.EndTWS_DivertCallFromQueue2(result);
        }
        
        /// <summary>
        /// Reads five positions. Index 4 is szCaller, so ("t", "c", "d", "x", "y") gives szCaller =
        /// "y" and szTo = "x".
        /// </summary>
        private System.IAsyncResult OnBeginTWS_DivertCallFromQueue2(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szCall = ((string)(inValues[1]));
            string szDevice = ((string)(inValues[2]));
            string szTo = ((string)(inValues[3]));
            string szCaller = ((string)(inValues[4]));
            return this.BeginTWS_DivertCallFromQueue2(tokenGuid, szCall, szDevice, szTo, szCaller, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the reply as a one-element array for the completed event args.
        /// </summary>
        private object[] OnEndTWS_DivertCallFromQueue2(System.IAsyncResult result) {
            int retVal = this.EndTWS_DivertCallFromQueue2(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Copies the InvokeAsync outcome into TWS_DivertCallFromQueue2CompletedEventArgs when
        /// someone listens.
        /// </summary>
        private void OnTWS_DivertCallFromQueue2Completed(object state) {
            if ((this.TWS_DivertCallFromQueue2Completed != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_DivertCallFromQueue2Completed(this, new TWS_DivertCallFromQueue2CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards to the six-argument overload with a null userState.
        /// </summary>
        public void TWS_DivertCallFromQueue2Async(string tokenGuid, string szCall, string szDevice, string szTo, string szCaller) {
            this.TWS_DivertCallFromQueue2Async(tokenGuid, szCall, szDevice, szTo, szCaller, null);
        }
        
        /// <summary>
        /// The three delegates are shared by all calls of this operation on this client instance.
        /// </summary>
        public void TWS_DivertCallFromQueue2Async(string tokenGuid, string szCall, string szDevice, string szTo, string szCaller, object userState) {
            if ((this.onBeginTWS_DivertCallFromQueue2Delegate == null)) {
                this.onBeginTWS_DivertCallFromQueue2Delegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_DivertCallFromQueue2);
            }
            if ((this.onEndTWS_DivertCallFromQueue2Delegate == null)) {
                this.onEndTWS_DivertCallFromQueue2Delegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_DivertCallFromQueue2);
            }
            if ((this.onTWS_DivertCallFromQueue2CompletedDelegate == null)) {
                this.onTWS_DivertCallFromQueue2CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_DivertCallFromQueue2Completed);
            }
            // The five arguments are packed in the same order OnBeginTWS_DivertCallFromQueue2
            // reads them back.
            base.InvokeAsync(this.onBeginTWS_DivertCallFromQueue2Delegate, new object[] {
                        tokenGuid,
                        szCall,
                        szDevice,
                        szTo,
                        szCaller}, this.onEndTWS_DivertCallFromQueue2Delegate, this.onTWS_DivertCallFromQueue2CompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes no szCall, only tokenGuid, szDevice and szTo. It returns the service's int reply.
        /// </summary>
        public int TWS_DivertCallActive(string tokenGuid, string szDevice, string szTo) {
            return base.Channel.TWS_DivertCallActive(tokenGuid, szDevice, szTo);
        }
        
        /// <summary>
        /// Asynchronous start of TWS_DivertCallActive. It pairs with EndTWS_DivertCallActive.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_DivertCallActive(string tokenGuid, string szDevice, string szTo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DivertCallActive(tokenGuid, szDevice, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the int reply once the operation completes, or throws its error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_DivertCallActive(System.IAsyncResult result) {
            return base.Channel.EndTWS_DivertCallActive(result);
        }
        
        /// <summary>
        /// Index 0 is tokenGuid, 1 is szDevice and 2 is szTo, as packed in
        /// TWS_DivertCallActiveAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_DivertCallActive(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            string szTo = ((string)(inValues[2]));
            return this.BeginTWS_DivertCallActive(tokenGuid, szDevice, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the reply into the single-element array expected by InvokeAsync.
        /// </summary>
        private object[] OnEndTWS_DivertCallActive(System.IAsyncResult result) {
            int retVal = this.EndTWS_DivertCallActive(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_DivertCallActiveCompleted with the copied outcome, or does nothing when no
        /// handler is attached.
        /// </summary>
        private void OnTWS_DivertCallActiveCompleted(object state) {
            if ((this.TWS_DivertCallActiveCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_DivertCallActiveCompleted(this, new TWS_DivertCallActiveCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Uses a null userState.
        /// </summary>
        public void TWS_DivertCallActiveAsync(string tokenGuid, string szDevice, string szTo) {
            this.TWS_DivertCallActiveAsync(tokenGuid, szDevice, szTo, null);
        }
        
        /// <summary>
        /// Initializes any missing delegate before handing the call to InvokeAsync.
        /// </summary>
        public void TWS_DivertCallActiveAsync(string tokenGuid, string szDevice, string szTo, object userState) {
            if ((this.onBeginTWS_DivertCallActiveDelegate == null)) {
                this.onBeginTWS_DivertCallActiveDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_DivertCallActive);
            }
            if ((this.onEndTWS_DivertCallActiveDelegate == null)) {
                this.onEndTWS_DivertCallActiveDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_DivertCallActive);
            }
            if ((this.onTWS_DivertCallActiveCompletedDelegate == null)) {
                this.onTWS_DivertCallActiveCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_DivertCallActiveCompleted);
            }
            // Three arguments are packed, matching the three indexes read in
            // OnBeginTWS_DivertCallActive.
            base.InvokeAsync(this.onBeginTWS_DivertCallActiveDelegate, new object[] {
                        tokenGuid,
                        szDevice,
                        szTo}, this.onEndTWS_DivertCallActiveDelegate, this.onTWS_DivertCallActiveCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same argument shape as TWS_DivertCallActive but a separate service operation. It returns
        /// its int reply.
        /// </summary>
        public int TWS_DivertCallQueued(string tokenGuid, string szDevice, string szTo) {
            return base.Channel.TWS_DivertCallQueued(tokenGuid, szDevice, szTo);
        }
        
        /// <summary>
        /// Begins TWS_DivertCallQueued without blocking the caller.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_DivertCallQueued(string tokenGuid, string szDevice, string szTo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DivertCallQueued(tokenGuid, szDevice, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// Completes TWS_DivertCallQueued and rethrows any failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_DivertCallQueued(System.IAsyncResult result) {
            return base.Channel.EndTWS_DivertCallQueued(result);
        }
        
        /// <summary>
        /// Unpacks tokenGuid, szDevice and szTo from indexes 0, 1 and 2.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_DivertCallQueued(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            string szTo = ((string)(inValues[2]));
            return this.BeginTWS_DivertCallQueued(tokenGuid, szDevice, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the int reply for InvokeAsync.
        /// </summary>
        private object[] OnEndTWS_DivertCallQueued(System.IAsyncResult result) {
            int retVal = this.EndTWS_DivertCallQueued(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Passes the outcome to TWS_DivertCallQueuedCompleted handlers, if any.
        /// </summary>
        private void OnTWS_DivertCallQueuedCompleted(object state) {
            if ((this.TWS_DivertCallQueuedCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_DivertCallQueuedCompleted(this, new TWS_DivertCallQueuedCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void TWS_DivertCallQueuedAsync(string tokenGuid, string szDevice, string szTo) {
            this.TWS_DivertCallQueuedAsync(tokenGuid, szDevice, szTo, null);
        }
        
        /// <summary>
        /// Creates the cached delegates on first use, then starts the call.
        /// </summary>
        public void TWS_DivertCallQueuedAsync(string tokenGuid, string szDevice, string szTo, object userState) {
            if ((this.onBeginTWS_DivertCallQueuedDelegate == null)) {
                this.onBeginTWS_DivertCallQueuedDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_DivertCallQueued);
            }
            if ((this.onEndTWS_DivertCallQueuedDelegate == null)) {
                this.onEndTWS_DivertCallQueuedDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_DivertCallQueued);
            }
            if ((this.onTWS_DivertCallQueuedCompletedDelegate == null)) {
                this.onTWS_DivertCallQueuedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_DivertCallQueuedCompleted);
            }
            // Packing order must match OnBeginTWS_DivertCallQueued.
            base.InvokeAsync(this.onBeginTWS_DivertCallQueuedDelegate, new object[] {
                        tokenGuid,
                        szDevice,
                        szTo}, this.onEndTWS_DivertCallQueuedDelegate, this.onTWS_DivertCallQueuedCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends only tokenGuid and szTo, with no device argument, and returns the int reply.
        /// </summary>
        public int TWS_DivertCallQueuedByDefaultDevice(string tokenGuid, string szTo) {
            return base.Channel.TWS_DivertCallQueuedByDefaultDevice(tokenGuid, szTo);
        }
        
        /// <summary>
        /// Starts TWS_DivertCallQueuedByDefaultDevice asynchronously with its two strings.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_DivertCallQueuedByDefaultDevice(string tokenGuid, string szTo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DivertCallQueuedByDefaultDevice(tokenGuid, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the call and returns its int reply or throws its error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_DivertCallQueuedByDefaultDevice(System.IAsyncResult result) {
            return base.Channel.EndTWS_DivertCallQueuedByDefaultDevice(result);
        }
        
        /// <summary>
        /// Index 0 is tokenGuid and index 1 is szTo. Both are strings, so the order must match
        /// TWS_DivertCallQueuedByDefaultDeviceAsync exactly.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_DivertCallQueuedByDefaultDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szTo = ((string)(inValues[1]));
            return this.BeginTWS_DivertCallQueuedByDefaultDevice(tokenGuid, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// Puts the reply into a one-element output array.
        /// </summary>
        private object[] OnEndTWS_DivertCallQueuedByDefaultDevice(System.IAsyncResult result) {
            int retVal = this.EndTWS_DivertCallQueuedByDefaultDevice(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises the completed event only when a handler exists.
        /// </summary>
        private void OnTWS_DivertCallQueuedByDefaultDeviceCompleted(object state) {
            if ((this.TWS_DivertCallQueuedByDefaultDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_DivertCallQueuedByDefaultDeviceCompleted(this, new TWS_DivertCallQueuedByDefaultDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the three-argument overload.
        /// </summary>
        public void TWS_DivertCallQueuedByDefaultDeviceAsync(string tokenGuid, string szTo) {
            this.TWS_DivertCallQueuedByDefaultDeviceAsync(tokenGuid, szTo, null);
        }
        
        /// <summary>
        /// Caches this operation's three delegates before starting the call.
        /// </summary>
        public void TWS_DivertCallQueuedByDefaultDeviceAsync(string tokenGuid, string szTo, object userState) {
            if ((this.onBeginTWS_DivertCallQueuedByDefaultDeviceDelegate == null)) {
                this.onBeginTWS_DivertCallQueuedByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_DivertCallQueuedByDefaultDevice);
            }
            if ((this.onEndTWS_DivertCallQueuedByDefaultDeviceDelegate == null)) {
                this.onEndTWS_DivertCallQueuedByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_DivertCallQueuedByDefaultDevice);
            }
            if ((this.onTWS_DivertCallQueuedByDefaultDeviceCompletedDelegate == null)) {
                this.onTWS_DivertCallQueuedByDefaultDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_DivertCallQueuedByDefaultDeviceCompleted);
            }
            // Two arguments are packed, matching the two indexes read back.
            base.InvokeAsync(this.onBeginTWS_DivertCallQueuedByDefaultDeviceDelegate, new object[] {
                        tokenGuid,
                        szTo}, this.onEndTWS_DivertCallQueuedByDefaultDeviceDelegate, this.onTWS_DivertCallQueuedByDefaultDeviceCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Four strings in the same order as TWS_DivertCall, but a different service operation. It
        /// returns the int reply.
        /// </summary>
        public int TWS_DivertQueueCall(string tokenGuid, string szCall, string szDevice, string szTo) {
            return base.Channel.TWS_DivertQueueCall(tokenGuid, szCall, szDevice, szTo);
        }
        
        /// <summary>
        /// Asynchronous start of TWS_DivertQueueCall.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_DivertQueueCall(string tokenGuid, string szCall, string szDevice, string szTo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_DivertQueueCall(tokenGuid, szCall, szDevice, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// Collects the int reply for the Begin call, or throws its error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_DivertQueueCall(System.IAsyncResult result) {
            return base.Channel.EndTWS_DivertQueueCall(result);
        }
        
        /// <summary>
        /// Indexes 0 to 3 map to tokenGuid, szCall, szDevice and szTo.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_DivertQueueCall(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szCall = ((string)(inValues[1]));
            string szDevice = ((string)(inValues[2]));
            string szTo = ((string)(inValues[3]));
            return this.BeginTWS_DivertQueueCall(tokenGuid, szCall, szDevice, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the reply into the array InvokeAsync carries to the completed args.
        /// </summary>
        private object[] OnEndTWS_DivertQueueCall(System.IAsyncResult result) {
            int retVal = this.EndTWS_DivertQueueCall(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_DivertQueueCallCompleted with the outcome when handlers are attached.
        /// </summary>
        private void OnTWS_DivertQueueCallCompleted(object state) {
            if ((this.TWS_DivertQueueCallCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_DivertQueueCallCompleted(this, new TWS_DivertQueueCallCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that supplies a null userState.
        /// </summary>
        public void TWS_DivertQueueCallAsync(string tokenGuid, string szCall, string szDevice, string szTo) {
            this.TWS_DivertQueueCallAsync(tokenGuid, szCall, szDevice, szTo, null);
        }
        
        /// <summary>
        /// Lazily creates the three delegates for this operation, then starts it.
        /// </summary>
        public void TWS_DivertQueueCallAsync(string tokenGuid, string szCall, string szDevice, string szTo, object userState) {
            if ((this.onBeginTWS_DivertQueueCallDelegate == null)) {
                this.onBeginTWS_DivertQueueCallDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_DivertQueueCall);
            }
            if ((this.onEndTWS_DivertQueueCallDelegate == null)) {
                this.onEndTWS_DivertQueueCallDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_DivertQueueCall);
            }
            if ((this.onTWS_DivertQueueCallCompletedDelegate == null)) {
                this.onTWS_DivertQueueCallCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_DivertQueueCallCompleted);
            }
            // The argument order must match OnBeginTWS_DivertQueueCall.
            base.InvokeAsync(this.onBeginTWS_DivertQueueCallDelegate, new object[] {
                        tokenGuid,
                        szCall,
                        szDevice,
                        szTo}, this.onEndTWS_DivertQueueCallDelegate, this.onTWS_DivertQueueCallCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends tokenGuid, szCall and szDevice and returns the service's int reply.
        /// </summary>
        public int TWS_HoldCall(string tokenGuid, string szCall, string szDevice) {
            return base.Channel.TWS_HoldCall(tokenGuid, szCall, szDevice);
        }
        
        /// <summary>
        /// Starts TWS_HoldCall without blocking. It pairs with EndTWS_HoldCall.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_HoldCall(string tokenGuid, string szCall, string szDevice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_HoldCall(tokenGuid, szCall, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// Completes TWS_HoldCall and rethrows any error from the operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_HoldCall(System.IAsyncResult result) {
            return base.Channel.EndTWS_HoldCall(result);
        }
        
        /// <summary>
        /// Index 0 is tokenGuid, 1 is szCall and 2 is szDevice.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_HoldCall(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szCall = ((string)(inValues[1]));
            string szDevice = ((string)(inValues[2]));
            return this.BeginTWS_HoldCall(tokenGuid, szCall, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the reply into the single-element output array.
        /// </summary>
        private object[] OnEndTWS_HoldCall(System.IAsyncResult result) {
            int retVal = this.EndTWS_HoldCall(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_HoldCallCompleted with the copied outcome when handlers are attached.
        /// </summary>
        private void OnTWS_HoldCallCompleted(object state) {
            if ((this.TWS_HoldCallCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_HoldCallCompleted(this, new TWS_HoldCallCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the four-argument overload, which takes tokenGuid, szCall and
        /// szDevice in that order.
        /// </summary>
        public void TWS_HoldCallAsync(string tokenGuid, string szCall, string szDevice) {
            this.TWS_HoldCallAsync(tokenGuid, szCall, szDevice, null);
        }
    }
}
