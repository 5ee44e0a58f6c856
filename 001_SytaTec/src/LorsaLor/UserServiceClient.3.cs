namespace LorsaLor {
    using System;
    
 
    
    public partial class UserServiceClient : System.ServiceModel.ClientBase<IUserService>, IUserService {
        
   
        public void SELDAREX_GetMyPorfileLiteAsync(string guidToken, object userState) {
            // The three delegates are built on first use and then reused for every later call on
            // this client, so repeated async calls create no new delegate objects. There is no
            // lock. If two threads race here, each may build its own delegate, but they wrap the
            // same methods, so either copy works.
            if ((this.onBeginSELDAREX_GetMyPorfileLiteDelegate == null)) {
                this.onBeginSELDAREX_GetMyPorfileLiteDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_GetMyPorfileLite);
            }
            if ((this.onEndSELDAREX_GetMyPorfileLiteDelegate == null)) {
                this.onEndSELDAREX_GetMyPorfileLiteDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_GetMyPorfileLite);
            }
            if ((this.onSELDAREX_GetMyPorfileLiteCompletedDelegate == null)) {
                this.onSELDAREX_GetMyPorfileLiteCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetMyPorfileLiteCompleted);
            }
            // InvokeAsync runs the begin delegate with the packed arguments and hands the
            // IAsyncResult to the end delegate. It then posts the completion callback through the
            // operation captured when the call starts. The completed event therefore fires on the
            // caller's synchronization context, such as a UI thread, rather than on the I/O
            // thread.
            base.InvokeAsync(this.onBeginSELDAREX_GetMyPorfileLiteDelegate, new object[] {
                        guidToken}, this.onEndSELDAREX_GetMyPorfileLiteDelegate, this.onSELDAREX_GetMyPorfileLiteCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call. It holds the calling thread until the service replies, and a
        /// communication fault is thrown here. Avoid it on a UI thread and use the Async or
        /// Begin/End form there.
        /// </summary>
        public DorsaLix.CContact SELDAREX_GetMyUser(string guidToken) {
            return base.Channel.SELDAREX_GetMyUser(guidToken);
        }

        /// <summary>
        /// Hidden from the editor's completion list. This is the APM form that the event-based path
        /// wraps. Each Begin must be paired with the matching End on the returned IAsyncResult to
        /// get the result or the fault.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetMyUser(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyUser(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact EndSELDAREX_GetMyUser(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyUser(result);
        }
        
        /// <summary>
        /// The index and cast must match the array built in SELDAREX_GetMyUserAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSELDAREX_GetMyUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginSELDAREX_GetMyUser(guidToken, callback, asyncState);
        }
        
        /// <summary>
        /// The single-element array becomes e.Results in the completion callback, which passes it
        /// unchanged to the event-args constructor. Keep the return value as the only element and
        /// in first position.
        /// </summary>
        private object[] OnEndSELDAREX_GetMyUser(System.IAsyncResult result) {
            DorsaLix.CContact retVal = this.EndSELDAREX_GetMyUser(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// state is always the InvokeAsyncCompletedEventArgs built by ClientBase, so the cast
        /// holds. Faults from the call arrive here in e.Error and are not thrown.
        /// </summary>
        private void OnSELDAREX_GetMyUserCompleted(object state) {
            // With no subscriber, the result and any error in e.Error are dropped without notice.
            // An async call made before subscribing is lost.
            if ((this.SELDAREX_GetMyUserCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                // Cancelled and UserState are forwarded as given, so callers can match a
                // completion to the userState they passed when several calls are in flight.
                this.SELDAREX_GetMyUserCompleted(this, new SELDAREX_GetMyUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState. Completions from this overload cannot be told apart by state,
        /// only by order or content.
        /// </summary>
        public void SELDAREX_GetMyUserAsync(string guidToken) {
            this.SELDAREX_GetMyUserAsync(guidToken, null);
        }
        
        public void SELDAREX_GetMyUserAsync(string guidToken, object userState) {
            // The same lazy, reused delegate setup as every other async operation on this client.
            // See SELDAREX_GetMyPorfileLiteAsync.
            if ((this.onBeginSELDAREX_GetMyUserDelegate == null)) {
                this.onBeginSELDAREX_GetMyUserDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_GetMyUser);
            }
            if ((this.onEndSELDAREX_GetMyUserDelegate == null)) {
                this.onEndSELDAREX_GetMyUserDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_GetMyUser);
            }
            if ((this.onSELDAREX_GetMyUserCompletedDelegate == null)) {
                this.onSELDAREX_GetMyUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetMyUserCompleted);
            }
            // The argument array holds only the token, read back as index 0 in
            // OnBeginSELDAREX_GetMyUser.
            base.InvokeAsync(this.onBeginSELDAREX_GetMyUserDelegate, new object[] {
                        guidToken}, this.onEndSELDAREX_GetMyUserDelegate, this.onSELDAREX_GetMyUserCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes no token. The session is identified only by the channel, so it has to be the same
        /// client instance that is kept alive.
        /// </summary>
        public string SELDAREX_KeepAlive() {
            return base.Channel.SELDAREX_KeepAlive();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_KeepAlive(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_KeepAlive(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndSELDAREX_KeepAlive(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_KeepAlive(result);
        }
        
        /// <summary>
        /// inValues is null for this operation and must not be indexed.
        /// </summary>
        private System.IAsyncResult OnBeginSELDAREX_KeepAlive(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginSELDAREX_KeepAlive(callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_KeepAlive(System.IAsyncResult result) {
            string retVal = this.EndSELDAREX_KeepAlive(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The same rule as the other completion callbacks applies: with no subscriber, the
        /// keep-alive reply and any fault are discarded.
        /// </summary>
        private void OnSELDAREX_KeepAliveCompleted(object state) {
            if ((this.SELDAREX_KeepAliveCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_KeepAliveCompleted(this, new SELDAREX_KeepAliveCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, as the other single-argument overloads do.
        /// </summary>
        public void SELDAREX_KeepAliveAsync() {
            this.SELDAREX_KeepAliveAsync(null);
        }
        
        public void SELDAREX_KeepAliveAsync(object userState) {
            if ((this.onBeginSELDAREX_KeepAliveDelegate == null)) {
                this.onBeginSELDAREX_KeepAliveDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_KeepAlive);
            }
            if ((this.onEndSELDAREX_KeepAliveDelegate == null)) {
                this.onEndSELDAREX_KeepAliveDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_KeepAlive);
            }
            if ((this.onSELDAREX_KeepAliveCompletedDelegate == null)) {
                this.onSELDAREX_KeepAliveCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_KeepAliveCompleted);
            }
            // KeepAlive takes no arguments, so no input array is built and
            // OnBeginSELDAREX_KeepAlive never reads inValues. If a parameter is ever added, both
            // sides have to change together.
            base.InvokeAsync(this.onBeginSELDAREX_KeepAliveDelegate, null, this.onEndSELDAREX_KeepAliveDelegate, this.onSELDAREX_KeepAliveCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns the pages as a single string; the client does not parse it here.
        /// </summary>
        public string SELDAREX_GetMyApplicationPages(string guidToken) {
            return base.Channel.SELDAREX_GetMyApplicationPages(guidToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetMyApplicationPages(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyApplicationPages(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndSELDAREX_GetMyApplicationPages(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyApplicationPages(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetMyApplicationPages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginSELDAREX_GetMyApplicationPages(guidToken, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_GetMyApplicationPages(System.IAsyncResult result) {
            string retVal = this.EndSELDAREX_GetMyApplicationPages(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Errors reach subscribers only through e.Error, never as a thrown exception.
        /// </summary>
        private void OnSELDAREX_GetMyApplicationPagesCompleted(object state) {
            if ((this.SELDAREX_GetMyApplicationPagesCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetMyApplicationPagesCompleted(this, new SELDAREX_GetMyApplicationPagesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetMyApplicationPagesAsync(string guidToken) {
            this.SELDAREX_GetMyApplicationPagesAsync(guidToken, null);
        }
        
        public void SELDAREX_GetMyApplicationPagesAsync(string guidToken, object userState) {
            if ((this.onBeginSELDAREX_GetMyApplicationPagesDelegate == null)) {
                this.onBeginSELDAREX_GetMyApplicationPagesDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_GetMyApplicationPages);
            }
            if ((this.onEndSELDAREX_GetMyApplicationPagesDelegate == null)) {
                this.onEndSELDAREX_GetMyApplicationPagesDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_GetMyApplicationPages);
            }
            if ((this.onSELDAREX_GetMyApplicationPagesCompletedDelegate == null)) {
                this.onSELDAREX_GetMyApplicationPagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetMyApplicationPagesCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetMyApplicationPagesDelegate, new object[] {
                        guidToken}, this.onEndSELDAREX_GetMyApplicationPagesDelegate, this.onSELDAREX_GetMyApplicationPagesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The int result is passed through unchanged. This method gives it no meaning and does no
        /// checking.
        /// </summary>
        public int SELDAREX_SetParametersForUser(string guidToken, DorsaLix.CMiniParameter[] miniParameters) {
            return base.Channel.SELDAREX_SetParametersForUser(guidToken, miniParameters);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SetParametersForUser(string guidToken, DorsaLix.CMiniParameter[] miniParameters, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SetParametersForUser(guidToken, miniParameters, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndSELDAREX_SetParametersForUser(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SetParametersForUser(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_SetParametersForUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            // The cast matches the second element packed by SELDAREX_SetParametersForUserAsync. A
            // null array passes the cast and goes to the channel as null.
            DorsaLix.CMiniParameter[] miniParameters = ((DorsaLix.CMiniParameter[])(inValues[1]));
            return this.BeginSELDAREX_SetParametersForUser(guidToken, miniParameters, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_SetParametersForUser(System.IAsyncResult result) {
            // The int is boxed into the results array. The event-args type has to unbox it as int.
            int retVal = this.EndSELDAREX_SetParametersForUser(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// With no subscriber, the outcome of the save, including a failure, goes unseen.
        /// </summary>
        private void OnSELDAREX_SetParametersForUserCompleted(object state) {
            if ((this.SELDAREX_SetParametersForUserCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SetParametersForUserCompleted(this, new SELDAREX_SetParametersForUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState.
        /// </summary>
        public void SELDAREX_SetParametersForUserAsync(string guidToken, DorsaLix.CMiniParameter[] miniParameters) {
            this.SELDAREX_SetParametersForUserAsync(guidToken, miniParameters, null);
        }
        
        /// <summary>
        /// Packs both arguments in the order documented at the InvokeAsync call below.
        /// </summary>
        public void SELDAREX_SetParametersForUserAsync(string guidToken, DorsaLix.CMiniParameter[] miniParameters, object userState) {
            if ((this.onBeginSELDAREX_SetParametersForUserDelegate == null)) {
                this.onBeginSELDAREX_SetParametersForUserDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_SetParametersForUser);
            }
            if ((this.onEndSELDAREX_SetParametersForUserDelegate == null)) {
                this.onEndSELDAREX_SetParametersForUserDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_SetParametersForUser);
            }
            if ((this.onSELDAREX_SetParametersForUserCompletedDelegate == null)) {
                this.onSELDAREX_SetParametersForUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SetParametersForUserCompleted);
            }
            // The order of this array is a contract with OnBeginSELDAREX_SetParametersForUser,
            // which reads the token from index 0 and the parameter array from index 1. Swapping or
            // inserting entries here without changing the reader makes the cast there fail at run
            // time, not at compile time.
            base.InvokeAsync(this.onBeginSELDAREX_SetParametersForUserDelegate, new object[] {
                        guidToken,
                        miniParameters}, this.onEndSELDAREX_SetParametersForUserDelegate, this.onSELDAREX_SetParametersForUserCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking. The returned array may be empty or null depending on the service; nothing here
        /// normalises it.
        /// </summary>
        public DorsaLix.CContactsList[] SELDAREX_GetMyContactsLists(string guidToken) {
            return base.Channel.SELDAREX_GetMyContactsLists(guidToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetMyContactsLists(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyContactsLists(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContactsList[] EndSELDAREX_GetMyContactsLists(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyContactsLists(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetMyContactsLists(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginSELDAREX_GetMyContactsLists(guidToken, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the array reference itself, not a copy, as the single result element.
        /// </summary>
        private object[] OnEndSELDAREX_GetMyContactsLists(System.IAsyncResult result) {
            DorsaLix.CContactsList[] retVal = this.EndSELDAREX_GetMyContactsLists(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Same null-subscriber and e.Error rules as the other completion callbacks.
        /// </summary>
        private void OnSELDAREX_GetMyContactsListsCompleted(object state) {
            if ((this.SELDAREX_GetMyContactsListsCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetMyContactsListsCompleted(this, new SELDAREX_GetMyContactsListsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetMyContactsListsAsync(string guidToken) {
            this.SELDAREX_GetMyContactsListsAsync(guidToken, null);
        }
        
        /// <summary>
        /// The same lazy, reused delegate setup as the other operations.
        /// </summary>
        public void SELDAREX_GetMyContactsListsAsync(string guidToken, object userState) {
            if ((this.onBeginSELDAREX_GetMyContactsListsDelegate == null)) {
                this.onBeginSELDAREX_GetMyContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_GetMyContactsLists);
            }
            if ((this.onEndSELDAREX_GetMyContactsListsDelegate == null)) {
                this.onEndSELDAREX_GetMyContactsListsDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_GetMyContactsLists);
            }
            if ((this.onSELDAREX_GetMyContactsListsCompletedDelegate == null)) {
                this.onSELDAREX_GetMyContactsListsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetMyContactsListsCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetMyContactsListsDelegate, new object[] {
                        guidToken}, this.onEndSELDAREX_GetMyContactsListsDelegate, this.onSELDAREX_GetMyContactsListsCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking. The array is returned as deserialized, with no filtering or ordering applied
        /// here.
        /// </summary>
        public DorsaLix.CContact[] SELDAREX_GetMyPeople(string guidToken) {
            return base.Channel.SELDAREX_GetMyPeople(guidToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetMyPeople(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyPeople(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CContact[] EndSELDAREX_GetMyPeople(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyPeople(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetMyPeople(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginSELDAREX_GetMyPeople(guidToken, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_GetMyPeople(System.IAsyncResult result) {
            DorsaLix.CContact[] retVal = this.EndSELDAREX_GetMyPeople(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Dropped when nobody subscribes, errors included.
        /// </summary>
        private void OnSELDAREX_GetMyPeopleCompleted(object state) {
            if ((this.SELDAREX_GetMyPeopleCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetMyPeopleCompleted(this, new SELDAREX_GetMyPeopleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetMyPeopleAsync(string guidToken) {
            this.SELDAREX_GetMyPeopleAsync(guidToken, null);
        }
        
        /// <summary>
        /// Lazy, reused delegate setup. Only the token is packed.
        /// </summary>
        public void SELDAREX_GetMyPeopleAsync(string guidToken, object userState) {
            if ((this.onBeginSELDAREX_GetMyPeopleDelegate == null)) {
                this.onBeginSELDAREX_GetMyPeopleDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_GetMyPeople);
            }
            if ((this.onEndSELDAREX_GetMyPeopleDelegate == null)) {
                this.onEndSELDAREX_GetMyPeopleDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_GetMyPeople);
            }
            if ((this.onSELDAREX_GetMyPeopleCompletedDelegate == null)) {
                this.onSELDAREX_GetMyPeopleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetMyPeopleCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetMyPeopleDelegate, new object[] {
                        guidToken}, this.onEndSELDAREX_GetMyPeopleDelegate, this.onSELDAREX_GetMyPeopleCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking. The directories array is passed through unchanged.
        /// </summary>
        public DorsaLix.CDirectory[] SELDAREX_GetMyDirectories(string guidToken) {
            return base.Channel.SELDAREX_GetMyDirectories(guidToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetMyDirectories(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyDirectories(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CDirectory[] EndSELDAREX_GetMyDirectories(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyDirectories(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetMyDirectories(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginSELDAREX_GetMyDirectories(guidToken, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_GetMyDirectories(System.IAsyncResult result) {
            DorsaLix.CDirectory[] retVal = this.EndSELDAREX_GetMyDirectories(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Results and faults are seen only by subscribers present when the callback runs.
        /// </summary>
        private void OnSELDAREX_GetMyDirectoriesCompleted(object state) {
            if ((this.SELDAREX_GetMyDirectoriesCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetMyDirectoriesCompleted(this, new SELDAREX_GetMyDirectoriesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetMyDirectoriesAsync(string guidToken) {
            this.SELDAREX_GetMyDirectoriesAsync(guidToken, null);
        }
        
        /// <summary>
        /// Reuses cached delegates after the first call.
        /// </summary>
        public void SELDAREX_GetMyDirectoriesAsync(string guidToken, object userState) {
            if ((this.onBeginSELDAREX_GetMyDirectoriesDelegate == null)) {
                this.onBeginSELDAREX_GetMyDirectoriesDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_GetMyDirectories);
            }
            if ((this.onEndSELDAREX_GetMyDirectoriesDelegate == null)) {
                this.onEndSELDAREX_GetMyDirectoriesDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_GetMyDirectories);
            }
            if ((this.onSELDAREX_GetMyDirectoriesCompletedDelegate == null)) {
                this.onSELDAREX_GetMyDirectoriesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetMyDirectoriesCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetMyDirectoriesDelegate, new object[] {
                        guidToken}, this.onEndSELDAREX_GetMyDirectoriesDelegate, this.onSELDAREX_GetMyDirectoriesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking. It returns collaboration servers exactly as the service sent them.
        /// </summary>
        public DorsaLix.CCollaborationServer[] SELDAREX_GetMyCollaborations(string guidToken) {
            return base.Channel.SELDAREX_GetMyCollaborations(guidToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetMyCollaborations(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyCollaborations(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CCollaborationServer[] EndSELDAREX_GetMyCollaborations(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyCollaborations(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetMyCollaborations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginSELDAREX_GetMyCollaborations(guidToken, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_GetMyCollaborations(System.IAsyncResult result) {
            DorsaLix.CCollaborationServer[] retVal = this.EndSELDAREX_GetMyCollaborations(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// With no subscriber, the result and any error are discarded.
        /// </summary>
        private void OnSELDAREX_GetMyCollaborationsCompleted(object state) {
            if ((this.SELDAREX_GetMyCollaborationsCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetMyCollaborationsCompleted(this, new SELDAREX_GetMyCollaborationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetMyCollaborationsAsync(string guidToken) {
            this.SELDAREX_GetMyCollaborationsAsync(guidToken, null);
        }
        
        /// <summary>
        /// The same cached-delegate pattern; the token is the only packed argument.
        /// </summary>
        public void SELDAREX_GetMyCollaborationsAsync(string guidToken, object userState) {
            if ((this.onBeginSELDAREX_GetMyCollaborationsDelegate == null)) {
                this.onBeginSELDAREX_GetMyCollaborationsDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_GetMyCollaborations);
            }
            if ((this.onEndSELDAREX_GetMyCollaborationsDelegate == null)) {
                this.onEndSELDAREX_GetMyCollaborationsDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_GetMyCollaborations);
            }
            if ((this.onSELDAREX_GetMyCollaborationsCompletedDelegate == null)) {
                this.onSELDAREX_GetMyCollaborationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetMyCollaborationsCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetMyCollaborationsDelegate, new object[] {
                        guidToken}, this.onEndSELDAREX_GetMyCollaborationsDelegate, this.onSELDAREX_GetMyCollaborationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns the alert settings as a single string; the client does not interpret it.
        /// </summary>
        public string SELDAREX_GetMyAlerter(string guidToken) {
            return base.Channel.SELDAREX_GetMyAlerter(guidToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetMyAlerter(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetMyAlerter(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndSELDAREX_GetMyAlerter(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetMyAlerter(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetMyAlerter(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginSELDAREX_GetMyAlerter(guidToken, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_GetMyAlerter(System.IAsyncResult result) {
            string retVal = this.EndSELDAREX_GetMyAlerter(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Same completion rules: dispatched on the captured context, and dropped without
        /// subscribers.
        /// </summary>
        private void OnSELDAREX_GetMyAlerterCompleted(object state) {
            if ((this.SELDAREX_GetMyAlerterCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetMyAlerterCompleted(this, new SELDAREX_GetMyAlerterCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetMyAlerterAsync(string guidToken) {
            this.SELDAREX_GetMyAlerterAsync(guidToken, null);
        }
        
        /// <summary>
        /// Lazy, reused delegate setup, with the token at index 0.
        /// </summary>
        public void SELDAREX_GetMyAlerterAsync(string guidToken, object userState) {
            if ((this.onBeginSELDAREX_GetMyAlerterDelegate == null)) {
                this.onBeginSELDAREX_GetMyAlerterDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_GetMyAlerter);
            }
            if ((this.onEndSELDAREX_GetMyAlerterDelegate == null)) {
                this.onEndSELDAREX_GetMyAlerterDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndSELDAREX_GetMyAlerter);
            }
            if ((this.onSELDAREX_GetMyAlerterCompletedDelegate == null)) {
                this.onSELDAREX_GetMyAlerterCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetMyAlerterCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetMyAlerterDelegate, new object[] {
                        guidToken}, this.onEndSELDAREX_GetMyAlerterDelegate, this.onSELDAREX_GetMyAlerterCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking. Profiles are returned as deserialized.
        /// </summary>
        public DorsaLix.CProfile[] SELDAREX_GetProfiles(string guidToken) {
            return base.Channel.SELDAREX_GetProfiles(guidToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetProfiles(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetProfiles(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CProfile[] EndSELDAREX_GetProfiles(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetProfiles(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetProfiles(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginSELDAREX_GetProfiles(guidToken, callback, asyncState);
        }
        
        /// <summary>
        /// Single-element results array; the order must match what the event-args type reads.
        /// </summary>
        private object[] OnEndSELDAREX_GetProfiles(System.IAsyncResult result) {
            DorsaLix.CProfile[] retVal = this.EndSELDAREX_GetProfiles(result);
            return new object[] {
                    retVal};
        }
  
        /// <summary>
        /// Errors arrive in e.Error, and nothing is raised without a subscriber.
        /// </summary>
        private void OnSELDAREX_GetProfilesCompleted(object state) {
            if ((this.SELDAREX_GetProfilesCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetProfilesCompleted(this, new SELDAREX_GetProfilesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the two-argument overload, which performs the lazy delegate
        /// setup and the InvokeAsync call.
        /// </summary>
        public void SELDAREX_GetProfilesAsync(string guidToken) {
            this.SELDAREX_GetProfilesAsync(guidToken, null);
        }
    }
}
