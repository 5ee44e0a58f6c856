/*
 * Exposes the service's device query and forwarding operations in three forms each: a blocking
 * call, a Begin/End pair and an event-based Async call. The blocking and Begin/End forms pass
 * their arguments straight to the ClientBase channel. The Async form caches three delegates, packs
 * its arguments into an object array and hands them to ClientBase.InvokeAsync. ClientBase then
 * calls the OnBegin helper, which unpacks the array by position and calls Begin. It calls the
 * OnEnd helper, which wraps End's return value in a one-element array, and finally posts the
 * OnCompleted helper, which raises the operation's Completed event.
 */
namespace SytaTec {
    /// <remarks/>
    public partial class ToolkitWebSvcClient : System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>, SytaTec.IToolkitWebSvc {
        
        /// <summary>
        /// Unpacks the array built by TWS_QueryDeviceAsync by position: indexes 0 and 1 are the two
        /// GUID strings and index 2 must hold a boxed short. Unboxing with (short) throws
        /// InvalidCastException for any other boxed type, an int for example. The asyncState
        /// supplied by InvokeAsync is handed to the Begin call unchanged.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_QueryDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string userGuid = ((string)(inValues[1]));
            short f = ((short)(inValues[2]));
            return this.BeginTWS_QueryDevice(tokenGuid, userGuid, f, callback, asyncState);
        }
        
