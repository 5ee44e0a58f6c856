/*
 * Gives callers up to three ways to run each of several IToolkitWebSvc operations through a WCF
 * ClientBase proxy: a blocking call, a Begin/End pair, and an event-based XxxAsync method. The
 * blocking and Begin/End forms pass their arguments straight to base.Channel. The XxxAsync form
 * hands ClientBase.InvokeAsync three delegates. InvokeAsync calls OnBeginXxx with the arguments
 * packed into an object array, then OnEndXxx to pack the reply into another array, then posts
 * OnXxxCompleted, which wraps the outcome in event arguments and raises the XxxCompleted event.
 * The delegates are built on first use and cached in per-instance fields, so one client object
 * reuses them across calls.
 */
namespace SytaTec {
    public partial class ToolkitWebSvcClient : System.ServiceModel.ClientBase<IToolkitWebSvc>, IToolkitWebSvc {
        
        /// <summary>
        /// Starts TWS_ResolveForCall without blocking and returns the channel's IAsyncResult, which
        /// must later be handed to EndTWS_ResolveForCall to get the CGenericUser reply.
        /// EditorBrowsable Advanced hides this pair from default IntelliSense lists, so
        /// TWS_ResolveForCallAsync is what callers usually see.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_ResolveForCall(string tokenGuid, string number, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ResolveForCall(tokenGuid, number, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the call started by BeginTWS_ResolveForCall finishes. A fault or
        /// communication failure is raised here as an exception, not from the Begin method.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Telvirex.TWS.GenericClass.CGenericUser EndTWS_ResolveForCall(System.IAsyncResult result) {
            return base.Channel.EndTWS_ResolveForCall(result);
        }
        
