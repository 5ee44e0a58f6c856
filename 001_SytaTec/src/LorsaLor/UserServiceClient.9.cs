namespace LorsaLor
{
    using System.ServiceModel;
    
    
    public partial class UserServiceClient : System.ServiceModel.ClientBase<LorsaLor.IUserService>, LorsaLor.IUserService {
        
        /// <summary>
        /// This is a blocking call over the channel. Faults and communication errors from the
        /// service surface here as exceptions.
        /// </summary>
        public DorsaLix.CNotification[] SELDAREX_GetNotificationViews(string guidToken) {
            return base.Channel.SELDAREX_GetNotificationViews(guidToken);
        }
        
        /// <summary>
        /// EditorBrowsable Advanced hides this from ordinary IntelliSense listings. Every Begin
        /// must be completed with the matching End on the IAsyncResult it returned.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetNotificationViews(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetNotificationViews(guidToken, callback, asyncState);
        }
        
        /// <summary>
        /// Pass only the IAsyncResult returned by BeginSELDAREX_GetNotificationViews. Any service
        /// fault is rethrown here, not in Begin.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CNotification[] EndSELDAREX_GetNotificationViews(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetNotificationViews(result);
        }
        
        /// <summary>
        /// InvokeAsync calls this with the object array packed by
        /// SELDAREX_GetNotificationViewsAsync. Each element is cast back to its declared type by
        /// position, so a wrong type in the array throws InvalidCastException when the call starts.
        /// </summary>
        private System.IAsyncResult OnBeginSELDAREX_GetNotificationViews(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginSELDAREX_GetNotificationViews(guidToken, callback, asyncState);
        }
        
        /// <summary>
        /// The single return value is wrapped in a one-element array because InvokeAsync passes
        /// results on as object[]. The completed event args receive this array as e.Results.
        /// </summary>
        private object[] OnEndSELDAREX_GetNotificationViews(System.IAsyncResult result) {
            DorsaLix.CNotification[] retVal = this.EndSELDAREX_GetNotificationViews(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// This runs as a SendOrPostCallback, so it is posted through the synchronization context
        /// captured by InvokeAsync, such as a UI thread where one exists. With no subscriber
        /// attached, the result and any error are dropped without notice.
        /// </summary>
        private void OnSELDAREX_GetNotificationViewsCompleted(object state) {
            if ((this.SELDAREX_GetNotificationViewsCompleted != null)) {
                // The state is always the InvokeAsyncCompletedEventArgs built by InvokeAsync. The
                // cast holds only while this method is used solely as the completion callback.
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetNotificationViewsCompleted(this, new SELDAREX_GetNotificationViewsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// This overload passes a null userState, so the Completed handler cannot tell concurrent
        /// calls apart by state.
        /// </summary>
        public void SELDAREX_GetNotificationViewsAsync(string guidToken) {
            this.SELDAREX_GetNotificationViewsAsync(guidToken, null);
        }
        
        /// <summary>
        /// Each of the three delegates is created on first use and cached in a field, so repeated
        /// calls reuse one instance. The lazy null checks are not synchronized, and a race only
        /// creates an equivalent delegate twice.
        /// </summary>
        public void SELDAREX_GetNotificationViewsAsync(string guidToken, object userState) {
            // The begin delegate unpacks arguments and starts the channel call.
            if ((this.onBeginSELDAREX_GetNotificationViewsDelegate == null)) {
                this.onBeginSELDAREX_GetNotificationViewsDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_GetNotificationViews);
            }
            // The end delegate finishes the call and packs its return value.
            if ((this.onEndSELDAREX_GetNotificationViewsDelegate == null)) {
                this.onEndSELDAREX_GetNotificationViewsDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_GetNotificationViews);
            }
            // The completion delegate raises the public Completed event.
            if ((this.onSELDAREX_GetNotificationViewsCompletedDelegate == null)) {
                this.onSELDAREX_GetNotificationViewsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetNotificationViewsCompleted);
            }
            // The argument array order must match the indexes OnBeginSELDAREX_GetNotificationViews
            // reads back. Here index 0 is guidToken. Adding or reordering parameters means
            // changing both places together, or the casts there fail or get the wrong values.
            base.InvokeAsync(this.onBeginSELDAREX_GetNotificationViewsDelegate, new object[] {
                        guidToken}, this.onEndSELDAREX_GetNotificationViewsDelegate, this.onSELDAREX_GetNotificationViewsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// guidsNotifications is sent as given. Null or empty arrays are left to the service to
        /// judge, with no check on this side.
        /// </summary>
        public DorsaLix.CResult SELDAREX_AcknowledgeNotifications(string guidToken, string[] guidsNotifications) {
            return base.Channel.SELDAREX_AcknowledgeNotifications(guidToken, guidsNotifications);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_AcknowledgeNotifications(string guidToken, string[] guidsNotifications, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_AcknowledgeNotifications(guidToken, guidsNotifications, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndSELDAREX_AcknowledgeNotifications(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_AcknowledgeNotifications(result);
        }
        
        /// <summary>
        /// Index 0 is the token and index 1 is the notification id array. This matches the packing
        /// order in SELDAREX_AcknowledgeNotificationsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSELDAREX_AcknowledgeNotifications(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string[] guidsNotifications = ((string[])(inValues[1]));
            return this.BeginSELDAREX_AcknowledgeNotifications(guidToken, guidsNotifications, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_AcknowledgeNotifications(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndSELDAREX_AcknowledgeNotifications(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// As with the other completion handlers, nothing is raised without a subscriber, and
        /// errors then go unseen.
        /// </summary>
        private void OnSELDAREX_AcknowledgeNotificationsCompleted(object state) {
            if ((this.SELDAREX_AcknowledgeNotificationsCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_AcknowledgeNotificationsCompleted(this, new SELDAREX_AcknowledgeNotificationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_AcknowledgeNotificationsAsync(string guidToken, string[] guidsNotifications) {
            this.SELDAREX_AcknowledgeNotificationsAsync(guidToken, guidsNotifications, null);
        }
        
        /// <summary>
        /// Delegates are cached per operation, so each async operation keeps its own three fields.
        /// </summary>
        public void SELDAREX_AcknowledgeNotificationsAsync(string guidToken, string[] guidsNotifications, object userState) {
            if ((this.onBeginSELDAREX_AcknowledgeNotificationsDelegate == null)) {
                this.onBeginSELDAREX_AcknowledgeNotificationsDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_AcknowledgeNotifications);
            }
            if ((this.onEndSELDAREX_AcknowledgeNotificationsDelegate == null)) {
                this.onEndSELDAREX_AcknowledgeNotificationsDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_AcknowledgeNotifications);
            }
            if ((this.onSELDAREX_AcknowledgeNotificationsCompletedDelegate == null)) {
                this.onSELDAREX_AcknowledgeNotificationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_AcknowledgeNotificationsCompleted);
            }
            // The order of guidToken, then guidsNotifications, must stay in step with
            // OnBeginSELDAREX_AcknowledgeNotifications.
            base.InvokeAsync(this.onBeginSELDAREX_AcknowledgeNotificationsDelegate, new object[] {
                        guidToken,
                        guidsNotifications}, this.onEndSELDAREX_AcknowledgeNotificationsDelegate, this.onSELDAREX_AcknowledgeNotificationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// includeOwner is passed through unchanged, and its effect is decided by the service.
        /// </summary>
        public DorsaLix.CResult SELDAREX_SendNotification(string guidToken, DorsaLix.CNotification notification, bool includeOwner) {
            return base.Channel.SELDAREX_SendNotification(guidToken, notification, includeOwner);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SendNotification(string guidToken, DorsaLix.CNotification notification, bool includeOwner, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SendNotification(guidToken, notification, includeOwner, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndSELDAREX_SendNotification(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SendNotification(result);
        }
        
        /// <summary>
        /// includeOwner comes back from the object array by unboxing. The element must be a boxed
        /// bool, or the cast throws.
        /// </summary>
        private System.IAsyncResult OnBeginSELDAREX_SendNotification(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            DorsaLix.CNotification notification = ((DorsaLix.CNotification)(inValues[1]));
            bool includeOwner = ((bool)(inValues[2]));
            return this.BeginSELDAREX_SendNotification(guidToken, notification, includeOwner, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_SendNotification(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndSELDAREX_SendNotification(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_SendNotificationCompleted(object state) {
            if ((this.SELDAREX_SendNotificationCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SendNotificationCompleted(this, new SELDAREX_SendNotificationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_SendNotificationAsync(string guidToken, DorsaLix.CNotification notification, bool includeOwner) {
            this.SELDAREX_SendNotificationAsync(guidToken, notification, includeOwner, null);
        }
        
        public void SELDAREX_SendNotificationAsync(string guidToken, DorsaLix.CNotification notification, bool includeOwner, object userState) {
            if ((this.onBeginSELDAREX_SendNotificationDelegate == null)) {
                this.onBeginSELDAREX_SendNotificationDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_SendNotification);
            }
            if ((this.onEndSELDAREX_SendNotificationDelegate == null)) {
                this.onEndSELDAREX_SendNotificationDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_SendNotification);
            }
            if ((this.onSELDAREX_SendNotificationCompletedDelegate == null)) {
                this.onSELDAREX_SendNotificationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SendNotificationCompleted);
            }
            // Index 0 is the token, 1 is the notification and 2 is the boxed includeOwner.
            // OnBeginSELDAREX_SendNotification depends on this exact order.
            base.InvokeAsync(this.onBeginSELDAREX_SendNotificationDelegate, new object[] {
                        guidToken,
                        notification,
                        includeOwner}, this.onEndSELDAREX_SendNotificationDelegate, this.onSELDAREX_SendNotificationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The returned array may be whatever the service sends, so callers should be ready for
        /// null as well as empty.
        /// </summary>
        public DorsaLix.CUserPresence[] SELDAREX_GetUserPresences(string guidToken) {
            return base.Channel.SELDAREX_GetUserPresences(guidToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetUserPresences(string guidToken, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetUserPresences(guidToken, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CUserPresence[] EndSELDAREX_GetUserPresences(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetUserPresences(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_GetUserPresences(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            return this.BeginSELDAREX_GetUserPresences(guidToken, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_GetUserPresences(System.IAsyncResult result) {
            DorsaLix.CUserPresence[] retVal = this.EndSELDAREX_GetUserPresences(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_GetUserPresencesCompleted(object state) {
            if ((this.SELDAREX_GetUserPresencesCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetUserPresencesCompleted(this, new SELDAREX_GetUserPresencesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetUserPresencesAsync(string guidToken) {
            this.SELDAREX_GetUserPresencesAsync(guidToken, null);
        }
        
        public void SELDAREX_GetUserPresencesAsync(string guidToken, object userState) {
            if ((this.onBeginSELDAREX_GetUserPresencesDelegate == null)) {
                this.onBeginSELDAREX_GetUserPresencesDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_GetUserPresences);
            }
            if ((this.onEndSELDAREX_GetUserPresencesDelegate == null)) {
                this.onEndSELDAREX_GetUserPresencesDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_GetUserPresences);
            }
            if ((this.onSELDAREX_GetUserPresencesCompletedDelegate == null)) {
                this.onSELDAREX_GetUserPresencesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetUserPresencesCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_GetUserPresencesDelegate, new object[] {
                        guidToken}, this.onEndSELDAREX_GetUserPresencesDelegate, this.onSELDAREX_GetUserPresencesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// This returns a generic CResult carrying a CUserPresence, unlike delete, which returns a
        /// plain CResult.
        /// </summary>
        public DorsaLix.CResult<DorsaLix.CUserPresence> SELDAREX_SaveUserPresence(string guidToken, DorsaLix.CUserPresence userPresence) {
            return base.Channel.SELDAREX_SaveUserPresence(guidToken, userPresence);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SaveUserPresence(string guidToken, DorsaLix.CUserPresence userPresence, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SaveUserPresence(guidToken, userPresence, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult<DorsaLix.CUserPresence> EndSELDAREX_SaveUserPresence(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SaveUserPresence(result);
        }
        
        /// <summary>
        /// Index 0 is the token and index 1 is the presence object, both cast back by position.
        /// </summary>
        private System.IAsyncResult OnBeginSELDAREX_SaveUserPresence(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            DorsaLix.CUserPresence userPresence = ((DorsaLix.CUserPresence)(inValues[1]));
            return this.BeginSELDAREX_SaveUserPresence(guidToken, userPresence, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_SaveUserPresence(System.IAsyncResult result) {
            DorsaLix.CResult<DorsaLix.CUserPresence> retVal = this.EndSELDAREX_SaveUserPresence(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_SaveUserPresenceCompleted(object state) {
            if ((this.SELDAREX_SaveUserPresenceCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SaveUserPresenceCompleted(this, new SELDAREX_SaveUserPresenceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_SaveUserPresenceAsync(string guidToken, DorsaLix.CUserPresence userPresence) {
            this.SELDAREX_SaveUserPresenceAsync(guidToken, userPresence, null);
        }
        
        public void SELDAREX_SaveUserPresenceAsync(string guidToken, DorsaLix.CUserPresence userPresence, object userState) {
            if ((this.onBeginSELDAREX_SaveUserPresenceDelegate == null)) {
                this.onBeginSELDAREX_SaveUserPresenceDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_SaveUserPresence);
            }
            if ((this.onEndSELDAREX_SaveUserPresenceDelegate == null)) {
                this.onEndSELDAREX_SaveUserPresenceDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_SaveUserPresence);
            }
            if ((this.onSELDAREX_SaveUserPresenceCompletedDelegate == null)) {
                this.onSELDAREX_SaveUserPresenceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SaveUserPresenceCompleted);
            }
            // This packing order must match OnBeginSELDAREX_SaveUserPresence.
            base.InvokeAsync(this.onBeginSELDAREX_SaveUserPresenceDelegate, new object[] {
                        guidToken,
                        userPresence}, this.onEndSELDAREX_SaveUserPresenceDelegate, this.onSELDAREX_SaveUserPresenceCompletedDelegate, userState);
        }
        
        /// <summary>
        /// guidsUserPresences is forwarded untouched, and duplicates or unknown ids are left to the
        /// service.
        /// </summary>
        public DorsaLix.CResult SELDAREX_DeleteUserPresences(string guidToken, string[] guidsUserPresences) {
            return base.Channel.SELDAREX_DeleteUserPresences(guidToken, guidsUserPresences);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_DeleteUserPresences(string guidToken, string[] guidsUserPresences, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_DeleteUserPresences(guidToken, guidsUserPresences, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndSELDAREX_DeleteUserPresences(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_DeleteUserPresences(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_DeleteUserPresences(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            // This cast expects a string array at index 1. Passing another collection type through
            // the Async method would fail here.
            string[] guidsUserPresences = ((string[])(inValues[1]));
            return this.BeginSELDAREX_DeleteUserPresences(guidToken, guidsUserPresences, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_DeleteUserPresences(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndSELDAREX_DeleteUserPresences(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_DeleteUserPresencesCompleted(object state) {
            if ((this.SELDAREX_DeleteUserPresencesCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_DeleteUserPresencesCompleted(this, new SELDAREX_DeleteUserPresencesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_DeleteUserPresencesAsync(string guidToken, string[] guidsUserPresences) {
            this.SELDAREX_DeleteUserPresencesAsync(guidToken, guidsUserPresences, null);
        }
        
        public void SELDAREX_DeleteUserPresencesAsync(string guidToken, string[] guidsUserPresences, object userState) {
            if ((this.onBeginSELDAREX_DeleteUserPresencesDelegate == null)) {
                this.onBeginSELDAREX_DeleteUserPresencesDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_DeleteUserPresences);
            }
            if ((this.onEndSELDAREX_DeleteUserPresencesDelegate == null)) {
                this.onEndSELDAREX_DeleteUserPresencesDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_DeleteUserPresences);
            }
            if ((this.onSELDAREX_DeleteUserPresencesCompletedDelegate == null)) {
                this.onSELDAREX_DeleteUserPresencesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_DeleteUserPresencesCompleted);
            }
            // The order of the token, then the id array, is read back by position in
            // OnBeginSELDAREX_DeleteUserPresences.
            base.InvokeAsync(this.onBeginSELDAREX_DeleteUserPresencesDelegate, new object[] {
                        guidToken,
                        guidsUserPresences}, this.onEndSELDAREX_DeleteUserPresencesDelegate, this.onSELDAREX_DeleteUserPresencesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Unlike the other operations, this one takes the requesting user's guid and the person's
        /// guid, not a session token.
        /// </summary>
        public bool SELDAREX_IsUserAuthorizedToCallLog(string guidUserRequester, string guidPerson) {
            return base.Channel.SELDAREX_IsUserAuthorizedToCallLog(guidUserRequester, guidPerson);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_IsUserAuthorizedToCallLog(string guidUserRequester, string guidPerson, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_IsUserAuthorizedToCallLog(guidUserRequester, guidPerson, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSELDAREX_IsUserAuthorizedToCallLog(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_IsUserAuthorizedToCallLog(result);
        }
        
        /// <summary>
        /// Index 0 is the requester and index 1 is the person. Swapping them in the Async packing
        /// would silently ask the reverse question, since both are strings and no cast fails.
        /// </summary>
        private System.IAsyncResult OnBeginSELDAREX_IsUserAuthorizedToCallLog(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidUserRequester = ((string)(inValues[0]));
            string guidPerson = ((string)(inValues[1]));
            return this.BeginSELDAREX_IsUserAuthorizedToCallLog(guidUserRequester, guidPerson, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_IsUserAuthorizedToCallLog(System.IAsyncResult result) {
            // The bool result is boxed into the results array, so readers of e.Results must unbox
            // it as bool.
            bool retVal = this.EndSELDAREX_IsUserAuthorizedToCallLog(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_IsUserAuthorizedToCallLogCompleted(object state) {
            if ((this.SELDAREX_IsUserAuthorizedToCallLogCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_IsUserAuthorizedToCallLogCompleted(this, new SELDAREX_IsUserAuthorizedToCallLogCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_IsUserAuthorizedToCallLogAsync(string guidUserRequester, string guidPerson) {
            this.SELDAREX_IsUserAuthorizedToCallLogAsync(guidUserRequester, guidPerson, null);
        }
        
        public void SELDAREX_IsUserAuthorizedToCallLogAsync(string guidUserRequester, string guidPerson, object userState) {
            if ((this.onBeginSELDAREX_IsUserAuthorizedToCallLogDelegate == null)) {
                this.onBeginSELDAREX_IsUserAuthorizedToCallLogDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_IsUserAuthorizedToCallLog);
            }
            if ((this.onEndSELDAREX_IsUserAuthorizedToCallLogDelegate == null)) {
                this.onEndSELDAREX_IsUserAuthorizedToCallLogDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_IsUserAuthorizedToCallLog);
            }
            if ((this.onSELDAREX_IsUserAuthorizedToCallLogCompletedDelegate == null)) {
                this.onSELDAREX_IsUserAuthorizedToCallLogCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_IsUserAuthorizedToCallLogCompleted);
            }
            // The requester must come first and the person second, matching
            // OnBeginSELDAREX_IsUserAuthorizedToCallLog.
            base.InvokeAsync(this.onBeginSELDAREX_IsUserAuthorizedToCallLogDelegate, new object[] {
                        guidUserRequester,
                        guidPerson}, this.onEndSELDAREX_IsUserAuthorizedToCallLogDelegate, this.onSELDAREX_IsUserAuthorizedToCallLogCompletedDelegate, userState);
        }
        
        /// <summary>
        /// This operation takes no token, and the config object is the only argument sent.
        /// </summary>
        public DorsaLix.CResult<DorsaLix.CConfigStandalone> SELDAREX_SaveConfigStandalone(DorsaLix.CConfigStandalone config) {
            return base.Channel.SELDAREX_SaveConfigStandalone(config);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_SaveConfigStandalone(DorsaLix.CConfigStandalone config, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_SaveConfigStandalone(config, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult<DorsaLix.CConfigStandalone> EndSELDAREX_SaveConfigStandalone(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_SaveConfigStandalone(result);
        }
        
        private System.IAsyncResult OnBeginSELDAREX_SaveConfigStandalone(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The config sits at index 0, since it is the only packed argument.
            DorsaLix.CConfigStandalone config = ((DorsaLix.CConfigStandalone)(inValues[0]));
            return this.BeginSELDAREX_SaveConfigStandalone(config, callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_SaveConfigStandalone(System.IAsyncResult result) {
            DorsaLix.CResult<DorsaLix.CConfigStandalone> retVal = this.EndSELDAREX_SaveConfigStandalone(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_SaveConfigStandaloneCompleted(object state) {
            if ((this.SELDAREX_SaveConfigStandaloneCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_SaveConfigStandaloneCompleted(this, new SELDAREX_SaveConfigStandaloneCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_SaveConfigStandaloneAsync(DorsaLix.CConfigStandalone config) {
            this.SELDAREX_SaveConfigStandaloneAsync(config, null);
        }
        
        public void SELDAREX_SaveConfigStandaloneAsync(DorsaLix.CConfigStandalone config, object userState) {
            if ((this.onBeginSELDAREX_SaveConfigStandaloneDelegate == null)) {
                this.onBeginSELDAREX_SaveConfigStandaloneDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_SaveConfigStandalone);
            }
            if ((this.onEndSELDAREX_SaveConfigStandaloneDelegate == null)) {
                this.onEndSELDAREX_SaveConfigStandaloneDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_SaveConfigStandalone);
            }
            if ((this.onSELDAREX_SaveConfigStandaloneCompletedDelegate == null)) {
                this.onSELDAREX_SaveConfigStandaloneCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_SaveConfigStandaloneCompleted);
            }
            base.InvokeAsync(this.onBeginSELDAREX_SaveConfigStandaloneDelegate, new object[] {
                        config}, this.onEndSELDAREX_SaveConfigStandaloneDelegate, this.onSELDAREX_SaveConfigStandaloneCompletedDelegate, userState);
        }
        
        /// <summary>
        /// This takes no arguments, so its async path packs no argument array.
        /// </summary>
        public DorsaLix.CConfigStandalone SELDAREX_GetConfigStandalone() {
            return base.Channel.SELDAREX_GetConfigStandalone();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_GetConfigStandalone(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_GetConfigStandalone(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CConfigStandalone EndSELDAREX_GetConfigStandalone(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_GetConfigStandalone(result);
        }
        
        /// <summary>
        /// inValues is null for this operation, because SELDAREX_GetConfigStandaloneAsync passes
        /// null. It must not be indexed.
        /// </summary>
        private System.IAsyncResult OnBeginSELDAREX_GetConfigStandalone(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginSELDAREX_GetConfigStandalone(callback, asyncState);
        }
        
        private object[] OnEndSELDAREX_GetConfigStandalone(System.IAsyncResult result) {
            DorsaLix.CConfigStandalone retVal = this.EndSELDAREX_GetConfigStandalone(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSELDAREX_GetConfigStandaloneCompleted(object state) {
            if ((this.SELDAREX_GetConfigStandaloneCompleted != null)) {
                System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LorsaLor.IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.SELDAREX_GetConfigStandaloneCompleted(this, new SELDAREX_GetConfigStandaloneCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SELDAREX_GetConfigStandaloneAsync() {
            this.SELDAREX_GetConfigStandaloneAsync(null);
        }
        
        public void SELDAREX_GetConfigStandaloneAsync(object userState) {
            if ((this.onBeginSELDAREX_GetConfigStandaloneDelegate == null)) {
                this.onBeginSELDAREX_GetConfigStandaloneDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.BeginOperationDelegate(this.OnBeginSELDAREX_GetConfigStandalone);
            }
            if ((this.onEndSELDAREX_GetConfigStandaloneDelegate == null)) {
                this.onEndSELDAREX_GetConfigStandaloneDelegate = new System.ServiceModel.ClientBase<LorsaLor.IUserService>.EndOperationDelegate(this.OnEndSELDAREX_GetConfigStandalone);
            }
            if ((this.onSELDAREX_GetConfigStandaloneCompletedDelegate == null)) {
                this.onSELDAREX_GetConfigStandaloneCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSELDAREX_GetConfigStandaloneCompleted);
            }
            // A null argument array is passed since the operation has no parameters.
            // OnBeginSELDAREX_GetConfigStandalone ignores it.
            base.InvokeAsync(this.onBeginSELDAREX_GetConfigStandaloneDelegate, null, this.onEndSELDAREX_GetConfigStandaloneDelegate, this.onSELDAREX_GetConfigStandaloneCompletedDelegate, userState);
        }
        
        /// <summary>
        /// filePath is sent as a string. Whether it names a location on the client or on the
        /// service is not decided here.
        /// </summary>
        public DorsaLix.CResult SELDAREX_StoreFile(string guid, string filePath) {
            return base.Channel.SELDAREX_StoreFile(guid, filePath);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSELDAREX_StoreFile(string guid, string filePath, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSELDAREX_StoreFile(guid, filePath, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndSELDAREX_StoreFile(System.IAsyncResult result) {
            return base.Channel.EndSELDAREX_StoreFile(result);
        }
        
        /// <summary>
        /// Index 0 is the guid and index 1 is the file path, read back by position.
        /// </summary>
        private System.IAsyncResult OnBeginSELDAREX_StoreFile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guid = ((string)(inValues[0]));
            string filePath = ((string)(inValues[1]));
            return this.BeginSELDAREX_StoreFile(guid, filePath, callback, asyncState);
        }
        
        /// <summary>
        /// The CResult is wrapped as the only element of the results array.
        /// </summary>
        private object[] OnEndSELDAREX_StoreFile(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndSELDAREX_StoreFile(result);
            return new object[] {
                    retVal};
        }
    }
}
