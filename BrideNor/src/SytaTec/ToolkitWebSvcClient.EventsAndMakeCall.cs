/*
 * Wraps the IToolkitWebSvc service contract as a WCF client proxy and offers each operation in
 * three styles: a blocking call, a Begin/End pair on the underlying channel, and an event-based
 * Async method. The Async path runs in a fixed order. The public Async overload caches three
 * delegates, then ClientBase.InvokeAsync calls the OnBegin helper with the arguments packed into
 * an object array. The OnEnd helper wraps the integer reply in a one-element array, and the
 * OnCompleted helper raises the matching Completed event. Every style goes through the single
 * channel that ClientBase builds from the endpoint settings chosen by the constructor.
 */
namespace SytaTec {
    using System.ComponentModel;
    
    public partial class ToolkitWebSvcClient : System.ServiceModel.ClientBase<IToolkitWebSvc>, IToolkitWebSvc {
        
        /// <summary>
        /// Takes the endpoint for the IToolkitWebSvc contract from the application configuration.
        /// ClientBase throws if the configuration holds no endpoint for the contract, or more than
        /// one.
        /// </summary>
        public ToolkitWebSvcClient() {
        }
        
        /// <summary>
        /// Selects the endpoint element whose name attribute equals endpointConfigurationName, so
        /// several configured endpoints for the same contract can coexist.
        /// </summary>
        public ToolkitWebSvcClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// Uses the binding and behaviors of the named configuration endpoint but replaces its
        /// address with remoteAddress, which must parse as an absolute URI.
        /// </summary>
        public ToolkitWebSvcClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Same as the string overload, but an EndpointAddress object can also carry identity and
        /// address headers that a plain string cannot.
        /// </summary>
        public ToolkitWebSvcClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Needs no configuration file at all, because the binding and address are both supplied in
        /// code, which suits hosts that build endpoints at run time.
        /// </summary>
        public ToolkitWebSvcClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Each Completed event below pairs with one Async method and is raised by its OnCompleted
        /// helper. A handler must be attached before that operation finishes; otherwise the result,
        /// or any error, is silently dropped.
        /// </summary>
        public event System.EventHandler<TWS_InterceptCallByDefaultDeviceCompletedEventArgs> TWS_InterceptCallByDefaultDeviceCompleted;
        
        public event System.EventHandler<TWS_MakeCallCompletedEventArgs> TWS_MakeCallCompleted;
        
        public event System.EventHandler<TWS_MakeCallByDefaultDeviceCompletedEventArgs> TWS_MakeCallByDefaultDeviceCompleted;
        
        public event System.EventHandler<TWS_MakeCallbackByDefaultDeviceCompletedEventArgs> TWS_MakeCallbackByDefaultDeviceCompleted;
        
        public event System.EventHandler<TWS_QueryDeviceCompletedEventArgs> TWS_QueryDeviceCompleted;
        
        public event System.EventHandler<TWS_QueryDeviceForwardInfoCompletedEventArgs> TWS_QueryDeviceForwardInfoCompleted;
        
        public event System.EventHandler<TWS_QueryDeviceForwardInfoByDeviceCompletedEventArgs> TWS_QueryDeviceForwardInfoByDeviceCompleted;
        
        public event System.EventHandler<TWS_SetForwardOnCompletedEventArgs> TWS_SetForwardOnCompleted;
        
        public event System.EventHandler<TWS_SetForwardOnByDeviceCompletedEventArgs> TWS_SetForwardOnByDeviceCompleted;
        
        public event System.EventHandler<TWS_SetForwardOffCompletedEventArgs> TWS_SetForwardOffCompleted;
        
        public event System.EventHandler<TWS_SetForwardOffByDeviceCompletedEventArgs> TWS_SetForwardOffByDeviceCompleted;
        
        public event System.EventHandler<TWS_SetAllForwardsCompletedEventArgs> TWS_SetAllForwardsCompleted;
        
        public event System.EventHandler<TWS_ForwardUpdateCompletedEventArgs> TWS_ForwardUpdateCompleted;
        
        public event System.EventHandler<TWS_SetMessageLightCompletedEventArgs> TWS_SetMessageLightCompleted;
        
        public event System.EventHandler<TWS_SnapshotDeviceCompletedEventArgs> TWS_SnapshotDeviceCompleted;
        