        /// <summary>
        /// ClientBase calls this once the operation finishes. EndTWS_QueryDevice rethrows any
        /// failure of the call, and ClientBase reports it as the Error of the completed args. On
        /// success the int is boxed into a one-element array, so Results[0] holds it.
        /// </summary>
        private object[] OnEndTWS_QueryDevice(System.IAsyncResult result) {
            int retVal = this.EndTWS_QueryDevice(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs through the SendOrPostCallback that InvokeAsync posts when the call ends. The state
        /// is the InvokeAsyncCompletedEventArgs that ClientBase supplies, so the cast below holds.
        /// With no handler on TWS_QueryDeviceCompleted, the result and any error are dropped
        /// without notice.
        /// </summary>
        private void OnTWS_QueryDeviceCompleted(object state) {
            if ((this.TWS_QueryDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                // Results, Error, Cancelled and UserState are passed across as they are. The typed
                // args therefore see the one-element array built by OnEndTWS_QueryDevice and the
                // userState given to the Async call.
                this.TWS_QueryDeviceCompleted(this, new SytaTec.TWS_QueryDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void TWS_QueryDeviceAsync(string tokenGuid, string userGuid, short f) {
            // Passes a null userState, so completions of overlapping calls made through this
            // overload cannot be told apart by UserState.
            this.TWS_QueryDeviceAsync(tokenGuid, userGuid, f, null);
        }
        
        /// <remarks/>
        public void TWS_QueryDeviceAsync(string tokenGuid, string userGuid, short f, object userState) {
            // The three delegates are created on the first Async call and stored in fields, so
            // later calls reuse them instead of building new ones.
            if ((this.onBeginTWS_QueryDeviceDelegate == null)) {
                this.onBeginTWS_QueryDeviceDelegate = new System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_QueryDevice);
            }
            if ((this.onEndTWS_QueryDeviceDelegate == null)) {
                this.onEndTWS_QueryDeviceDelegate = new System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_QueryDevice);
            }
            if ((this.onTWS_QueryDeviceCompletedDelegate == null)) {
                this.onTWS_QueryDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_QueryDeviceCompleted);
            }
            // InvokeAsync starts the call and returns without waiting. The order tokenGuid,
            // userGuid, f must stay in step with the indexes read in OnBeginTWS_QueryDevice.
            // Because f is typed short here, it boxes as the short that the unboxing cast there
            // requires.
            this.InvokeAsync(this.onBeginTWS_QueryDeviceDelegate, new object[] {
                        tokenGuid,
                        userGuid,
                        f}, this.onEndTWS_QueryDeviceDelegate, this.onTWS_QueryDeviceCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public DorsaLix.CForwardInfo TWS_QueryDeviceForwardInfo(string tokenGuid, string userGuid) {
            // Blocking call on the channel that ClientBase keeps for this client. It returns only
            // when the reply arrives, and a failed call surfaces as an exception here.
            return base.Channel.TWS_QueryDeviceForwardInfo(tokenGuid, userGuid);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_QueryDeviceForwardInfo(string tokenGuid, string userGuid, System.AsyncCallback callback, object asyncState) {
            // Starts the same operation without blocking. The callback fires when the reply is
            // ready, and asyncState is carried in the returned IAsyncResult. The EditorBrowsable
            // Advanced attribute only hides the method from default IntelliSense listings.
            return base.Channel.BeginTWS_QueryDeviceForwardInfo(tokenGuid, userGuid, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CForwardInfo EndTWS_QueryDeviceForwardInfo(System.IAsyncResult result) {
            // Takes the IAsyncResult returned by BeginTWS_QueryDeviceForwardInfo. It blocks if the
            // call is still running, then returns the CForwardInfo or rethrows the call's failure.
            return base.Channel.EndTWS_QueryDeviceForwardInfo(result);
        }
        
        /// <summary>
        /// Reads the two-slot array from TWS_QueryDeviceForwardInfoAsync: index 0 is tokenGuid and
        /// index 1 is userGuid. Both casts are to string, so a reordered array would swap the two
        /// values silently instead of throwing.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_QueryDeviceForwardInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string userGuid = ((string)(inValues[1]));
            return this.BeginTWS_QueryDeviceForwardInfo(tokenGuid, userGuid, callback, asyncState);
        }
        
        /// <summary>
        /// The CForwardInfo reference from EndTWS_QueryDeviceForwardInfo goes into the single
        /// result slot as it is, so a null reply stays null in Results[0].
        /// </summary>
        private object[] OnEndTWS_QueryDeviceForwardInfo(System.IAsyncResult result) {
            DorsaLix.CForwardInfo retVal = this.EndTWS_QueryDeviceForwardInfo(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_QueryDeviceForwardInfoCompleted only when a handler is attached. The typed
        /// args are built whether or not Error or Cancelled is set, so handlers receive both
        /// alongside the result array and have to inspect them.
        /// </summary>
        private void OnTWS_QueryDeviceForwardInfoCompleted(object state) {
            if ((this.TWS_QueryDeviceForwardInfoCompleted != null)) {
                System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_QueryDeviceForwardInfoCompleted(this, new SytaTec.TWS_QueryDeviceForwardInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void TWS_QueryDeviceForwardInfoAsync(string tokenGuid, string userGuid) {
            // Overload that forwards with a null userState.
            this.TWS_QueryDeviceForwardInfoAsync(tokenGuid, userGuid, null);
        }
        
        /// <remarks/>
        public void TWS_QueryDeviceForwardInfoAsync(string tokenGuid, string userGuid, object userState) {
            // Each operation keeps its own trio of cached delegates in separate fields. Only the
            // first call to this method pays for creating them.
            if ((this.onBeginTWS_QueryDeviceForwardInfoDelegate == null)) {
                this.onBeginTWS_QueryDeviceForwardInfoDelegate = new System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_QueryDeviceForwardInfo);
            }
            if ((this.onEndTWS_QueryDeviceForwardInfoDelegate == null)) {
                this.onEndTWS_QueryDeviceForwardInfoDelegate = new System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_QueryDeviceForwardInfo);
            }
            if ((this.onTWS_QueryDeviceForwardInfoCompletedDelegate == null)) {
                this.onTWS_QueryDeviceForwardInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_QueryDeviceForwardInfoCompleted);
            }
            // The array order tokenGuid, userGuid is what OnBeginTWS_QueryDeviceForwardInfo reads
            // back by index, so both places must change together.
            this.InvokeAsync(this.onBeginTWS_QueryDeviceForwardInfoDelegate, new object[] {
                        tokenGuid,
                        userGuid}, this.onEndTWS_QueryDeviceForwardInfoDelegate, this.onTWS_QueryDeviceForwardInfoCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public DorsaLix.CForwardInfo TWS_QueryDeviceForwardInfoByDevice(string tokenGuid, string szDevice) {
            // Blocking channel call that takes szDevice where the user-based query takes userGuid.
            // It returns the CForwardInfo from the reply.
            return base.Channel.TWS_QueryDeviceForwardInfoByDevice(tokenGuid, szDevice);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_QueryDeviceForwardInfoByDevice(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState) {
            // Begin half of the szDevice query. Pair it with
            // EndTWS_QueryDeviceForwardInfoByDevice, passing the IAsyncResult it returns.
            return base.Channel.BeginTWS_QueryDeviceForwardInfoByDevice(tokenGuid, szDevice, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CForwardInfo EndTWS_QueryDeviceForwardInfoByDevice(System.IAsyncResult result) {
            // Completes the call started by the matching Begin and returns its CForwardInfo,
            // rethrowing any failure of the call.
            return base.Channel.EndTWS_QueryDeviceForwardInfoByDevice(result);
        }
        
        /// <summary>
        /// Index 1 here is szDevice rather than userGuid. Both slots hold strings, so only the
        /// order written in TWS_QueryDeviceForwardInfoByDeviceAsync keeps the two values from being
        /// mixed up.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_QueryDeviceForwardInfoByDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            return this.BeginTWS_QueryDeviceForwardInfoByDevice(tokenGuid, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the reply for ClientBase so that Results[0] holds the CForwardInfo, or null if the
        /// reply was null.
        /// </summary>
        private object[] OnEndTWS_QueryDeviceForwardInfoByDevice(System.IAsyncResult result) {
            DorsaLix.CForwardInfo retVal = this.EndTWS_QueryDeviceForwardInfoByDevice(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Posted back by InvokeAsync when the call ends. With no handler on
        /// TWS_QueryDeviceForwardInfoByDeviceCompleted, the outcome is discarded.
        /// </summary>
        private void OnTWS_QueryDeviceForwardInfoByDeviceCompleted(object state) {
            if ((this.TWS_QueryDeviceForwardInfoByDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_QueryDeviceForwardInfoByDeviceCompleted(this, new SytaTec.TWS_QueryDeviceForwardInfoByDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void TWS_QueryDeviceForwardInfoByDeviceAsync(string tokenGuid, string szDevice) {
            // Null userState overload.
            this.TWS_QueryDeviceForwardInfoByDeviceAsync(tokenGuid, szDevice, null);
        }
        
        /// <remarks/>
        public void TWS_QueryDeviceForwardInfoByDeviceAsync(string tokenGuid, string szDevice, object userState) {
            // The Begin delegate is created lazily here, and the two checks below do the same for
            // the End and Completed delegates. All three are then reused by every later call.
            if ((this.onBeginTWS_QueryDeviceForwardInfoByDeviceDelegate == null)) {
                this.onBeginTWS_QueryDeviceForwardInfoByDeviceDelegate = new System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_QueryDeviceForwardInfoByDevice);
            }
            if ((this.onEndTWS_QueryDeviceForwardInfoByDeviceDelegate == null)) {
                this.onEndTWS_QueryDeviceForwardInfoByDeviceDelegate = new System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_QueryDeviceForwardInfoByDevice);
            }
            if ((this.onTWS_QueryDeviceForwardInfoByDeviceCompletedDelegate == null)) {
                this.onTWS_QueryDeviceForwardInfoByDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_QueryDeviceForwardInfoByDeviceCompleted);
            }
            // Starts the call and returns at once. The outcome, including any error, arrives only
            // through TWS_QueryDeviceForwardInfoByDeviceCompleted.
            this.InvokeAsync(this.onBeginTWS_QueryDeviceForwardInfoByDeviceDelegate, new object[] {
                        tokenGuid,
                        szDevice}, this.onEndTWS_QueryDeviceForwardInfoByDeviceDelegate, this.onTWS_QueryDeviceForwardInfoByDeviceCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public int TWS_SetForwardOn(string tokenGuid, string userGuid, string szTo, short intType) {
            // Blocking call that passes szTo and intType through to the service and returns its
            // int reply unchanged. This wrapper gives no meaning to any particular return value.
            return base.Channel.TWS_SetForwardOn(tokenGuid, userGuid, szTo, intType);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetForwardOn(string tokenGuid, string userGuid, string szTo, short intType, System.AsyncCallback callback, object asyncState) {
            // Begin half with the same four arguments. The int result is read later by
            // EndTWS_SetForwardOn using the returned IAsyncResult.
            return base.Channel.BeginTWS_SetForwardOn(tokenGuid, userGuid, szTo, intType, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_SetForwardOn(System.IAsyncResult result) {
            // Returns the int reply of the matching Begin call, or rethrows the call's failure.
            return base.Channel.EndTWS_SetForwardOn(result);
        }
        
        /// <summary>
        /// Reads four slots: strings at indexes 0 to 2 and a boxed short at index 3. Swapping
        /// userGuid and szTo would still cast cleanly, so the order in TWS_SetForwardOnAsync is the
        /// only guard. A boxed int at index 3 would throw InvalidCastException instead.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_SetForwardOn(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string userGuid = ((string)(inValues[1]));
            string szTo = ((string)(inValues[2]));
            short intType = ((short)(inValues[3]));
            return this.BeginTWS_SetForwardOn(tokenGuid, userGuid, szTo, intType, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the int reply into the single result slot read by the completed args.
        /// </summary>
        private object[] OnEndTWS_SetForwardOn(System.IAsyncResult result) {
            int retVal = this.EndTWS_SetForwardOn(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Turns ClientBase's state into TWS_SetForwardOnCompletedEventArgs and raises
        /// TWS_SetForwardOnCompleted. It does nothing if no handler is attached.
        /// </summary>
        private void OnTWS_SetForwardOnCompleted(object state) {
            if ((this.TWS_SetForwardOnCompleted != null)) {
                System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetForwardOnCompleted(this, new SytaTec.TWS_SetForwardOnCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void TWS_SetForwardOnAsync(string tokenGuid, string userGuid, string szTo, short intType) {
            // Null userState overload.
            this.TWS_SetForwardOnAsync(tokenGuid, userGuid, szTo, intType, null);
        }
        
        /// <remarks/>
        public void TWS_SetForwardOnAsync(string tokenGuid, string userGuid, string szTo, short intType, object userState) {
            // The cached delegate trio for this operation is built on first use.
            if ((this.onBeginTWS_SetForwardOnDelegate == null)) {
                this.onBeginTWS_SetForwardOnDelegate = new System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_SetForwardOn);
            }
            if ((this.onEndTWS_SetForwardOnDelegate == null)) {
                this.onEndTWS_SetForwardOnDelegate = new System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_SetForwardOn);
            }
            if ((this.onTWS_SetForwardOnCompletedDelegate == null)) {
                this.onTWS_SetForwardOnCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetForwardOnCompleted);
            }
            // The array order tokenGuid, userGuid, szTo, intType matches the indexes in
            // OnBeginTWS_SetForwardOn. Because intType is typed short, it boxes as the short that
            // the unboxing cast expects.
            this.InvokeAsync(this.onBeginTWS_SetForwardOnDelegate, new object[] {
                        tokenGuid,
                        userGuid,
                        szTo,
                        intType}, this.onEndTWS_SetForwardOnDelegate, this.onTWS_SetForwardOnCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public int TWS_SetForwardOnByDevice(string tokenGuid, string szDevice, string szTo, short intType) {
            // Device-keyed form: szDevice takes the place of userGuid, and the int reply is
            // returned as received.
            return base.Channel.TWS_SetForwardOnByDevice(tokenGuid, szDevice, szTo, intType);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetForwardOnByDevice(string tokenGuid, string szDevice, string szTo, short intType, System.AsyncCallback callback, object asyncState) {
            // Begin half. The caller keeps the returned IAsyncResult to hand to
            // EndTWS_SetForwardOnByDevice.
            return base.Channel.BeginTWS_SetForwardOnByDevice(tokenGuid, szDevice, szTo, intType, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_SetForwardOnByDevice(System.IAsyncResult result) {
            // Waits for the call to end if needed, then returns the int reply or rethrows the
            // failure.
            return base.Channel.EndTWS_SetForwardOnByDevice(result);
        }
        
        /// <summary>
        /// Uses the same layout as OnBeginTWS_SetForwardOn but with szDevice at index 1: strings at
        /// indexes 0 to 2 and a boxed short at index 3.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_SetForwardOnByDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            string szTo = ((string)(inValues[2]));
            short intType = ((short)(inValues[3]));
            return this.BeginTWS_SetForwardOnByDevice(tokenGuid, szDevice, szTo, intType, callback, asyncState);
        }
        
        /// <summary>
        /// The int reply is boxed into Results[0].
        /// </summary>
        private object[] OnEndTWS_SetForwardOnByDevice(System.IAsyncResult result) {
            int retVal = this.EndTWS_SetForwardOnByDevice(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_SetForwardOnByDeviceCompleted through the posted callback. It is skipped when
        /// no handler is attached.
        /// </summary>
        private void OnTWS_SetForwardOnByDeviceCompleted(object state) {
            if ((this.TWS_SetForwardOnByDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetForwardOnByDeviceCompleted(this, new SytaTec.TWS_SetForwardOnByDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void TWS_SetForwardOnByDeviceAsync(string tokenGuid, string szDevice, string szTo, short intType) {
            // Null userState overload.
            this.TWS_SetForwardOnByDeviceAsync(tokenGuid, szDevice, szTo, intType, null);
        }
        
        /// <remarks/>
        public void TWS_SetForwardOnByDeviceAsync(string tokenGuid, string szDevice, string szTo, short intType, object userState) {
            // Creates and caches the delegates on the first call only.
            if ((this.onBeginTWS_SetForwardOnByDeviceDelegate == null)) {
                this.onBeginTWS_SetForwardOnByDeviceDelegate = new System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_SetForwardOnByDevice);
            }
            if ((this.onEndTWS_SetForwardOnByDeviceDelegate == null)) {
                this.onEndTWS_SetForwardOnByDeviceDelegate = new System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_SetForwardOnByDevice);
            }
            if ((this.onTWS_SetForwardOnByDeviceCompletedDelegate == null)) {
                this.onTWS_SetForwardOnByDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetForwardOnByDeviceCompleted);
            }
            // The order tokenGuid, szDevice, szTo, intType must match the indexes in
            // OnBeginTWS_SetForwardOnByDevice.
            this.InvokeAsync(this.onBeginTWS_SetForwardOnByDeviceDelegate, new object[] {
                        tokenGuid,
                        szDevice,
                        szTo,
                        intType}, this.onEndTWS_SetForwardOnByDeviceDelegate, this.onTWS_SetForwardOnByDeviceCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public int TWS_SetForwardOff(string tokenGuid, string userGuid, short intType) {
            // Blocking call with no target string: tokenGuid, userGuid and intType go to the
            // service, and its int reply comes back unchanged.
            return base.Channel.TWS_SetForwardOff(tokenGuid, userGuid, intType);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetForwardOff(string tokenGuid, string userGuid, short intType, System.AsyncCallback callback, object asyncState) {
            // Begin half. Finish it with EndTWS_SetForwardOff.
            return base.Channel.BeginTWS_SetForwardOff(tokenGuid, userGuid, intType, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_SetForwardOff(System.IAsyncResult result) {
            // Returns the int reply or rethrows the failure of the matching Begin call.
            return base.Channel.EndTWS_SetForwardOff(result);
        }
        
        /// <summary>
        /// Reads three slots: strings at indexes 0 and 1 and a boxed short at index 2. The short
        /// sits at index 3 in the four-slot SetForwardOn layout, so code copied between the two
        /// needs its indexes adjusted.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_SetForwardOff(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string userGuid = ((string)(inValues[1]));
            short intType = ((short)(inValues[2]));
            return this.BeginTWS_SetForwardOff(tokenGuid, userGuid, intType, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the int reply as the only element of the result array.
        /// </summary>
        private object[] OnEndTWS_SetForwardOff(System.IAsyncResult result) {
            int retVal = this.EndTWS_SetForwardOff(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Forwards the outcome to TWS_SetForwardOffCompleted handlers, if any. Without a handler,
        /// the outcome is dropped.
        /// </summary>
        private void OnTWS_SetForwardOffCompleted(object state) {
            if ((this.TWS_SetForwardOffCompleted != null)) {
                System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetForwardOffCompleted(this, new SytaTec.TWS_SetForwardOffCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void TWS_SetForwardOffAsync(string tokenGuid, string userGuid, short intType) {
            // Null userState overload.
            this.TWS_SetForwardOffAsync(tokenGuid, userGuid, intType, null);
        }
        
        /// <remarks/>
        public void TWS_SetForwardOffAsync(string tokenGuid, string userGuid, short intType, object userState) {
            // Lazily builds and caches the three delegates.
            if ((this.onBeginTWS_SetForwardOffDelegate == null)) {
                this.onBeginTWS_SetForwardOffDelegate = new System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_SetForwardOff);
            }
            if ((this.onEndTWS_SetForwardOffDelegate == null)) {
                this.onEndTWS_SetForwardOffDelegate = new System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_SetForwardOff);
            }
            if ((this.onTWS_SetForwardOffCompletedDelegate == null)) {
                this.onTWS_SetForwardOffCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetForwardOffCompleted);
            }
            // The order tokenGuid, userGuid, intType mirrors the indexes read by
            // OnBeginTWS_SetForwardOff.
            this.InvokeAsync(this.onBeginTWS_SetForwardOffDelegate, new object[] {
                        tokenGuid,
                        userGuid,
                        intType}, this.onEndTWS_SetForwardOffDelegate, this.onTWS_SetForwardOffCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public int TWS_SetForwardOffByDevice(string tokenGuid, string szDevice, short intType) {
            // Device-keyed form of the off call. It returns the service's int reply as received.
            return base.Channel.TWS_SetForwardOffByDevice(tokenGuid, szDevice, intType);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetForwardOffByDevice(string tokenGuid, string szDevice, short intType, System.AsyncCallback callback, object asyncState) {
            // Begin half. Its IAsyncResult goes to EndTWS_SetForwardOffByDevice.
            return base.Channel.BeginTWS_SetForwardOffByDevice(tokenGuid, szDevice, intType, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_SetForwardOffByDevice(System.IAsyncResult result) {
            // Returns the int reply or rethrows the call's failure.
            return base.Channel.EndTWS_SetForwardOffByDevice(result);
        }
        
        /// <summary>
        /// Strings at indexes 0 and 1, with szDevice at index 1, and a boxed short at index 2, as
        /// written by TWS_SetForwardOffByDeviceAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_SetForwardOffByDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            short intType = ((short)(inValues[2]));
            return this.BeginTWS_SetForwardOffByDevice(tokenGuid, szDevice, intType, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the int reply into Results[0].
        /// </summary>
        private object[] OnEndTWS_SetForwardOffByDevice(System.IAsyncResult result) {
            int retVal = this.EndTWS_SetForwardOffByDevice(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_SetForwardOffByDeviceCompleted from the posted callback. When no handler is
        /// attached, the outcome, including any error, is lost.
        /// </summary>
        private void OnTWS_SetForwardOffByDeviceCompleted(object state) {
            if ((this.TWS_SetForwardOffByDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetForwardOffByDeviceCompleted(this, new SytaTec.TWS_SetForwardOffByDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void TWS_SetForwardOffByDeviceAsync(string tokenGuid, string szDevice, short intType) {
            // Null userState overload.
            this.TWS_SetForwardOffByDeviceAsync(tokenGuid, szDevice, intType, null);
        }
        
        /// <remarks/>
        public void TWS_SetForwardOffByDeviceAsync(string tokenGuid, string szDevice, short intType, object userState) {
            // Delegates are cached after the first call.
            if ((this.onBeginTWS_SetForwardOffByDeviceDelegate == null)) {
                this.onBeginTWS_SetForwardOffByDeviceDelegate = new System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_SetForwardOffByDevice);
            }
            if ((this.onEndTWS_SetForwardOffByDeviceDelegate == null)) {
                this.onEndTWS_SetForwardOffByDeviceDelegate = new System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_SetForwardOffByDevice);
            }
            if ((this.onTWS_SetForwardOffByDeviceCompletedDelegate == null)) {
                this.onTWS_SetForwardOffByDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetForwardOffByDeviceCompleted);
            }
            // The order tokenGuid, szDevice, intType must stay aligned with
            // OnBeginTWS_SetForwardOffByDevice.
            this.InvokeAsync(this.onBeginTWS_SetForwardOffByDeviceDelegate, new object[] {
                        tokenGuid,
                        szDevice,
                        intType}, this.onEndTWS_SetForwardOffByDeviceDelegate, this.onTWS_SetForwardOffByDeviceCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public DorsaLix.CForwardInfo TWS_SetAllForwards(string tokenGuid, string userGuid, DorsaLix.CForwardInfo fwdToDelete, DorsaLix.CForwardInfo fwdToSet) {
            // Sends both CForwardInfo objects in one call and returns the CForwardInfo the service
            // replies with. Both arguments, null included, are handed to the channel as given.
            return base.Channel.TWS_SetAllForwards(tokenGuid, userGuid, fwdToDelete, fwdToSet);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetAllForwards(string tokenGuid, string userGuid, DorsaLix.CForwardInfo fwdToDelete, DorsaLix.CForwardInfo fwdToSet, System.AsyncCallback callback, object asyncState) {
            // Begin half carrying both CForwardInfo arguments. The reply is read with
            // EndTWS_SetAllForwards.
            return base.Channel.BeginTWS_SetAllForwards(tokenGuid, userGuid, fwdToDelete, fwdToSet, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CForwardInfo EndTWS_SetAllForwards(System.IAsyncResult result) {
            // Returns the CForwardInfo reply of the matching Begin call, or rethrows its failure.
            return base.Channel.EndTWS_SetAllForwards(result);
        }
        
        /// <summary>
        /// Indexes 2 and 3 are both cast to CForwardInfo. Swapping fwdToDelete and fwdToSet in the
        /// array would therefore not throw, and the service would receive them reversed.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_SetAllForwards(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string userGuid = ((string)(inValues[1]));
            DorsaLix.CForwardInfo fwdToDelete = ((DorsaLix.CForwardInfo)(inValues[2]));
            DorsaLix.CForwardInfo fwdToSet = ((DorsaLix.CForwardInfo)(inValues[3]));
            return this.BeginTWS_SetAllForwards(tokenGuid, userGuid, fwdToDelete, fwdToSet, callback, asyncState);
        }
        
        /// <summary>
        /// The reply object is placed in the single result slot unchanged.
        /// </summary>
        private object[] OnEndTWS_SetAllForwards(System.IAsyncResult result) {
            DorsaLix.CForwardInfo retVal = this.EndTWS_SetAllForwards(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_SetAllForwardsCompleted with the ClientBase results, or does nothing when no
        /// handler is attached.
        /// </summary>
        private void OnTWS_SetAllForwardsCompleted(object state) {
            if ((this.TWS_SetAllForwardsCompleted != null)) {
                System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetAllForwardsCompleted(this, new SytaTec.TWS_SetAllForwardsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void TWS_SetAllForwardsAsync(string tokenGuid, string userGuid, DorsaLix.CForwardInfo fwdToDelete, DorsaLix.CForwardInfo fwdToSet) {
            // Null userState overload.
            this.TWS_SetAllForwardsAsync(tokenGuid, userGuid, fwdToDelete, fwdToSet, null);
        }
        
        /// <remarks/>
        public void TWS_SetAllForwardsAsync(string tokenGuid, string userGuid, DorsaLix.CForwardInfo fwdToDelete, DorsaLix.CForwardInfo fwdToSet, object userState) {
            // Caches the Begin, End and Completed delegates on first use.
            if ((this.onBeginTWS_SetAllForwardsDelegate == null)) {
                this.onBeginTWS_SetAllForwardsDelegate = new System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_SetAllForwards);
            }
            if ((this.onEndTWS_SetAllForwardsDelegate == null)) {
                this.onEndTWS_SetAllForwardsDelegate = new System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_SetAllForwards);
            }
            if ((this.onTWS_SetAllForwardsCompletedDelegate == null)) {
                this.onTWS_SetAllForwardsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetAllForwardsCompleted);
            }
            // The order tokenGuid, userGuid, fwdToDelete, fwdToSet must match the indexes read by
            // OnBeginTWS_SetAllForwards.
            this.InvokeAsync(this.onBeginTWS_SetAllForwardsDelegate, new object[] {
                        tokenGuid,
                        userGuid,
                        fwdToDelete,
                        fwdToSet}, this.onEndTWS_SetAllForwardsDelegate, this.onTWS_SetAllForwardsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public int TWS_ForwardUpdate(string tokenGuid, string userGuid) {
            // Blocking call taking only the two GUID strings. It returns the service's int reply
            // unchanged.
            return base.Channel.TWS_ForwardUpdate(tokenGuid, userGuid);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_ForwardUpdate(string tokenGuid, string userGuid, System.AsyncCallback callback, object asyncState) {
            // Begin half. Finish it with EndTWS_ForwardUpdate.
            return base.Channel.BeginTWS_ForwardUpdate(tokenGuid, userGuid, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_ForwardUpdate(System.IAsyncResult result) {
            // Returns the int reply or rethrows the call's failure.
            return base.Channel.EndTWS_ForwardUpdate(result);
        }
        
        /// <summary>
        /// Two string slots, tokenGuid at index 0 and userGuid at index 1. A swapped order would
        /// not throw.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_ForwardUpdate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string userGuid = ((string)(inValues[1]));
            return this.BeginTWS_ForwardUpdate(tokenGuid, userGuid, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the int reply into Results[0].
        /// </summary>
        private object[] OnEndTWS_ForwardUpdate(System.IAsyncResult result) {
            int retVal = this.EndTWS_ForwardUpdate(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_ForwardUpdateCompleted from the posted callback. Without a handler, the
        /// outcome is dropped.
        /// </summary>
        private void OnTWS_ForwardUpdateCompleted(object state) {
            if ((this.TWS_ForwardUpdateCompleted != null)) {
                System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_ForwardUpdateCompleted(this, new SytaTec.TWS_ForwardUpdateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void TWS_ForwardUpdateAsync(string tokenGuid, string userGuid) {
            // Null userState overload.
            this.TWS_ForwardUpdateAsync(tokenGuid, userGuid, null);
        }
        
        /// <remarks/>
        public void TWS_ForwardUpdateAsync(string tokenGuid, string userGuid, object userState) {
            // Lazily creates and caches the delegates for this operation.
            if ((this.onBeginTWS_ForwardUpdateDelegate == null)) {
                this.onBeginTWS_ForwardUpdateDelegate = new System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_ForwardUpdate);
            }
            if ((this.onEndTWS_ForwardUpdateDelegate == null)) {
                this.onEndTWS_ForwardUpdateDelegate = new System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_ForwardUpdate);
            }
            if ((this.onTWS_ForwardUpdateCompletedDelegate == null)) {
                this.onTWS_ForwardUpdateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_ForwardUpdateCompleted);
            }
            // Returns once the call is started. The outcome arrives only through
            // TWS_ForwardUpdateCompleted.
            this.InvokeAsync(this.onBeginTWS_ForwardUpdateDelegate, new object[] {
                        tokenGuid,
                        userGuid}, this.onEndTWS_ForwardUpdateDelegate, this.onTWS_ForwardUpdateCompletedDelegate, userState);
        }
    }
}
