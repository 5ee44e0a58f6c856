/*
 * Wraps the toolkit service's hold, active-hold and intercept operations for callers on a WCF
 * ClientBase channel, in three styles per operation. The synchronous and Begin/End methods forward
 * straight to base.Channel. The event-based *Async methods lazily create three delegates per
 * operation and cache them in instance fields. They then hand ClientBase.InvokeAsync an object[]
 * of arguments: the OnBegin handler unpacks that array by position, the OnEnd handler wraps the
 * int reply in a one-element array, and the OnCompleted handler raises the matching Completed
 * event.
 */
namespace SytaTec {
    using System;
    
    
    public partial class ToolkitWebSvcClient : System.ServiceModel.ClientBase<IToolkitWebSvc>, IToolkitWebSvc {
        
        /// <summary>
        /// The three strings go into the argument array in the order tokenGuid, szCall, szDevice,
        /// so the begin delegate must read them back at indices 0, 1 and 2 in that same order.
        /// </summary>
        public void TWS_HoldCallAsync(string tokenGuid, string szCall, string szDevice, object userState) {
            if ((this.onBeginTWS_HoldCallDelegate == null)) {
                this.onBeginTWS_HoldCallDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_HoldCall);
            }
            if ((this.onEndTWS_HoldCallDelegate == null)) {
                this.onEndTWS_HoldCallDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_HoldCall);
            }
            if ((this.onTWS_HoldCallCompletedDelegate == null)) {
                this.onTWS_HoldCallCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_HoldCallCompleted);
            }
            // ClientBase.InvokeAsync starts the call through the begin delegate and collects the
            // reply through the end delegate. It then posts the completed callback through the
            // synchronization context captured for this operation, so handlers run on the caller's
            // context where one exists, such as a UI thread.
            base.InvokeAsync(this.onBeginTWS_HoldCallDelegate, new object[] {
                        tokenGuid,
                        szCall,
                        szDevice}, this.onEndTWS_HoldCallDelegate, this.onTWS_HoldCallCompletedDelegate, userState);
        }

        /// <summary>
        /// This blocks until the service replies and returns the service's int unchanged.
        /// </summary>
        public int TWS_HoldCallActive(string tokenGuid, string szDevice) {
            return base.Channel.TWS_HoldCallActive(tokenGuid, szDevice);
        }
        
        /// <summary>
        /// The Advanced browsable state hides this from IntelliSense by default. It is the raw APM
        /// pair that the OnBegin/OnEnd handlers below build on, and every IAsyncResult it returns
        /// must later be passed to EndTWS_HoldCallActive.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_HoldCallActive(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_HoldCallActive(tokenGuid, szDevice, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_HoldCallActive(System.IAsyncResult result) {
            return base.Channel.EndTWS_HoldCallActive(result);
        }
        
        /// <summary>
        /// Indices must match the array built in TWS_HoldCallActiveAsync: slot 0 is the token and
        /// slot 1 the device. Both are strings, so swapping them would fail no cast and would
        /// silently send the wrong values.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_HoldCallActive(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            return this.BeginTWS_HoldCallActive(tokenGuid, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the int reply into a one-element array, because InvokeAsyncCompletedEventArgs
        /// carries results as object[]. For example, a reply of 1 becomes Results = { 1 }.
        /// </summary>
        private object[] OnEndTWS_HoldCallActive(System.IAsyncResult result) {
            int retVal = this.EndTWS_HoldCallActive(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// If no handler is subscribed, the completion is dropped, but the service call has still
        /// run.
        /// </summary>
        private void OnTWS_HoldCallActiveCompleted(object state) {
            if ((this.TWS_HoldCallActiveCompleted != null)) {
                // The state posted by InvokeAsync is always this args type. Error, Cancelled and
                // UserState are copied as they are, so a failed call reaches subscribers through
                // Error rather than as a thrown exception.
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_HoldCallActiveCompleted(this, new TWS_HoldCallActiveCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passing null as userState means this call cannot be told apart from others in the
        /// Completed event by its state.
        /// </summary>
        public void TWS_HoldCallActiveAsync(string tokenGuid, string szDevice) {
            this.TWS_HoldCallActiveAsync(tokenGuid, szDevice, null);
        }
        
        /// <summary>
        /// Each call reuses the same three cached delegates, so concurrent calls are told apart
        /// only by the userState carried into the event args.
        /// </summary>
        public void TWS_HoldCallActiveAsync(string tokenGuid, string szDevice, object userState) {
            // The delegates are created on the first call only and kept for every later call on
            // this instance.
            if ((this.onBeginTWS_HoldCallActiveDelegate == null)) {
                this.onBeginTWS_HoldCallActiveDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_HoldCallActive);
            }
            if ((this.onEndTWS_HoldCallActiveDelegate == null)) {
                this.onEndTWS_HoldCallActiveDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_HoldCallActive);
            }
            if ((this.onTWS_HoldCallActiveCompletedDelegate == null)) {
                this.onTWS_HoldCallActiveCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_HoldCallActiveCompleted);
            }
            // The two-element array here, in the order tokenGuid then szDevice, is the exact
            // layout that OnBeginTWS_HoldCallActive indexes.
            base.InvokeAsync(this.onBeginTWS_HoldCallActiveDelegate, new object[] {
                        tokenGuid,
                        szDevice}, this.onEndTWS_HoldCallActiveDelegate, this.onTWS_HoldCallActiveCompletedDelegate, userState);
        }

        
        /// <summary>
        /// Takes only the token, with no device argument, and returns the service's int as is.
        /// </summary>
        public int TWS_HoldCallActiveByDefaultDevice(string tokenGuid) {
            return base.Channel.TWS_HoldCallActiveByDefaultDevice(tokenGuid);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_HoldCallActiveByDefaultDevice(string tokenGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_HoldCallActiveByDefaultDevice(tokenGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_HoldCallActiveByDefaultDevice(System.IAsyncResult result) {
            return base.Channel.EndTWS_HoldCallActiveByDefaultDevice(result);
        }
        
        /// <summary>
        /// Only index 0 is read, matching the single-element array built in
        /// TWS_HoldCallActiveByDefaultDeviceAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_HoldCallActiveByDefaultDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            return this.BeginTWS_HoldCallActiveByDefaultDevice(tokenGuid, callback, asyncState);
        }
        
        /// <summary>
        /// As with the other End handlers, the int reply is wrapped so it reaches the event args as
        /// Results[0].
        /// </summary>
        private object[] OnEndTWS_HoldCallActiveByDefaultDevice(System.IAsyncResult result) {
            int retVal = this.EndTWS_HoldCallActiveByDefaultDevice(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The cast and event-args construction follow the same path as the other operations and
        /// differ only in the args type raised.
        /// </summary>
        private void OnTWS_HoldCallActiveByDefaultDeviceCompleted(object state) {
            if ((this.TWS_HoldCallActiveByDefaultDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_HoldCallActiveByDefaultDeviceCompleted(this, new TWS_HoldCallActiveByDefaultDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState to the overload that does the work.
        /// </summary>
        public void TWS_HoldCallActiveByDefaultDeviceAsync(string tokenGuid) {
            this.TWS_HoldCallActiveByDefaultDeviceAsync(tokenGuid, null);
        }
        
        /// <summary>
        /// The argument array holds just tokenGuid, so the begin handler's index 0 is its only
        /// slot.
        /// </summary>
        public void TWS_HoldCallActiveByDefaultDeviceAsync(string tokenGuid, object userState) {
            if ((this.onBeginTWS_HoldCallActiveByDefaultDeviceDelegate == null)) {
                this.onBeginTWS_HoldCallActiveByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_HoldCallActiveByDefaultDevice);
            }
            if ((this.onEndTWS_HoldCallActiveByDefaultDeviceDelegate == null)) {
                this.onEndTWS_HoldCallActiveByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_HoldCallActiveByDefaultDevice);
            }
            if ((this.onTWS_HoldCallActiveByDefaultDeviceCompletedDelegate == null)) {
                this.onTWS_HoldCallActiveByDefaultDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_HoldCallActiveByDefaultDeviceCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_HoldCallActiveByDefaultDeviceDelegate, new object[] {
                        tokenGuid}, this.onEndTWS_HoldCallActiveByDefaultDeviceDelegate, this.onTWS_HoldCallActiveByDefaultDeviceCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the token, the device and the target szTo in one call and returns the service's
        /// int unchanged.
        /// </summary>
        public int TWS_InterceptCall(string tokenGuid, string szDevice, string szTo) {
            return base.Channel.TWS_InterceptCall(tokenGuid, szDevice, szTo);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_InterceptCall(string tokenGuid, string szDevice, string szTo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_InterceptCall(tokenGuid, szDevice, szTo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_InterceptCall(System.IAsyncResult result) {
            return base.Channel.EndTWS_InterceptCall(result);
        }
        
        /// <summary>
        /// Slots 0, 1 and 2 must line up with tokenGuid, szDevice and szTo in the array built by
        /// TWS_InterceptCallAsync. Because all three are strings, reordering either side would
        /// compile and run while sending the wrong values.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_InterceptCall(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            string szTo = ((string)(inValues[2]));
            return this.BeginTWS_InterceptCall(tokenGuid, szDevice, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the int reply so the completed handler can pass it on inside Results.
        /// </summary>
        private object[] OnEndTWS_InterceptCall(System.IAsyncResult result) {
            int retVal = this.EndTWS_InterceptCall(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_InterceptCallCompleted through the posted context, and only when at least one
        /// handler is attached.
        /// </summary>
        private void OnTWS_InterceptCallCompleted(object state) {
            if ((this.TWS_InterceptCallCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_InterceptCallCompleted(this, new TWS_InterceptCallCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_InterceptCallAsync(string tokenGuid, string szDevice, string szTo) {
            this.TWS_InterceptCallAsync(tokenGuid, szDevice, szTo, null);
        }
        
        /// <summary>
        /// Builds the delegates on the first call, then starts the call through InvokeAsync with a
        /// three-element argument array.
        /// </summary>
        public void TWS_InterceptCallAsync(string tokenGuid, string szDevice, string szTo, object userState) {
            if ((this.onBeginTWS_InterceptCallDelegate == null)) {
                this.onBeginTWS_InterceptCallDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_InterceptCall);
            }
            if ((this.onEndTWS_InterceptCallDelegate == null)) {
                this.onEndTWS_InterceptCallDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_InterceptCall);
            }
            if ((this.onTWS_InterceptCallCompletedDelegate == null)) {
                this.onTWS_InterceptCallCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_InterceptCallCompleted);
            }
            // The array order here, tokenGuid, szDevice, szTo, is the contract that
            // OnBeginTWS_InterceptCall reads back by index.
            base.InvokeAsync(this.onBeginTWS_InterceptCallDelegate, new object[] {
                        tokenGuid,
                        szDevice,
                        szTo}, this.onEndTWS_InterceptCallDelegate, this.onTWS_InterceptCallCompletedDelegate, userState);
        }
    }
}