        public event System.EventHandler<TWS_ReconnectCallCompletedEventArgs> TWS_ReconnectCallCompleted;
        
        public event System.EventHandler<TWS_ReconnectCallActiveCompletedEventArgs> TWS_ReconnectCallActiveCompleted;
        
        public event System.EventHandler<TWS_ReconnectCallActiveByDefaultDeviceCompletedEventArgs> TWS_ReconnectCallActiveByDefaultDeviceCompleted;
        
        public event System.EventHandler<TWS_RetrieveCallCompletedEventArgs> TWS_RetrieveCallCompleted;
        
        public event System.EventHandler<TWS_RetrieveCallHeldCompletedEventArgs> TWS_RetrieveCallHeldCompleted;
        
        public event System.EventHandler<TWS_RetrieveCallHeldByDefaultDeviceCompletedEventArgs> TWS_RetrieveCallHeldByDefaultDeviceCompleted;
        
        public event System.EventHandler<TWS_SingleStepTransCompletedEventArgs> TWS_SingleStepTransCompleted;
        
        public event System.EventHandler<TWS_SingleStepTransActiveCompletedEventArgs> TWS_SingleStepTransActiveCompleted;
        
        public event System.EventHandler<TWS_SingleStepTransActiveByDefaultDeviceCompletedEventArgs> TWS_SingleStepTransActiveByDefaultDeviceCompleted;
        
        public event System.EventHandler<TWS_TransferCallCompletedEventArgs> TWS_TransferCallCompleted;
        
        public event System.EventHandler<TWS_TransferCallTransActiveCompletedEventArgs> TWS_TransferCallTransActiveCompleted;
        
        public event System.EventHandler<TWS_TransferCallActiveByDefaultDeviceCompletedEventArgs> TWS_TransferCallActiveByDefaultDeviceCompleted;
        
        public event System.EventHandler<TWS_ParkCallCompletedEventArgs> TWS_ParkCallCompleted;
        
        public event System.EventHandler<TWS_ParkCallActiveByDefaultDeviceCompletedEventArgs> TWS_ParkCallActiveByDefaultDeviceCompleted;
        
        public event System.EventHandler<TWS_SendFacilityCompletedEventArgs> TWS_SendFacilityCompleted;
        
        public event System.EventHandler<TWS_SetAgentStateCompletedEventArgs> TWS_SetAgentStateCompleted;
        
        public event System.EventHandler<TWS_AgentLoginCompletedEventArgs> TWS_AgentLoginCompleted;
        
        public event System.EventHandler<TWS_AgentLogoutCompletedEventArgs> TWS_AgentLogoutCompleted;
        
        public event System.EventHandler<TWS_QueryAgentStateCompletedEventArgs> TWS_QueryAgentStateCompleted;
        
        public event System.EventHandler<TWS_QueryAgentStateByDefaultDeviceCompletedEventArgs> TWS_QueryAgentStateByDefaultDeviceCompleted;
        
        public event System.EventHandler<TWS_GetMyDeviceSetListCompletedEventArgs> TWS_GetMyDeviceSetListCompleted;
        
        public event System.EventHandler<TWS_SetMyActiveDeviceSetCompletedEventArgs> TWS_SetMyActiveDeviceSetCompleted;
        
        public event System.EventHandler<TWS_SetMyActiveDeviceSetByNameCompletedEventArgs> TWS_SetMyActiveDeviceSetByNameCompleted;
        
        public event System.EventHandler<TWS_SetCallDataCompletedEventArgs> TWS_SetCallDataCompleted;
        
        public event System.EventHandler<TWS_GetCallDataCompletedEventArgs> TWS_GetCallDataCompleted;
        
        public event System.EventHandler<TWS_ChangeKeyCallDataCompletedEventArgs> TWS_ChangeKeyCallDataCompleted;
        
        public event System.EventHandler<TWS_GetProvidersStateCompletedEventArgs> TWS_GetProvidersStateCompleted;
        
        public event System.EventHandler<TWS_GetDevicesStateCompletedEventArgs> TWS_GetDevicesStateCompleted;
        
        /// <summary>
        /// Uses plain AsyncCompletedEventArgs, which carries only Error, Cancelled and UserState.
        /// Subscribers therefore learn whether the call succeeded but receive no result value.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> TWS_SendMessageEventCompleted;
        
