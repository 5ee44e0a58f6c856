/*
 * Wraps a service contract's operations for callers. Each synchronous method passes its arguments
 * straight to base.Channel and returns the reply, and each Begin/End pair does the same in the
 * two-step IAsyncResult style. The ...Async methods add an event-based style on top. They pack the
 * arguments into an object array and give ClientBase.InvokeAsync three cached delegates: one
 * unpacks the array and calls Begin, one calls End and repacks the reply, and one raises the
 * matching ...Completed event. The cached delegate fields and the events are the only state these
 * methods share, and every operation repeats this same shape.
 */
using System;
using Telvirex.TWS.GenericClass;
using DorsaLix;

namespace SytaTec
{
    public partial class ToolkitWebSvcClient : System.ServiceModel.ClientBase<IToolkitWebSvc>, IToolkitWebSvc
    {
        /// <summary>
        /// Finishes a call started by BeginTWS_GetEvent. The argument must be the IAsyncResult that
        /// Begin returned or passed to its callback. OnEndTWS_GetEvent also calls this method, so
        /// the ...Async style reaches the channel through it too. If the remote call failed, the
        /// exception surfaces when this method is called.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CTLKGenericEvent EndTWS_GetEvent(System.IAsyncResult result)
        {
            return base.Channel.EndTWS_GetEvent(result);
        }

        /// <summary>
        /// Runs as the BeginOperationDelegate that InvokeAsync calls with the array built in
        /// TWS_GetEventAsync. Index 0 holds eventId because that array has a single element. The
        /// callback and asyncState belong to InvokeAsync, so they are forwarded unchanged for it to
        /// track completion.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_GetEvent(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string eventId = ((string)(inValues[0]));
            return this.BeginTWS_GetEvent(eventId, callback, asyncState);
        }

