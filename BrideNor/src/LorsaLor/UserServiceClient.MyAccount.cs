/*
 * Puts a remote user service behind ClientBase<IUserService> and offers each operation in three
 * styles: a blocking call, a Begin/End pair, and an event-based Async method. The blocking and
 * Begin/End members forward straight to base.Channel. The Async methods go through
 * ClientBase.InvokeAsync instead: they pack the arguments into an object array, InvokeAsync hands
 * it to a private OnBegin adapter that unpacks it by index and calls the public Begin method, and
 * it later calls an OnEnd adapter that wraps the End result in a one-element array. When the call
 * finishes, an OnCompleted adapter receives that array inside InvokeAsyncCompletedEventArgs and
 * raises the operation's Completed event with typed arguments. The three adapter delegates for
 * each operation sit in instance fields, are created on the first Async call and are reused
 * afterwards.
 */
namespace LorsaLor {
    using System;
    
 
    
    public partial class UserServiceClient : System.ServiceModel.ClientBase<IUserService>, IUserService {
        
   
        /// <summary>
        /// Starts the profile-lite call without blocking; the result comes back later through the
        /// completion callback, not as a return value. Each delegate field is filled only while it
        /// is still null, so repeated calls reuse the same three delegate instances instead of
        /// allocating new ones.
        /// </summary>
        public void TWS_GetMyPorfileLiteAsync(string guidToken, object userState) {
            // The begin delegate is what InvokeAsync runs to start the call, and
            // OnBeginTWS_GetMyPorfileLite receives the array built below as its inValues.
            if ((this.onBeginTWS_GetMyPorfileLiteDelegate == null)) {
                this.onBeginTWS_GetMyPorfileLiteDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetMyPorfileLite);
            }
            if ((this.onEndTWS_GetMyPorfileLiteDelegate == null)) {
                this.onEndTWS_GetMyPorfileLiteDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_GetMyPorfileLite);
            }
            // The completion delegate is a SendOrPostCallback because InvokeAsync posts it through
            // the synchronization context captured when the call started, so in a UI app the
            // Completed handlers run on the thread that made the call.
            if ((this.onTWS_GetMyPorfileLiteCompletedDelegate == null)) {
                this.onTWS_GetMyPorfileLiteCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetMyPorfileLiteCompleted);
            }
            // userState is not read here; it travels with the call and comes back as UserState in
            // the completed event arguments, which lets a caller with several calls in flight
            // match each result to its request.
            base.InvokeAsync(this.onBeginTWS_GetMyPorfileLiteDelegate, new object[] {
                        guidToken}, this.onEndTWS_GetMyPorfileLiteDelegate, this.onTWS_GetMyPorfileLiteCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking form: the calling thread waits on the channel until the service answers, and a
        /// fault or communication error is thrown here rather than reported through an event.
        /// </summary>
        public DorsaLix.CContact TWS_GetMyUser(string guidToken) {
            return base.Channel.TWS_GetMyUser(guidToken);
        }

        /// <summary>
        /// The Advanced state lets editors that honour the attribute hide this member by default;
        /// the Async path reaches it through OnBeginTWS_GetMyUser.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetMyUser(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyUser(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact EndTWS_GetMyUser(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyUser(result);
        }
        
        /// <summary>
        /// The index and cast must match the array built in TWS_GetMyUserAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_GetMyUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginTWS_GetMyUser(guidToken, callback, asyncState);
        }
        
        /// <summary>
        /// InvokeAsync expects the end adapter to return all results as an object array, so the
        /// single contact is wrapped in a one-element array, which later appears as Results in the
        /// completed event arguments.
        /// </summary>
        private object[] OnEndTWS_GetMyUser(System.IAsyncResult result) {
            DorsaLix.CContact retVal = this.EndTWS_GetMyUser(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Runs once for each finished GetMyUser call, with state set by InvokeAsync to an
        /// InvokeAsyncCompletedEventArgs.
        /// </summary>
        private void OnTWS_GetMyUserCompleted(object state) {
            // With no handler attached, the result, including any error, is dropped without any
            // notice to the caller.
            if ((this.TWS_GetMyUserCompleted != null)) {
                // The cast holds because InvokeAsync passes its own completed-args object as the
                // state of this callback.
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                // Results, Error, Cancelled and UserState are copied as they are into the
                // operation's own args type; when the end adapter threw, Error carries that
                // exception and Results holds no array from OnEndTWS_GetMyUser.
                this.TWS_GetMyUserCompleted(this, new TWS_GetMyUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload with a null userState; a caller that starts overlapping GetMyUser
        /// calls needs the two-argument form to tell the completions apart.
        /// </summary>
        public void TWS_GetMyUserAsync(string guidToken) {
            this.TWS_GetMyUserAsync(guidToken, null);
        }
        
        public void TWS_GetMyUserAsync(string guidToken, object userState) {
            // The same lazy, reused delegate setup as every other async operation on this client.
            // See TWS_GetMyPorfileLiteAsync.
            if ((this.onBeginTWS_GetMyUserDelegate == null)) {
                // Bound to OnBeginTWS_GetMyUser, which casts index 0 of the argument array to
                // string.
                this.onBeginTWS_GetMyUserDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetMyUser);
            }
            if ((this.onEndTWS_GetMyUserDelegate == null)) {
                // Bound to OnEndTWS_GetMyUser, which turns the returned contact into the
                // one-element result array.
                this.onEndTWS_GetMyUserDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_GetMyUser);
            }
            if ((this.onTWS_GetMyUserCompletedDelegate == null)) {
                // Bound to OnTWS_GetMyUserCompleted, which raises TWS_GetMyUserCompleted only if a
                // handler is attached.
                this.onTWS_GetMyUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetMyUserCompleted);
            }
            // The argument array holds only the token, read back as index 0 in
            // OnBeginTWS_GetMyUser.
            base.InvokeAsync(this.onBeginTWS_GetMyUserDelegate, new object[] {
                        guidToken}, this.onEndTWS_GetMyUserDelegate, this.onTWS_GetMyUserCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking form with no token: the request carries no arguments and the service's string
        /// answer is returned unchanged.
        /// </summary>
        public string TWS_KeepAlive() {
            return base.Channel.TWS_KeepAlive();
        }
        
        /// <summary>
        /// Hidden from default editor listings like the other Begin/End members; the Async path
        /// reaches it through OnBeginTWS_KeepAlive.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_KeepAlive(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_KeepAlive(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndTWS_KeepAlive(System.IAsyncResult result) {
            // Completes a call started by BeginTWS_KeepAlive and throws any error that happened
            // while it ran.
            return base.Channel.EndTWS_KeepAlive(result);
        }
        
        /// <summary>
        /// inValues is null here because TWS_KeepAliveAsync passes no argument array, so indexing
        /// it would throw a NullReferenceException.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_KeepAlive(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginTWS_KeepAlive(callback, asyncState);
        }
        
        private object[] OnEndTWS_KeepAlive(System.IAsyncResult result) {
            // The string reply is wrapped like every other result in this class so that the
            // completion handler can read Results the same way.
            string retVal = this.EndTWS_KeepAlive(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Same dispatch as the other completion adapters; only the event raised and the args type
        /// built differ.
        /// </summary>
        private void OnTWS_KeepAliveCompleted(object state) {
            if ((this.TWS_KeepAliveCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_KeepAliveCompleted(this, new TWS_KeepAliveCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so completions of overlapping KeepAlive calls cannot be told
        /// apart by UserState.
        /// </summary>
        public void TWS_KeepAliveAsync() {
            this.TWS_KeepAliveAsync(null);
        }
        
        /// <summary>
        /// Follows the same lazy delegate setup as the other Async methods, then starts the call
        /// with a null argument array.
        /// </summary>
        public void TWS_KeepAliveAsync(object userState) {
            if ((this.onBeginTWS_KeepAliveDelegate == null)) {
                this.onBeginTWS_KeepAliveDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_KeepAlive);
            }
            if ((this.onEndTWS_KeepAliveDelegate == null)) {
                this.onEndTWS_KeepAliveDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_KeepAlive);
            }
            if ((this.onTWS_KeepAliveCompletedDelegate == null)) {
                this.onTWS_KeepAliveCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_KeepAliveCompleted);
            }
            // KeepAlive takes no arguments, so no input array is built and
            // OnBeginTWS_KeepAlive never reads inValues. If a parameter is ever added, both
            // sides have to change together.
            base.InvokeAsync(this.onBeginTWS_KeepAliveDelegate, null, this.onEndTWS_KeepAliveDelegate, this.onTWS_KeepAliveCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking form; the service returns the pages as a single string, and this client passes
        /// it on without parsing it.
        /// </summary>
        public string TWS_GetMyApplicationPages(string guidToken) {
            return base.Channel.TWS_GetMyApplicationPages(guidToken);
        }
        
        /// <summary>
        /// Advanced member used by the Async path through OnBeginTWS_GetMyApplicationPages.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetMyApplicationPages(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyApplicationPages(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndTWS_GetMyApplicationPages(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyApplicationPages(result);
        }
        
        /// <summary>
        /// Reads the token from index 0, matching the one-element array packed by
        /// TWS_GetMyApplicationPagesAsync; a different element type there would fail this cast at
        /// run time.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_GetMyApplicationPages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginTWS_GetMyApplicationPages(guidToken, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the string so it becomes Results[0] in the completed event arguments.
        /// </summary>
        private object[] OnEndTWS_GetMyApplicationPages(System.IAsyncResult result) {
            string retVal = this.EndTWS_GetMyApplicationPages(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_GetMyApplicationPagesCompleted only when a handler is attached; otherwise the
        /// result is discarded.
        /// </summary>
        private void OnTWS_GetMyApplicationPagesCompleted(object state) {
            if ((this.TWS_GetMyApplicationPagesCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetMyApplicationPagesCompleted(this, new TWS_GetMyApplicationPagesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState through to the two-argument overload.
        /// </summary>
        public void TWS_GetMyApplicationPagesAsync(string guidToken) {
            this.TWS_GetMyApplicationPagesAsync(guidToken, null);
        }
        
        /// <summary>
        /// The delegate fields are created once and reused; only the token is packed, at index 0.
        /// </summary>
        public void TWS_GetMyApplicationPagesAsync(string guidToken, object userState) {
            if ((this.onBeginTWS_GetMyApplicationPagesDelegate == null)) {
                this.onBeginTWS_GetMyApplicationPagesDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetMyApplicationPages);
            }
            if ((this.onEndTWS_GetMyApplicationPagesDelegate == null)) {
                this.onEndTWS_GetMyApplicationPagesDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_GetMyApplicationPages);
            }
            if ((this.onTWS_GetMyApplicationPagesCompletedDelegate == null)) {
                this.onTWS_GetMyApplicationPagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetMyApplicationPagesCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetMyApplicationPagesDelegate, new object[] {
                        guidToken}, this.onEndTWS_GetMyApplicationPagesDelegate, this.onTWS_GetMyApplicationPagesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the token and the parameter array in one request and returns the service's int
        /// reply unchanged, since this client does not interpret it.
        /// </summary>
        public int TWS_SetParametersForUser(string guidToken, DorsaLix.CMiniParameter[] miniParameters) {
            return base.Channel.TWS_SetParametersForUser(guidToken, miniParameters);
        }
        
        /// <summary>
        /// Advanced member; unlike the other operations in this class it takes two inputs, which
        /// the Async path forwards from a two-element array.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetParametersForUser(string guidToken, DorsaLix.CMiniParameter[] miniParameters, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetParametersForUser(guidToken, miniParameters, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_SetParametersForUser(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetParametersForUser(result);
        }
        
        /// <summary>
        /// Worked example: TWS_SetParametersForUserAsync("t", p, s) packs {"t", p}; this adapter
        /// reads "t" from index 0 and p from index 1, then calls BeginTWS_SetParametersForUser with
        /// the callback and state that InvokeAsync supplies.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_SetParametersForUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            // The cast matches the second element packed by TWS_SetParametersForUserAsync. A
            // null array passes the cast and goes to the channel as null.
            DorsaLix.CMiniParameter[] miniParameters = ((DorsaLix.CMiniParameter[])(inValues[1]));
            return this.BeginTWS_SetParametersForUser(guidToken, miniParameters, callback, asyncState);
        }
        
        private object[] OnEndTWS_SetParametersForUser(System.IAsyncResult result) {
            // The int is boxed into the result array, so a service reply of 3 reaches the
            // completed args as Results holding a boxed 3.
            int retVal = this.EndTWS_SetParametersForUser(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_SetParametersForUserCompleted once per finished call, only when a handler is
        /// attached.
        /// </summary>
        private void OnTWS_SetParametersForUserCompleted(object state) {
            if ((this.TWS_SetParametersForUserCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetParametersForUserCompleted(this, new TWS_SetParametersForUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState; the parameter array is forwarded as the same reference.
        /// </summary>
        public void TWS_SetParametersForUserAsync(string guidToken, DorsaLix.CMiniParameter[] miniParameters) {
            this.TWS_SetParametersForUserAsync(guidToken, miniParameters, null);
        }
        
        public void TWS_SetParametersForUserAsync(string guidToken, DorsaLix.CMiniParameter[] miniParameters, object userState) {
            // Same lazy creation of the three delegate fields as the other Async methods; only the
            // two-element argument array differs.
            if ((this.onBeginTWS_SetParametersForUserDelegate == null)) {
                this.onBeginTWS_SetParametersForUserDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_SetParametersForUser);
            }
            if ((this.onEndTWS_SetParametersForUserDelegate == null)) {
                this.onEndTWS_SetParametersForUserDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_SetParametersForUser);
            }
            if ((this.onTWS_SetParametersForUserCompletedDelegate == null)) {
                this.onTWS_SetParametersForUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetParametersForUserCompleted);
            }
            // The order of this array is a contract with OnBeginTWS_SetParametersForUser,
            // which reads the token from index 0 and the parameter array from index 1. Swapping or
            // inserting entries here without changing the reader makes the cast there fail at run
            // time, not at compile time.
            base.InvokeAsync(this.onBeginTWS_SetParametersForUserDelegate, new object[] {
                        guidToken,
                        miniParameters}, this.onEndTWS_SetParametersForUserDelegate, this.onTWS_SetParametersForUserCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking form that returns whatever array of contact lists the service sends, with no
        /// copying or filtering.
        /// </summary>
        public DorsaLix.CContactsList[] TWS_GetMyContactsLists(string guidToken) {
            return base.Channel.TWS_GetMyContactsLists(guidToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetMyContactsLists(string guidToken, System.AsyncCallback callback, object asyncState) {
            // Advanced member; the Async path reaches it through OnBeginTWS_GetMyContactsLists.
            return base.Channel.BeginTWS_GetMyContactsLists(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContactsList[] EndTWS_GetMyContactsLists(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyContactsLists(result);
        }
        
        /// <summary>
        /// Unpacks the token from index 0 of the array built by TWS_GetMyContactsListsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_GetMyContactsLists(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginTWS_GetMyContactsLists(guidToken, callback, asyncState);
        }
        
        /// <summary>
        /// The whole array becomes one element of the result array, so Results has length 1 however
        /// many lists the service returned.
        /// </summary>
        private object[] OnEndTWS_GetMyContactsLists(System.IAsyncResult result) {
            DorsaLix.CContactsList[] retVal = this.EndTWS_GetMyContactsLists(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_GetMyContactsListsCompleted with the copied results, error, cancel flag and
        /// user state.
        /// </summary>
        private void OnTWS_GetMyContactsListsCompleted(object state) {
            if ((this.TWS_GetMyContactsListsCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetMyContactsListsCompleted(this, new TWS_GetMyContactsListsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the two-argument overload.
        /// </summary>
        public void TWS_GetMyContactsListsAsync(string guidToken) {
            this.TWS_GetMyContactsListsAsync(guidToken, null);
        }
        
        /// <summary>
        /// Builds the delegates on first use and starts the call with the token at index 0.
        /// </summary>
        public void TWS_GetMyContactsListsAsync(string guidToken, object userState) {
            if ((this.onBeginTWS_GetMyContactsListsDelegate == null)) {
                this.onBeginTWS_GetMyContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetMyContactsLists);
            }
            if ((this.onEndTWS_GetMyContactsListsDelegate == null)) {
                this.onEndTWS_GetMyContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_GetMyContactsLists);
            }
            if ((this.onTWS_GetMyContactsListsCompletedDelegate == null)) {
                this.onTWS_GetMyContactsListsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetMyContactsListsCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetMyContactsListsDelegate, new object[] {
                        guidToken}, this.onEndTWS_GetMyContactsListsDelegate, this.onTWS_GetMyContactsListsCompletedDelegate, userState);
        }

        /// <summary>
        /// Uses the same contact type as TWS_GetMyUser but returns an array of them; the array is
        /// passed through as the service sent it.
        /// </summary>
        public DorsaLix.CContact[] TWS_GetMyPeople(string guidToken) {
            return base.Channel.TWS_GetMyPeople(guidToken);
        }
        
        /// <summary>
        /// Advanced member reached by the Async path through OnBeginTWS_GetMyPeople.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetMyPeople(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyPeople(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact[] EndTWS_GetMyPeople(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyPeople(result);
        }
        
        /// <summary>
        /// Index 0 must hold the string token packed by TWS_GetMyPeopleAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_GetMyPeople(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginTWS_GetMyPeople(guidToken, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetMyPeople(System.IAsyncResult result) {
            // The contact array is wrapped as a single element of the result array rather than
            // spread into it.
            DorsaLix.CContact[] retVal = this.EndTWS_GetMyPeople(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Without a handler attached, the finished call's result and error are dropped.
        /// </summary>
        private void OnTWS_GetMyPeopleCompleted(object state) {
            if ((this.TWS_GetMyPeopleCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetMyPeopleCompleted(this, new TWS_GetMyPeopleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the two-argument overload.
        /// </summary>
        public void TWS_GetMyPeopleAsync(string guidToken) {
            this.TWS_GetMyPeopleAsync(guidToken, null);
        }
        
        /// <summary>
        /// Same lazy delegate setup as the other Async methods, with only the token in the argument
        /// array.
        /// </summary>
        public void TWS_GetMyPeopleAsync(string guidToken, object userState) {
            if ((this.onBeginTWS_GetMyPeopleDelegate == null)) {
                this.onBeginTWS_GetMyPeopleDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetMyPeople);
            }
            if ((this.onEndTWS_GetMyPeopleDelegate == null)) {
                this.onEndTWS_GetMyPeopleDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_GetMyPeople);
            }
            if ((this.onTWS_GetMyPeopleCompletedDelegate == null)) {
                this.onTWS_GetMyPeopleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetMyPeopleCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetMyPeopleDelegate, new object[] {
                        guidToken}, this.onEndTWS_GetMyPeopleDelegate, this.onTWS_GetMyPeopleCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking form returning the service's directory array unchanged.
        /// </summary>
        public DorsaLix.CDirectory[] TWS_GetMyDirectories(string guidToken) {
            return base.Channel.TWS_GetMyDirectories(guidToken);
        }
        
        /// <summary>
        /// Advanced member reached by the Async path through OnBeginTWS_GetMyDirectories.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetMyDirectories(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyDirectories(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CDirectory[] EndTWS_GetMyDirectories(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyDirectories(result);
        }
        
        /// <summary>
        /// Reads the token from index 0 of the array built by TWS_GetMyDirectoriesAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_GetMyDirectories(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginTWS_GetMyDirectories(guidToken, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetMyDirectories(System.IAsyncResult result) {
            // Wraps the directory array so that it becomes Results[0] in the completed event
            // arguments.
            DorsaLix.CDirectory[] retVal = this.EndTWS_GetMyDirectories(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_GetMyDirectoriesCompleted only when a handler is attached.
        /// </summary>
        private void OnTWS_GetMyDirectoriesCompleted(object state) {
            if ((this.TWS_GetMyDirectoriesCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetMyDirectoriesCompleted(this, new TWS_GetMyDirectoriesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the two-argument overload.
        /// </summary>
        public void TWS_GetMyDirectoriesAsync(string guidToken) {
            this.TWS_GetMyDirectoriesAsync(guidToken, null);
        }
        
        /// <summary>
        /// Creates the three delegates once and starts the call with the token at index 0.
        /// </summary>
        public void TWS_GetMyDirectoriesAsync(string guidToken, object userState) {
            if ((this.onBeginTWS_GetMyDirectoriesDelegate == null)) {
                this.onBeginTWS_GetMyDirectoriesDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetMyDirectories);
            }
            if ((this.onEndTWS_GetMyDirectoriesDelegate == null)) {
                this.onEndTWS_GetMyDirectoriesDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_GetMyDirectories);
            }
            if ((this.onTWS_GetMyDirectoriesCompletedDelegate == null)) {
                this.onTWS_GetMyDirectoriesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetMyDirectoriesCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetMyDirectoriesDelegate, new object[] {
                        guidToken}, this.onEndTWS_GetMyDirectoriesDelegate, this.onTWS_GetMyDirectoriesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking form returning the service's array of collaboration servers unchanged.
        /// </summary>
        public DorsaLix.CCollaborationServer[] TWS_GetMyCollaborations(string guidToken) {
            return base.Channel.TWS_GetMyCollaborations(guidToken);
        }
        
        /// <summary>
        /// Advanced member reached by the Async path through OnBeginTWS_GetMyCollaborations.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetMyCollaborations(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyCollaborations(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CCollaborationServer[] EndTWS_GetMyCollaborations(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyCollaborations(result);
        }
        
        /// <summary>
        /// The cast matches the single token packed by TWS_GetMyCollaborationsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_GetMyCollaborations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginTWS_GetMyCollaborations(guidToken, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetMyCollaborations(System.IAsyncResult result) {
            // The server array becomes the only element of the result array.
            DorsaLix.CCollaborationServer[] retVal = this.EndTWS_GetMyCollaborations(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_GetMyCollaborationsCompleted with the copied completion data if a handler is
        /// attached.
        /// </summary>
        private void OnTWS_GetMyCollaborationsCompleted(object state) {
            if ((this.TWS_GetMyCollaborationsCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetMyCollaborationsCompleted(this, new TWS_GetMyCollaborationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the two-argument overload.
        /// </summary>
        public void TWS_GetMyCollaborationsAsync(string guidToken) {
            this.TWS_GetMyCollaborationsAsync(guidToken, null);
        }
        
        /// <summary>
        /// Same lazy delegate setup as the other Async methods; the argument array holds only the
        /// token.
        /// </summary>
        public void TWS_GetMyCollaborationsAsync(string guidToken, object userState) {
            if ((this.onBeginTWS_GetMyCollaborationsDelegate == null)) {
                this.onBeginTWS_GetMyCollaborationsDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetMyCollaborations);
            }
            if ((this.onEndTWS_GetMyCollaborationsDelegate == null)) {
                this.onEndTWS_GetMyCollaborationsDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_GetMyCollaborations);
            }
            if ((this.onTWS_GetMyCollaborationsCompletedDelegate == null)) {
                this.onTWS_GetMyCollaborationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetMyCollaborationsCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetMyCollaborationsDelegate, new object[] {
                        guidToken}, this.onEndTWS_GetMyCollaborationsDelegate, this.onTWS_GetMyCollaborationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking form; the service's string reply is returned as is, with no parsing in this
        /// client.
        /// </summary>
        public string TWS_GetMyAlerter(string guidToken) {
            return base.Channel.TWS_GetMyAlerter(guidToken);
        }
        
        /// <summary>
        /// Advanced member reached by the Async path through OnBeginTWS_GetMyAlerter.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetMyAlerter(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetMyAlerter(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndTWS_GetMyAlerter(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetMyAlerter(result);
        }
        
        /// <summary>
        /// Reads the token from index 0 of the array packed by TWS_GetMyAlerterAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_GetMyAlerter(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginTWS_GetMyAlerter(guidToken, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetMyAlerter(System.IAsyncResult result) {
            // The string reply is wrapped so it arrives as Results[0] in the completed event
            // arguments.
            string retVal = this.EndTWS_GetMyAlerter(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_GetMyAlerterCompleted only when a handler is attached; otherwise the result
        /// is lost.
        /// </summary>
        private void OnTWS_GetMyAlerterCompleted(object state) {
            if ((this.TWS_GetMyAlerterCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetMyAlerterCompleted(this, new TWS_GetMyAlerterCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the two-argument overload.
        /// </summary>
        public void TWS_GetMyAlerterAsync(string guidToken) {
            this.TWS_GetMyAlerterAsync(guidToken, null);
        }
        
        /// <summary>
        /// Creates the delegates on first use, then starts the call with the token at index 0.
        /// </summary>
        public void TWS_GetMyAlerterAsync(string guidToken, object userState) {
            if ((this.onBeginTWS_GetMyAlerterDelegate == null)) {
                this.onBeginTWS_GetMyAlerterDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetMyAlerter);
            }
            if ((this.onEndTWS_GetMyAlerterDelegate == null)) {
                this.onEndTWS_GetMyAlerterDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_GetMyAlerter);
            }
            if ((this.onTWS_GetMyAlerterCompletedDelegate == null)) {
                this.onTWS_GetMyAlerterCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetMyAlerterCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetMyAlerterDelegate, new object[] {
                        guidToken}, this.onEndTWS_GetMyAlerterDelegate, this.onTWS_GetMyAlerterCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking form returning the service's profile array unchanged.
        /// </summary>
        public DorsaLix.CProfile[] TWS_GetProfiles(string guidToken) {
            return base.Channel.TWS_GetProfiles(guidToken);
        }
        
        /// <summary>
        /// Advanced member reached by the Async path through OnBeginTWS_GetProfiles.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetProfiles(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetProfiles(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CProfile[] EndTWS_GetProfiles(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetProfiles(result);
        }
        
        /// <summary>
        /// Index 0 must hold the string token packed for the profiles call.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_GetProfiles(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginTWS_GetProfiles(guidToken, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetProfiles(System.IAsyncResult result) {
            // The profile array is wrapped as the single element of the result array.
            DorsaLix.CProfile[] retVal = this.EndTWS_GetProfiles(result);
            return new object[] {
                    retVal};
        }
  
        /// <summary>
        /// Raises TWS_GetProfilesCompleted with the copied completion data, only when a handler is
        /// attached.
        /// </summary>
        private void OnTWS_GetProfilesCompleted(object state) {
            if ((this.TWS_GetProfilesCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetProfilesCompleted(this, new TWS_GetProfilesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so completions of overlapping GetProfiles calls cannot be told
        /// apart by UserState.
        /// </summary>
        public void TWS_GetProfilesAsync(string guidToken) {
            this.TWS_GetProfilesAsync(guidToken, null);
        }
    }
}