        public event System.EventHandler<TWS_OpenMakeCallByDefaultDeviceCompletedEventArgs> TWS_OpenMakeCallByDefaultDeviceCompleted;
        
        public event System.EventHandler<TWS_OpenMakeCallCompletedEventArgs> TWS_OpenMakeCallCompleted;
        
        public event System.EventHandler<TWS_Make2CallTransferInGroupCompletedEventArgs> TWS_Make2CallTransferInGroupCompleted;
        
        public event System.EventHandler<TWS_ConnectToEventServiceCompletedEventArgs> TWS_ConnectToEventServiceCompleted;
        
        public event System.EventHandler<TWS_DisconnectFromEventServiceCompletedEventArgs> TWS_DisconnectFromEventServiceCompleted;
        
        public event System.EventHandler<TWS_GetEventCompletedEventArgs> TWS_GetEventCompleted;
        
        public event System.EventHandler<TWS_GetUserPresenceCompletedEventArgs> TWS_GetUserPresenceCompleted;
        
        public event System.EventHandler<TWS_GetApiKeysCompletedEventArgs> TWS_GetApiKeysCompleted;
        
        public event System.EventHandler<TWS_CreateApiKeyCompletedEventArgs> TWS_CreateApiKeyCompleted;
        
        public event System.EventHandler<TWS_DeleteApiKeyCompletedEventArgs> TWS_DeleteApiKeyCompleted;
        
        public event System.EventHandler<TWs_WaitForGenricEventCompletedEventArgs> TWs_WaitForGenricEventCompleted;
        
        public event System.EventHandler<TWS_GetCGenericConnectionTestCompletedEventArgs> TWS_GetCGenericConnectionTestCompleted;
        
        public event System.EventHandler<TWS_GetErrorMsgCompletedEventArgs> TWS_GetErrorMsgCompleted;
        
        public event System.EventHandler<TWS_IsMyDeviceCompletedEventArgs> TWS_IsMyDeviceCompleted;
        
        public event System.EventHandler<TWS_ResolveCompletedEventArgs> TWS_ResolveCompleted;
        
        public event System.EventHandler<TWS_ResolveForCallCompletedEventArgs> TWS_ResolveForCallCompleted;
        
        public event System.EventHandler<TWS_ResolveForSupervistionCompletedEventArgs> TWS_ResolveForSupervistionCompleted;
        
        /// <summary>
        /// A separate event from TWS_ResolveCompleted, with its own argument type, so a handler
        /// attached to one is never called for the other.
        /// </summary>
        public event System.EventHandler<ResolveCompletedEventArgs> ResolveCompleted;
        
        public event System.EventHandler<TWS_NormalizeNumberCompletedEventArgs> TWS_NormalizeNumberCompleted;
        
        public event System.EventHandler<TWS_NormalizeSMSNumberCompletedEventArgs> TWS_NormalizeSMSNumberCompleted;
        
        public event System.EventHandler<TWS_ResolveNumberCompletedEventArgs> TWS_ResolveNumberCompleted;
        
        public event System.EventHandler<TWS_ResolveNumberByUserGuidCompletedEventArgs> TWS_ResolveNumberByUserGuidCompleted;
        
        /// <summary>
        /// This start/stop group also uses plain AsyncCompletedEventArgs, so the only outcome a
        /// handler can inspect is success, failure or cancellation.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> TWS_StartSysLogCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> TWS_StopSysLogCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> TWS_StartPduTraceCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> TWS_StopPduTraceCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> TWS_StartRawPduTraceCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> TWS_StopRawPduTraceCompleted;
        
        public event System.EventHandler<TWS_QueryCCosByDeviceCompletedEventArgs> TWS_QueryCCosByDeviceCompleted;
        
        public event System.EventHandler<TWS_GetDevicevmNumberCompletedEventArgs> TWS_GetDevicevmNumberCompleted;
        
        public event System.EventHandler<TWS_SendUdpMessageCompletedEventArgs> TWS_SendUdpMessageCompleted;
        
        public event System.EventHandler<TWS_WebStartMonitorCompletedEventArgs> TWS_WebStartMonitorCompleted;
        
        public event System.EventHandler<TWS_WebStopMonitorCompletedEventArgs> TWS_WebStopMonitorCompleted;
        
