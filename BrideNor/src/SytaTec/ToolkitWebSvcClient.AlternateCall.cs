/*
 * Lets callers invoke a set of remote operations (resetting a device monitor, registering and
 * unregistering a virtual SIP device, sending DTMF on an active call, accepting an offered call,
 * alternating calls, and reading a bis number) through the WCF channel that ClientBase supplies.
 * Each operation can be called three ways: a blocking call on base.Channel, a Begin/End pair in
 * the IAsyncResult pattern, and an event-based XAsync method. The event path starts in XAsync,
 * which caches three delegates in per-operation fields and hands an argument array to
 * ClientBase.InvokeAsync. InvokeAsync then runs OnBeginX to unpack the array and call BeginX, runs
 * OnEndX to call EndX and box the reply, and posts OnXCompleted, which raises the XCompleted
 * event. The order in which XAsync fills the array must match the indices that OnBeginX reads.
 */
namespace SytaTec {
    using System;
    
    
    public partial class ToolkitWebSvcClient : System.ServiceModel.ClientBase<IToolkitWebSvc>, IToolkitWebSvc {
        /// <summary>
        /// InvokeAsync calls this with the array built in TWS_WebResetDeviceMonitorAsync. Index 0
        /// holds the token and index 1 holds the device. Both are strings, so swapping the order in
        /// either place still compiles but sends the arguments in each other's slot. A null element
        /// passes the cast unchanged.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_WebResetDeviceMonitor(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            return this.BeginTWS_WebResetDeviceMonitor(tokenGuid, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// InvokeAsync calls this once the Begin call finishes. The int reply goes into a
        /// one-element array, which becomes the Results of the completion args. If
        /// EndTWS_WebResetDeviceMonitor throws, for example on a service fault, InvokeAsync catches
        /// the exception and reports it through Error, so the Async caller never sees it thrown.
        /// </summary>
        private object[] OnEndTWS_WebResetDeviceMonitor(System.IAsyncResult result) {
            int retVal = this.EndTWS_WebResetDeviceMonitor(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// InvokeAsync posts this through the SynchronizationContext captured when the call
        /// started, so on a UI thread the handler runs back on that thread. When no handler is
        /// subscribed, the result and any error are dropped without notice. The state argument is
        /// the InvokeAsyncCompletedEventArgs that InvokeAsync built, and it is repackaged into the
        /// operation's typed event args.
        /// </summary>
        private void OnTWS_WebResetDeviceMonitorCompleted(object state) {
            if ((this.TWS_WebResetDeviceMonitorCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_WebResetDeviceMonitorCompleted(this, new TWS_WebResetDeviceMonitorCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState, so a handler cannot use UserState to
        /// tell apart overlapping calls started this way.
        /// </summary>
        public void TWS_WebResetDeviceMonitorAsync(string tokenGuid, string szDevice) {
            this.TWS_WebResetDeviceMonitorAsync(tokenGuid, szDevice, null);
        }
        
        /// <summary>
        /// Each delegate is created only while its field is null, so later calls on the same client
        /// instance reuse the same three delegates. userState comes back unchanged in the
        /// completion args, and callers can use it to match a completion to the call that started
        /// it.
        /// </summary>
        public void TWS_WebResetDeviceMonitorAsync(string tokenGuid, string szDevice, object userState) {
            if ((this.onBeginTWS_WebResetDeviceMonitorDelegate == null)) {
                this.onBeginTWS_WebResetDeviceMonitorDelegate = new BeginOperationDelegate(this.OnBeginTWS_WebResetDeviceMonitor);
            }
            if ((this.onEndTWS_WebResetDeviceMonitorDelegate == null)) {
                this.onEndTWS_WebResetDeviceMonitorDelegate = new EndOperationDelegate(this.OnEndTWS_WebResetDeviceMonitor);
            }
            if ((this.onTWS_WebResetDeviceMonitorCompletedDelegate == null)) {
                this.onTWS_WebResetDeviceMonitorCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_WebResetDeviceMonitorCompleted);
            }
            // The array order {tokenGuid, szDevice} sets the indices that
            // OnBeginTWS_WebResetDeviceMonitor reads. This call returns before the service
            // replies.
            base.InvokeAsync(this.onBeginTWS_WebResetDeviceMonitorDelegate, new object[] {
                        tokenGuid,
                        szDevice}, this.onEndTWS_WebResetDeviceMonitorDelegate, this.onTWS_WebResetDeviceMonitorCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks until the service replies and returns its int result. Communication failures and
        /// faults surface as exceptions thrown from the channel rather than as a return value.
        /// </summary>
        public int TWS_WebRegisterVirtualSip(string tokenGuid, string szApp, string szDevice) {
            return base.Channel.TWS_WebRegisterVirtualSip(tokenGuid, szApp, szDevice);
        }
        
        /// <summary>
        /// EditorBrowsableState.Advanced hides this member from IntelliSense unless advanced
        /// members are shown. The call forwards the three strings and the callback straight to the
        /// channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_WebRegisterVirtualSip(string tokenGuid, string szApp, string szDevice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_WebRegisterVirtualSip(tokenGuid, szApp, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// Takes the IAsyncResult returned by BeginTWS_WebRegisterVirtualSip. This call blocks if
        /// the operation has not finished yet, and it rethrows any failure that occurred during the
        /// call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_WebRegisterVirtualSip(System.IAsyncResult result) {
            return base.Channel.EndTWS_WebRegisterVirtualSip(result);
        }
        
        /// <summary>
        /// Reads three strings from the array built in TWS_WebRegisterVirtualSipAsync. Index 0 is
        /// the token, 1 the app and 2 the device, and these must stay aligned with that array.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_WebRegisterVirtualSip(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szApp = ((string)(inValues[1]));
            string szDevice = ((string)(inValues[2]));
            return this.BeginTWS_WebRegisterVirtualSip(tokenGuid, szApp, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the int reply as {retVal}, the single Results entry that the completed event args
        /// are built from.
        /// </summary>
        private object[] OnEndTWS_WebRegisterVirtualSip(System.IAsyncResult result) {
            int retVal = this.EndTWS_WebRegisterVirtualSip(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_WebRegisterVirtualSipCompleted only when a handler is attached. Error and
        /// Cancelled are copied from InvokeAsync's args unchanged, so a handler should check Error
        /// before reading the result.
        /// </summary>
        private void OnTWS_WebRegisterVirtualSipCompleted(object state) {
            if ((this.TWS_WebRegisterVirtualSipCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_WebRegisterVirtualSipCompleted(this, new TWS_WebRegisterVirtualSipCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void TWS_WebRegisterVirtualSipAsync(string tokenGuid, string szApp, string szDevice) {
            this.TWS_WebRegisterVirtualSipAsync(tokenGuid, szApp, szDevice, null);
        }
        
        /// <summary>
        /// The three delegate fields are filled on first use and kept for the life of the client
        /// instance.
        /// </summary>
        public void TWS_WebRegisterVirtualSipAsync(string tokenGuid, string szApp, string szDevice, object userState) {
            if ((this.onBeginTWS_WebRegisterVirtualSipDelegate == null)) {
                this.onBeginTWS_WebRegisterVirtualSipDelegate = new BeginOperationDelegate(this.OnBeginTWS_WebRegisterVirtualSip);
            }
            if ((this.onEndTWS_WebRegisterVirtualSipDelegate == null)) {
                this.onEndTWS_WebRegisterVirtualSipDelegate = new EndOperationDelegate(this.OnEndTWS_WebRegisterVirtualSip);
            }
            if ((this.onTWS_WebRegisterVirtualSipCompletedDelegate == null)) {
                this.onTWS_WebRegisterVirtualSipCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_WebRegisterVirtualSipCompleted);
            }
            // The array order {tokenGuid, szApp, szDevice} is what
            // OnBeginTWS_WebRegisterVirtualSip unpacks by index.
            base.InvokeAsync(this.onBeginTWS_WebRegisterVirtualSipDelegate, new object[] {
                        tokenGuid,
                        szApp,
                        szDevice}, this.onEndTWS_WebRegisterVirtualSipDelegate, this.onTWS_WebRegisterVirtualSipCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Synchronous counterpart of the register call with the same argument list. It returns the
        /// service's int directly and throws on channel or service failure.
        /// </summary>
        public int TWS_WebUnRegisterVirtualSip(string tokenGuid, string szApp, string szDevice) {
            return base.Channel.TWS_WebUnRegisterVirtualSip(tokenGuid, szApp, szDevice);
        }
        
        /// <summary>
        /// Hidden from IntelliSense by the Advanced browsable state. The caller must later pass the
        /// returned IAsyncResult to EndTWS_WebUnRegisterVirtualSip to obtain the result.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_WebUnRegisterVirtualSip(string tokenGuid, string szApp, string szDevice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_WebUnRegisterVirtualSip(tokenGuid, szApp, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call started by BeginTWS_WebUnRegisterVirtualSip, returning its int or
        /// rethrowing its failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_WebUnRegisterVirtualSip(System.IAsyncResult result) {
            return base.Channel.EndTWS_WebUnRegisterVirtualSip(result);
        }
        
        /// <summary>
        /// Unpacks the token, app and device at indices 0, 1 and 2, matching the order in
        /// TWS_WebUnRegisterVirtualSipAsync. An array that is too short would throw
        /// IndexOutOfRangeException here.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_WebUnRegisterVirtualSip(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szApp = ((string)(inValues[1]));
            string szDevice = ((string)(inValues[2]));
            return this.BeginTWS_WebUnRegisterVirtualSip(tokenGuid, szApp, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the int reply into a one-element array for InvokeAsync.
        /// </summary>
        private object[] OnEndTWS_WebUnRegisterVirtualSip(System.IAsyncResult result) {
            int retVal = this.EndTWS_WebUnRegisterVirtualSip(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Converts the generic completion args into TWS_WebUnRegisterVirtualSipCompletedEventArgs
        /// and raises the event on the captured context, if any handler is subscribed.
        /// </summary>
        private void OnTWS_WebUnRegisterVirtualSipCompleted(object state) {
            if ((this.TWS_WebUnRegisterVirtualSipCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_WebUnRegisterVirtualSipCompleted(this, new TWS_WebUnRegisterVirtualSipCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without userState; it forwards null.
        /// </summary>
        public void TWS_WebUnRegisterVirtualSipAsync(string tokenGuid, string szApp, string szDevice) {
            this.TWS_WebUnRegisterVirtualSipAsync(tokenGuid, szApp, szDevice, null);
        }
        
        /// <summary>
        /// Lazily builds and caches the begin, end and completion delegates, then starts the call
        /// without waiting for the reply.
        /// </summary>
        public void TWS_WebUnRegisterVirtualSipAsync(string tokenGuid, string szApp, string szDevice, object userState) {
            if ((this.onBeginTWS_WebUnRegisterVirtualSipDelegate == null)) {
                this.onBeginTWS_WebUnRegisterVirtualSipDelegate = new BeginOperationDelegate(this.OnBeginTWS_WebUnRegisterVirtualSip);
            }
            if ((this.onEndTWS_WebUnRegisterVirtualSipDelegate == null)) {
                this.onEndTWS_WebUnRegisterVirtualSipDelegate = new EndOperationDelegate(this.OnEndTWS_WebUnRegisterVirtualSip);
            }
            if ((this.onTWS_WebUnRegisterVirtualSipCompletedDelegate == null)) {
                this.onTWS_WebUnRegisterVirtualSipCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_WebUnRegisterVirtualSipCompleted);
            }
            // The element order here must match the indices read in
            // OnBeginTWS_WebUnRegisterVirtualSip.
            base.InvokeAsync(this.onBeginTWS_WebUnRegisterVirtualSipDelegate, new object[] {
                        tokenGuid,
                        szApp,
                        szDevice}, this.onEndTWS_WebUnRegisterVirtualSipDelegate, this.onTWS_WebUnRegisterVirtualSipCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Passes the device and the DTMF string to the service as given; this client does no
        /// checking of either. It blocks until the int reply arrives.
        /// </summary>
        public int TWS_ActionSendDTMFActiveCall(string tokenGuid, string szDevice, string szDTMF) {
            return base.Channel.TWS_ActionSendDTMFActiveCall(tokenGuid, szDevice, szDTMF);
        }
        
        /// <summary>
        /// Starts the DTMF send without blocking and forwards the callback and asyncState to the
        /// channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_ActionSendDTMFActiveCall(string tokenGuid, string szDevice, string szDTMF, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ActionSendDTMFActiveCall(tokenGuid, szDevice, szDTMF, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the int reply of the DTMF send that the given IAsyncResult refers to.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_ActionSendDTMFActiveCall(System.IAsyncResult result) {
            return base.Channel.EndTWS_ActionSendDTMFActiveCall(result);
        }
        
        /// <summary>
        /// Index 1 is the device and index 2 is the DTMF string, matching the array in
        /// TWS_ActionSendDTMFActiveCallAsync. Reordering either side would send the digits as the
        /// device name.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_ActionSendDTMFActiveCall(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            string szDTMF = ((string)(inValues[2]));
            return this.BeginTWS_ActionSendDTMFActiveCall(tokenGuid, szDevice, szDTMF, callback, asyncState);
        }
        
        /// <summary>
        /// Places the int reply in the Results array that the completed event args are built from.
        /// </summary>
        private object[] OnEndTWS_ActionSendDTMFActiveCall(System.IAsyncResult result) {
            int retVal = this.EndTWS_ActionSendDTMFActiveCall(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_ActionSendDTMFActiveCallCompleted with the Results, Error, Cancelled and
        /// UserState taken from InvokeAsync. Nothing happens when no handler is attached.
        /// </summary>
        private void OnTWS_ActionSendDTMFActiveCallCompleted(object state) {
            if ((this.TWS_ActionSendDTMFActiveCallCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_ActionSendDTMFActiveCallCompleted(this, new TWS_ActionSendDTMFActiveCallCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with userState set to null.
        /// </summary>
        public void TWS_ActionSendDTMFActiveCallAsync(string tokenGuid, string szDevice, string szDTMF) {
            this.TWS_ActionSendDTMFActiveCallAsync(tokenGuid, szDevice, szDTMF, null);
        }
        
        /// <summary>
        /// Reuses the cached delegates after the first call on this instance.
        /// </summary>
        public void TWS_ActionSendDTMFActiveCallAsync(string tokenGuid, string szDevice, string szDTMF, object userState) {
            if ((this.onBeginTWS_ActionSendDTMFActiveCallDelegate == null)) {
                this.onBeginTWS_ActionSendDTMFActiveCallDelegate = new BeginOperationDelegate(this.OnBeginTWS_ActionSendDTMFActiveCall);
            }
            if ((this.onEndTWS_ActionSendDTMFActiveCallDelegate == null)) {
                this.onEndTWS_ActionSendDTMFActiveCallDelegate = new EndOperationDelegate(this.OnEndTWS_ActionSendDTMFActiveCall);
            }
            if ((this.onTWS_ActionSendDTMFActiveCallCompletedDelegate == null)) {
                this.onTWS_ActionSendDTMFActiveCallCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_ActionSendDTMFActiveCallCompleted);
            }
            // The array order {tokenGuid, szDevice, szDTMF} defines the slots that
            // OnBeginTWS_ActionSendDTMFActiveCall reads.
            base.InvokeAsync(this.onBeginTWS_ActionSendDTMFActiveCallDelegate, new object[] {
                        tokenGuid,
                        szDevice,
                        szDTMF}, this.onEndTWS_ActionSendDTMFActiveCallDelegate, this.onTWS_ActionSendDTMFActiveCallCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Here the call identifier comes before the device, which is the reverse of the
        /// device-first order in the DTMF operation. Callers must follow this signature exactly
        /// because both parameters are strings.
        /// </summary>
        public int TWS_AcceptOfferingCall(string tokenGuid, string szCall, string szDevice) {
            return base.Channel.TWS_AcceptOfferingCall(tokenGuid, szCall, szDevice);
        }
        
        /// <summary>
        /// Hidden from IntelliSense by the Advanced browsable state. It forwards szCall and
        /// szDevice to the channel in the same order.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_AcceptOfferingCall(string tokenGuid, string szCall, string szDevice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_AcceptOfferingCall(tokenGuid, szCall, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the accept call and returns the int from the service.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_AcceptOfferingCall(System.IAsyncResult result) {
            return base.Channel.EndTWS_AcceptOfferingCall(result);
        }
        
        /// <summary>
        /// Index 1 is the call and index 2 is the device, matching the array in
        /// TWS_AcceptOfferingCallAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_AcceptOfferingCall(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szCall = ((string)(inValues[1]));
            string szDevice = ((string)(inValues[2]));
            return this.BeginTWS_AcceptOfferingCall(tokenGuid, szCall, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the int result as the only element of the Results array.
        /// </summary>
        private object[] OnEndTWS_AcceptOfferingCall(System.IAsyncResult result) {
            int retVal = this.EndTWS_AcceptOfferingCall(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds TWS_AcceptOfferingCallCompletedEventArgs from InvokeAsync's args and raises the
        /// event when subscribed.
        /// </summary>
        private void OnTWS_AcceptOfferingCallCompleted(object state) {
            if ((this.TWS_AcceptOfferingCallCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_AcceptOfferingCallCompleted(this, new TWS_AcceptOfferingCallCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void TWS_AcceptOfferingCallAsync(string tokenGuid, string szCall, string szDevice) {
            this.TWS_AcceptOfferingCallAsync(tokenGuid, szCall, szDevice, null);
        }
        
        /// <summary>
        /// Creates the three delegates only once per client instance and then queues the call.
        /// </summary>
        public void TWS_AcceptOfferingCallAsync(string tokenGuid, string szCall, string szDevice, object userState) {
            if ((this.onBeginTWS_AcceptOfferingCallDelegate == null)) {
                this.onBeginTWS_AcceptOfferingCallDelegate = new BeginOperationDelegate(this.OnBeginTWS_AcceptOfferingCall);
            }
            if ((this.onEndTWS_AcceptOfferingCallDelegate == null)) {
                this.onEndTWS_AcceptOfferingCallDelegate = new EndOperationDelegate(this.OnEndTWS_AcceptOfferingCall);
            }
            if ((this.onTWS_AcceptOfferingCallCompletedDelegate == null)) {
                this.onTWS_AcceptOfferingCallCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_AcceptOfferingCallCompleted);
            }
            // The array order {tokenGuid, szCall, szDevice} must match the indices used in
            // OnBeginTWS_AcceptOfferingCall.
            base.InvokeAsync(this.onBeginTWS_AcceptOfferingCallDelegate, new object[] {
                        tokenGuid,
                        szCall,
                        szDevice}, this.onEndTWS_AcceptOfferingCallDelegate, this.onTWS_AcceptOfferingCallCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes two call/device pairs, one for the active call and one for the held call. All five
        /// values are strings, so the compiler cannot catch arguments passed in the wrong slot.
        /// </summary>
        public int TWS_AlternateCall(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev) {
            return base.Channel.TWS_AlternateCall(tokenGuid, szActiveCall, szActiveDev, szHeldCall, szHeldDev);
        }
        
        /// <summary>
        /// Forwards all five strings, plus the callback and state, to the channel in the same
        /// order.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_AlternateCall(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_AlternateCall(tokenGuid, szActiveCall, szActiveDev, szHeldCall, szHeldDev, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the int reply of the alternate call that the given IAsyncResult refers to.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_AlternateCall(System.IAsyncResult result) {
            return base.Channel.EndTWS_AlternateCall(result);
        }
        
        /// <summary>
        /// With an array such as {token, activeCall, activeDev, heldCall, heldDev}, indices 0 to 4
        /// map in order onto the five parameters. An array with fewer than five elements would
        /// throw here when index 4 is read.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_AlternateCall(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szActiveCall = ((string)(inValues[1]));
            string szActiveDev = ((string)(inValues[2]));
            string szHeldCall = ((string)(inValues[3]));
            string szHeldDev = ((string)(inValues[4]));
            return this.BeginTWS_AlternateCall(tokenGuid, szActiveCall, szActiveDev, szHeldCall, szHeldDev, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the int reply as the single Results entry.
        /// </summary>
        private object[] OnEndTWS_AlternateCall(System.IAsyncResult result) {
            int retVal = this.EndTWS_AlternateCall(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_AlternateCallCompleted on the captured context with the repackaged Results,
        /// Error, Cancelled and UserState.
        /// </summary>
        private void OnTWS_AlternateCallCompleted(object state) {
            if ((this.TWS_AlternateCallCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_AlternateCallCompleted(this, new TWS_AlternateCallCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards all five arguments with a null userState.
        /// </summary>
        public void TWS_AlternateCallAsync(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev) {
            this.TWS_AlternateCallAsync(tokenGuid, szActiveCall, szActiveDev, szHeldCall, szHeldDev, null);
        }
        
        /// <summary>
        /// Creates and caches the delegates, then passes the five arguments to InvokeAsync.
        /// </summary>
        public void TWS_AlternateCallAsync(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev, object userState) {
            if ((this.onBeginTWS_AlternateCallDelegate == null)) {
                this.onBeginTWS_AlternateCallDelegate = new BeginOperationDelegate(this.OnBeginTWS_AlternateCall);
            }
            if ((this.onEndTWS_AlternateCallDelegate == null)) {
                this.onEndTWS_AlternateCallDelegate = new EndOperationDelegate(this.OnEndTWS_AlternateCall);
            }
            if ((this.onTWS_AlternateCallCompletedDelegate == null)) {
                this.onTWS_AlternateCallCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_AlternateCallCompleted);
            }
            // The array's five-element order is the contract with OnBeginTWS_AlternateCall; both
            // must change together.
            base.InvokeAsync(this.onBeginTWS_AlternateCallDelegate, new object[] {
                        tokenGuid,
                        szActiveCall,
                        szActiveDev,
                        szHeldCall,
                        szHeldDev}, this.onEndTWS_AlternateCallDelegate, this.onTWS_AlternateCallCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes only a device, unlike TWS_AlternateCall, which names both calls and both devices.
        /// Returns the service's int.
        /// </summary>
        public int TWS_AlternateCallActive(string tokenGuid, string szDevice) {
            return base.Channel.TWS_AlternateCallActive(tokenGuid, szDevice);
        }
        
        /// <summary>
        /// Starts the device-only alternate call without blocking.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_AlternateCallActive(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_AlternateCallActive(tokenGuid, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// Completes that call and returns its int or rethrows its failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_AlternateCallActive(System.IAsyncResult result) {
            return base.Channel.EndTWS_AlternateCallActive(result);
        }
        
        /// <summary>
        /// Reads the token at index 0 and the device at index 1.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_AlternateCallActive(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            return this.BeginTWS_AlternateCallActive(tokenGuid, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the int reply for InvokeAsync.
        /// </summary>
        private object[] OnEndTWS_AlternateCallActive(System.IAsyncResult result) {
            int retVal = this.EndTWS_AlternateCallActive(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_AlternateCallActiveCompleted only when a handler is present.
        /// </summary>
        private void OnTWS_AlternateCallActiveCompleted(object state) {
            if ((this.TWS_AlternateCallActiveCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_AlternateCallActiveCompleted(this, new TWS_AlternateCallActiveCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void TWS_AlternateCallActiveAsync(string tokenGuid, string szDevice) {
            this.TWS_AlternateCallActiveAsync(tokenGuid, szDevice, null);
        }
        
        /// <summary>
        /// Fills the cached delegates on first use and starts the call.
        /// </summary>
        public void TWS_AlternateCallActiveAsync(string tokenGuid, string szDevice, object userState) {
            if ((this.onBeginTWS_AlternateCallActiveDelegate == null)) {
                this.onBeginTWS_AlternateCallActiveDelegate = new BeginOperationDelegate(this.OnBeginTWS_AlternateCallActive);
            }
            if ((this.onEndTWS_AlternateCallActiveDelegate == null)) {
                this.onEndTWS_AlternateCallActiveDelegate = new EndOperationDelegate(this.OnEndTWS_AlternateCallActive);
            }
            if ((this.onTWS_AlternateCallActiveCompletedDelegate == null)) {
                this.onTWS_AlternateCallActiveCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_AlternateCallActiveCompleted);
            }
            // The array order {tokenGuid, szDevice} is what OnBeginTWS_AlternateCallActive
            // expects.
            base.InvokeAsync(this.onBeginTWS_AlternateCallActiveDelegate, new object[] {
                        tokenGuid,
                        szDevice}, this.onEndTWS_AlternateCallActiveDelegate, this.onTWS_AlternateCallActiveCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends only the token; no device is passed from this client.
        /// </summary>
        public int TWS_AlternateCallActiveByDefaultDevice(string tokenGuid) {
            return base.Channel.TWS_AlternateCallActiveByDefaultDevice(tokenGuid);
        }
        
        /// <summary>
        /// Starts the token-only call and forwards the callback and state to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_AlternateCallActiveByDefaultDevice(string tokenGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_AlternateCallActiveByDefaultDevice(tokenGuid, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the int reply for the IAsyncResult from
        /// BeginTWS_AlternateCallActiveByDefaultDevice.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_AlternateCallActiveByDefaultDevice(System.IAsyncResult result) {
            return base.Channel.EndTWS_AlternateCallActiveByDefaultDevice(result);
        }
        
        /// <summary>
        /// The argument array holds one element, so only index 0 is read.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_AlternateCallActiveByDefaultDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            return this.BeginTWS_AlternateCallActiveByDefaultDevice(tokenGuid, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the int reply in a one-element array.
        /// </summary>
        private object[] OnEndTWS_AlternateCallActiveByDefaultDevice(System.IAsyncResult result) {
            int retVal = this.EndTWS_AlternateCallActiveByDefaultDevice(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Repackages the completion args and raises the event when subscribed.
        /// </summary>
        private void OnTWS_AlternateCallActiveByDefaultDeviceCompleted(object state) {
            if ((this.TWS_AlternateCallActiveByDefaultDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_AlternateCallActiveByDefaultDeviceCompleted(this, new TWS_AlternateCallActiveByDefaultDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with userState set to null.
        /// </summary>
        public void TWS_AlternateCallActiveByDefaultDeviceAsync(string tokenGuid) {
            this.TWS_AlternateCallActiveByDefaultDeviceAsync(tokenGuid, null);
        }
        
        /// <summary>
        /// Caches the delegates on first use, then starts the call with a one-element argument
        /// array.
        /// </summary>
        public void TWS_AlternateCallActiveByDefaultDeviceAsync(string tokenGuid, object userState) {
            if ((this.onBeginTWS_AlternateCallActiveByDefaultDeviceDelegate == null)) {
                this.onBeginTWS_AlternateCallActiveByDefaultDeviceDelegate = new BeginOperationDelegate(this.OnBeginTWS_AlternateCallActiveByDefaultDevice);
            }
            if ((this.onEndTWS_AlternateCallActiveByDefaultDeviceDelegate == null)) {
                this.onEndTWS_AlternateCallActiveByDefaultDeviceDelegate = new EndOperationDelegate(this.OnEndTWS_AlternateCallActiveByDefaultDevice);
            }
            if ((this.onTWS_AlternateCallActiveByDefaultDeviceCompletedDelegate == null)) {
                this.onTWS_AlternateCallActiveByDefaultDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_AlternateCallActiveByDefaultDeviceCompleted);
            }
            // The single-element array matches the one index read in
            // OnBeginTWS_AlternateCallActiveByDefaultDevice.
            base.InvokeAsync(this.onBeginTWS_AlternateCallActiveByDefaultDeviceDelegate, new object[] {
                        tokenGuid}, this.onEndTWS_AlternateCallActiveByDefaultDeviceDelegate, this.onTWS_AlternateCallActiveByDefaultDeviceCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The only operation here that returns a string instead of an int. Whatever string the
        /// channel returns, including null, reaches the caller unchanged.
        /// </summary>
        public string TWS_GetBisNumber(string tokenGuid, string szDevice) {
            return base.Channel.TWS_GetBisNumber(tokenGuid, szDevice);
        }
        
        /// <summary>
        /// Starts the string-returning call without blocking.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetBisNumber(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetBisNumber(tokenGuid, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the string reply; a failure during the call is rethrown here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndTWS_GetBisNumber(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetBisNumber(result);
        }
        
        /// <summary>
        /// Reads the token at index 0 and the device at index 1, matching TWS_GetBisNumberAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_GetBisNumber(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            return this.BeginTWS_GetBisNumber(tokenGuid, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// A null reply still yields a one-element array {null}, so the Results array has length 1
        /// whether or not the string is null.
        /// </summary>
        private object[] OnEndTWS_GetBisNumber(System.IAsyncResult result) {
            string retVal = this.EndTWS_GetBisNumber(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds TWS_GetBisNumberCompletedEventArgs from the completion args and raises the event
        /// if anyone listens.
        /// </summary>
        private void OnTWS_GetBisNumberCompleted(object state) {
            if ((this.TWS_GetBisNumberCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetBisNumberCompleted(this, new TWS_GetBisNumberCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void TWS_GetBisNumberAsync(string tokenGuid, string szDevice) {
            this.TWS_GetBisNumberAsync(tokenGuid, szDevice, null);
        }
        
        /// <summary>
        /// Caches the delegates on the first call and reuses them after that.
        /// </summary>
        public void TWS_GetBisNumberAsync(string tokenGuid, string szDevice, object userState) {
            if ((this.onBeginTWS_GetBisNumberDelegate == null)) {
                this.onBeginTWS_GetBisNumberDelegate = new BeginOperationDelegate(this.OnBeginTWS_GetBisNumber);
            }
            if ((this.onEndTWS_GetBisNumberDelegate == null)) {
                this.onEndTWS_GetBisNumberDelegate = new EndOperationDelegate(this.OnEndTWS_GetBisNumber);
            }
            if ((this.onTWS_GetBisNumberCompletedDelegate == null)) {
                this.onTWS_GetBisNumberCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetBisNumberCompleted);
            }
            // The array order {tokenGuid, szDevice} matches what OnBeginTWS_GetBisNumber unpacks.
            base.InvokeAsync(this.onBeginTWS_GetBisNumberDelegate, new object[] {
                        tokenGuid,
                        szDevice}, this.onEndTWS_GetBisNumberDelegate, this.onTWS_GetBisNumberCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call with the same token and device arguments as TWS_GetBisNumber, but it
        /// returns an int from the service instead of a string.
        /// </summary>
        public int TWS_Bis(string tokenGuid, string szDevice) {
            return base.Channel.TWS_Bis(tokenGuid, szDevice);
        }
    }
}
