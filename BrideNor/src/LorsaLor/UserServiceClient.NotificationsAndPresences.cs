/*
 * Forwards the service contract's notification, user presence, call-log authorization, standalone
 * configuration and file storage operations through a WCF ClientBase proxy, in up to three calling
 * styles per operation. The blocking methods and the Begin/End pairs pass their arguments straight
 * to base.Channel and return whatever it returns or throws. The ...Async methods build on the
 * Begin/End pairs. They cache three delegates per operation, pack the arguments into an object
 * array and hand everything to ClientBase.InvokeAsync. InvokeAsync then calls the OnBegin helper,
 * later the OnEnd helper, and finally posts the OnCompleted helper to the synchronization context
 * captured when the call started. The OnCompleted helpers copy the generic completion data into
 * each operation's own event args type and raise its Completed event.
 */
namespace LorsaLor
{
    using System.ServiceModel;
    
    
    public partial class UserServiceClient : System.ServiceModel.ClientBase<LorsaLor.IUserService>, LorsaLor.IUserService {
        
        /// <summary>
        /// Blocks the calling thread until the service replies, passing guidToken unchanged to the
        /// channel. A service fault or a communication failure arrives here as an exception, not as
        /// a returned value.
        /// </summary>
        public DorsaLix.CNotification[] TWS_GetNotificationViews(string guidToken) {
            return base.Channel.TWS_GetNotificationViews(guidToken);
        }
        
        /// <summary>
        /// Starts the same call without blocking the caller. The channel invokes callback when the
        /// reply arrives or the call fails, and asyncState is exposed again on the returned
        /// IAsyncResult. The attribute only lowers the method's visibility in editor completion
        /// lists; callers can still use it normally.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetNotificationViews(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetNotificationViews(guidToken, callback, asyncState);
        }
        