        public event System.EventHandler<TWS_StopMonitorCompletedEventArgs> TWS_StopMonitorCompleted;
        
        public event System.EventHandler<TWS_WebResetDeviceMonitorCompletedEventArgs> TWS_WebResetDeviceMonitorCompleted;
        
        public event System.EventHandler<TWS_WebRegisterVirtualSipCompletedEventArgs> TWS_WebRegisterVirtualSipCompleted;
        
        public event System.EventHandler<TWS_WebUnRegisterVirtualSipCompletedEventArgs> TWS_WebUnRegisterVirtualSipCompleted;
        
        public event System.EventHandler<TWS_ActionSendDTMFActiveCallCompletedEventArgs> TWS_ActionSendDTMFActiveCallCompleted;
        
        public event System.EventHandler<TWS_AcceptOfferingCallCompletedEventArgs> TWS_AcceptOfferingCallCompleted;
        
        public event System.EventHandler<TWS_AlternateCallCompletedEventArgs> TWS_AlternateCallCompleted;
        
        public event System.EventHandler<TWS_AlternateCallActiveCompletedEventArgs> TWS_AlternateCallActiveCompleted;
        
        public event System.EventHandler<TWS_AlternateCallActiveByDefaultDeviceCompletedEventArgs> TWS_AlternateCallActiveByDefaultDeviceCompleted;
        
        public event System.EventHandler<TWS_GetBisNumberCompletedEventArgs> TWS_GetBisNumberCompleted;
        
        public event System.EventHandler<TWS_BisCompletedEventArgs> TWS_BisCompleted;
        
        public event System.EventHandler<TWS_BisByDefaultDeviceCompletedEventArgs> TWS_BisByDefaultDeviceCompleted;
        
        public event System.EventHandler<TWS_AnswerCallCompletedEventArgs> TWS_AnswerCallCompleted;
        
        public event System.EventHandler<TWS_AnswerCallQueuedCompletedEventArgs> TWS_AnswerCallQueuedCompleted;
        
        public event System.EventHandler<TWS_AnswerCallQueuedByDefaultDeviceCompletedEventArgs> TWS_AnswerCallQueuedByDefaultDeviceCompleted;
        
        public event System.EventHandler<TWS_AutoAnswerCallFromCompletedEventArgs> TWS_AutoAnswerCallFromCompleted;
        
        public event System.EventHandler<TWS_AutoAnswerCallFromByDefaultDeviceCompletedEventArgs> TWS_AutoAnswerCallFromByDefaultDeviceCompleted;
        
        public event System.EventHandler<TWS_CallbackConnectionCompletedEventArgs> TWS_CallbackConnectionCompleted;
        
        public event System.EventHandler<TWS_CallbackConnectionActiveCompletedEventArgs> TWS_CallbackConnectionActiveCompleted;
        
        public event System.EventHandler<TWS_ClearConnectionCompletedEventArgs> TWS_ClearConnectionCompleted;
        
        public event System.EventHandler<TWS_ClearConnectionActiveCompletedEventArgs> TWS_ClearConnectionActiveCompleted;
        
        public event System.EventHandler<TWS_ClearActiveCallByDefaultDeviceCompletedEventArgs> TWS_ClearActiveCallByDefaultDeviceCompleted;
        
        public event System.EventHandler<TWS_ClearConnectionActiveByDefaultDeviceCompletedEventArgs> TWS_ClearConnectionActiveByDefaultDeviceCompleted;
        
        public event System.EventHandler<TWS_ConferenceCallCompletedEventArgs> TWS_ConferenceCallCompleted;
        
        public event System.EventHandler<TWS_ConferenceCallActiveCompletedEventArgs> TWS_ConferenceCallActiveCompleted;
        
        public event System.EventHandler<TWS_ConferenceCallActiveByDefaultDeviceCompletedEventArgs> TWS_ConferenceCallActiveByDefaultDeviceCompleted;
        
        public event System.EventHandler<TWS_ConsultationCallCompletedEventArgs> TWS_ConsultationCallCompleted;
        
        public event System.EventHandler<TWS_ConsultationCallActiveCompletedEventArgs> TWS_ConsultationCallActiveCompleted;
        
        public event System.EventHandler<TWS_ConsultationCallActiveByDefaultDeviceCompletedEventArgs> TWS_ConsultationCallActiveByDefaultDeviceCompleted;
        