        /// <summary>
        /// InvokeAsync calls this with the array built in TWS_ResolveForCallAsync: tokenGuid at
        /// index 0, number at index 1. Both are strings, so if the two sides ever disagree on
        /// order, the casts still succeed and the values silently reach the wrong service
        /// parameters.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_ResolveForCall(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string number = ((string)(inValues[1]));
            return this.BeginTWS_ResolveForCall(tokenGuid, number, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single CGenericUser reply in a one-element array. InvokeAsync carries that
        /// array to OnTWS_ResolveForCallCompleted as e.Results, which passes it to
        /// TWS_ResolveForCallCompletedEventArgs.
        /// </summary>
        private object[] OnEndTWS_ResolveForCall(System.IAsyncResult result) {
            Telvirex.TWS.GenericClass.CGenericUser retVal = this.EndTWS_ResolveForCall(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs through the SendOrPostCallback that InvokeAsync posts, so the event is raised on
        /// the synchronization context captured when the call began, such as a UI thread. If no
        /// handler is attached, the reply is discarded without notice.
        /// </summary>
        private void OnTWS_ResolveForCallCompleted(object state) {
            if ((this.TWS_ResolveForCallCompleted != null)) {
                // The state object is ClientBase's InvokeAsyncCompletedEventArgs. A failed or
                // cancelled call still reaches this point, with e.Error or e.Cancelled set, and is
                // reported to handlers rather than thrown.
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_ResolveForCallCompleted(this, new TWS_ResolveForCallCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so handlers cannot use UserState to tell overlapping
        /// TWS_ResolveForCall requests apart.
        /// </summary>
        public void TWS_ResolveForCallAsync(string tokenGuid, string number) {
            this.TWS_ResolveForCallAsync(tokenGuid, number, null);
        }
        
        /// <summary>
        /// The three null checks create each delegate once per client and store it in its field, so
        /// repeated calls reuse the same instances. InvokeAsync returns at once; the reply, error
        /// or cancellation arrives only through TWS_ResolveForCallCompleted, with userState
        /// returned as UserState.
        /// </summary>
        public void TWS_ResolveForCallAsync(string tokenGuid, string number, object userState) {
            if ((this.onBeginTWS_ResolveForCallDelegate == null)) {
                this.onBeginTWS_ResolveForCallDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_ResolveForCall);
            }
            if ((this.onEndTWS_ResolveForCallDelegate == null)) {
                this.onEndTWS_ResolveForCallDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_ResolveForCall);
            }
            if ((this.onTWS_ResolveForCallCompletedDelegate == null)) {
                this.onTWS_ResolveForCallCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_ResolveForCallCompleted);
            }
            // The order of this array sets the indices that OnBeginTWS_ResolveForCall reads, so a
            // change here must be matched there.
            base.InvokeAsync(this.onBeginTWS_ResolveForCallDelegate, new object[] {
                        tokenGuid,
                        number}, this.onEndTWS_ResolveForCallDelegate, this.onTWS_ResolveForCallCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks the calling thread until the CContact reply arrives or the binding's timeout
        /// expires. On a UI thread, that freezes the interface for the whole round trip.
        /// </summary>
        public DorsaLix.CContact TWS_ResolveForSupervistion(string tokenGuid, string supervisedNumber, string searchNumber) {
            return base.Channel.TWS_ResolveForSupervistion(tokenGuid, supervisedNumber, searchNumber);
        }
        
        /// <summary>
        /// Begin half of the asynchronous pattern for TWS_ResolveForSupervistion. It takes the same
        /// three strings as the blocking call, plus the callback and state that come back through
        /// the IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_ResolveForSupervistion(string tokenGuid, string supervisedNumber, string searchNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ResolveForSupervistion(tokenGuid, supervisedNumber, searchNumber, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a call started by BeginTWS_ResolveForSupervistion and returns its CContact.
        /// Exceptions from the service call are raised here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact EndTWS_ResolveForSupervistion(System.IAsyncResult result) {
            return base.Channel.EndTWS_ResolveForSupervistion(result);
        }
        
        /// <summary>
        /// Reads three strings by position: tokenGuid at 0, supervisedNumber at 1, searchNumber at
        /// 2. The two number arguments sit next to each other and have the same type, so swapping
        /// them in either the packing or the reading would compile and run but search with the
        /// numbers reversed.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_ResolveForSupervistion(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string supervisedNumber = ((string)(inValues[1]));
            string searchNumber = ((string)(inValues[2]));
            return this.BeginTWS_ResolveForSupervistion(tokenGuid, supervisedNumber, searchNumber, callback, asyncState);
        }
        
        /// <summary>
        /// One-element result array. Its only slot holds the CContact, which reaches
        /// TWS_ResolveForSupervistionCompletedEventArgs through e.Results.
        /// </summary>
        private object[] OnEndTWS_ResolveForSupervistion(System.IAsyncResult result) {
            DorsaLix.CContact retVal = this.EndTWS_ResolveForSupervistion(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Posted back by InvokeAsync when the call ends. It converts the generic completion data
        /// into the operation's own event arguments, and does so only when a handler is subscribed.
        /// </summary>
        private void OnTWS_ResolveForSupervistionCompleted(object state) {
            if ((this.TWS_ResolveForSupervistionCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_ResolveForSupervistionCompleted(this, new TWS_ResolveForSupervistionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState; otherwise it behaves exactly like the four-argument
        /// form.
        /// </summary>
        public void TWS_ResolveForSupervistionAsync(string tokenGuid, string supervisedNumber, string searchNumber) {
            this.TWS_ResolveForSupervistionAsync(tokenGuid, supervisedNumber, searchNumber, null);
        }
        
        /// <summary>
        /// Builds and caches the begin, end and completion delegates, then queues the call. Results
        /// never come back from this method itself; handlers must be attached to
        /// TWS_ResolveForSupervistionCompleted before calling, or the outcome is lost.
        /// </summary>
        public void TWS_ResolveForSupervistionAsync(string tokenGuid, string supervisedNumber, string searchNumber, object userState) {
            if ((this.onBeginTWS_ResolveForSupervistionDelegate == null)) {
                this.onBeginTWS_ResolveForSupervistionDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_ResolveForSupervistion);
            }
            if ((this.onEndTWS_ResolveForSupervistionDelegate == null)) {
                this.onEndTWS_ResolveForSupervistionDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_ResolveForSupervistion);
            }
            if ((this.onTWS_ResolveForSupervistionCompletedDelegate == null)) {
                this.onTWS_ResolveForSupervistionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_ResolveForSupervistionCompleted);
            }
            // Packs tokenGuid, supervisedNumber and searchNumber in the order
            // OnBeginTWS_ResolveForSupervistion expects.
            base.InvokeAsync(this.onBeginTWS_ResolveForSupervistionDelegate, new object[] {
                        tokenGuid,
                        supervisedNumber,
                        searchNumber}, this.onEndTWS_ResolveForSupervistionDelegate, this.onTWS_ResolveForSupervistionCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes the same tokenGuid and number pair as TWS_ResolveForCall, but the channel returns
        /// a DorsaLix.CContact here instead of a CGenericUser.
        /// </summary>
        public DorsaLix.CContact Resolve(string tokenGuid, string number) {
            return base.Channel.Resolve(tokenGuid, number);
        }
        
        /// <summary>
        /// Starts Resolve on the channel; the matching EndResolve call returns the CContact.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginResolve(string tokenGuid, string number, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginResolve(tokenGuid, number, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes a Resolve started with BeginResolve. Passing an IAsyncResult from a different
        /// operation is rejected by the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact EndResolve(System.IAsyncResult result) {
            return base.Channel.EndResolve(result);
        }
        
        /// <summary>
        /// Unpacks tokenGuid from index 0 and number from index 1 of the array that ResolveAsync
        /// builds.
        /// </summary>
        private System.IAsyncResult OnBeginResolve(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string number = ((string)(inValues[1]));
            return this.BeginResolve(tokenGuid, number, callback, asyncState);
        }
        
        /// <summary>
        /// Places the CContact in slot 0 of the results array that InvokeAsync forwards to
        /// OnResolveCompleted.
        /// </summary>
        private object[] OnEndResolve(System.IAsyncResult result) {
            DorsaLix.CContact retVal = this.EndResolve(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises ResolveCompleted with ResolveCompletedEventArgs built from e.Results, e.Error,
        /// e.Cancelled and e.UserState, in that order.
        /// </summary>
        private void OnResolveCompleted(object state) {
            if ((this.ResolveCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.ResolveCompleted(this, new ResolveCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Same as the three-argument overload with userState set to null.
        /// </summary>
        public void ResolveAsync(string tokenGuid, string number) {
            this.ResolveAsync(tokenGuid, number, null);
        }
        
        /// <summary>
        /// Lazily creates the OnBeginResolve, OnEndResolve and OnResolveCompleted delegates and
        /// caches them in fields. ClientBase.InvokeAsync then drives them in begin, end, completed
        /// order.
        /// </summary>
        public void ResolveAsync(string tokenGuid, string number, object userState) {
            if ((this.onBeginResolveDelegate == null)) {
                this.onBeginResolveDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginResolve);
            }
            if ((this.onEndResolveDelegate == null)) {
                this.onEndResolveDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndResolve);
            }
            if ((this.onResolveCompletedDelegate == null)) {
                this.onResolveCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnResolveCompleted);
            }
            // tokenGuid goes first and number second, matching what OnBeginResolve reads.
            base.InvokeAsync(this.onBeginResolveDelegate, new object[] {
                        tokenGuid,
                        number}, this.onEndResolveDelegate, this.onResolveCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns the string the service computes for szTo. The proxy applies no formatting of its
        /// own, so the result depends entirely on the service.
        /// </summary>
        public string TWS_NormalizeNumber(string tokenGuid, string szTo) {
            return base.Channel.TWS_NormalizeNumber(tokenGuid, szTo);
        }
        
        /// <summary>
        /// Begin side of TWS_NormalizeNumber. Pair it with EndTWS_NormalizeNumber using the
        /// returned IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_NormalizeNumber(string tokenGuid, string szTo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_NormalizeNumber(tokenGuid, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the string result of the asynchronous TWS_NormalizeNumber call, or raises the
        /// exception the call ended with.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndTWS_NormalizeNumber(System.IAsyncResult result) {
            return base.Channel.EndTWS_NormalizeNumber(result);
        }
        
        /// <summary>
        /// tokenGuid is read from index 0 and szTo from index 1, mirroring the array in
        /// TWS_NormalizeNumberAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_NormalizeNumber(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szTo = ((string)(inValues[1]));
            return this.BeginTWS_NormalizeNumber(tokenGuid, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// The single string result becomes element 0 of the array passed on as e.Results.
        /// </summary>
        private object[] OnEndTWS_NormalizeNumber(System.IAsyncResult result) {
            string retVal = this.EndTWS_NormalizeNumber(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Wraps the outcome in TWS_NormalizeNumberCompletedEventArgs. Nothing happens if
        /// TWS_NormalizeNumberCompleted has no subscribers.
        /// </summary>
        private void OnTWS_NormalizeNumberCompleted(object state) {
            if ((this.TWS_NormalizeNumberCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_NormalizeNumberCompleted(this, new TWS_NormalizeNumberCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts TWS_NormalizeNumber with no user state attached.
        /// </summary>
        public void TWS_NormalizeNumberAsync(string tokenGuid, string szTo) {
            this.TWS_NormalizeNumberAsync(tokenGuid, szTo, null);
        }
        
        /// <summary>
        /// Each of the three delegates is created only when its field is still null, so they are
        /// built once per client instance. The call is then queued through InvokeAsync, and the
        /// method returns before the service answers.
        /// </summary>
        public void TWS_NormalizeNumberAsync(string tokenGuid, string szTo, object userState) {
            if ((this.onBeginTWS_NormalizeNumberDelegate == null)) {
                this.onBeginTWS_NormalizeNumberDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_NormalizeNumber);
            }
            if ((this.onEndTWS_NormalizeNumberDelegate == null)) {
                this.onEndTWS_NormalizeNumberDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_NormalizeNumber);
            }
            if ((this.onTWS_NormalizeNumberCompletedDelegate == null)) {
                this.onTWS_NormalizeNumberCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_NormalizeNumberCompleted);
            }
            // Argument order tokenGuid, szTo must stay in step with OnBeginTWS_NormalizeNumber.
            base.InvokeAsync(this.onBeginTWS_NormalizeNumberDelegate, new object[] {
                        tokenGuid,
                        szTo}, this.onEndTWS_NormalizeNumberDelegate, this.onTWS_NormalizeNumberCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same signature as TWS_NormalizeNumber but a separate contract operation, with its own
        /// delegates and completion event. Handlers of one never receive results of the other.
        /// </summary>
        public string TWS_NormalizeSMSNumber(string tokenGuid, string szTo) {
            return base.Channel.TWS_NormalizeSMSNumber(tokenGuid, szTo);
        }
        
        /// <summary>
        /// Starts TWS_NormalizeSMSNumber asynchronously; the string result is collected with
        /// EndTWS_NormalizeSMSNumber.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_NormalizeSMSNumber(string tokenGuid, string szTo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_NormalizeSMSNumber(tokenGuid, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the TWS_NormalizeSMSNumber call finishes, then returns its string or raises
        /// its failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndTWS_NormalizeSMSNumber(System.IAsyncResult result) {
            return base.Channel.EndTWS_NormalizeSMSNumber(result);
        }
        
        /// <summary>
        /// Index 0 is tokenGuid and index 1 is szTo, as packed by TWS_NormalizeSMSNumberAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_NormalizeSMSNumber(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szTo = ((string)(inValues[1]));
            return this.BeginTWS_NormalizeSMSNumber(tokenGuid, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// The returned string is stored as the only element of the results array.
        /// </summary>
        private object[] OnEndTWS_NormalizeSMSNumber(System.IAsyncResult result) {
            string retVal = this.EndTWS_NormalizeSMSNumber(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds TWS_NormalizeSMSNumberCompletedEventArgs from the generic completion data and
        /// raises the event for any attached handlers.
        /// </summary>
        private void OnTWS_NormalizeSMSNumberCompleted(object state) {
            if ((this.TWS_NormalizeSMSNumberCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_NormalizeSMSNumberCompleted(this, new TWS_NormalizeSMSNumberCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Two-argument form; UserState in the completed event will be null.
        /// </summary>
        public void TWS_NormalizeSMSNumberAsync(string tokenGuid, string szTo) {
            this.TWS_NormalizeSMSNumberAsync(tokenGuid, szTo, null);
        }
        
        /// <summary>
        /// Caches the three delegates on first use, then queues the request. Success, failure and
        /// cancellation all arrive through TWS_NormalizeSMSNumberCompleted.
        /// </summary>
        public void TWS_NormalizeSMSNumberAsync(string tokenGuid, string szTo, object userState) {
            if ((this.onBeginTWS_NormalizeSMSNumberDelegate == null)) {
                this.onBeginTWS_NormalizeSMSNumberDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_NormalizeSMSNumber);
            }
            if ((this.onEndTWS_NormalizeSMSNumberDelegate == null)) {
                this.onEndTWS_NormalizeSMSNumberDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_NormalizeSMSNumber);
            }
            if ((this.onTWS_NormalizeSMSNumberCompletedDelegate == null)) {
                this.onTWS_NormalizeSMSNumberCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_NormalizeSMSNumberCompleted);
            }
            // Array order defines the positions read by OnBeginTWS_NormalizeSMSNumber.
            base.InvokeAsync(this.onBeginTWS_NormalizeSMSNumberDelegate, new object[] {
                        tokenGuid,
                        szTo}, this.onEndTWS_NormalizeSMSNumberDelegate, this.onTWS_NormalizeSMSNumberCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns a string for szTo, not a contact object as Resolve and
        /// TWS_ResolveForSupervistion do.
        /// </summary>
        public string TWS_ResolveNumber(string tokenGuid, string szTo) {
            return base.Channel.TWS_ResolveNumber(tokenGuid, szTo);
        }
        
        /// <summary>
        /// Begin half of TWS_ResolveNumber; its IAsyncResult must be completed with
        /// EndTWS_ResolveNumber.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_ResolveNumber(string tokenGuid, string szTo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ResolveNumber(tokenGuid, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the string produced by a TWS_ResolveNumber call started with
        /// BeginTWS_ResolveNumber.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndTWS_ResolveNumber(System.IAsyncResult result) {
            return base.Channel.EndTWS_ResolveNumber(result);
        }
        
        /// <summary>
        /// Reads tokenGuid at 0 and szTo at 1 from the array built in TWS_ResolveNumberAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_ResolveNumber(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szTo = ((string)(inValues[1]));
            return this.BeginTWS_ResolveNumber(tokenGuid, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the string reply in a one-element array for TWS_ResolveNumberCompletedEventArgs.
        /// </summary>
        private object[] OnEndTWS_ResolveNumber(System.IAsyncResult result) {
            string retVal = this.EndTWS_ResolveNumber(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Posted by InvokeAsync on the captured synchronization context; raises
        /// TWS_ResolveNumberCompleted if anyone subscribed.
        /// </summary>
        private void OnTWS_ResolveNumberCompleted(object state) {
            if ((this.TWS_ResolveNumberCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_ResolveNumberCompleted(this, new TWS_ResolveNumberCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Delegates to the userState overload with null.
        /// </summary>
        public void TWS_ResolveNumberAsync(string tokenGuid, string szTo) {
            this.TWS_ResolveNumberAsync(tokenGuid, szTo, null);
        }
        
        /// <summary>
        /// Creates each delegate on the first call only, then lets InvokeAsync run begin, end and
        /// completion in sequence.
        /// </summary>
        public void TWS_ResolveNumberAsync(string tokenGuid, string szTo, object userState) {
            if ((this.onBeginTWS_ResolveNumberDelegate == null)) {
                this.onBeginTWS_ResolveNumberDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_ResolveNumber);
            }
            if ((this.onEndTWS_ResolveNumberDelegate == null)) {
                this.onEndTWS_ResolveNumberDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_ResolveNumber);
            }
            if ((this.onTWS_ResolveNumberCompletedDelegate == null)) {
                this.onTWS_ResolveNumberCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_ResolveNumberCompleted);
            }
            // tokenGuid then szTo, in the order OnBeginTWS_ResolveNumber expects.
            base.InvokeAsync(this.onBeginTWS_ResolveNumberDelegate, new object[] {
                        tokenGuid,
                        szTo}, this.onEndTWS_ResolveNumberDelegate, this.onTWS_ResolveNumberCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Like TWS_ResolveNumber but with an extra userGuid between tokenGuid and szTo. All three
        /// are strings, so argument order is the only thing keeping them apart.
        /// </summary>
        public string TWS_ResolveNumberByUserGuid(string tokenGuid, string userGuid, string szTo) {
            return base.Channel.TWS_ResolveNumberByUserGuid(tokenGuid, userGuid, szTo);
        }
        
        /// <summary>
        /// Starts TWS_ResolveNumberByUserGuid; the string reply is obtained with
        /// EndTWS_ResolveNumberByUserGuid.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_ResolveNumberByUserGuid(string tokenGuid, string userGuid, string szTo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ResolveNumberByUserGuid(tokenGuid, userGuid, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the asynchronous TWS_ResolveNumberByUserGuid call and returns its string.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndTWS_ResolveNumberByUserGuid(System.IAsyncResult result) {
            return base.Channel.EndTWS_ResolveNumberByUserGuid(result);
        }
        
        /// <summary>
        /// Positions are tokenGuid 0, userGuid 1, szTo 2. Putting userGuid and szTo in the wrong
        /// order would still pass the string casts.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_ResolveNumberByUserGuid(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string userGuid = ((string)(inValues[1]));
            string szTo = ((string)(inValues[2]));
            return this.BeginTWS_ResolveNumberByUserGuid(tokenGuid, userGuid, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// The string result becomes element 0 of the results array.
        /// </summary>
        private object[] OnEndTWS_ResolveNumberByUserGuid(System.IAsyncResult result) {
            string retVal = this.EndTWS_ResolveNumberByUserGuid(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_ResolveNumberByUserGuidCompleted with the results, error, cancellation flag
        /// and user state taken from InvokeAsync.
        /// </summary>
        private void OnTWS_ResolveNumberByUserGuidCompleted(object state) {
            if ((this.TWS_ResolveNumberByUserGuidCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_ResolveNumberByUserGuidCompleted(this, new TWS_ResolveNumberByUserGuidCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Three-argument form that supplies a null userState.
        /// </summary>
        public void TWS_ResolveNumberByUserGuidAsync(string tokenGuid, string userGuid, string szTo) {
            this.TWS_ResolveNumberByUserGuidAsync(tokenGuid, userGuid, szTo, null);
        }
        
        /// <summary>
        /// Caches the begin, end and completion delegates on first use, then queues the
        /// three-string request.
        /// </summary>
        public void TWS_ResolveNumberByUserGuidAsync(string tokenGuid, string userGuid, string szTo, object userState) {
            if ((this.onBeginTWS_ResolveNumberByUserGuidDelegate == null)) {
                this.onBeginTWS_ResolveNumberByUserGuidDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_ResolveNumberByUserGuid);
            }
            if ((this.onEndTWS_ResolveNumberByUserGuidDelegate == null)) {
                this.onEndTWS_ResolveNumberByUserGuidDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_ResolveNumberByUserGuid);
            }
            if ((this.onTWS_ResolveNumberByUserGuidCompletedDelegate == null)) {
                this.onTWS_ResolveNumberByUserGuidCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_ResolveNumberByUserGuidCompleted);
            }
            // Packed as tokenGuid, userGuid, szTo to match the indices in
            // OnBeginTWS_ResolveNumberByUserGuid.
            base.InvokeAsync(this.onBeginTWS_ResolveNumberByUserGuidDelegate, new object[] {
                        tokenGuid,
                        userGuid,
                        szTo}, this.onEndTWS_ResolveNumberByUserGuidDelegate, this.onTWS_ResolveNumberByUserGuidCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Void operation keyed by domainGuid rather than tokenGuid. It returns once the channel
        /// call completes and reports failure only by exception.
        /// </summary>
        public void TWS_StartSysLog(string domainGuid, string protocol, string Ip) {
            base.Channel.TWS_StartSysLog(domainGuid, protocol, Ip);
        }
        
        /// <summary>
        /// Starts TWS_StartSysLog without blocking. There is no reply value, only completion.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_StartSysLog(string domainGuid, string protocol, string Ip, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_StartSysLog(domainGuid, protocol, Ip, callback, asyncState);
        }
        
        /// <summary>
        /// Has no result, but must still be called to finish the operation and to raise any fault
        /// from the service.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndTWS_StartSysLog(System.IAsyncResult result) {
            base.Channel.EndTWS_StartSysLog(result);
        }
        
        /// <summary>
        /// Reads domainGuid at 0, protocol at 1 and Ip at 2 from the array built in
        /// TWS_StartSysLogAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_StartSysLog(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string domainGuid = ((string)(inValues[0]));
            string protocol = ((string)(inValues[1]));
            string Ip = ((string)(inValues[2]));
            return this.BeginTWS_StartSysLog(domainGuid, protocol, Ip, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because the operation has no outputs. The completion handler never reads
        /// e.Results for this call.
        /// </summary>
        private object[] OnEndTWS_StartSysLog(System.IAsyncResult result) {
            this.EndTWS_StartSysLog(result);
            return null;
        }
        
        /// <summary>
        /// Uses plain AsyncCompletedEventArgs, which carries only Error, Cancelled and UserState,
        /// so handlers learn whether the call succeeded but receive no data.
        /// </summary>
        private void OnTWS_StartSysLogCompleted(object state) {
            if ((this.TWS_StartSysLogCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_StartSysLogCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts TWS_StartSysLog with a null userState.
        /// </summary>
        public void TWS_StartSysLogAsync(string domainGuid, string protocol, string Ip) {
            this.TWS_StartSysLogAsync(domainGuid, protocol, Ip, null);
        }
        
        /// <summary>
        /// Lazily creates and caches the three delegates, then queues the call. Completion is
        /// reported through TWS_StartSysLogCompleted.
        /// </summary>
        public void TWS_StartSysLogAsync(string domainGuid, string protocol, string Ip, object userState) {
            if ((this.onBeginTWS_StartSysLogDelegate == null)) {
                this.onBeginTWS_StartSysLogDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_StartSysLog);
            }
            if ((this.onEndTWS_StartSysLogDelegate == null)) {
                this.onEndTWS_StartSysLogDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_StartSysLog);
            }
            if ((this.onTWS_StartSysLogCompletedDelegate == null)) {
                this.onTWS_StartSysLogCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_StartSysLogCompleted);
            }
            // domainGuid, protocol, Ip must stay in this order for OnBeginTWS_StartSysLog.
            base.InvokeAsync(this.onBeginTWS_StartSysLogDelegate, new object[] {
                        domainGuid,
                        protocol,
                        Ip}, this.onEndTWS_StartSysLogDelegate, this.onTWS_StartSysLogCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking void call taking only domainGuid and protocol. No Ip is needed, unlike
        /// TWS_StartSysLog.
        /// </summary>
        public void TWS_StopSysLog(string domainGuid, string protocol) {
            base.Channel.TWS_StopSysLog(domainGuid, protocol);
        }
        
        /// <summary>
        /// Begin half of TWS_StopSysLog; the IAsyncResult is later given to EndTWS_StopSysLog.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_StopSysLog(string domainGuid, string protocol, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_StopSysLog(domainGuid, protocol, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes TWS_StopSysLog. Returns nothing, but raises the call's exception if it failed.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndTWS_StopSysLog(System.IAsyncResult result) {
            base.Channel.EndTWS_StopSysLog(result);
        }
        
        /// <summary>
        /// Index 0 is domainGuid and index 1 is protocol, as packed by TWS_StopSysLogAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_StopSysLog(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string domainGuid = ((string)(inValues[0]));
            string protocol = ((string)(inValues[1]));
            return this.BeginTWS_StopSysLog(domainGuid, protocol, callback, asyncState);
        }
        
        /// <summary>
        /// No reply to pack, so null is returned to InvokeAsync.
        /// </summary>
        private object[] OnEndTWS_StopSysLog(System.IAsyncResult result) {
            this.EndTWS_StopSysLog(result);
            return null;
        }
        
        /// <summary>
        /// Reports completion with AsyncCompletedEventArgs, passing only the error, cancellation
        /// flag and user state.
        /// </summary>
        private void OnTWS_StopSysLogCompleted(object state) {
            if ((this.TWS_StopSysLogCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_StopSysLogCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience form with no user state.
        /// </summary>
        public void TWS_StopSysLogAsync(string domainGuid, string protocol) {
            this.TWS_StopSysLogAsync(domainGuid, protocol, null);
        }
        
        /// <summary>
        /// Caches the delegates on first use and queues the two-string request through InvokeAsync.
        /// </summary>
        public void TWS_StopSysLogAsync(string domainGuid, string protocol, object userState) {
            if ((this.onBeginTWS_StopSysLogDelegate == null)) {
                this.onBeginTWS_StopSysLogDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_StopSysLog);
            }
            if ((this.onEndTWS_StopSysLogDelegate == null)) {
                this.onEndTWS_StopSysLogDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_StopSysLog);
            }
            if ((this.onTWS_StopSysLogCompletedDelegate == null)) {
                this.onTWS_StopSysLogCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_StopSysLogCompleted);
            }
            // Packs domainGuid then protocol, matching OnBeginTWS_StopSysLog.
            base.InvokeAsync(this.onBeginTWS_StopSysLogDelegate, new object[] {
                        domainGuid,
                        protocol}, this.onEndTWS_StopSysLogDelegate, this.onTWS_StopSysLogCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking void call that passes domainGuid, protocol and device to the channel unchanged.
        /// </summary>
        public void TWS_StartPduTrace(string domainGuid, string protocol, string device) {
            base.Channel.TWS_StartPduTrace(domainGuid, protocol, device);
        }
        
        /// <summary>
        /// Starts TWS_StartPduTrace asynchronously; complete it with EndTWS_StartPduTrace.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_StartPduTrace(string domainGuid, string protocol, string device, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_StartPduTrace(domainGuid, protocol, device, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call and raises any failure. There is no return value.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndTWS_StartPduTrace(System.IAsyncResult result) {
            base.Channel.EndTWS_StartPduTrace(result);
        }
        
        /// <summary>
        /// Positions are domainGuid 0, protocol 1, device 2. The array handed to InvokeAsync must
        /// use the same order.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_StartPduTrace(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string domainGuid = ((string)(inValues[0]));
            string protocol = ((string)(inValues[1]));
            string device = ((string)(inValues[2]));
            return this.BeginTWS_StartPduTrace(domainGuid, protocol, device, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because TWS_StartPduTrace produces no output values.
        /// </summary>
        private object[] OnEndTWS_StartPduTrace(System.IAsyncResult result) {
            this.EndTWS_StartPduTrace(result);
            return null;
        }
        
        /// <summary>
        /// Raises TWS_StartPduTraceCompleted with AsyncCompletedEventArgs, so subscribers receive
        /// only Error, Cancelled and UserState.
        /// </summary>
        private void OnTWS_StartPduTraceCompleted(object state) {
            if ((this.TWS_StartPduTraceCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_StartPduTraceCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards to the four-argument overload with a null userState.
        /// </summary>
        public void TWS_StartPduTraceAsync(string domainGuid, string protocol, string device) {
            this.TWS_StartPduTraceAsync(domainGuid, protocol, device, null);
        }
    }
}