        /// <summary>
        /// Pass only the IAsyncResult returned by BeginTWS_GetNotificationViews. Any service
        /// fault is rethrown here, not in Begin.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CNotification[] EndTWS_GetNotificationViews(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetNotificationViews(result);
        }
        
        /// <summary>
        /// InvokeAsync calls this with the object array packed by
        /// TWS_GetNotificationViewsAsync. Each element is cast back to its declared type by
        /// position, so a wrong type in the array throws InvalidCastException when the call starts.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_GetNotificationViews(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Casting null to string succeeds, so a null token packed by the Async method reaches
            // the service as null instead of failing here.
            string guidToken = ((string)(inValues[0]));
            return this.BeginTWS_GetNotificationViews(guidToken, callback, asyncState);
        }
        
        /// <summary>
        /// Runs when InvokeAsync sees the Begin call complete. Calling End here is what rethrows a
        /// fault, and InvokeAsync catches that exception and reports it as the completion's Error
        /// instead of throwing it to any caller.
        /// </summary>
        private object[] OnEndTWS_GetNotificationViews(System.IAsyncResult result) {
            DorsaLix.CNotification[] retVal = this.EndTWS_GetNotificationViews(result);
            // The single return value is wrapped in a one-element array. That array becomes
            // e.Results in the completion callback, so the notification array sits at index 0.
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Executes through the SendOrPostCallback that InvokeAsync posts, so under a
        /// synchronization context such as a UI thread it runs on that thread rather than on the
        /// thread that finished the I/O. With no subscriber nothing is raised, and the result and
        /// any error are discarded.
        /// </summary>
        private void OnTWS_GetNotificationViewsCompleted(object state) {
            if ((this.TWS_GetNotificationViewsCompleted != null)) {
                // state is the InvokeAsyncCompletedEventArgs that ClientBase builds for this
                // posted callback, which is why the direct cast is used instead of a type test.
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                // Results, Error, Cancelled and UserState are copied into the operation-specific
                // args. When Error is set, Results carries no value, so a handler has to check
                // Error before reading the result.
                this.TWS_GetNotificationViewsCompleted(this, new TWS_GetNotificationViewsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Uses a null userState. Completions from overlapping calls made this way can then not be
        /// told apart by UserState.
        /// </summary>
        public void TWS_GetNotificationViewsAsync(string guidToken) {
            this.TWS_GetNotificationViewsAsync(guidToken, null);
        }
        
        /// <summary>
        /// Returns as soon as the call is queued, and the outcome is delivered only through
        /// TWS_GetNotificationViewsCompleted. A handler has to be attached before the completion is
        /// posted, or it misses that completion.
        /// </summary>
        public void TWS_GetNotificationViewsAsync(string guidToken, object userState) {
            // Each of the three delegates is created the first time it is needed and kept in a
            // field, so later calls reuse the same instance rather than allocating a new one every
            // time.
            if ((this.onBeginTWS_GetNotificationViewsDelegate == null)) {
                this.onBeginTWS_GetNotificationViewsDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetNotificationViews);
            }
            if ((this.onEndTWS_GetNotificationViewsDelegate == null)) {
                this.onEndTWS_GetNotificationViewsDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_GetNotificationViews);
            }
            if ((this.onTWS_GetNotificationViewsCompletedDelegate == null)) {
                this.onTWS_GetNotificationViewsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetNotificationViewsCompleted);
            }
            // The argument array order must match the indexes OnBeginTWS_GetNotificationViews
            // reads back. Here index 0 is guidToken. Adding or reordering parameters means
            // changing both places together, or the casts there fail or get the wrong values.
            base.InvokeAsync(this.onBeginTWS_GetNotificationViewsDelegate, new object[] {
                        guidToken}, this.onEndTWS_GetNotificationViewsDelegate, this.onTWS_GetNotificationViewsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the token and the array of notification ids in a single request and blocks for the
        /// service's CResult. A null or empty array is passed on unchanged, and how the service
        /// treats it is decided on the service side.
        /// </summary>
        public DorsaLix.CResult TWS_AcknowledgeNotifications(string guidToken, string[] guidsNotifications) {
            return base.Channel.TWS_AcknowledgeNotifications(guidToken, guidsNotifications);
        }
        
        /// <summary>
        /// Non-blocking form of the acknowledgement. The IAsyncResult returned here must be passed
        /// exactly once to EndTWS_AcknowledgeNotifications to collect the CResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_AcknowledgeNotifications(string guidToken, string[] guidsNotifications, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_AcknowledgeNotifications(guidToken, guidsNotifications, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks if the call has not finished yet, then returns the CResult or rethrows the
        /// service fault or communication error raised for the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndTWS_AcknowledgeNotifications(System.IAsyncResult result) {
            return base.Channel.EndTWS_AcknowledgeNotifications(result);
        }
        
        /// <summary>
        /// Index 0 is the token and index 1 is the notification id array. This matches the packing
        /// order in TWS_AcknowledgeNotificationsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_AcknowledgeNotifications(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            // The cast to string[] accepts null, so a null id array from the Async method flows
            // through to the Begin call as null.
            string[] guidsNotifications = ((string[])(inValues[1]));
            return this.BeginTWS_AcknowledgeNotifications(guidToken, guidsNotifications, callback, asyncState);
        }
        
        /// <summary>
        /// Reached only through InvokeAsync, which records any exception thrown by End as the
        /// completion's Error. The CResult is boxed as element 0 of the returned array.
        /// </summary>
        private object[] OnEndTWS_AcknowledgeNotifications(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndTWS_AcknowledgeNotifications(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Does nothing when TWS_AcknowledgeNotificationsCompleted has no handlers. Otherwise it
        /// raises the event on the context InvokeAsync captured.
        /// </summary>
        private void OnTWS_AcknowledgeNotificationsCompleted(object state) {
            if ((this.TWS_AcknowledgeNotificationsCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                // The typed event args receive the one-element array built by
                // OnEndTWS_AcknowledgeNotifications, together with the error, cancellation flag
                // and caller state.
                this.TWS_AcknowledgeNotificationsCompleted(this, new TWS_AcknowledgeNotificationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Delegates to the full overload with a null userState.
        /// </summary>
        public void TWS_AcknowledgeNotificationsAsync(string guidToken, string[] guidsNotifications) {
            this.TWS_AcknowledgeNotificationsAsync(guidToken, guidsNotifications, null);
        }
        
        /// <summary>
        /// userState is carried untouched to e.UserState. This lets a single handler match each
        /// completion to the call that started it.
        /// </summary>
        public void TWS_AcknowledgeNotificationsAsync(string guidToken, string[] guidsNotifications, object userState) {
            if ((this.onBeginTWS_AcknowledgeNotificationsDelegate == null)) {
                this.onBeginTWS_AcknowledgeNotificationsDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_AcknowledgeNotifications);
            }
            if ((this.onEndTWS_AcknowledgeNotificationsDelegate == null)) {
                this.onEndTWS_AcknowledgeNotificationsDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_AcknowledgeNotifications);
            }
            if ((this.onTWS_AcknowledgeNotificationsCompletedDelegate == null)) {
                this.onTWS_AcknowledgeNotificationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_AcknowledgeNotificationsCompleted);
            }
            // The order of guidToken, then guidsNotifications, must stay in step with
            // OnBeginTWS_AcknowledgeNotifications.
            base.InvokeAsync(this.onBeginTWS_AcknowledgeNotificationsDelegate, new object[] {
                        guidToken,
                        guidsNotifications}, this.onEndTWS_AcknowledgeNotificationsDelegate, this.onTWS_AcknowledgeNotificationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Passes the notification object and the includeOwner flag straight to the service
        /// alongside the token. This client gives the flag no meaning of its own and returns the
        /// service's CResult.
        /// </summary>
        public DorsaLix.CResult TWS_SendNotification(string guidToken, DorsaLix.CNotification notification, bool includeOwner) {
            return base.Channel.TWS_SendNotification(guidToken, notification, includeOwner);
        }
        
        /// <summary>
        /// Starts the send without blocking. Complete it with EndTWS_SendNotification on the
        /// IAsyncResult returned here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SendNotification(string guidToken, DorsaLix.CNotification notification, bool includeOwner, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SendNotification(guidToken, notification, includeOwner, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndTWS_SendNotification(System.IAsyncResult result) {
            // Rethrows any fault from the send and otherwise returns the service's CResult.
            return base.Channel.EndTWS_SendNotification(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SendNotification(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            // A notification of any type other than CNotification throws InvalidCastException
            // here, but a null notification passes through.
            DorsaLix.CNotification notification = ((DorsaLix.CNotification)(inValues[1]));
            // includeOwner arrives boxed in the object array. The (bool) cast unboxes it and would
            // throw if index 2 held null or a value of another type.
            bool includeOwner = ((bool)(inValues[2]));
            return this.BeginTWS_SendNotification(guidToken, notification, includeOwner, callback, asyncState);
        }
        
        private object[] OnEndTWS_SendNotification(System.IAsyncResult result) {
            // The CResult from End becomes the single element of the results array.
            DorsaLix.CResult retVal = this.EndTWS_SendNotification(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_SendNotificationCompleted only when it has subscribers, after converting the
        /// generic completion args.
        /// </summary>
        private void OnTWS_SendNotificationCompleted(object state) {
            if ((this.TWS_SendNotificationCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SendNotificationCompleted(this, new TWS_SendNotificationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Sends with a null userState through the full overload.
        /// </summary>
        public void TWS_SendNotificationAsync(string guidToken, DorsaLix.CNotification notification, bool includeOwner) {
            this.TWS_SendNotificationAsync(guidToken, notification, includeOwner, null);
        }
        
        public void TWS_SendNotificationAsync(string guidToken, DorsaLix.CNotification notification, bool includeOwner, object userState) {
            // Lazily creates the send operation's begin, end and completion delegates and keeps
            // them for reuse.
            if ((this.onBeginTWS_SendNotificationDelegate == null)) {
                this.onBeginTWS_SendNotificationDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_SendNotification);
            }
            if ((this.onEndTWS_SendNotificationDelegate == null)) {
                this.onEndTWS_SendNotificationDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_SendNotification);
            }
            if ((this.onTWS_SendNotificationCompletedDelegate == null)) {
                this.onTWS_SendNotificationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SendNotificationCompleted);
            }
            // Index 0 is the token, 1 is the notification and 2 is the boxed includeOwner.
            // OnBeginTWS_SendNotification depends on this exact order.
            base.InvokeAsync(this.onBeginTWS_SendNotificationDelegate, new object[] {
                        guidToken,
                        notification,
                        includeOwner}, this.onEndTWS_SendNotificationDelegate, this.onTWS_SendNotificationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks until the service returns the presence array for the token, or throws on a fault
        /// or transport failure.
        /// </summary>
        public DorsaLix.CUserPresence[] TWS_GetUserPresences(string guidToken) {
            return base.Channel.TWS_GetUserPresences(guidToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetUserPresences(string guidToken, System.AsyncCallback callback, object asyncState) {
            // Starts the presence query. The callback fires on completion, and
            // EndTWS_GetUserPresences yields the array.
            return base.Channel.BeginTWS_GetUserPresences(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CUserPresence[] EndTWS_GetUserPresences(System.IAsyncResult result) {
            // Returns the presence array for a finished Begin call, or rethrows its error.
            return base.Channel.EndTWS_GetUserPresences(result);
        }
        
        private System.IAsyncResult OnBeginTWS_GetUserPresences(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Only index 0 is read, because the Async method packs just the token.
            string guidToken = ((string)(inValues[0]));
            return this.BeginTWS_GetUserPresences(guidToken, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetUserPresences(System.IAsyncResult result) {
            // Whatever array the service returned, including null, is boxed as element 0 of the
            // results.
            DorsaLix.CUserPresence[] retVal = this.EndTWS_GetUserPresences(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Converts the completion into TWS_GetUserPresencesCompletedEventArgs and raises the event
        /// if anyone listens.
        /// </summary>
        private void OnTWS_GetUserPresencesCompleted(object state) {
            if ((this.TWS_GetUserPresencesCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetUserPresencesCompleted(this, new TWS_GetUserPresencesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without caller state, which passes null as userState.
        /// </summary>
        public void TWS_GetUserPresencesAsync(string guidToken) {
            this.TWS_GetUserPresencesAsync(guidToken, null);
        }
        
        /// <summary>
        /// Queues the presence query through InvokeAsync and returns immediately. The answer comes
        /// only via TWS_GetUserPresencesCompleted.
        /// </summary>
        public void TWS_GetUserPresencesAsync(string guidToken, object userState) {
            if ((this.onBeginTWS_GetUserPresencesDelegate == null)) {
                this.onBeginTWS_GetUserPresencesDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetUserPresences);
            }
            if ((this.onEndTWS_GetUserPresencesDelegate == null)) {
                this.onEndTWS_GetUserPresencesDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_GetUserPresences);
            }
            if ((this.onTWS_GetUserPresencesCompletedDelegate == null)) {
                this.onTWS_GetUserPresencesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetUserPresencesCompleted);
            }
            // Index 0 carries guidToken, the only element OnBeginTWS_GetUserPresences reads back.
            base.InvokeAsync(this.onBeginTWS_GetUserPresencesDelegate, new object[] {
                        guidToken}, this.onEndTWS_GetUserPresencesDelegate, this.onTWS_GetUserPresencesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends one presence object with the token and returns a generic CResult typed to
        /// CUserPresence, which the service fills in.
        /// </summary>
        public DorsaLix.CResult<DorsaLix.CUserPresence> TWS_SaveUserPresence(string guidToken, DorsaLix.CUserPresence userPresence) {
            return base.Channel.TWS_SaveUserPresence(guidToken, userPresence);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SaveUserPresence(string guidToken, DorsaLix.CUserPresence userPresence, System.AsyncCallback callback, object asyncState) {
            // Begins the save without blocking, with the same arguments as the blocking form plus
            // the callback pair.
            return base.Channel.BeginTWS_SaveUserPresence(guidToken, userPresence, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult<DorsaLix.CUserPresence> EndTWS_SaveUserPresence(System.IAsyncResult result) {
            // Returns the typed CResult of a finished save, or rethrows its fault.
            return base.Channel.EndTWS_SaveUserPresence(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SaveUserPresence(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            // Index 1 is cast to CUserPresence. A value of another type throws
            // InvalidCastException, while null passes through to the service.
            DorsaLix.CUserPresence userPresence = ((DorsaLix.CUserPresence)(inValues[1]));
            return this.BeginTWS_SaveUserPresence(guidToken, userPresence, callback, asyncState);
        }
        
        private object[] OnEndTWS_SaveUserPresence(System.IAsyncResult result) {
            // The generic CResult is stored as element 0, so it reaches the event args as an
            // object that must be treated as CResult<CUserPresence>.
            DorsaLix.CResult<DorsaLix.CUserPresence> retVal = this.EndTWS_SaveUserPresence(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_SaveUserPresenceCompleted with the converted args when a handler is attached.
        /// </summary>
        private void OnTWS_SaveUserPresenceCompleted(object state) {
            if ((this.TWS_SaveUserPresenceCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SaveUserPresenceCompleted(this, new TWS_SaveUserPresenceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Saves with a null userState.
        /// </summary>
        public void TWS_SaveUserPresenceAsync(string guidToken, DorsaLix.CUserPresence userPresence) {
            this.TWS_SaveUserPresenceAsync(guidToken, userPresence, null);
        }
        
        public void TWS_SaveUserPresenceAsync(string guidToken, DorsaLix.CUserPresence userPresence, object userState) {
            // The save operation's three delegates are built once and reused on later calls.
            if ((this.onBeginTWS_SaveUserPresenceDelegate == null)) {
                this.onBeginTWS_SaveUserPresenceDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_SaveUserPresence);
            }
            if ((this.onEndTWS_SaveUserPresenceDelegate == null)) {
                this.onEndTWS_SaveUserPresenceDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_SaveUserPresence);
            }
            if ((this.onTWS_SaveUserPresenceCompletedDelegate == null)) {
                this.onTWS_SaveUserPresenceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SaveUserPresenceCompleted);
            }
            // This packing order must match OnBeginTWS_SaveUserPresence.
            base.InvokeAsync(this.onBeginTWS_SaveUserPresenceDelegate, new object[] {
                        guidToken,
                        userPresence}, this.onEndTWS_SaveUserPresenceDelegate, this.onTWS_SaveUserPresenceCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Deletes the presences named by the id array in a single request and returns the
        /// service's CResult. The array is forwarded as given, including when it is empty or null.
        /// </summary>
        public DorsaLix.CResult TWS_DeleteUserPresences(string guidToken, string[] guidsUserPresences) {
            return base.Channel.TWS_DeleteUserPresences(guidToken, guidsUserPresences);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_DeleteUserPresences(string guidToken, string[] guidsUserPresences, System.AsyncCallback callback, object asyncState) {
            // Non-blocking form of the delete, completed by EndTWS_DeleteUserPresences.
            return base.Channel.BeginTWS_DeleteUserPresences(guidToken, guidsUserPresences, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndTWS_DeleteUserPresences(System.IAsyncResult result) {
            // Rethrows any fault from the delete and otherwise returns its CResult.
            return base.Channel.EndTWS_DeleteUserPresences(result);
        }
        
        private System.IAsyncResult OnBeginTWS_DeleteUserPresences(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            // string[] cast on index 1, which matches the array the Async method packs second.
            string[] guidsUserPresences = ((string[])(inValues[1]));
            return this.BeginTWS_DeleteUserPresences(guidToken, guidsUserPresences, callback, asyncState);
        }
        
        private object[] OnEndTWS_DeleteUserPresences(System.IAsyncResult result) {
            // Element 0 of the returned array is the delete's CResult.
            DorsaLix.CResult retVal = this.EndTWS_DeleteUserPresences(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Forwards the completion to TWS_DeleteUserPresencesCompleted when subscribers exist, and
        /// does nothing otherwise.
        /// </summary>
        private void OnTWS_DeleteUserPresencesCompleted(object state) {
            if ((this.TWS_DeleteUserPresencesCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_DeleteUserPresencesCompleted(this, new TWS_DeleteUserPresencesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Deletes with no caller state attached.
        /// </summary>
        public void TWS_DeleteUserPresencesAsync(string guidToken, string[] guidsUserPresences) {
            this.TWS_DeleteUserPresencesAsync(guidToken, guidsUserPresences, null);
        }
        
        public void TWS_DeleteUserPresencesAsync(string guidToken, string[] guidsUserPresences, object userState) {
            // The delete operation's delegates are created on first call and cached.
            if ((this.onBeginTWS_DeleteUserPresencesDelegate == null)) {
                this.onBeginTWS_DeleteUserPresencesDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_DeleteUserPresences);
            }
            if ((this.onEndTWS_DeleteUserPresencesDelegate == null)) {
                this.onEndTWS_DeleteUserPresencesDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_DeleteUserPresences);
            }
            if ((this.onTWS_DeleteUserPresencesCompletedDelegate == null)) {
                this.onTWS_DeleteUserPresencesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_DeleteUserPresencesCompleted);
            }
            // The order of the token, then the id array, is read back by position in
            // OnBeginTWS_DeleteUserPresences.
            base.InvokeAsync(this.onBeginTWS_DeleteUserPresencesDelegate, new object[] {
                        guidToken,
                        guidsUserPresences}, this.onEndTWS_DeleteUserPresencesDelegate, this.onTWS_DeleteUserPresencesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes two ids instead of a token and returns a plain bool. Failures throw rather than
        /// return, so a false result is the service's own answer.
        /// </summary>
        public bool TWS_IsUserAuthorizedToCallLog(string guidUserRequester, string guidPerson) {
            return base.Channel.TWS_IsUserAuthorizedToCallLog(guidUserRequester, guidPerson);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_IsUserAuthorizedToCallLog(string guidUserRequester, string guidPerson, System.AsyncCallback callback, object asyncState) {
            // Starts the authorization check asynchronously, with the requester and person ids in
            // the same order as the blocking form.
            return base.Channel.BeginTWS_IsUserAuthorizedToCallLog(guidUserRequester, guidPerson, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndTWS_IsUserAuthorizedToCallLog(System.IAsyncResult result) {
            // Unpacks the bool answer of a completed Begin call, or rethrows its error.
            return base.Channel.EndTWS_IsUserAuthorizedToCallLog(result);
        }
        
        private System.IAsyncResult OnBeginTWS_IsUserAuthorizedToCallLog(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidUserRequester = ((string)(inValues[0]));
            // Both ids are strings, so both casts succeed whatever their order. Swapping the
            // packing order would silently swap requester and person rather than raise an error.
            string guidPerson = ((string)(inValues[1]));
            return this.BeginTWS_IsUserAuthorizedToCallLog(guidUserRequester, guidPerson, callback, asyncState);
        }
        
        private object[] OnEndTWS_IsUserAuthorizedToCallLog(System.IAsyncResult result) {
            // The bool is boxed into the single-element results array, which becomes e.Results.
            bool retVal = this.EndTWS_IsUserAuthorizedToCallLog(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_IsUserAuthorizedToCallLogCompleted if it has handlers. When Error is set, no
        /// bool answer is available.
        /// </summary>
        private void OnTWS_IsUserAuthorizedToCallLogCompleted(object state) {
            if ((this.TWS_IsUserAuthorizedToCallLogCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_IsUserAuthorizedToCallLogCompleted(this, new TWS_IsUserAuthorizedToCallLogCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Checks authorization with a null userState.
        /// </summary>
        public void TWS_IsUserAuthorizedToCallLogAsync(string guidUserRequester, string guidPerson) {
            this.TWS_IsUserAuthorizedToCallLogAsync(guidUserRequester, guidPerson, null);
        }
        
        public void TWS_IsUserAuthorizedToCallLogAsync(string guidUserRequester, string guidPerson, object userState) {
            // Creates and caches the begin, end and completion delegates for the authorization
            // check.
            if ((this.onBeginTWS_IsUserAuthorizedToCallLogDelegate == null)) {
                this.onBeginTWS_IsUserAuthorizedToCallLogDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_IsUserAuthorizedToCallLog);
            }
            if ((this.onEndTWS_IsUserAuthorizedToCallLogDelegate == null)) {
                this.onEndTWS_IsUserAuthorizedToCallLogDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_IsUserAuthorizedToCallLog);
            }
            if ((this.onTWS_IsUserAuthorizedToCallLogCompletedDelegate == null)) {
                this.onTWS_IsUserAuthorizedToCallLogCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_IsUserAuthorizedToCallLogCompleted);
            }
            // The requester must come first and the person second, matching
            // OnBeginTWS_IsUserAuthorizedToCallLog.
            base.InvokeAsync(this.onBeginTWS_IsUserAuthorizedToCallLogDelegate, new object[] {
                        guidUserRequester,
                        guidPerson}, this.onEndTWS_IsUserAuthorizedToCallLogDelegate, this.onTWS_IsUserAuthorizedToCallLogCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes only the configuration object, with no token, and returns a CResult typed to
        /// CConfigStandalone as the service answers.
        /// </summary>
        public DorsaLix.CResult<DorsaLix.CConfigStandalone> TWS_SaveConfigStandalone(DorsaLix.CConfigStandalone config) {
            return base.Channel.TWS_SaveConfigStandalone(config);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SaveConfigStandalone(DorsaLix.CConfigStandalone config, System.AsyncCallback callback, object asyncState) {
            // Begins saving the configuration, completed by EndTWS_SaveConfigStandalone.
            return base.Channel.BeginTWS_SaveConfigStandalone(config, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult<DorsaLix.CConfigStandalone> EndTWS_SaveConfigStandalone(System.IAsyncResult result) {
            // Returns the typed result of the finished save, or rethrows its fault.
            return base.Channel.EndTWS_SaveConfigStandalone(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SaveConfigStandalone(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The configuration is the sole packed argument, at index 0. A null value passes the
            // cast unchanged.
            DorsaLix.CConfigStandalone config = ((DorsaLix.CConfigStandalone)(inValues[0]));
            return this.BeginTWS_SaveConfigStandalone(config, callback, asyncState);
        }
        
        private object[] OnEndTWS_SaveConfigStandalone(System.IAsyncResult result) {
            // The typed CResult is boxed as element 0 of the results array.
            DorsaLix.CResult<DorsaLix.CConfigStandalone> retVal = this.EndTWS_SaveConfigStandalone(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Converts and raises TWS_SaveConfigStandaloneCompleted when it has subscribers.
        /// </summary>
        private void OnTWS_SaveConfigStandaloneCompleted(object state) {
            if ((this.TWS_SaveConfigStandaloneCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SaveConfigStandaloneCompleted(this, new TWS_SaveConfigStandaloneCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Saves the configuration with no caller state.
        /// </summary>
        public void TWS_SaveConfigStandaloneAsync(DorsaLix.CConfigStandalone config) {
            this.TWS_SaveConfigStandaloneAsync(config, null);
        }
        
        public void TWS_SaveConfigStandaloneAsync(DorsaLix.CConfigStandalone config, object userState) {
            // The three delegates for the configuration save are built lazily and reused.
            if ((this.onBeginTWS_SaveConfigStandaloneDelegate == null)) {
                this.onBeginTWS_SaveConfigStandaloneDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_SaveConfigStandalone);
            }
            if ((this.onEndTWS_SaveConfigStandaloneDelegate == null)) {
                this.onEndTWS_SaveConfigStandaloneDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_SaveConfigStandalone);
            }
            if ((this.onTWS_SaveConfigStandaloneCompletedDelegate == null)) {
                this.onTWS_SaveConfigStandaloneCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SaveConfigStandaloneCompleted);
            }
            // The single-element array holds config, which OnBeginTWS_SaveConfigStandalone reads
            // at index 0.
            base.InvokeAsync(this.onBeginTWS_SaveConfigStandaloneDelegate, new object[] {
                        config}, this.onEndTWS_SaveConfigStandaloneDelegate, this.onTWS_SaveConfigStandaloneCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The only operation here with no parameters at all. It blocks until the configuration
        /// object is returned.
        /// </summary>
        public DorsaLix.CConfigStandalone TWS_GetConfigStandalone() {
            return base.Channel.TWS_GetConfigStandalone();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetConfigStandalone(System.AsyncCallback callback, object asyncState) {
            // Begin takes only callback and asyncState because the operation has no inputs to
            // send.
            return base.Channel.BeginTWS_GetConfigStandalone(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CConfigStandalone EndTWS_GetConfigStandalone(System.IAsyncResult result) {
            // Returns the configuration for a completed Begin call, or rethrows its error.
            return base.Channel.EndTWS_GetConfigStandalone(result);
        }
        
        /// <summary>
        /// inValues is null for this operation, because TWS_GetConfigStandaloneAsync passes
        /// null. It must not be indexed.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_GetConfigStandalone(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginTWS_GetConfigStandalone(callback, asyncState);
        }
        
        private object[] OnEndTWS_GetConfigStandalone(System.IAsyncResult result) {
            // The returned configuration, which may be null, becomes element 0 of the results.
            DorsaLix.CConfigStandalone retVal = this.EndTWS_GetConfigStandalone(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises TWS_GetConfigStandaloneCompleted through the operation's own args type when
        /// handlers exist.
        /// </summary>
        private void OnTWS_GetConfigStandaloneCompleted(object state) {
            if ((this.TWS_GetConfigStandaloneCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetConfigStandaloneCompleted(this, new TWS_GetConfigStandaloneCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Fetches the configuration asynchronously with a null userState.
        /// </summary>
        public void TWS_GetConfigStandaloneAsync() {
            this.TWS_GetConfigStandaloneAsync(null);
        }
        
        public void TWS_GetConfigStandaloneAsync(object userState) {
            // The configuration fetch also caches its delegates on first use.
            if ((this.onBeginTWS_GetConfigStandaloneDelegate == null)) {
                this.onBeginTWS_GetConfigStandaloneDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetConfigStandalone);
            }
            if ((this.onEndTWS_GetConfigStandaloneDelegate == null)) {
                this.onEndTWS_GetConfigStandaloneDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndTWS_GetConfigStandalone);
            }
            if ((this.onTWS_GetConfigStandaloneCompletedDelegate == null)) {
                this.onTWS_GetConfigStandaloneCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetConfigStandaloneCompleted);
            }
            // A null argument array is passed since the operation has no parameters.
            // OnBeginTWS_GetConfigStandalone ignores it.
            base.InvokeAsync(this.onBeginTWS_GetConfigStandaloneDelegate, null, this.onEndTWS_GetConfigStandaloneDelegate, this.onTWS_GetConfigStandaloneCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends two strings, an id and a file path, and returns the service's CResult. The client
        /// only forwards the path text and does not open or read the file itself.
        /// </summary>
        public DorsaLix.CResult TWS_StoreFile(string guid, string filePath) {
            return base.Channel.TWS_StoreFile(guid, filePath);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_StoreFile(string guid, string filePath, System.AsyncCallback callback, object asyncState) {
            // Starts the store call without blocking. The outcome is collected with
            // EndTWS_StoreFile.
            return base.Channel.BeginTWS_StoreFile(guid, filePath, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndTWS_StoreFile(System.IAsyncResult result) {
            // Returns the store call's CResult once the Begin call has finished, or rethrows its
            // fault.
            return base.Channel.EndTWS_StoreFile(result);
        }
        
        private System.IAsyncResult OnBeginTWS_StoreFile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guid = ((string)(inValues[0]));
            // Index 0 is read as guid and index 1 as filePath. Since both are strings, a swapped
            // packing order would pass every cast and send mismatched values.
            string filePath = ((string)(inValues[1]));
            return this.BeginTWS_StoreFile(guid, filePath, callback, asyncState);
        }
        
        private object[] OnEndTWS_StoreFile(System.IAsyncResult result) {
            // Wraps the store call's CResult as the single element of the results array, in the
            // same shape the other OnEnd helpers use.
            DorsaLix.CResult retVal = this.EndTWS_StoreFile(result);
            return new object[] {
                    retVal};
        }
    }
}