        /// <summary>
        /// Runs as the EndOperationDelegate. It ends the call and wraps the single CTLKGenericEvent
        /// reply in a one-element array, which InvokeAsync hands to the completion callback as
        /// e.Results. If EndTWS_GetEvent throws, InvokeAsync records the exception as e.Error
        /// instead of letting it escape.
        /// </summary>
        private object[] OnEndTWS_GetEvent(System.IAsyncResult result)
        {
            CTLKGenericEvent retVal = this.EndTWS_GetEvent(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// InvokeAsync posts this through the synchronization context captured when the call
        /// started, so in a UI application the event is raised on that thread. The state carries
        /// the results, error, cancel flag and userState, which are copied into the typed event
        /// args. With no subscriber, the outcome, including any error, is dropped.
        /// </summary>
        private void OnTWS_GetEventCompleted(object state)
        {
            if ((this.TWS_GetEventCompleted != null))
            {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetEventCompleted(this, new TWS_GetEventCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Shorthand for the overload below with a null userState, so handlers see e.UserState as
        /// null and cannot tell overlapping calls apart by it.
        /// </summary>
        public void TWS_GetEventAsync(string eventId)
        {
            this.TWS_GetEventAsync(eventId, null);
        }

        /// <summary>
        /// Each of the three delegates is built once per client instance on first use and then
        /// reused by every later call of this operation. The method returns as soon as InvokeAsync
        /// has started the call. The reply arrives only through TWS_GetEventCompleted, so a handler
        /// should be attached before calling.
        /// </summary>
        public void TWS_GetEventAsync(string eventId, object userState)
        {
            if ((this.onBeginTWS_GetEventDelegate == null))
            {
                this.onBeginTWS_GetEventDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_GetEvent);
            }
            if ((this.onEndTWS_GetEventDelegate == null))
            {
                this.onEndTWS_GetEventDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_GetEvent);
            }
            if ((this.onTWS_GetEventCompletedDelegate == null))
            {
                this.onTWS_GetEventCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetEventCompleted);
            }
            // The array order here must match the index read in OnBeginTWS_GetEvent. userState
            // travels through InvokeAsync and comes back unchanged in the completed event args.
            base.InvokeAsync(this.onBeginTWS_GetEventDelegate, new object[] {
                        eventId}, this.onEndTWS_GetEventDelegate, this.onTWS_GetEventCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocks the calling thread until the service replies, and a failure surfaces as an
        /// exception from this call. Nothing on this side checks or distinguishes the two forms
        /// username_or_email may take; the string is forwarded as given.
        /// </summary>
        public CMiniPresence TWS_GetUserPresence(string username_or_email)
        {
            return base.Channel.TWS_GetUserPresence(username_or_email);
        }

        /// <summary>
        /// Starts the same call without blocking and returns an IAsyncResult. The callback runs
        /// when the reply is ready, and EndTWS_GetUserPresence must then be called with that result
        /// to get the CMiniPresence or the error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetUserPresence(string username_or_email, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginTWS_GetUserPresence(username_or_email, callback, asyncState);
        }

        /// <summary>
        /// Called from the callback or after waiting on the IAsyncResult. OnEndTWS_GetUserPresence
        /// uses it as well, so both async styles read the reply here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CMiniPresence EndTWS_GetUserPresence(System.IAsyncResult result)
        {
            return base.Channel.EndTWS_GetUserPresence(result);
        }

        /// <summary>
        /// Unpacks the single argument that TWS_GetUserPresenceAsync stored at index 0; anything
        /// other than a string or null there would make the cast throw.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_GetUserPresence(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string username_or_email = ((string)(inValues[0]));
            return this.BeginTWS_GetUserPresence(username_or_email, callback, asyncState);
        }

        /// <summary>
        /// Wraps the CMiniPresence reply as is, null included, in a one-element array for
        /// InvokeAsync to place in e.Results.
        /// </summary>
        private object[] OnEndTWS_GetUserPresence(System.IAsyncResult result)
        {
            CMiniPresence retVal = this.EndTWS_GetUserPresence(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Copies the completion state into TWS_GetUserPresenceCompletedEventArgs. A handler should
        /// check Error and Cancelled before using the result, because on failure e.Results carries
        /// no reply.
        /// </summary>
        private void OnTWS_GetUserPresenceCompleted(object state)
        {
            if ((this.TWS_GetUserPresenceCompleted != null))
            {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetUserPresenceCompleted(this, new TWS_GetUserPresenceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Same as the overload below with userState set to null.
        /// </summary>
        public void TWS_GetUserPresenceAsync(string username_or_email)
        {
            this.TWS_GetUserPresenceAsync(username_or_email, null);
        }

        /// <summary>
        /// Lazily creates and caches the begin, end and completed delegates, then starts the call.
        /// It returns before any reply and reports only through TWS_GetUserPresenceCompleted.
        /// </summary>
        public void TWS_GetUserPresenceAsync(string username_or_email, object userState)
        {
            if ((this.onBeginTWS_GetUserPresenceDelegate == null))
            {
                this.onBeginTWS_GetUserPresenceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_GetUserPresence);
            }
            if ((this.onEndTWS_GetUserPresenceDelegate == null))
            {
                this.onEndTWS_GetUserPresenceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_GetUserPresence);
            }
            if ((this.onTWS_GetUserPresenceCompletedDelegate == null))
            {
                this.onTWS_GetUserPresenceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetUserPresenceCompleted);
            }
            // There is one argument, so OnBeginTWS_GetUserPresence reads index 0.
            base.InvokeAsync(this.onBeginTWS_GetUserPresenceDelegate, new object[] {
                        username_or_email}, this.onEndTWS_GetUserPresenceDelegate, this.onTWS_GetUserPresenceCompletedDelegate, userState);
        }

        /// <summary>
        /// Returns the service's CResult wrapper around the key array unchanged. Any status inside
        /// it is for the caller to check, since this method throws only when the exchange with the
        /// service itself fails.
        /// </summary>
        public CResult<CApiKey[]> TWS_GetApiKeys(string guidCompany)
        {
            return base.Channel.TWS_GetApiKeys(guidCompany);
        }

        /// <summary>
        /// Two-step form of TWS_GetApiKeys; pair it with EndTWS_GetApiKeys on the returned
        /// IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetApiKeys(string guidCompany, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginTWS_GetApiKeys(guidCompany, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CResult<CApiKey[]> EndTWS_GetApiKeys(System.IAsyncResult result)
        {
            return base.Channel.EndTWS_GetApiKeys(result);
        }

        /// <summary>
        /// Takes guidCompany from index 0 of the array packed in TWS_GetApiKeysAsync and starts the
        /// channel call.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_GetApiKeys(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string guidCompany = ((string)(inValues[0]));
            return this.BeginTWS_GetApiKeys(guidCompany, callback, asyncState);
        }

        /// <summary>
        /// Puts the CResult&lt;CApiKey[]&gt; into a one-element array, which the event args built
        /// in OnTWS_GetApiKeysCompleted receive as e.Results.
        /// </summary>
        private object[] OnEndTWS_GetApiKeys(System.IAsyncResult result)
        {
            CResult<CApiKey[]> retVal = this.EndTWS_GetApiKeys(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raised through InvokeAsync's captured context once the call ends. An error or
        /// cancellation is passed on in the event args rather than thrown.
        /// </summary>
        private void OnTWS_GetApiKeysCompleted(object state)
        {
            if ((this.TWS_GetApiKeysCompleted != null))
            {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetApiKeysCompleted(this, new TWS_GetApiKeysCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void TWS_GetApiKeysAsync(string guidCompany)
        {
            this.TWS_GetApiKeysAsync(guidCompany, null);
        }

        /// <summary>
        /// Builds the three cached delegates on first use, then starts the call with guidCompany
        /// packed at index 0. The result is delivered only by TWS_GetApiKeysCompleted.
        /// </summary>
        public void TWS_GetApiKeysAsync(string guidCompany, object userState)
        {
            if ((this.onBeginTWS_GetApiKeysDelegate == null))
            {
                this.onBeginTWS_GetApiKeysDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_GetApiKeys);
            }
            if ((this.onEndTWS_GetApiKeysDelegate == null))
            {
                this.onEndTWS_GetApiKeysDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_GetApiKeys);
            }
            if ((this.onTWS_GetApiKeysCompletedDelegate == null))
            {
                this.onTWS_GetApiKeysCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetApiKeysCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetApiKeysDelegate, new object[] {
                        guidCompany}, this.onEndTWS_GetApiKeysDelegate, this.onTWS_GetApiKeysCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends servername, guidCompany and ownerguid in that order and returns the created
        /// CApiKey. All three are strings, so passing them in the wrong order still compiles and is
        /// sent as is.
        /// </summary>
        public CApiKey TWS_CreateApiKey(string servername, string guidCompany, string ownerguid)
        {
            return base.Channel.TWS_CreateApiKey(servername, guidCompany, ownerguid);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_CreateApiKey(string servername, string guidCompany, string ownerguid, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginTWS_CreateApiKey(servername, guidCompany, ownerguid, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CApiKey EndTWS_CreateApiKey(System.IAsyncResult result)
        {
            return base.Channel.EndTWS_CreateApiKey(result);
        }

        /// <summary>
        /// Reads the three arguments by position: index 0 is servername, 1 is guidCompany and 2 is
        /// ownerguid. These indexes must stay in step with the array built in
        /// TWS_CreateApiKeyAsync. Because every entry is a string, a mismatch would not throw; it
        /// would send the values under the wrong parameters.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_CreateApiKey(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string servername = ((string)(inValues[0]));
            string guidCompany = ((string)(inValues[1]));
            string ownerguid = ((string)(inValues[2]));
            return this.BeginTWS_CreateApiKey(servername, guidCompany, ownerguid, callback, asyncState);
        }

        /// <summary>
        /// Wraps the returned CApiKey in a one-element array for InvokeAsync.
        /// </summary>
        private object[] OnEndTWS_CreateApiKey(System.IAsyncResult result)
        {
            CApiKey retVal = this.EndTWS_CreateApiKey(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Fires TWS_CreateApiKeyCompleted with the results, error, cancel flag and userState from
        /// InvokeAsync; nothing happens without a subscriber.
        /// </summary>
        private void OnTWS_CreateApiKeyCompleted(object state)
        {
            if ((this.TWS_CreateApiKeyCompleted != null))
            {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_CreateApiKeyCompleted(this, new TWS_CreateApiKeyCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Forwards to the four-argument overload with a null userState.
        /// </summary>
        public void TWS_CreateApiKeyAsync(string servername, string guidCompany, string ownerguid)
        {
            this.TWS_CreateApiKeyAsync(servername, guidCompany, ownerguid, null);
        }

        /// <summary>
        /// Caches the three delegates on first use and starts the call. For example,
        /// TWS_CreateApiKeyAsync("a", "b", "c", s) packs {"a", "b", "c"}, and
        /// OnBeginTWS_CreateApiKey unpacks them into servername "a", guidCompany "b" and ownerguid
        /// "c". The completed event later carries the CApiKey in e.Results and s in e.UserState.
        /// </summary>
        public void TWS_CreateApiKeyAsync(string servername, string guidCompany, string ownerguid, object userState)
        {
            if ((this.onBeginTWS_CreateApiKeyDelegate == null))
            {
                this.onBeginTWS_CreateApiKeyDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_CreateApiKey);
            }
            if ((this.onEndTWS_CreateApiKeyDelegate == null))
            {
                this.onEndTWS_CreateApiKeyDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_CreateApiKey);
            }
            if ((this.onTWS_CreateApiKeyCompletedDelegate == null))
            {
                this.onTWS_CreateApiKeyCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_CreateApiKeyCompleted);
            }
            // Keep this order matched with the indexes read in OnBeginTWS_CreateApiKey.
            base.InvokeAsync(this.onBeginTWS_CreateApiKeyDelegate, new object[] {
                        servername,
                        guidCompany,
                        ownerguid}, this.onEndTWS_CreateApiKeyDelegate, this.onTWS_CreateApiKeyCompletedDelegate, userState);
        }

        /// <summary>
        /// Returns the service's CResult for the deletion as is. The call throws only if the
        /// exchange with the service fails, so the outcome inside the CResult must be checked
        /// separately.
        /// </summary>
        public CResult TWS_DeleteApiKey(string apiKeyGuid)
        {
            return base.Channel.TWS_DeleteApiKey(apiKeyGuid);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_DeleteApiKey(string apiKeyGuid, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginTWS_DeleteApiKey(apiKeyGuid, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CResult EndTWS_DeleteApiKey(System.IAsyncResult result)
        {
            return base.Channel.EndTWS_DeleteApiKey(result);
        }

        /// <summary>
        /// apiKeyGuid is the only argument, at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_DeleteApiKey(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string apiKeyGuid = ((string)(inValues[0]));
            return this.BeginTWS_DeleteApiKey(apiKeyGuid, callback, asyncState);
        }

        /// <summary>
        /// Wraps the non-generic CResult reply in a one-element array for InvokeAsync.
        /// </summary>
        private object[] OnEndTWS_DeleteApiKey(System.IAsyncResult result)
        {
            CResult retVal = this.EndTWS_DeleteApiKey(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Builds TWS_DeleteApiKeyCompletedEventArgs from the InvokeAsync completion state when a
        /// handler is attached.
        /// </summary>
        private void OnTWS_DeleteApiKeyCompleted(object state)
        {
            if ((this.TWS_DeleteApiKeyCompleted != null))
            {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_DeleteApiKeyCompleted(this, new TWS_DeleteApiKeyCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void TWS_DeleteApiKeyAsync(string apiKeyGuid)
        {
            this.TWS_DeleteApiKeyAsync(apiKeyGuid, null);
        }

        /// <summary>
        /// Same cached-delegate setup as the other ...Async methods, then starts the delete. The
        /// reply comes only through TWS_DeleteApiKeyCompleted.
        /// </summary>
        public void TWS_DeleteApiKeyAsync(string apiKeyGuid, object userState)
        {
            if ((this.onBeginTWS_DeleteApiKeyDelegate == null))
            {
                this.onBeginTWS_DeleteApiKeyDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_DeleteApiKey);
            }
            if ((this.onEndTWS_DeleteApiKeyDelegate == null))
            {
                this.onEndTWS_DeleteApiKeyDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_DeleteApiKey);
            }
            if ((this.onTWS_DeleteApiKeyCompletedDelegate == null))
            {
                this.onTWS_DeleteApiKeyCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_DeleteApiKeyCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_DeleteApiKeyDelegate, new object[] {
                        apiKeyGuid}, this.onEndTWS_DeleteApiKeyDelegate, this.onTWS_DeleteApiKeyCompletedDelegate, userState);
        }

        /// <summary>
        /// Takes no arguments and blocks the calling thread until the service replies or the
        /// channel ends the call with an exception. The ...Async form below avoids holding the
        /// thread.
        /// </summary>
        public CGenericEvent TWs_WaitForGenricEvent()
        {
            return base.Channel.TWs_WaitForGenricEvent();
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWs_WaitForGenricEvent(System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginTWs_WaitForGenricEvent(callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CGenericEvent EndTWs_WaitForGenricEvent(System.IAsyncResult result)
        {
            return base.Channel.EndTWs_WaitForGenricEvent(result);
        }

        /// <summary>
        /// inValues is null for this operation, because TWs_WaitForGenricEventAsync passes null to
        /// InvokeAsync, so it must not be indexed here.
        /// </summary>
        private System.IAsyncResult OnBeginTWs_WaitForGenricEvent(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginTWs_WaitForGenricEvent(callback, asyncState);
        }

        /// <summary>
        /// Wraps the CGenericEvent reply in a one-element array for e.Results.
        /// </summary>
        private object[] OnEndTWs_WaitForGenricEvent(System.IAsyncResult result)
        {
            CGenericEvent retVal = this.EndTWs_WaitForGenricEvent(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises TWs_WaitForGenricEventCompleted with the completion state; with no handler
        /// attached, the reply or any error is lost.
        /// </summary>
        private void OnTWs_WaitForGenricEventCompleted(object state)
        {
            if ((this.TWs_WaitForGenricEventCompleted != null))
            {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWs_WaitForGenricEventCompleted(this, new TWs_WaitForGenricEventCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void TWs_WaitForGenricEventAsync()
        {
            this.TWs_WaitForGenricEventAsync(null);
        }

        /// <summary>
        /// Starts the argument-free call with cached delegates. Each call starts a separate
        /// request, and each reply raises TWs_WaitForGenricEventCompleted once, told apart from the
        /// others only by userState.
        /// </summary>
        public void TWs_WaitForGenricEventAsync(object userState)
        {
            if ((this.onBeginTWs_WaitForGenricEventDelegate == null))
            {
                this.onBeginTWs_WaitForGenricEventDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWs_WaitForGenricEvent);
            }
            if ((this.onEndTWs_WaitForGenricEventDelegate == null))
            {
                this.onEndTWs_WaitForGenricEventDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWs_WaitForGenricEvent);
            }
            if ((this.onTWs_WaitForGenricEventCompletedDelegate == null))
            {
                this.onTWs_WaitForGenricEventCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWs_WaitForGenricEventCompleted);
            }
            // null is passed as the argument array since the operation has no parameters.
            base.InvokeAsync(this.onBeginTWs_WaitForGenricEventDelegate, null, this.onEndTWs_WaitForGenricEventDelegate, this.onTWs_WaitForGenricEventCompletedDelegate, userState);
        }

        /// <summary>
        /// Argument-free pass-through that returns the service's CGenericConnection reply, blocking
        /// until that reply arrives.
        /// </summary>
        public CGenericConnection TWS_GetCGenericConnectionTest()
        {
            return base.Channel.TWS_GetCGenericConnectionTest();
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetCGenericConnectionTest(System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginTWS_GetCGenericConnectionTest(callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CGenericConnection EndTWS_GetCGenericConnectionTest(System.IAsyncResult result)
        {
            return base.Channel.EndTWS_GetCGenericConnectionTest(result);
        }

        /// <summary>
        /// Ignores inValues, which is null here, and starts the channel call.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_GetCGenericConnectionTest(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginTWS_GetCGenericConnectionTest(callback, asyncState);
        }

        /// <summary>
        /// Wraps the CGenericConnection reply for InvokeAsync's completion step.
        /// </summary>
        private object[] OnEndTWS_GetCGenericConnectionTest(System.IAsyncResult result)
        {
            CGenericConnection retVal = this.EndTWS_GetCGenericConnectionTest(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Hands the completion state to TWS_GetCGenericConnectionTestCompleted handlers, if any
        /// are attached.
        /// </summary>
        private void OnTWS_GetCGenericConnectionTestCompleted(object state)
        {
            if ((this.TWS_GetCGenericConnectionTestCompleted != null))
            {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetCGenericConnectionTestCompleted(this, new TWS_GetCGenericConnectionTestCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void TWS_GetCGenericConnectionTestAsync()
        {
            this.TWS_GetCGenericConnectionTestAsync(null);
        }

        /// <summary>
        /// Creates the cached delegates on first use and starts the call with no argument array.
        /// </summary>
        public void TWS_GetCGenericConnectionTestAsync(object userState)
        {
            if ((this.onBeginTWS_GetCGenericConnectionTestDelegate == null))
            {
                this.onBeginTWS_GetCGenericConnectionTestDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_GetCGenericConnectionTest);
            }
            if ((this.onEndTWS_GetCGenericConnectionTestDelegate == null))
            {
                this.onEndTWS_GetCGenericConnectionTestDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_GetCGenericConnectionTest);
            }
            if ((this.onTWS_GetCGenericConnectionTestCompletedDelegate == null))
            {
                this.onTWS_GetCGenericConnectionTestCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetCGenericConnectionTestCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetCGenericConnectionTestDelegate, null, this.onEndTWS_GetCGenericConnectionTestDelegate, this.onTWS_GetCGenericConnectionTestCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends the int code and returns the service's text for it. No range check happens on this
        /// side, so any int value, including zero or a negative one, is sent.
        /// </summary>
        public string TWS_GetErrorMsg(int error)
        {
            return base.Channel.TWS_GetErrorMsg(error);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetErrorMsg(int error, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginTWS_GetErrorMsg(error, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndTWS_GetErrorMsg(System.IAsyncResult result)
        {
            return base.Channel.EndTWS_GetErrorMsg(result);
        }

        /// <summary>
        /// The int was boxed when TWS_GetErrorMsgAsync built the object array, so this cast unboxes
        /// it. It succeeds only for a boxed int; a boxed long or short at index 0 would throw
        /// InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_GetErrorMsg(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            int error = ((int)(inValues[0]));
            return this.BeginTWS_GetErrorMsg(error, callback, asyncState);
        }

        /// <summary>
        /// The string reply, null included, goes into a one-element array for e.Results.
        /// </summary>
        private object[] OnEndTWS_GetErrorMsg(System.IAsyncResult result)
        {
            string retVal = this.EndTWS_GetErrorMsg(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises TWS_GetErrorMsgCompleted when a handler is attached.
        /// </summary>
        private void OnTWS_GetErrorMsgCompleted(object state)
        {
            if ((this.TWS_GetErrorMsgCompleted != null))
            {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetErrorMsgCompleted(this, new TWS_GetErrorMsgCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void TWS_GetErrorMsgAsync(int error)
        {
            this.TWS_GetErrorMsgAsync(error, null);
        }

        /// <summary>
        /// Starts the lookup without blocking, and the result arrives via TWS_GetErrorMsgCompleted.
        /// For example, TWS_GetErrorMsgAsync(5, s) boxes 5 into {5}, and OnBeginTWS_GetErrorMsg
        /// unboxes it back to 5. The completed event then carries the returned text and s.
        /// </summary>
        public void TWS_GetErrorMsgAsync(int error, object userState)
        {
            if ((this.onBeginTWS_GetErrorMsgDelegate == null))
            {
                this.onBeginTWS_GetErrorMsgDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_GetErrorMsg);
            }
            if ((this.onEndTWS_GetErrorMsgDelegate == null))
            {
                this.onEndTWS_GetErrorMsgDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_GetErrorMsg);
            }
            if ((this.onTWS_GetErrorMsgCompletedDelegate == null))
            {
                this.onTWS_GetErrorMsgCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetErrorMsgCompleted);
            }
            // Boxing error here is what lets OnBeginTWS_GetErrorMsg cast index 0 back to int.
            base.InvokeAsync(this.onBeginTWS_GetErrorMsgDelegate, new object[] {
                        error}, this.onEndTWS_GetErrorMsgDelegate, this.onTWS_GetErrorMsgCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends tokenGuid and Device and returns the service's bool answer. A failed call throws
        /// instead of returning false, so a false result comes from the service's reply.
        /// </summary>
        public bool TWS_IsMyDevice(string tokenGuid, string Device)
        {
            return base.Channel.TWS_IsMyDevice(tokenGuid, Device);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_IsMyDevice(string tokenGuid, string Device, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginTWS_IsMyDevice(tokenGuid, Device, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndTWS_IsMyDevice(System.IAsyncResult result)
        {
            return base.Channel.EndTWS_IsMyDevice(result);
        }

        /// <summary>
        /// Index 0 is tokenGuid and index 1 is Device, matching the array in TWS_IsMyDeviceAsync.
        /// Both are strings, so swapping them would go unnoticed.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_IsMyDevice(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string tokenGuid = ((string)(inValues[0]));
            string Device = ((string)(inValues[1]));
            return this.BeginTWS_IsMyDevice(tokenGuid, Device, callback, asyncState);
        }

        /// <summary>
        /// The bool is boxed into the one-element array, and the event args receive it through
        /// e.Results.
        /// </summary>
        private object[] OnEndTWS_IsMyDevice(System.IAsyncResult result)
        {
            bool retVal = this.EndTWS_IsMyDevice(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises TWS_IsMyDeviceCompleted with the InvokeAsync completion state. On error or
        /// cancellation there is no bool to read.
        /// </summary>
        private void OnTWS_IsMyDeviceCompleted(object state)
        {
            if ((this.TWS_IsMyDeviceCompleted != null))
            {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_IsMyDeviceCompleted(this, new TWS_IsMyDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void TWS_IsMyDeviceAsync(string tokenGuid, string Device)
        {
            this.TWS_IsMyDeviceAsync(tokenGuid, Device, null);
        }

        /// <summary>
        /// Caches the delegates on first use and starts the check. It returns before the answer,
        /// which comes only through TWS_IsMyDeviceCompleted.
        /// </summary>
        public void TWS_IsMyDeviceAsync(string tokenGuid, string Device, object userState)
        {
            if ((this.onBeginTWS_IsMyDeviceDelegate == null))
            {
                this.onBeginTWS_IsMyDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_IsMyDevice);
            }
            if ((this.onEndTWS_IsMyDeviceDelegate == null))
            {
                this.onEndTWS_IsMyDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_IsMyDevice);
            }
            if ((this.onTWS_IsMyDeviceCompletedDelegate == null))
            {
                this.onTWS_IsMyDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_IsMyDeviceCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_IsMyDeviceDelegate, new object[] {
                        tokenGuid,
                        Device}, this.onEndTWS_IsMyDeviceDelegate, this.onTWS_IsMyDeviceCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends tokenGuid and number and returns the service's CContact, blocking the caller until
        /// the reply arrives.
        /// </summary>
        public CContact TWS_Resolve(string tokenGuid, string number)
        {
            return base.Channel.TWS_Resolve(tokenGuid, number);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_Resolve(string tokenGuid, string number, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginTWS_Resolve(tokenGuid, number, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CContact EndTWS_Resolve(System.IAsyncResult result)
        {
            return base.Channel.EndTWS_Resolve(result);
        }

        /// <summary>
        /// tokenGuid sits at index 0 and number at index 1, as packed in TWS_ResolveAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_Resolve(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string tokenGuid = ((string)(inValues[0]));
            string number = ((string)(inValues[1]));
            return this.BeginTWS_Resolve(tokenGuid, number, callback, asyncState);
        }

        /// <summary>
        /// Wraps the CContact reply in a one-element array for InvokeAsync's completion step.
        /// </summary>
        private object[] OnEndTWS_Resolve(System.IAsyncResult result)
        {
            CContact retVal = this.EndTWS_Resolve(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Fires TWS_ResolveCompleted when a handler is attached. Errors from the call are placed
        /// in the event args, not thrown.
        /// </summary>
        private void OnTWS_ResolveCompleted(object state)
        {
            if ((this.TWS_ResolveCompleted != null))
            {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_ResolveCompleted(this, new TWS_ResolveCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void TWS_ResolveAsync(string tokenGuid, string number)
        {
            this.TWS_ResolveAsync(tokenGuid, number, null);
        }

        /// <summary>
        /// Follows the same pattern: cached delegates, then InvokeAsync with {tokenGuid, number}.
        /// The CContact comes back through TWS_ResolveCompleted with userState attached.
        /// </summary>
        public void TWS_ResolveAsync(string tokenGuid, string number, object userState)
        {
            if ((this.onBeginTWS_ResolveDelegate == null))
            {
                this.onBeginTWS_ResolveDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_Resolve);
            }
            if ((this.onEndTWS_ResolveDelegate == null))
            {
                this.onEndTWS_ResolveDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_Resolve);
            }
            if ((this.onTWS_ResolveCompletedDelegate == null))
            {
                this.onTWS_ResolveCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_ResolveCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_ResolveDelegate, new object[] {
                        tokenGuid,
                        number}, this.onEndTWS_ResolveDelegate, this.onTWS_ResolveCompletedDelegate, userState);
        }

        /// <summary>
        /// Takes the same tokenGuid and number as TWS_Resolve but returns a CGenericUser instead of
        /// a CContact. It is a blocking pass-through to the channel.
        /// </summary>
        public CGenericUser TWS_ResolveForCall(string tokenGuid, string number)
        {
            return base.Channel.TWS_ResolveForCall(tokenGuid, number);
        }
    }
}