        public event System.EventHandler<TWS_DivertCallCompletedEventArgs> TWS_DivertCallCompleted;
        
        public event System.EventHandler<TWS_DivertCallFromQueueCompletedEventArgs> TWS_DivertCallFromQueueCompleted;
        
        public event System.EventHandler<TWS_DivertCallFromQueue2CompletedEventArgs> TWS_DivertCallFromQueue2Completed;
        
        public event System.EventHandler<TWS_DivertCallActiveCompletedEventArgs> TWS_DivertCallActiveCompleted;
        
        public event System.EventHandler<TWS_DivertCallQueuedCompletedEventArgs> TWS_DivertCallQueuedCompleted;
        
        public event System.EventHandler<TWS_DivertCallQueuedByDefaultDeviceCompletedEventArgs> TWS_DivertCallQueuedByDefaultDeviceCompleted;
        
        public event System.EventHandler<TWS_DivertQueueCallCompletedEventArgs> TWS_DivertQueueCallCompleted;
        
        public event System.EventHandler<TWS_HoldCallCompletedEventArgs> TWS_HoldCallCompleted;
        
        public event System.EventHandler<TWS_HoldCallActiveCompletedEventArgs> TWS_HoldCallActiveCompleted;
        
        public event System.EventHandler<TWS_HoldCallActiveByDefaultDeviceCompletedEventArgs> TWS_HoldCallActiveByDefaultDeviceCompleted;
        
        public event System.EventHandler<TWS_InterceptCallCompletedEventArgs> TWS_InterceptCallCompleted;
        
        /// <summary>
        /// Blocks the calling thread until the service replies. Reading Channel the first time
        /// makes ClientBase create and open the channel. Communication or fault exceptions reach
        /// the caller unchanged, and the int is returned as the service sent it, with no
        /// interpretation here.
        /// </summary>
        public int TWS_InterceptCallByDefaultDevice(string tokenGuid, string szTo) {
            return base.Channel.TWS_InterceptCallByDefaultDevice(tokenGuid, szTo);
        }
        
