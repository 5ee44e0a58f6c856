/*
 * Passes the IToolkitWebSvc operations for agent login and logout, agent-state queries, device-set
 * selection and call data through to the WCF channel that ClientBase holds, offering them as
 * direct calls, Begin/End pairs and event-based Async methods. An Async method caches three
 * delegates per operation and hands its arguments to ClientBase.InvokeAsync as an object array.
 * ClientBase then calls the OnBegin method, which unpacks that array by position and starts the
 * Begin call. When the call finishes, the OnEnd method wraps the End result in a one-element
 * array. The OnCompleted method receives that outcome and raises the matching Completed event. The
 * only state shared between calls is the lazily cached delegate fields and the event subscribers.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Newtonsoft.Json;

namespace SytaTec {
    public partial class ToolkitWebSvcClient : System.ServiceModel.ClientBase<IToolkitWebSvc>, IToolkitWebSvc {

        /// <summary>
        /// Advanced browsability hides this from default IntelliSense lists. The returned
        /// IAsyncResult must later be passed to EndTWS_AgentLogin to get the int result and to see
        /// any fault from the call.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_AgentLogin(string tokenGuid, string szDevice, string agentDevice, string agentID, string agentGroup, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_AgentLogin(tokenGuid, szDevice, agentDevice, agentID, agentGroup, password, callback, asyncState);
        }

        /// <summary>
        /// If the call has not finished, this blocks until it does. Any communication error or
        /// service fault from the login is rethrown here, not from the Begin call.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public int EndTWS_AgentLogin(System.IAsyncResult result) {
            return base.Channel.EndTWS_AgentLogin(result);
        }
        
        /// <summary>
        /// InvokeAsync calls this with the array built in TWS_AgentLoginAsync. Positions 0 to 5
        /// must match that array's order exactly. All six are strings, so swapping two entries
        /// still compiles and sends, for example, the password as the agent ID without any error.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_AgentLogin(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            string agentDevice = ((string)(inValues[2]));
            string agentID = ((string)(inValues[3]));
            string agentGroup = ((string)(inValues[4]));
            string password = ((string)(inValues[5]));
            return this.BeginTWS_AgentLogin(tokenGuid, szDevice, agentDevice, agentID, agentGroup, password, callback, asyncState);
        }
        
        /// <summary>
        /// Runs once the Begin call completes and turns the typed int into the object array that
        /// ClientBase passes on as Results. For a return of 3, it yields { 3 } boxed.
        /// </summary>
        private object[] OnEndTWS_AgentLogin(System.IAsyncResult result) {
            int retVal = this.EndTWS_AgentLogin(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The state is the InvokeAsyncCompletedEventArgs that ClientBase builds for this
        /// operation, so the cast below holds only for that path. With no subscriber, both the
        /// result and any error are dropped without notice.
        /// </summary>
        private void OnTWS_AgentLoginCompleted(object state) {
            if ((this.TWS_AgentLoginCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                // Error, Cancelled and UserState pass through unchanged. Handlers must check Error
                // and Cancelled themselves before they use the result.
                this.TWS_AgentLoginCompleted(this, new TWS_AgentLoginCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Same as the overload below with a null userState, so handlers see a null UserState and
        /// cannot tell overlapping logins apart.
        /// </summary>
        public void TWS_AgentLoginAsync(string tokenGuid, string szDevice, string agentDevice, string agentID, string agentGroup, string password) {
            this.TWS_AgentLoginAsync(tokenGuid, szDevice, agentDevice, agentID, agentGroup, password, null);
        }
        
        /// <summary>
        /// Each of the three delegates is created on the first call only and reused afterwards.
        /// Together they are the only link between InvokeAsync and the OnBegin, OnEnd and
        /// OnCompleted methods of this operation.
        /// </summary>
        public void TWS_AgentLoginAsync(string tokenGuid, string szDevice, string agentDevice, string agentID, string agentGroup, string password, object userState) {
            if ((this.onBeginTWS_AgentLoginDelegate == null)) {
                this.onBeginTWS_AgentLoginDelegate = new BeginOperationDelegate(this.OnBeginTWS_AgentLogin);
            }
            if ((this.onEndTWS_AgentLoginDelegate == null)) {
                this.onEndTWS_AgentLoginDelegate = new EndOperationDelegate(this.OnEndTWS_AgentLogin);
            }
            if ((this.onTWS_AgentLoginCompletedDelegate == null)) {
                this.onTWS_AgentLoginCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_AgentLoginCompleted);
            }
            // Returns at once without waiting for the reply. The outcome arrives only through
            // TWS_AgentLoginCompleted, posted to the synchronization context that was current at
            // this call, for example a UI thread. The order of this array fixes the indexes read
            // in OnBeginTWS_AgentLogin.
            base.InvokeAsync(this.onBeginTWS_AgentLoginDelegate, new object[] {
                        tokenGuid,
                        szDevice,
                        agentDevice,
                        agentID,
                        agentGroup,
                        password}, this.onEndTWS_AgentLoginDelegate, this.onTWS_AgentLoginCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking form: the calling thread waits until the reply arrives or the channel faults or
        /// times out, then gets the service's int result.
        /// </summary>
        public int TWS_AgentLogout(string tokenGuid, string szDevice, string agentID, string password) {
            return base.Channel.TWS_AgentLogout(tokenGuid, szDevice, agentID, password);
        }
        
        /// <summary>
        /// Hidden from default IntelliSense. Pair each call with EndTWS_AgentLogout on the returned
        /// IAsyncResult.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_AgentLogout(string tokenGuid, string szDevice, string agentID, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_AgentLogout(tokenGuid, szDevice, agentID, password, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for the logout to finish if needed and rethrows any fault raised during the call.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public int EndTWS_AgentLogout(System.IAsyncResult result) {
            return base.Channel.EndTWS_AgentLogout(result);
        }
        
        /// <summary>
        /// Four positional strings: tokenGuid at 0, szDevice at 1, agentID at 2 and password at 3.
        /// They must match the array in TWS_AgentLogoutAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_AgentLogout(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            string agentID = ((string)(inValues[2]));
            string password = ((string)(inValues[3]));
            return this.BeginTWS_AgentLogout(tokenGuid, szDevice, agentID, password, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the logout's int return into a single-element array for ClientBase to carry to the
        /// completion step.
        /// </summary>
        private object[] OnEndTWS_AgentLogout(System.IAsyncResult result) {
            int retVal = this.EndTWS_AgentLogout(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Turns the base completion state into TWS_AgentLogoutCompletedEventArgs. If nobody is
        /// subscribed, nothing is raised and any error is lost.
        /// </summary>
        private void OnTWS_AgentLogoutCompleted(object state) {
            if ((this.TWS_AgentLogoutCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_AgentLogoutCompleted(this, new TWS_AgentLogoutCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void TWS_AgentLogoutAsync(string tokenGuid, string szDevice, string agentID, string password) {
            this.TWS_AgentLogoutAsync(tokenGuid, szDevice, agentID, password, null);
        }
        
        /// <summary>
        /// The delegates are cached per operation, so logout keeps its own three fields, separate
        /// from the login ones.
        /// </summary>
        public void TWS_AgentLogoutAsync(string tokenGuid, string szDevice, string agentID, string password, object userState) {
            if ((this.onBeginTWS_AgentLogoutDelegate == null)) {
                this.onBeginTWS_AgentLogoutDelegate = new BeginOperationDelegate(this.OnBeginTWS_AgentLogout);
            }
            if ((this.onEndTWS_AgentLogoutDelegate == null)) {
                this.onEndTWS_AgentLogoutDelegate = new EndOperationDelegate(this.OnEndTWS_AgentLogout);
            }
            if ((this.onTWS_AgentLogoutCompletedDelegate == null)) {
                this.onTWS_AgentLogoutCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_AgentLogoutCompleted);
            }
            // The outcome is delivered through TWS_AgentLogoutCompleted. Several calls may be in
            // flight at once, and userState is the only value that tells their completions apart.
            base.InvokeAsync(this.onBeginTWS_AgentLogoutDelegate, new object[] {
                        tokenGuid,
                        szDevice,
                        agentID,
                        password}, this.onEndTWS_AgentLogoutDelegate, this.onTWS_AgentLogoutCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking query: returns the service's int for the given device and waits on the calling
        /// thread.
        /// </summary>
        public int TWS_QueryAgentState(string tokenGuid, string szDevice) {
            return base.Channel.TWS_QueryAgentState(tokenGuid, szDevice);
        }
        
        /// <summary>
        /// Starts the state query without blocking. The result is read through
        /// EndTWS_QueryAgentStateByDefaultDevice's sibling EndTWS_QueryAgentState.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_QueryAgentState(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_QueryAgentState(tokenGuid, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the query completes and rethrows any fault from it.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public int EndTWS_QueryAgentState(System.IAsyncResult result) {
            return base.Channel.EndTWS_QueryAgentState(result);
        }
        
        /// <summary>
        /// Two positions, tokenGuid at 0 and szDevice at 1, filled by TWS_QueryAgentStateAsync in
        /// that order.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_QueryAgentState(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            return this.BeginTWS_QueryAgentState(tokenGuid, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the queried int, so a state of 2 becomes { 2 }.
        /// </summary>
        private object[] OnEndTWS_QueryAgentState(System.IAsyncResult result) {
            int retVal = this.EndTWS_QueryAgentState(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_QueryAgentStateCompleted only when a handler is attached. Otherwise the
        /// result is discarded.
        /// </summary>
        private void OnTWS_QueryAgentStateCompleted(object state) {
            if ((this.TWS_QueryAgentStateCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_QueryAgentStateCompleted(this, new TWS_QueryAgentStateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience form with null userState.
        /// </summary>
        public void TWS_QueryAgentStateAsync(string tokenGuid, string szDevice) {
            this.TWS_QueryAgentStateAsync(tokenGuid, szDevice, null);
        }
        
        /// <summary>
        /// Builds the delegates on first use. The completion delegate is a SendOrPostCallback, so
        /// it can be posted to the captured synchronization context.
        /// </summary>
        public void TWS_QueryAgentStateAsync(string tokenGuid, string szDevice, object userState) {
            if ((this.onBeginTWS_QueryAgentStateDelegate == null)) {
                this.onBeginTWS_QueryAgentStateDelegate = new BeginOperationDelegate(this.OnBeginTWS_QueryAgentState);
            }
            if ((this.onEndTWS_QueryAgentStateDelegate == null)) {
                this.onEndTWS_QueryAgentStateDelegate = new EndOperationDelegate(this.OnEndTWS_QueryAgentState);
            }
            if ((this.onTWS_QueryAgentStateCompletedDelegate == null)) {
                this.onTWS_QueryAgentStateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_QueryAgentStateCompleted);
            }
            // The result is not returned here. Subscribe to TWS_QueryAgentStateCompleted before
            // calling, or the outcome is lost.
            base.InvokeAsync(this.onBeginTWS_QueryAgentStateDelegate, new object[] {
                        tokenGuid,
                        szDevice}, this.onEndTWS_QueryAgentStateDelegate, this.onTWS_QueryAgentStateCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same query without a device argument: only the token is sent, and the call waits for the
        /// int reply.
        /// </summary>
        public int TWS_QueryAgentStateByDefaultDevice(string tokenGuid) {
            return base.Channel.TWS_QueryAgentStateByDefaultDevice(tokenGuid);
        }
        
        /// <summary>
        /// Asynchronous start of the token-only query. Finish it with
        /// EndTWS_QueryAgentStateByDefaultDevice.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_QueryAgentStateByDefaultDevice(string tokenGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_QueryAgentStateByDefaultDevice(tokenGuid, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the int once the call is done and rethrows faults from the call.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public int EndTWS_QueryAgentStateByDefaultDevice(System.IAsyncResult result) {
            return base.Channel.EndTWS_QueryAgentStateByDefaultDevice(result);
        }
        
        /// <summary>
        /// Reads the single element, the token, at index 0. The array built in the Async method has
        /// exactly one entry.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_QueryAgentStateByDefaultDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            return this.BeginTWS_QueryAgentStateByDefaultDevice(tokenGuid, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the int result into a one-element array.
        /// </summary>
        private object[] OnEndTWS_QueryAgentStateByDefaultDevice(System.IAsyncResult result) {
            int retVal = this.EndTWS_QueryAgentStateByDefaultDevice(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Forwards the completed call to TWS_QueryAgentStateByDefaultDeviceCompleted if a handler
        /// exists.
        /// </summary>
        private void OnTWS_QueryAgentStateByDefaultDeviceCompleted(object state) {
            if ((this.TWS_QueryAgentStateByDefaultDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_QueryAgentStateByDefaultDeviceCompleted(this, new TWS_QueryAgentStateByDefaultDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes null as userState.
        /// </summary>
        public void TWS_QueryAgentStateByDefaultDeviceAsync(string tokenGuid) {
            this.TWS_QueryAgentStateByDefaultDeviceAsync(tokenGuid, null);
        }
        
        /// <summary>
        /// Delegates are created once and reused. The call itself is queued through InvokeAsync.
        /// </summary>
        public void TWS_QueryAgentStateByDefaultDeviceAsync(string tokenGuid, object userState) {
            if ((this.onBeginTWS_QueryAgentStateByDefaultDeviceDelegate == null)) {
                this.onBeginTWS_QueryAgentStateByDefaultDeviceDelegate = new BeginOperationDelegate(this.OnBeginTWS_QueryAgentStateByDefaultDevice);
            }
            if ((this.onEndTWS_QueryAgentStateByDefaultDeviceDelegate == null)) {
                this.onEndTWS_QueryAgentStateByDefaultDeviceDelegate = new EndOperationDelegate(this.OnEndTWS_QueryAgentStateByDefaultDevice);
            }
            if ((this.onTWS_QueryAgentStateByDefaultDeviceCompletedDelegate == null)) {
                this.onTWS_QueryAgentStateByDefaultDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_QueryAgentStateByDefaultDeviceCompleted);
            }
            // A one-element argument array, since the only input is the token.
            base.InvokeAsync(this.onBeginTWS_QueryAgentStateByDefaultDeviceDelegate, new object[] {
                        tokenGuid}, this.onEndTWS_QueryAgentStateByDefaultDeviceDelegate, this.onTWS_QueryAgentStateByDefaultDeviceCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that returns the device sets as an array of CGenericDeviceSet, exactly as
        /// the channel returns it.
        /// </summary>
        public Telvirex.TWS.GenericClass.CGenericDeviceSet[] TWS_GetMyDeviceSetList(string tokenGuid, string szDevice) {
            return base.Channel.TWS_GetMyDeviceSetList(tokenGuid, szDevice);
        }

        /// <summary>
        /// Starts the device-set list request. Its End method yields the array.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetMyDeviceSetList(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyDeviceSetList(tokenGuid, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the array from the finished call, or rethrows the fault it raised.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public Telvirex.TWS.GenericClass.CGenericDeviceSet[] EndTWS_GetMyDeviceSetList(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyDeviceSetList(result);
        }
        
        /// <summary>
        /// tokenGuid at index 0 and szDevice at index 1, matching TWS_GetMyDeviceSetListAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_GetMyDeviceSetList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            return this.BeginTWS_GetMyDeviceSetList(tokenGuid, szDevice, callback, asyncState);
        }
        
        /// <summary>
        /// The whole array is stored as one element, so Results has length 1 and its only entry is
        /// the CGenericDeviceSet array, not its items.
        /// </summary>
        private object[] OnEndTWS_GetMyDeviceSetList(System.IAsyncResult result) {
            Telvirex.TWS.GenericClass.CGenericDeviceSet[] retVal = this.EndTWS_GetMyDeviceSetList(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_GetMyDeviceSetListCompleted with the wrapped array, or drops it when there is
        /// no subscriber.
        /// </summary>
        private void OnTWS_GetMyDeviceSetListCompleted(object state) {
            if ((this.TWS_GetMyDeviceSetListCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetMyDeviceSetListCompleted(this, new TWS_GetMyDeviceSetListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void TWS_GetMyDeviceSetListAsync(string tokenGuid, string szDevice) {
            this.TWS_GetMyDeviceSetListAsync(tokenGuid, szDevice, null);
        }
        
        /// <summary>
        /// Same lazy caching as the other operations, keyed to the device-set list fields.
        /// </summary>
        public void TWS_GetMyDeviceSetListAsync(string tokenGuid, string szDevice, object userState) {
            if ((this.onBeginTWS_GetMyDeviceSetListDelegate == null)) {
                this.onBeginTWS_GetMyDeviceSetListDelegate = new BeginOperationDelegate(this.OnBeginTWS_GetMyDeviceSetList);
            }
            if ((this.onEndTWS_GetMyDeviceSetListDelegate == null)) {
                this.onEndTWS_GetMyDeviceSetListDelegate = new EndOperationDelegate(this.OnEndTWS_GetMyDeviceSetList);
            }
            if ((this.onTWS_GetMyDeviceSetListCompletedDelegate == null)) {
                this.onTWS_GetMyDeviceSetListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetMyDeviceSetListCompleted);
            }
            // Queues the list request. The array reaches handlers through
            // TWS_GetMyDeviceSetListCompleted.
            base.InvokeAsync(this.onBeginTWS_GetMyDeviceSetListDelegate, new object[] {
                        tokenGuid,
                        szDevice}, this.onEndTWS_GetMyDeviceSetListDelegate, this.onTWS_GetMyDeviceSetListCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Selects a device set by its identifier for the given device and returns the service's
        /// int after a blocking round trip.
        /// </summary>
        public int TWS_SetMyActiveDeviceSet(string tokenGuid, string szDevice, string szId) {
            return base.Channel.TWS_SetMyActiveDeviceSet(tokenGuid, szDevice, szId);
        }
        
        /// <summary>
        /// Non-blocking start of the selection by identifier.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetMyActiveDeviceSet(string tokenGuid, string szDevice, string szId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetMyActiveDeviceSet(tokenGuid, szDevice, szId, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the selection call and returns its int, rethrowing any fault.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public int EndTWS_SetMyActiveDeviceSet(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetMyActiveDeviceSet(result);
        }
        
        /// <summary>
        /// Three strings in order, tokenGuid, szDevice and szId. Swapping szDevice and szId would
        /// still compile.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_SetMyActiveDeviceSet(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            string szId = ((string)(inValues[2]));
            return this.BeginTWS_SetMyActiveDeviceSet(tokenGuid, szDevice, szId, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the selection's int return for the completion step.
        /// </summary>
        private object[] OnEndTWS_SetMyActiveDeviceSet(System.IAsyncResult result) {
            int retVal = this.EndTWS_SetMyActiveDeviceSet(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Delivers the selection outcome through TWS_SetMyActiveDeviceSetCompleted when a handler
        /// is attached.
        /// </summary>
        private void OnTWS_SetMyActiveDeviceSetCompleted(object state) {
            if ((this.TWS_SetMyActiveDeviceSetCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetMyActiveDeviceSetCompleted(this, new TWS_SetMyActiveDeviceSetCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Uses a null userState.
        /// </summary>
        public void TWS_SetMyActiveDeviceSetAsync(string tokenGuid, string szDevice, string szId) {
            this.TWS_SetMyActiveDeviceSetAsync(tokenGuid, szDevice, szId, null);
        }
        
        /// <summary>
        /// Builds or reuses this operation's three delegates before queuing the call.
        /// </summary>
        public void TWS_SetMyActiveDeviceSetAsync(string tokenGuid, string szDevice, string szId, object userState) {
            if ((this.onBeginTWS_SetMyActiveDeviceSetDelegate == null)) {
                this.onBeginTWS_SetMyActiveDeviceSetDelegate = new BeginOperationDelegate(this.OnBeginTWS_SetMyActiveDeviceSet);
            }
            if ((this.onEndTWS_SetMyActiveDeviceSetDelegate == null)) {
                this.onEndTWS_SetMyActiveDeviceSetDelegate = new EndOperationDelegate(this.OnEndTWS_SetMyActiveDeviceSet);
            }
            if ((this.onTWS_SetMyActiveDeviceSetCompletedDelegate == null)) {
                this.onTWS_SetMyActiveDeviceSetCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetMyActiveDeviceSetCompleted);
            }
            // The array order here defines the indexes read in OnBeginTWS_SetMyActiveDeviceSet.
            base.InvokeAsync(this.onBeginTWS_SetMyActiveDeviceSetDelegate, new object[] {
                        tokenGuid,
                        szDevice,
                        szId}, this.onEndTWS_SetMyActiveDeviceSetDelegate, this.onTWS_SetMyActiveDeviceSetCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same as selection by identifier, but sends szName instead, and waits for the int result.
        /// </summary>
        public int TWS_SetMyActiveDeviceSetByName(string tokenGuid, string szDevice, string szName) {
            return base.Channel.TWS_SetMyActiveDeviceSetByName(tokenGuid, szDevice, szName);
        }
        
        /// <summary>
        /// Starts the by-name selection without blocking.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetMyActiveDeviceSetByName(string tokenGuid, string szDevice, string szName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetMyActiveDeviceSetByName(tokenGuid, szDevice, szName, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the by-name selection, returning the int or rethrowing the call's fault.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public int EndTWS_SetMyActiveDeviceSetByName(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetMyActiveDeviceSetByName(result);
        }
        
        /// <summary>
        /// tokenGuid at 0, szDevice at 1 and szName at 2, as placed by
        /// TWS_SetMyActiveDeviceSetByNameAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_SetMyActiveDeviceSetByName(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            string szName = ((string)(inValues[2]));
            return this.BeginTWS_SetMyActiveDeviceSetByName(tokenGuid, szDevice, szName, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the int into a one-element array.
        /// </summary>
        private object[] OnEndTWS_SetMyActiveDeviceSetByName(System.IAsyncResult result) {
            int retVal = this.EndTWS_SetMyActiveDeviceSetByName(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_SetMyActiveDeviceSetByNameCompleted if subscribed. Otherwise the outcome,
        /// including any error, is dropped.
        /// </summary>
        private void OnTWS_SetMyActiveDeviceSetByNameCompleted(object state) {
            if ((this.TWS_SetMyActiveDeviceSetByNameCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetMyActiveDeviceSetByNameCompleted(this, new TWS_SetMyActiveDeviceSetByNameCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null userState variant.
        /// </summary>
        public void TWS_SetMyActiveDeviceSetByNameAsync(string tokenGuid, string szDevice, string szName) {
            this.TWS_SetMyActiveDeviceSetByNameAsync(tokenGuid, szDevice, szName, null);
        }
        
        /// <summary>
        /// This operation keeps its own three cached delegates, separate from selection by
        /// identifier.
        /// </summary>
        public void TWS_SetMyActiveDeviceSetByNameAsync(string tokenGuid, string szDevice, string szName, object userState) {
            if ((this.onBeginTWS_SetMyActiveDeviceSetByNameDelegate == null)) {
                this.onBeginTWS_SetMyActiveDeviceSetByNameDelegate = new BeginOperationDelegate(this.OnBeginTWS_SetMyActiveDeviceSetByName);
            }
            if ((this.onEndTWS_SetMyActiveDeviceSetByNameDelegate == null)) {
                this.onEndTWS_SetMyActiveDeviceSetByNameDelegate = new EndOperationDelegate(this.OnEndTWS_SetMyActiveDeviceSetByName);
            }
            if ((this.onTWS_SetMyActiveDeviceSetByNameCompletedDelegate == null)) {
                this.onTWS_SetMyActiveDeviceSetByNameCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetMyActiveDeviceSetByNameCompleted);
            }
            // Queues the by-name selection. The result arrives only through the Completed event.
            base.InvokeAsync(this.onBeginTWS_SetMyActiveDeviceSetByNameDelegate, new object[] {
                        tokenGuid,
                        szDevice,
                        szName}, this.onEndTWS_SetMyActiveDeviceSetByNameDelegate, this.onTWS_SetMyActiveDeviceSetByNameCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends a key, its data and the add flag in one blocking call, then returns the service's
        /// int. Unlike the agent operations, no token is passed.
        /// </summary>
        public int TWS_SetCallData(string key, string data, bool add) {
            return base.Channel.TWS_SetCallData(key, data, add);
        }
        
        /// <summary>
        /// Begin form of the call-data write.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetCallData(string key, string data, bool add, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetCallData(key, data, add, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the int from the finished write and rethrows any fault.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public int EndTWS_SetCallData(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetCallData(result);
        }
        
        /// <summary>
        /// The third element is unboxed to bool, so it must be a boxed bool. A string or null there
        /// throws InvalidCastException or NullReferenceException inside InvokeAsync's begin step.
        /// For example, the array { "k", "v", true } yields key "k", data "v" and add true.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_SetCallData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string key = ((string)(inValues[0]));
            string data = ((string)(inValues[1]));
            bool add = ((bool)(inValues[2]));
            return this.BeginTWS_SetCallData(key, data, add, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the write's int result as { retVal }.
        /// </summary>
        private object[] OnEndTWS_SetCallData(System.IAsyncResult result) {
            int retVal = this.EndTWS_SetCallData(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_SetCallDataCompleted with the outcome when a handler is present.
        /// </summary>
        private void OnTWS_SetCallDataCompleted(object state) {
            if ((this.TWS_SetCallDataCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetCallDataCompleted(this, new TWS_SetCallDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void TWS_SetCallDataAsync(string key, string data, bool add) {
            this.TWS_SetCallDataAsync(key, data, add, null);
        }
        
        /// <summary>
        /// Lazy delegate setup, then the call is queued.
        /// </summary>
        public void TWS_SetCallDataAsync(string key, string data, bool add, object userState) {
            if ((this.onBeginTWS_SetCallDataDelegate == null)) {
                this.onBeginTWS_SetCallDataDelegate = new BeginOperationDelegate(this.OnBeginTWS_SetCallData);
            }
            if ((this.onEndTWS_SetCallDataDelegate == null)) {
                this.onEndTWS_SetCallDataDelegate = new EndOperationDelegate(this.OnEndTWS_SetCallData);
            }
            if ((this.onTWS_SetCallDataCompletedDelegate == null)) {
                this.onTWS_SetCallDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetCallDataCompleted);
            }
            // The bool is boxed into the object array here and unboxed again in
            // OnBeginTWS_SetCallData.
            base.InvokeAsync(this.onBeginTWS_SetCallDataDelegate, new object[] {
                        key,
                        data,
                        add}, this.onEndTWS_SetCallDataDelegate, this.onTWS_SetCallDataCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking read of the string stored under the key. Whatever string the channel yields,
        /// including null, is returned as is.
        /// </summary>
        public string TWS_GetCallData(string key) {
            return base.Channel.TWS_GetCallData(key);
        }
        
        /// <summary>
        /// Starts the call-data read asynchronously.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetCallData(string key, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetCallData(key, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the read string once the call completes, or rethrows its fault.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public string EndTWS_GetCallData(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetCallData(result);
        }
        
        /// <summary>
        /// The key is the only element, at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_GetCallData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string key = ((string)(inValues[0]));
            return this.BeginTWS_GetCallData(key, callback, asyncState);
        }
        
        /// <summary>
        /// Places the returned string, possibly null, into a one-element array, so Results always
        /// has length 1.
        /// </summary>
        private object[] OnEndTWS_GetCallData(System.IAsyncResult result) {
            string retVal = this.EndTWS_GetCallData(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Passes the read result to TWS_GetCallDataCompleted subscribers, or drops it when there
        /// are none.
        /// </summary>
        private void OnTWS_GetCallDataCompleted(object state) {
            if ((this.TWS_GetCallDataCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetCallDataCompleted(this, new TWS_GetCallDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null userState overload.
        /// </summary>
        public void TWS_GetCallDataAsync(string key) {
            this.TWS_GetCallDataAsync(key, null);
        }
        
        /// <summary>
        /// Creates the three read delegates on first use and reuses them afterwards.
        /// </summary>
        public void TWS_GetCallDataAsync(string key, object userState) {
            if ((this.onBeginTWS_GetCallDataDelegate == null)) {
                this.onBeginTWS_GetCallDataDelegate = new BeginOperationDelegate(this.OnBeginTWS_GetCallData);
            }
            if ((this.onEndTWS_GetCallDataDelegate == null)) {
                this.onEndTWS_GetCallDataDelegate = new EndOperationDelegate(this.OnEndTWS_GetCallData);
            }
            if ((this.onTWS_GetCallDataCompletedDelegate == null)) {
                this.onTWS_GetCallDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetCallDataCompleted);
            }
            // Queues the read. The string reaches handlers only through the Completed event.
            base.InvokeAsync(this.onBeginTWS_GetCallDataDelegate, new object[] {
                        key}, this.onEndTWS_GetCallDataDelegate, this.onTWS_GetCallDataCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that sends the old and new key and returns the service's int result.
        /// </summary>
        public int TWS_ChangeKeyCallData(string oldkey, string newkey) {
            return base.Channel.TWS_ChangeKeyCallData(oldkey, newkey);
        }
        
        /// <summary>
        /// Starts the key change without blocking. Complete it with EndTWS_ChangeKeyCallData.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_ChangeKeyCallData(string oldkey, string newkey, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ChangeKeyCallData(oldkey, newkey, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the int from the finished key change and rethrows any fault from it.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public int EndTWS_ChangeKeyCallData(System.IAsyncResult result) {
            return base.Channel.EndTWS_ChangeKeyCallData(result);
        }
    }
}
