/*
 * Exposes remote trace, device-query, UDP message and monitor operations of the IToolkitWebSvc
 * contract through a WCF ClientBase proxy, most of them in three call styles. The blocking form
 * and the Begin/End pair forward straight to base.Channel. The event-based …Async form packs its
 * arguments into an object array and hands ClientBase.InvokeAsync three cached delegates. The
 * first is an OnBegin method that unpacks the array by index and calls Begin. The second is an
 * OnEnd method that calls End and wraps any return value in an array. The third is an On…Completed
 * callback that raises a …Completed event, so the array order built in …Async must match the
 * indexes read in OnBegin.
 */
namespace SytaTec {
    /// <remarks/>
    public partial class ToolkitWebSvcClient : System.ServiceModel.ClientBase<IToolkitWebSvc>, IToolkitWebSvc {
    /// <summary>
    /// Starts the operation without blocking the caller; ClientBase carries userState through to
    /// the completion callback so overlapping calls can be told apart.
    /// </summary>
    public void TWS_StartPduTraceAsync(string domainGuid, string protocol, string device, object userState) {
        // Each delegate field stays null until the first …Async call for this operation, then is
        // built once and reused by later calls on the same client instance.
        if ((this.onBeginTWS_StartPduTraceDelegate == null)) {
            this.onBeginTWS_StartPduTraceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_StartPduTrace);
        }
        if ((this.onEndTWS_StartPduTraceDelegate == null)) {
            this.onEndTWS_StartPduTraceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_StartPduTrace);
        }
        // The completion callback is a SendOrPostCallback because InvokeAsync posts it through the
        // AsyncOperation it creates, so it runs on the synchronization context that was current
        // when InvokeAsync was called, for example a UI thread.
        if ((this.onTWS_StartPduTraceCompletedDelegate == null)) {
            this.onTWS_StartPduTraceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_StartPduTraceCompleted);
        }
        // The array reaches the begin delegate unchanged as inValues, so positions 0, 1 and 2
        // carry domainGuid, protocol and device.
        base.InvokeAsync(this.onBeginTWS_StartPduTraceDelegate, new object[] {
            domainGuid,
            protocol,
            device}, this.onEndTWS_StartPduTraceDelegate, this.onTWS_StartPduTraceCompletedDelegate, userState);
    }

    /// <remarks/>
    public void TWS_StopPduTrace(string domainGuid, string protocol) {
        // Blocks the calling thread until the service replies; a communication or service fault
        // surfaces as an exception from the channel call.
        base.Channel.TWS_StopPduTrace(domainGuid, protocol);
    }

    /// <summary>
    /// The Advanced browsable state hides this from default code-completion lists; a direct caller
    /// must pass the returned IAsyncResult to EndTWS_StopPduTrace to finish the call and observe
    /// errors.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginTWS_StopPduTrace(string domainGuid, string protocol, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginTWS_StopPduTrace(domainGuid, protocol, callback, asyncState);
    }

    /// <summary>
    /// Completes a call started by BeginTWS_StopPduTrace; a fault raised by the service is thrown
    /// here, not from Begin.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public void EndTWS_StopPduTrace(System.IAsyncResult result) {
        base.Channel.EndTWS_StopPduTrace(result);
    }

    /// <summary>
    /// Begin delegate for InvokeAsync: unpacks the positional array built in TWS_StopPduTraceAsync,
    /// index 0 as domainGuid and index 1 as protocol, and starts the channel call with the callback
    /// and state ClientBase supplies.
    /// </summary>
    private System.IAsyncResult OnBeginTWS_StopPduTrace(object[] inValues, System.AsyncCallback callback, object asyncState) {
        string domainGuid = ((string)(inValues[0]));
        string protocol = ((string)(inValues[1]));
        return this.BeginTWS_StopPduTrace(domainGuid, protocol, callback, asyncState);
    }

    /// <summary>
    /// The operation returns nothing, so the result array is null; OnTWS_StopPduTraceCompleted
    /// accordingly reports only error, cancellation and user state.
    /// </summary>
    private object[] OnEndTWS_StopPduTrace(System.IAsyncResult result) {
        this.EndTWS_StopPduTrace(result);
        return null;
    }

    /// <summary>
    /// Runs on the captured context once the call ends. If no handler is attached, this method does
    /// not surface the outcome, including any error.
    /// </summary>
    private void OnTWS_StopPduTraceCompleted(object state) {
        if ((this.TWS_StopPduTraceCompleted != null)) {
            // ClientBase passes its own InvokeAsyncCompletedEventArgs as the state object, which
            // is what makes this direct cast valid.
            System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
            this.TWS_StopPduTraceCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
        }
    }

    /// <remarks/>
    public void TWS_StopPduTraceAsync(string domainGuid, string protocol) {
        // Overload with no user state; null is passed on, so completions of overlapping calls
        // cannot be told apart by UserState.
        this.TWS_StopPduTraceAsync(domainGuid, protocol, null);
    }

    /// <remarks/>
    public void TWS_StopPduTraceAsync(string domainGuid, string protocol, object userState) {
        if ((this.onBeginTWS_StopPduTraceDelegate == null)) {
            this.onBeginTWS_StopPduTraceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_StopPduTrace);
        }
        if ((this.onEndTWS_StopPduTraceDelegate == null)) {
            this.onEndTWS_StopPduTraceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_StopPduTrace);
        }
        if ((this.onTWS_StopPduTraceCompletedDelegate == null)) {
            this.onTWS_StopPduTraceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_StopPduTraceCompleted);
        }
        // Only two values are packed, matching the two reads in OnBeginTWS_StopPduTrace.
        base.InvokeAsync(this.onBeginTWS_StopPduTraceDelegate, new object[] {
            domainGuid,
            protocol}, this.onEndTWS_StopPduTraceDelegate, this.onTWS_StopPduTraceCompletedDelegate, userState);
    }

    /// <remarks/>
    public void TWS_StartRawPduTrace() {
        // Parameterless blocking call; the request carries no arguments and no value comes back.
        base.Channel.TWS_StartRawPduTrace();
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginTWS_StartRawPduTrace(System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginTWS_StartRawPduTrace(callback, asyncState);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public void EndTWS_StartRawPduTrace(System.IAsyncResult result) {
        base.Channel.EndTWS_StartRawPduTrace(result);
    }

    /// <summary>
    /// inValues is ignored here because TWS_StartRawPduTraceAsync passes null for it; reading an
    /// index would throw.
    /// </summary>
    private System.IAsyncResult OnBeginTWS_StartRawPduTrace(object[] inValues, System.AsyncCallback callback, object asyncState) {
        return this.BeginTWS_StartRawPduTrace(callback, asyncState);
    }

    /// <summary>
    /// A null result array marks the void reply, matching the plain AsyncCompletedEventArgs raised
    /// in OnTWS_StartRawPduTraceCompleted.
    /// </summary>
    private object[] OnEndTWS_StartRawPduTrace(System.IAsyncResult result) {
        this.EndTWS_StartRawPduTrace(result);
        return null;
    }

    /// <summary>
    /// Translates ClientBase's completion state into the public TWS_StartRawPduTraceCompleted
    /// event, copying only Error, Cancelled and UserState.
    /// </summary>
    private void OnTWS_StartRawPduTraceCompleted(object state) {
        if ((this.TWS_StartRawPduTraceCompleted != null)) {
            System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
            this.TWS_StartRawPduTraceCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
        }
    }

    /// <remarks/>
    public void TWS_StartRawPduTraceAsync() {
        // Forwards to the userState overload with null.
        this.TWS_StartRawPduTraceAsync(null);
    }

    /// <remarks/>
    public void TWS_StartRawPduTraceAsync(object userState) {
        if ((this.onBeginTWS_StartRawPduTraceDelegate == null)) {
            this.onBeginTWS_StartRawPduTraceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_StartRawPduTrace);
        }
        if ((this.onEndTWS_StartRawPduTraceDelegate == null)) {
            this.onEndTWS_StartRawPduTraceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_StartRawPduTrace);
        }
        if ((this.onTWS_StartRawPduTraceCompletedDelegate == null)) {
            this.onTWS_StartRawPduTraceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_StartRawPduTraceCompleted);
        }
        // null stands for the empty argument list; OnBeginTWS_StartRawPduTrace never reads it.
        base.InvokeAsync(this.onBeginTWS_StartRawPduTraceDelegate, null, this.onEndTWS_StartRawPduTraceDelegate, this.onTWS_StartRawPduTraceCompletedDelegate, userState);
    }

    /// <remarks/>
    public void TWS_StopRawPduTrace() {
        // Blocking counterpart of TWS_StopRawPduTraceAsync, with no arguments and no result.
        base.Channel.TWS_StopRawPduTrace();
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginTWS_StopRawPduTrace(System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginTWS_StopRawPduTrace(callback, asyncState);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public void EndTWS_StopRawPduTrace(System.IAsyncResult result) {
        base.Channel.EndTWS_StopRawPduTrace(result);
    }

    /// <summary>
    /// Like its start counterpart, this ignores inValues because the async entry point supplies
    /// null.
    /// </summary>
    private System.IAsyncResult OnBeginTWS_StopRawPduTrace(object[] inValues, System.AsyncCallback callback, object asyncState) {
        return this.BeginTWS_StopRawPduTrace(callback, asyncState);
    }

    private object[] OnEndTWS_StopRawPduTrace(System.IAsyncResult result) {
        this.EndTWS_StopRawPduTrace(result);
        return null;
    }

    /// <summary>
    /// Raises TWS_StopRawPduTraceCompleted with no result payload; a handler checks e.Error to
    /// learn whether the stop call failed.
    /// </summary>
    private void OnTWS_StopRawPduTraceCompleted(object state) {
        if ((this.TWS_StopRawPduTraceCompleted != null)) {
            System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
            this.TWS_StopRawPduTraceCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
        }
    }

    /// <remarks/>
    public void TWS_StopRawPduTraceAsync() {
        // Forwards to the userState overload with null.
        this.TWS_StopRawPduTraceAsync(null);
    }

    /// <remarks/>
    public void TWS_StopRawPduTraceAsync(object userState) {
        if ((this.onBeginTWS_StopRawPduTraceDelegate == null)) {
            this.onBeginTWS_StopRawPduTraceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_StopRawPduTrace);
        }
        if ((this.onEndTWS_StopRawPduTraceDelegate == null)) {
            this.onEndTWS_StopRawPduTraceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_StopRawPduTrace);
        }
        if ((this.onTWS_StopRawPduTraceCompletedDelegate == null)) {
            this.onTWS_StopRawPduTraceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_StopRawPduTraceCompleted);
        }
        // Same null-argument pattern as the raw start call; the three delegates it caches belong
        // to this operation alone.
        base.InvokeAsync(this.onBeginTWS_StopRawPduTraceDelegate, null, this.onEndTWS_StopRawPduTraceDelegate, this.onTWS_StopRawPduTraceCompletedDelegate, userState);
    }

    /// <remarks/>
    public Telvirex.TWS.GenericClass.CGenericCCo[] TWS_QueryCCosByDevice(string tokenGuid, string szDevice) {
        // Returns the array produced by the channel directly; this method neither checks it for
        // null nor copies it.
        return base.Channel.TWS_QueryCCosByDevice(tokenGuid, szDevice);
    }

    /// <summary>
    /// Begin half of the query; the matching EndTWS_QueryCCosByDevice yields the CGenericCCo array.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginTWS_QueryCCosByDevice(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginTWS_QueryCCosByDevice(tokenGuid, szDevice, callback, asyncState);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public Telvirex.TWS.GenericClass.CGenericCCo[] EndTWS_QueryCCosByDevice(System.IAsyncResult result) {
        return base.Channel.EndTWS_QueryCCosByDevice(result);
    }

    /// <summary>
    /// inValues[0] is tokenGuid and inValues[1] is szDevice, the order that
    /// TWS_QueryCCosByDeviceAsync builds.
    /// </summary>
    private System.IAsyncResult OnBeginTWS_QueryCCosByDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
        string tokenGuid = ((string)(inValues[0]));
        string szDevice = ((string)(inValues[1]));
        return this.BeginTWS_QueryCCosByDevice(tokenGuid, szDevice, callback, asyncState);
    }

    /// <summary>
    /// Wraps the returned array as the single element of a one-item object array; for example, a
    /// reply with three items becomes object[1] holding a CGenericCCo[3], which ClientBase places
    /// in Results.
    /// </summary>
    private object[] OnEndTWS_QueryCCosByDevice(System.IAsyncResult result) {
        Telvirex.TWS.GenericClass.CGenericCCo[] retval = this.EndTWS_QueryCCosByDevice(result);
        return new object[] {
            retval};
    }

    /// <summary>
    /// Unlike the void operations, this passes e.Results to a typed event-args class so the handler
    /// can reach the query result.
    /// </summary>
    private void OnTWS_QueryCCosByDeviceCompleted(object state) {
        if ((this.TWS_QueryCCosByDeviceCompleted != null)) {
            System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
            this.TWS_QueryCCosByDeviceCompleted(this, new TWS_QueryCCosByDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }

    /// <remarks/>
    public void TWS_QueryCCosByDeviceAsync(string tokenGuid, string szDevice) {
        // Forwards with a null userState.
        this.TWS_QueryCCosByDeviceAsync(tokenGuid, szDevice, null);
    }

    /// <remarks/>
    public void TWS_QueryCCosByDeviceAsync(string tokenGuid, string szDevice, object userState) {
        if ((this.onBeginTWS_QueryCCosByDeviceDelegate == null)) {
            this.onBeginTWS_QueryCCosByDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_QueryCCosByDevice);
        }
        if ((this.onEndTWS_QueryCCosByDeviceDelegate == null)) {
            this.onEndTWS_QueryCCosByDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_QueryCCosByDevice);
        }
        if ((this.onTWS_QueryCCosByDeviceCompletedDelegate == null)) {
            this.onTWS_QueryCCosByDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_QueryCCosByDeviceCompleted);
        }
        // Positions must stay in step with OnBeginTWS_QueryCCosByDevice: token first, device
        // second.
        base.InvokeAsync(this.onBeginTWS_QueryCCosByDeviceDelegate, new object[] {
            tokenGuid,
            szDevice}, this.onEndTWS_QueryCCosByDeviceDelegate, this.onTWS_QueryCCosByDeviceCompletedDelegate, userState);
    }

    /// <remarks/>
    public string TWS_GetDevicevmNumber(string tokenGuid, string szDevice) {
        // Returns the service's string unchanged.
        return base.Channel.TWS_GetDevicevmNumber(tokenGuid, szDevice);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginTWS_GetDevicevmNumber(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginTWS_GetDevicevmNumber(tokenGuid, szDevice, callback, asyncState);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public string EndTWS_GetDevicevmNumber(System.IAsyncResult result) {
        return base.Channel.EndTWS_GetDevicevmNumber(result);
    }

    /// <summary>
    /// Same two-string unpacking as the device query: index 0 is the token, index 1 the device.
    /// </summary>
    private System.IAsyncResult OnBeginTWS_GetDevicevmNumber(object[] inValues, System.AsyncCallback callback, object asyncState) {
        string tokenGuid = ((string)(inValues[0]));
        string szDevice = ((string)(inValues[1]));
        return this.BeginTWS_GetDevicevmNumber(tokenGuid, szDevice, callback, asyncState);
    }

    /// <summary>
    /// Even a null string from the service yields a one-element array, so Results is non-null
    /// whenever End succeeds.
    /// </summary>
    private object[] OnEndTWS_GetDevicevmNumber(System.IAsyncResult result) {
        string retval = this.EndTWS_GetDevicevmNumber(result);
        return new object[] {
            retval};
    }

    /// <summary>
    /// Passes Results to TWS_GetDevicevmNumberCompletedEventArgs; handlers should check e.Error
    /// first, since a failed End call produces no result array.
    /// </summary>
    private void OnTWS_GetDevicevmNumberCompleted(object state) {
        if ((this.TWS_GetDevicevmNumberCompleted != null)) {
            System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
            this.TWS_GetDevicevmNumberCompleted(this, new TWS_GetDevicevmNumberCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }

    /// <remarks/>
    public void TWS_GetDevicevmNumberAsync(string tokenGuid, string szDevice) {
        // Forwards with a null userState.
        this.TWS_GetDevicevmNumberAsync(tokenGuid, szDevice, null);
    }

    /// <remarks/>
    public void TWS_GetDevicevmNumberAsync(string tokenGuid, string szDevice, object userState) {
        if ((this.onBeginTWS_GetDevicevmNumberDelegate == null)) {
            this.onBeginTWS_GetDevicevmNumberDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_GetDevicevmNumber);
        }
        if ((this.onEndTWS_GetDevicevmNumberDelegate == null)) {
            this.onEndTWS_GetDevicevmNumberDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_GetDevicevmNumber);
        }
        if ((this.onTWS_GetDevicevmNumberCompletedDelegate == null)) {
            this.onTWS_GetDevicevmNumberCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetDevicevmNumberCompleted);
        }
        base.InvokeAsync(this.onBeginTWS_GetDevicevmNumberDelegate, new object[] {
            tokenGuid,
            szDevice}, this.onEndTWS_GetDevicevmNumberDelegate, this.onTWS_GetDevicevmNumberCompletedDelegate, userState);
    }

    /// <remarks/>
    public bool TWS_SendUdpMessage(string tokenGuid, string szDevice, string szSender, string szMessage, string szApp) {
        // All five message fields travel as strings; the bool the service returns is passed
        // through unchanged.
        return base.Channel.TWS_SendUdpMessage(tokenGuid, szDevice, szSender, szMessage, szApp);
    }

    /// <summary>
    /// Begin form taking the same five strings, followed by the standard callback and state.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginTWS_SendUdpMessage(string tokenGuid, string szDevice, string szSender, string szMessage, string szApp, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginTWS_SendUdpMessage(tokenGuid, szDevice, szSender, szMessage, szApp, callback, asyncState);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public bool EndTWS_SendUdpMessage(System.IAsyncResult result) {
        return base.Channel.EndTWS_SendUdpMessage(result);
    }

    /// <summary>
    /// Unpacks five positions, 0 as tokenGuid through 4 as szApp; reordering
    /// TWS_SendUdpMessageAsync without the same change here would send, for instance, the message
    /// text as the sender, and all values are strings, so no cast would fail.
    /// </summary>
    private System.IAsyncResult OnBeginTWS_SendUdpMessage(object[] inValues, System.AsyncCallback callback, object asyncState) {
        string tokenGuid = ((string)(inValues[0]));
        string szDevice = ((string)(inValues[1]));
        string szSender = ((string)(inValues[2]));
        string szMessage = ((string)(inValues[3]));
        string szApp = ((string)(inValues[4]));
        return this.BeginTWS_SendUdpMessage(tokenGuid, szDevice, szSender, szMessage, szApp, callback, asyncState);
    }

    /// <summary>
    /// The bool is boxed into a one-element array; for example, true becomes object[] { true }.
    /// </summary>
    private object[] OnEndTWS_SendUdpMessage(System.IAsyncResult result) {
        bool retval = this.EndTWS_SendUdpMessage(result);
        return new object[] {
            retval};
    }

    /// <summary>
    /// Typed args receive the boxed bool inside Results.
    /// </summary>
    private void OnTWS_SendUdpMessageCompleted(object state) {
        if ((this.TWS_SendUdpMessageCompleted != null)) {
            System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
            this.TWS_SendUdpMessageCompleted(this, new TWS_SendUdpMessageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }

    /// <remarks/>
    public void TWS_SendUdpMessageAsync(string tokenGuid, string szDevice, string szSender, string szMessage, string szApp) {
        // Passes null as userState.
        this.TWS_SendUdpMessageAsync(tokenGuid, szDevice, szSender, szMessage, szApp, null);
    }

    /// <remarks/>
    public void TWS_SendUdpMessageAsync(string tokenGuid, string szDevice, string szSender, string szMessage, string szApp, object userState) {
        if ((this.onBeginTWS_SendUdpMessageDelegate == null)) {
            this.onBeginTWS_SendUdpMessageDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_SendUdpMessage);
        }
        if ((this.onEndTWS_SendUdpMessageDelegate == null)) {
            this.onEndTWS_SendUdpMessageDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_SendUdpMessage);
        }
        if ((this.onTWS_SendUdpMessageCompletedDelegate == null)) {
            this.onTWS_SendUdpMessageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SendUdpMessageCompleted);
        }
        // Order is tokenGuid, szDevice, szSender, szMessage, szApp, matching indexes 0 to 4 in
        // OnBeginTWS_SendUdpMessage.
        base.InvokeAsync(this.onBeginTWS_SendUdpMessageDelegate, new object[] {
            tokenGuid,
            szDevice,
            szSender,
            szMessage,
            szApp}, this.onEndTWS_SendUdpMessageDelegate, this.onTWS_SendUdpMessageCompletedDelegate, userState);
    }

    /// <remarks/>
    public int TWS_WebStartMonitor(string tokenGuid, string szApp, string szDevice) {
        // Parameter order is token, application, device, unlike the device-only calls where the
        // device comes second; the int from the service is passed through.
        return base.Channel.TWS_WebStartMonitor(tokenGuid, szApp, szDevice);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginTWS_WebStartMonitor(string tokenGuid, string szApp, string szDevice, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginTWS_WebStartMonitor(tokenGuid, szApp, szDevice, callback, asyncState);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public int EndTWS_WebStartMonitor(System.IAsyncResult result) {
        return base.Channel.EndTWS_WebStartMonitor(result);
    }

    /// <summary>
    /// Index 1 is szApp and index 2 is szDevice, following TWS_WebStartMonitor's parameter order
    /// rather than the device-second layout of the query methods.
    /// </summary>
    private System.IAsyncResult OnBeginTWS_WebStartMonitor(object[] inValues, System.AsyncCallback callback, object asyncState) {
        string tokenGuid = ((string)(inValues[0]));
        string szApp = ((string)(inValues[1]));
        string szDevice = ((string)(inValues[2]));
        return this.BeginTWS_WebStartMonitor(tokenGuid, szApp, szDevice, callback, asyncState);
    }

    /// <summary>
    /// Boxes the int result into a single-element array.
    /// </summary>
    private object[] OnEndTWS_WebStartMonitor(System.IAsyncResult result) {
        int retval = this.EndTWS_WebStartMonitor(result);
        return new object[] {
            retval};
    }

    /// <summary>
    /// Raises TWS_WebStartMonitorCompleted with typed args built from Results.
    /// </summary>
    private void OnTWS_WebStartMonitorCompleted(object state) {
        if ((this.TWS_WebStartMonitorCompleted != null)) {
            System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
            this.TWS_WebStartMonitorCompleted(this, new TWS_WebStartMonitorCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }

    /// <remarks/>
    public void TWS_WebStartMonitorAsync(string tokenGuid, string szApp, string szDevice) {
        // Forwards with a null userState.
        this.TWS_WebStartMonitorAsync(tokenGuid, szApp, szDevice, null);
    }

    /// <remarks/>
    public void TWS_WebStartMonitorAsync(string tokenGuid, string szApp, string szDevice, object userState) {
        if ((this.onBeginTWS_WebStartMonitorDelegate == null)) {
            this.onBeginTWS_WebStartMonitorDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_WebStartMonitor);
        }
        if ((this.onEndTWS_WebStartMonitorDelegate == null)) {
            this.onEndTWS_WebStartMonitorDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_WebStartMonitor);
        }
        if ((this.onTWS_WebStartMonitorCompletedDelegate == null)) {
            this.onTWS_WebStartMonitorCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_WebStartMonitorCompleted);
        }
        // Same token, application, device order that OnBeginTWS_WebStartMonitor unpacks.
        base.InvokeAsync(this.onBeginTWS_WebStartMonitorDelegate, new object[] {
            tokenGuid,
            szApp,
            szDevice}, this.onEndTWS_WebStartMonitorDelegate, this.onTWS_WebStartMonitorCompletedDelegate, userState);
    }

    /// <remarks/>
    public int TWS_WebStopMonitor(string tokenGuid, string szApp, string szDevice) {
        // Mirror of TWS_WebStartMonitor with identical parameters and an int reply.
        return base.Channel.TWS_WebStopMonitor(tokenGuid, szApp, szDevice);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginTWS_WebStopMonitor(string tokenGuid, string szApp, string szDevice, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginTWS_WebStopMonitor(tokenGuid, szApp, szDevice, callback, asyncState);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public int EndTWS_WebStopMonitor(System.IAsyncResult result) {
        return base.Channel.EndTWS_WebStopMonitor(result);
    }

    /// <summary>
    /// Reads the three positions in the same order as the start call.
    /// </summary>
    private System.IAsyncResult OnBeginTWS_WebStopMonitor(object[] inValues, System.AsyncCallback callback, object asyncState) {
        string tokenGuid = ((string)(inValues[0]));
        string szApp = ((string)(inValues[1]));
        string szDevice = ((string)(inValues[2]));
        return this.BeginTWS_WebStopMonitor(tokenGuid, szApp, szDevice, callback, asyncState);
    }

    /// <summary>
    /// Boxes the int result for the completion state.
    /// </summary>
    private object[] OnEndTWS_WebStopMonitor(System.IAsyncResult result) {
        int retval = this.EndTWS_WebStopMonitor(result);
        return new object[] {
            retval};
    }

    /// <summary>
    /// Raises TWS_WebStopMonitorCompleted; with no subscriber, the result is dropped.
    /// </summary>
    private void OnTWS_WebStopMonitorCompleted(object state) {
        if ((this.TWS_WebStopMonitorCompleted != null)) {
            System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
            this.TWS_WebStopMonitorCompleted(this, new TWS_WebStopMonitorCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }

    /// <remarks/>
    public void TWS_WebStopMonitorAsync(string tokenGuid, string szApp, string szDevice) {
        // Forwards with a null userState.
        this.TWS_WebStopMonitorAsync(tokenGuid, szApp, szDevice, null);
    }

    /// <remarks/>
    public void TWS_WebStopMonitorAsync(string tokenGuid, string szApp, string szDevice, object userState) {
        if ((this.onBeginTWS_WebStopMonitorDelegate == null)) {
            this.onBeginTWS_WebStopMonitorDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_WebStopMonitor);
        }
        if ((this.onEndTWS_WebStopMonitorDelegate == null)) {
            this.onEndTWS_WebStopMonitorDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_WebStopMonitor);
        }
        if ((this.onTWS_WebStopMonitorCompletedDelegate == null)) {
            this.onTWS_WebStopMonitorCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_WebStopMonitorCompleted);
        }
        // Three-value array; because both szApp and szDevice are strings, swapping them here would
        // not fail at runtime, so the order must be kept by hand.
        base.InvokeAsync(this.onBeginTWS_WebStopMonitorDelegate, new object[] {
            tokenGuid,
            szApp,
            szDevice}, this.onEndTWS_WebStopMonitorDelegate, this.onTWS_WebStopMonitorCompletedDelegate, userState);
    }

    /// <remarks/>
    public bool TWS_StopMonitor(string tokenGuid, string szDevice) {
        // Takes only token and device, with no application name, and returns a bool rather than
        // the int of the Web monitor calls.
        return base.Channel.TWS_StopMonitor(tokenGuid, szDevice);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginTWS_StopMonitor(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginTWS_StopMonitor(tokenGuid, szDevice, callback, asyncState);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public bool EndTWS_StopMonitor(System.IAsyncResult result) {
        return base.Channel.EndTWS_StopMonitor(result);
    }

    /// <summary>
    /// Two-position unpacking: tokenGuid, then szDevice.
    /// </summary>
    private System.IAsyncResult OnBeginTWS_StopMonitor(object[] inValues, System.AsyncCallback callback, object asyncState) {
        string tokenGuid = ((string)(inValues[0]));
        string szDevice = ((string)(inValues[1]));
        return this.BeginTWS_StopMonitor(tokenGuid, szDevice, callback, asyncState);
    }

    /// <summary>
    /// Boxes the bool result.
    /// </summary>
    private object[] OnEndTWS_StopMonitor(System.IAsyncResult result) {
        bool retval = this.EndTWS_StopMonitor(result);
        return new object[] {
            retval};
    }

    /// <summary>
    /// Typed args carry the boxed bool in Results.
    /// </summary>
    private void OnTWS_StopMonitorCompleted(object state) {
        if ((this.TWS_StopMonitorCompleted != null)) {
            System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
            this.TWS_StopMonitorCompleted(this, new TWS_StopMonitorCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }

    /// <remarks/>
    public void TWS_StopMonitorAsync(string tokenGuid, string szDevice) {
        // Forwards with a null userState.
        this.TWS_StopMonitorAsync(tokenGuid, szDevice, null);
    }

    /// <remarks/>
    public void TWS_StopMonitorAsync(string tokenGuid, string szDevice, object userState) {
        if ((this.onBeginTWS_StopMonitorDelegate == null)) {
            this.onBeginTWS_StopMonitorDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_StopMonitor);
        }
        if ((this.onEndTWS_StopMonitorDelegate == null)) {
            this.onEndTWS_StopMonitorDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_StopMonitor);
        }
        if ((this.onTWS_StopMonitorCompletedDelegate == null)) {
            this.onTWS_StopMonitorCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_StopMonitorCompleted);
        }
        // Two values, in the order OnBeginTWS_StopMonitor reads them.
        base.InvokeAsync(this.onBeginTWS_StopMonitorDelegate, new object[] {
            tokenGuid,
            szDevice}, this.onEndTWS_StopMonitorDelegate, this.onTWS_StopMonitorCompletedDelegate, userState);
    }

    /// <remarks/>
    public int TWS_WebResetDeviceMonitor(string tokenGuid, string szDevice) {
        // Blocking reset for one device; returns the service's int unchanged.
        return base.Channel.TWS_WebResetDeviceMonitor(tokenGuid, szDevice);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginTWS_WebResetDeviceMonitor(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState) {
        // Begin half; finish with EndTWS_WebResetDeviceMonitor, which yields the same int as the
        // blocking call.
        return base.Channel.BeginTWS_WebResetDeviceMonitor(tokenGuid, szDevice, callback, asyncState);
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public int EndTWS_WebResetDeviceMonitor(System.IAsyncResult result) {
        // Throws any fault from the call begun by BeginTWS_WebResetDeviceMonitor.
        return base.Channel.EndTWS_WebResetDeviceMonitor(result);
    }
}
}