        /// <summary>
        /// Starts the same operation without blocking and returns an IAsyncResult at once. The
        /// callback may run on a worker thread, so unlike the Async event path it is not marshaled
        /// back to the caller's synchronization context.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_InterceptCallByDefaultDevice(string tokenGuid, string szTo, System.AsyncCallback callback, object asyncState) {
            // The asyncState object is stored on the returned IAsyncResult so the callback can
            // recover it.
            return base.Channel.BeginTWS_InterceptCallByDefaultDevice(tokenGuid, szTo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_InterceptCallByDefaultDevice(System.IAsyncResult result) {
            return base.Channel.EndTWS_InterceptCallByDefaultDevice(result);
        }
        
        /// <summary>
        /// Adapter that InvokeAsync calls to start the operation. It unpacks the object array built
        /// by the Async method below, so positions 0 and 1 must stay in the same order as that
        /// array.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_InterceptCallByDefaultDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The cast throws InvalidCastException if the slot holds a non-string. A null slot
            // casts to a null string and is passed on as is.
            string tokenGuid = ((string)(inValues[0]));
            string szTo = ((string)(inValues[1]));
            return this.BeginTWS_InterceptCallByDefaultDevice(tokenGuid, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// Runs through InvokeAsync once the operation completes. If
        /// EndTWS_InterceptCallByDefaultDevice throws, InvokeAsync catches the exception and
        /// reports it as Error in the Completed event instead of letting it escape.
        /// </summary>
        private object[] OnEndTWS_InterceptCallByDefaultDevice(System.IAsyncResult result) {
            int retVal = this.EndTWS_InterceptCallByDefaultDevice(result);
            // The reply is boxed into index 0, and that is where the Completed event args find it
            // in their Results array.
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Invoked through the SendOrPostCallback that InvokeAsync posts to the synchronization
        /// context captured when the Async call started. In a WinForms or WPF app, handlers
        /// therefore run on the UI thread.
        /// </summary>
        private void OnTWS_InterceptCallByDefaultDeviceCompleted(object state) {
            // With no subscribers the completion is ignored, including any Error, so failures of
            // unobserved calls go unreported.
            if ((this.TWS_InterceptCallByDefaultDeviceCompleted != null)) {
                // The state object passed by InvokeAsync is always its
                // InvokeAsyncCompletedEventArgs, which holds the array from OnEnd, or the captured
                // exception.
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                // Forwards the Results array, with the boxed int at index 0, together with Error,
                // Cancelled and the userState given to the Async call. The client itself is passed
                // as sender.
                this.TWS_InterceptCallByDefaultDeviceCompleted(this, new TWS_InterceptCallByDefaultDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState. With null, a handler cannot tell
        /// apart several of these calls running at the same time.
        /// </summary>
        public void TWS_InterceptCallByDefaultDeviceAsync(string tokenGuid, string szTo) {
            this.TWS_InterceptCallByDefaultDeviceAsync(tokenGuid, szTo, null);
        }
        
        /// <summary>
        /// Returns as soon as the request is queued; the outcome arrives only through
        /// TWS_InterceptCallByDefaultDeviceCompleted. userState comes back unchanged in the event
        /// args and lets one handler match replies to requests.
        /// </summary>
        public void TWS_InterceptCallByDefaultDeviceAsync(string tokenGuid, string szTo, object userState) {
            // The three delegates are created on first use and cached in fields of this client
            // instance, so later calls reuse them instead of allocating new ones.
            if ((this.onBeginTWS_InterceptCallByDefaultDeviceDelegate == null)) {
                this.onBeginTWS_InterceptCallByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_InterceptCallByDefaultDevice);
            }
            if ((this.onEndTWS_InterceptCallByDefaultDeviceDelegate == null)) {
                this.onEndTWS_InterceptCallByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_InterceptCallByDefaultDevice);
            }
            // The completion delegate is a SendOrPostCallback because InvokeAsync delivers it
            // through the captured synchronization context rather than calling it directly.
            if ((this.onTWS_InterceptCallByDefaultDeviceCompletedDelegate == null)) {
                this.onTWS_InterceptCallByDefaultDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_InterceptCallByDefaultDeviceCompleted);
            }
            // InvokeAsync records the current synchronization context, calls the Begin delegate
            // with the array below, and later runs the End and completion delegates. The array
            // order tokenGuid, szTo is the order OnBegin reads it back in.
            base.InvokeAsync(this.onBeginTWS_InterceptCallByDefaultDeviceDelegate, new object[] {
                        tokenGuid,
                        szTo}, this.onEndTWS_InterceptCallByDefaultDeviceDelegate, this.onTWS_InterceptCallByDefaultDeviceCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking variant that takes an explicit szDevice between tokenGuid and szTo, unlike the
        /// ByDefaultDevice calls. All three strings are forwarded untouched to the channel.
        /// </summary>
        public int TWS_MakeCall(string tokenGuid, string szDevice, string szTo) {
            return base.Channel.TWS_MakeCall(tokenGuid, szDevice, szTo);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_MakeCall(string tokenGuid, string szDevice, string szTo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_MakeCall(tokenGuid, szDevice, szTo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_MakeCall(System.IAsyncResult result) {
            return base.Channel.EndTWS_MakeCall(result);
        }
        
        /// <summary>
        /// Reads three slots from the array: index 0 is tokenGuid, 1 is szDevice and 2 is szTo.
        /// Swapping entries in the Async method's array would silently send szTo as the device.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_MakeCall(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            string szTo = ((string)(inValues[2]));
            return this.BeginTWS_MakeCall(tokenGuid, szDevice, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the int reply into a one-element array so that TWS_MakeCallCompletedEventArgs
        /// finds it at Results index 0. Exceptions from EndTWS_MakeCall are captured by InvokeAsync
        /// and surface as Error.
        /// </summary>
        private object[] OnEndTWS_MakeCall(System.IAsyncResult result) {
            int retVal = this.EndTWS_MakeCall(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raised on the synchronization context captured by TWS_MakeCallAsync. When no handler is
        /// attached, both result and error are discarded.
        /// </summary>
        private void OnTWS_MakeCallCompleted(object state) {
            if ((this.TWS_MakeCallCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_MakeCallCompleted(this, new TWS_MakeCallCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes null as userState, so handlers can only tell concurrent MakeCall requests apart
        /// by order of completion.
        /// </summary>
        public void TWS_MakeCallAsync(string tokenGuid, string szDevice, string szTo) {
            this.TWS_MakeCallAsync(tokenGuid, szDevice, szTo, null);
        }
        
        /// <summary>
        /// Event-based form of TWS_MakeCall. It returns at once, and the outcome arrives through
        /// TWS_MakeCallCompleted together with userState.
        /// </summary>
        public void TWS_MakeCallAsync(string tokenGuid, string szDevice, string szTo, object userState) {
            // Lazily creates and caches the begin, end and completion delegates for MakeCall, just
            // once per client instance.
            if ((this.onBeginTWS_MakeCallDelegate == null)) {
                this.onBeginTWS_MakeCallDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_MakeCall);
            }
            if ((this.onEndTWS_MakeCallDelegate == null)) {
                this.onEndTWS_MakeCallDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_MakeCall);
            }
            if ((this.onTWS_MakeCallCompletedDelegate == null)) {
                this.onTWS_MakeCallCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_MakeCallCompleted);
            }
            // The packed order tokenGuid, szDevice, szTo must match the indices read in
            // OnBeginTWS_MakeCall.
            base.InvokeAsync(this.onBeginTWS_MakeCallDelegate, new object[] {
                        tokenGuid,
                        szDevice,
                        szTo}, this.onEndTWS_MakeCallDelegate, this.onTWS_MakeCallCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call taking only tokenGuid and szTo, forwarded unchanged. Unlike TWS_MakeCall
        /// it takes no device argument.
        /// </summary>
        public int TWS_MakeCallByDefaultDevice(string tokenGuid, string szTo) {
            return base.Channel.TWS_MakeCallByDefaultDevice(tokenGuid, szTo);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_MakeCallByDefaultDevice(string tokenGuid, string szTo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_MakeCallByDefaultDevice(tokenGuid, szTo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_MakeCallByDefaultDevice(System.IAsyncResult result) {
            return base.Channel.EndTWS_MakeCallByDefaultDevice(result);
        }
        
        /// <summary>
        /// Index 0 is tokenGuid and index 1 is szTo, matching the array built in
        /// TWS_MakeCallByDefaultDeviceAsync.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_MakeCallByDefaultDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szTo = ((string)(inValues[1]));
            return this.BeginTWS_MakeCallByDefaultDevice(tokenGuid, szTo, callback, asyncState);
        }
        
        /// <summary>
        /// The single-element array puts the reply at Results index 0 for the Completed event args.
        /// </summary>
        private object[] OnEndTWS_MakeCallByDefaultDevice(System.IAsyncResult result) {
            int retVal = this.EndTWS_MakeCallByDefaultDevice(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs on the captured synchronization context and drops the outcome when no handler is
        /// attached.
        /// </summary>
        private void OnTWS_MakeCallByDefaultDeviceCompleted(object state) {
            if ((this.TWS_MakeCallByDefaultDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_MakeCallByDefaultDeviceCompleted(this, new TWS_MakeCallByDefaultDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null userState variant; it forwards to the overload below.
        /// </summary>
        public void TWS_MakeCallByDefaultDeviceAsync(string tokenGuid, string szTo) {
            this.TWS_MakeCallByDefaultDeviceAsync(tokenGuid, szTo, null);
        }
        
        /// <summary>
        /// Caches the three delegates on first use and queues the call through InvokeAsync. The
        /// result is delivered only through TWS_MakeCallByDefaultDeviceCompleted.
        /// </summary>
        public void TWS_MakeCallByDefaultDeviceAsync(string tokenGuid, string szTo, object userState) {
            if ((this.onBeginTWS_MakeCallByDefaultDeviceDelegate == null)) {
                this.onBeginTWS_MakeCallByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_MakeCallByDefaultDevice);
            }
            if ((this.onEndTWS_MakeCallByDefaultDeviceDelegate == null)) {
                this.onEndTWS_MakeCallByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_MakeCallByDefaultDevice);
            }
            if ((this.onTWS_MakeCallByDefaultDeviceCompletedDelegate == null)) {
                this.onTWS_MakeCallByDefaultDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_MakeCallByDefaultDeviceCompleted);
            }
            // Array order tokenGuid, szTo is read back by position in
            // OnBeginTWS_MakeCallByDefaultDevice.
            base.InvokeAsync(this.onBeginTWS_MakeCallByDefaultDeviceDelegate, new object[] {
                        tokenGuid,
                        szTo}, this.onEndTWS_MakeCallByDefaultDeviceDelegate, this.onTWS_MakeCallByDefaultDeviceCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes two numbers, szNum1 and szNum2, besides tokenGuid and forwards them in that order.
        /// Swapping them changes the request sent to the service.
        /// </summary>
        public int TWS_MakeCallbackByDefaultDevice(string tokenGuid, string szNum1, string szNum2) {
            return base.Channel.TWS_MakeCallbackByDefaultDevice(tokenGuid, szNum1, szNum2);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_MakeCallbackByDefaultDevice(string tokenGuid, string szNum1, string szNum2, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_MakeCallbackByDefaultDevice(tokenGuid, szNum1, szNum2, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_MakeCallbackByDefaultDevice(System.IAsyncResult result) {
            return base.Channel.EndTWS_MakeCallbackByDefaultDevice(result);
        }
        
        /// <summary>
        /// Index 0 is tokenGuid, 1 is szNum1 and 2 is szNum2. These positions are fixed by the
        /// array in the Async overload below.
        /// </summary>
        private System.IAsyncResult OnBeginTWS_MakeCallbackByDefaultDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szNum1 = ((string)(inValues[1]));
            string szNum2 = ((string)(inValues[2]));
            return this.BeginTWS_MakeCallbackByDefaultDevice(tokenGuid, szNum1, szNum2, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the int reply at index 0. If EndTWS_MakeCallbackByDefaultDevice throws,
        /// InvokeAsync stores the exception as Error instead.
        /// </summary>
        private object[] OnEndTWS_MakeCallbackByDefaultDevice(System.IAsyncResult result) {
            int retVal = this.EndTWS_MakeCallbackByDefaultDevice(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The state cast always succeeds because InvokeAsync passes its own
        /// InvokeAsyncCompletedEventArgs. The event is skipped when nobody subscribes.
        /// </summary>
        private void OnTWS_MakeCallbackByDefaultDeviceCompleted(object state) {
            if ((this.TWS_MakeCallbackByDefaultDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_MakeCallbackByDefaultDeviceCompleted(this, new TWS_MakeCallbackByDefaultDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void TWS_MakeCallbackByDefaultDeviceAsync(string tokenGuid, string szNum1, string szNum2) {
            this.TWS_MakeCallbackByDefaultDeviceAsync(tokenGuid, szNum1, szNum2, null);
        }
        
        /// <summary>
        /// Builds the three cached delegates if they are still null, then hands the packed
        /// arguments to InvokeAsync and returns at once.
        /// </summary>
        public void TWS_MakeCallbackByDefaultDeviceAsync(string tokenGuid, string szNum1, string szNum2, object userState) {
            if ((this.onBeginTWS_MakeCallbackByDefaultDeviceDelegate == null)) {
                this.onBeginTWS_MakeCallbackByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_MakeCallbackByDefaultDevice);
            }
            if ((this.onEndTWS_MakeCallbackByDefaultDeviceDelegate == null)) {
                this.onEndTWS_MakeCallbackByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_MakeCallbackByDefaultDevice);
            }
            if ((this.onTWS_MakeCallbackByDefaultDeviceCompletedDelegate == null)) {
                this.onTWS_MakeCallbackByDefaultDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_MakeCallbackByDefaultDeviceCompleted);
            }
            // The order tokenGuid, szNum1, szNum2 must match the indices in
            // OnBeginTWS_MakeCallbackByDefaultDevice.
            base.InvokeAsync(this.onBeginTWS_MakeCallbackByDefaultDeviceDelegate, new object[] {
                        tokenGuid,
                        szNum1,
                        szNum2}, this.onEndTWS_MakeCallbackByDefaultDeviceDelegate, this.onTWS_MakeCallbackByDefaultDeviceCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking query taking a userGuid and a short f. Both are passed through unchanged, and
        /// the int reply is returned as the service sent it.
        /// </summary>
        public int TWS_QueryDevice(string tokenGuid, string userGuid, short f) {
            return base.Channel.TWS_QueryDevice(tokenGuid, userGuid, f);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_QueryDevice(string tokenGuid, string userGuid, short f, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_QueryDevice(tokenGuid, userGuid, f, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_QueryDevice(System.IAsyncResult result) {
            return base.Channel.EndTWS_QueryDevice(result);
        }
    }
}
