namespace SytaTec {
    using System;
    
    
    /// <remarks/>
    public partial class ToolkitWebSvcClient : System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>, SytaTec.IToolkitWebSvc {
        
    private System.IAsyncResult OnBeginTWS_ChangeKeyCallData(object[] inValues, System.AsyncCallback callback, object asyncState)
    {
        string oldkey = ((string)(inValues[0]));
        string newkey = ((string)(inValues[1]));
        return this.BeginTWS_ChangeKeyCallData(oldkey, newkey, callback, asyncState);
    }

    private object[] OnEndTWS_ChangeKeyCallData(System.IAsyncResult result)
    {
        int retVal = this.EndTWS_ChangeKeyCallData(result);
        return new object[] {
                retVal};
    }

    private void OnTWS_ChangeKeyCallDataCompleted(object state)
    {
        if ((this.TWS_ChangeKeyCallDataCompleted != null))
        {
            System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
            this.TWS_ChangeKeyCallDataCompleted(this, new TWS_ChangeKeyCallDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }

    /// <remarks/>
    public void TWS_ChangeKeyCallDataAsync(string oldkey, string newkey) {
        this.TWS_ChangeKeyCallDataAsync(oldkey, newkey, null);
    }

    /// <remarks/>
    public void TWS_ChangeKeyCallDataAsync(string oldkey, string newkey, object userState) {
        if ((this.onBeginTWS_ChangeKeyCallDataDelegate == null)) {
            this.onBeginTWS_ChangeKeyCallDataDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_ChangeKeyCallData);
        }
        if ((this.onEndTWS_ChangeKeyCallDataDelegate == null)) {
            this.onEndTWS_ChangeKeyCallDataDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_ChangeKeyCallData);
        }
        if ((this.onTWS_ChangeKeyCallDataCompletedDelegate == null)) {
            this.onTWS_ChangeKeyCallDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_ChangeKeyCallDataCompleted);
        }
        base.InvokeAsync(this.onBeginTWS_ChangeKeyCallDataDelegate, new object[] {
                    oldkey,
                    newkey}, this.onEndTWS_ChangeKeyCallDataDelegate, this.onTWS_ChangeKeyCallDataCompletedDelegate, userState);
    }
    
    /// <remarks/>
    public DorsaLix.CProviderInfos[] TWS_GetProvidersState(string domainGuid, RaldaNo.EProtocol protocol) {
        return base.Channel.TWS_GetProvidersState(domainGuid, protocol);
    }
    
    /// <remarks/>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginTWS_GetProvidersState(string domainGuid, RaldaNo.EProtocol protocol, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginTWS_GetProvidersState(domainGuid, protocol, callback, asyncState);
    }
    
    /// <remarks/>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public DorsaLix.CProviderInfos[] EndTWS_GetProvidersState(System.IAsyncResult result) {
        return base.Channel.EndTWS_GetProvidersState(result);
    }
    
    private System.IAsyncResult OnBeginTWS_GetProvidersState(object[] inValues, System.AsyncCallback callback, object asyncState)
    {
        string domainGuid = ((string)(inValues[0]));
        RaldaNo.EProtocol protocol = ((RaldaNo.EProtocol)(inValues[1]));
        return this.BeginTWS_GetProvidersState(domainGuid, protocol, callback, asyncState);
    }

    private object[] OnEndTWS_GetProvidersState(System.IAsyncResult result)
    {
        DorsaLix.CProviderInfos[] retVal = this.EndTWS_GetProvidersState(result);
        return new object[] {
                retVal};
    }

    private void OnTWS_GetProvidersStateCompleted(object state)
    {
        if ((this.TWS_GetProvidersStateCompleted != null))
        {
            System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
            this.TWS_GetProvidersStateCompleted(this, new TWS_GetProvidersStateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }

    /// <remarks/>
    public void TWS_GetProvidersStateAsync(string domainGuid, RaldaNo.EProtocol protocol) {
        this.TWS_GetProvidersStateAsync(domainGuid, protocol, null);
    }

    /// <remarks/>
    public void TWS_GetProvidersStateAsync(string domainGuid, RaldaNo.EProtocol protocol, object userState) {
        if ((this.onBeginTWS_GetProvidersStateDelegate == null)) {
            this.onBeginTWS_GetProvidersStateDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_GetProvidersState);
        }
        if ((this.onEndTWS_GetProvidersStateDelegate == null)) {
            this.onEndTWS_GetProvidersStateDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_GetProvidersState);
        }
        if ((this.onTWS_GetProvidersStateCompletedDelegate == null)) {
            this.onTWS_GetProvidersStateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetProvidersStateCompleted);
        }
        base.InvokeAsync(this.onBeginTWS_GetProvidersStateDelegate, new object[] {
                    domainGuid,
                    protocol}, this.onEndTWS_GetProvidersStateDelegate, this.onTWS_GetProvidersStateCompletedDelegate, userState);
    }
    
    /// <remarks/>
    public DorsaLix.CDeviceInfos[] TWS_GetDevicesState(string domainGuid, RaldaNo.EProtocol protocol, string firstNumber, string lastNumber) {
        return base.Channel.TWS_GetDevicesState(domainGuid, protocol, firstNumber, lastNumber);
    }
    
    /// <remarks/>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginTWS_GetDevicesState(string domainGuid, RaldaNo.EProtocol protocol, string firstNumber, string lastNumber, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginTWS_GetDevicesState(domainGuid, protocol, firstNumber, lastNumber, callback, asyncState);
    }
    
    /// <remarks/>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public DorsaLix.CDeviceInfos[] EndTWS_GetDevicesState(System.IAsyncResult result) {
        return base.Channel.EndTWS_GetDevicesState(result);
    }
    
    private System.IAsyncResult OnBeginTWS_GetDevicesState(object[] inValues, System.AsyncCallback callback, object asyncState)
    {
        string domainGuid = ((string)(inValues[0]));
        RaldaNo.EProtocol protocol = ((RaldaNo.EProtocol)(inValues[1]));
        string firstNumber = ((string)(inValues[2]));
        string lastNumber = ((string)(inValues[3]));
        return this.BeginTWS_GetDevicesState(domainGuid, protocol, firstNumber, lastNumber, callback, asyncState);
    }

    private object[] OnEndTWS_GetDevicesState(System.IAsyncResult result)
    {
        DorsaLix.CDeviceInfos[] retVal = this.EndTWS_GetDevicesState(result);
        return new object[] {
                retVal};
    }

    private void OnTWS_GetDevicesStateCompleted(object state)
    {
        if ((this.TWS_GetDevicesStateCompleted != null))
        {
            System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
            this.TWS_GetDevicesStateCompleted(this, new TWS_GetDevicesStateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }

    /// <remarks/>
    public void TWS_GetDevicesStateAsync(string domainGuid, RaldaNo.EProtocol protocol, string firstNumber, string lastNumber) {
        this.TWS_GetDevicesStateAsync(domainGuid, protocol, firstNumber, lastNumber, null);
    }

    /// <remarks/>
    public void TWS_GetDevicesStateAsync(string domainGuid, RaldaNo.EProtocol protocol, string firstNumber, string lastNumber, object userState) {
        if ((this.onBeginTWS_GetDevicesStateDelegate == null)) {
            this.onBeginTWS_GetDevicesStateDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_GetDevicesState);
        }
        if ((this.onEndTWS_GetDevicesStateDelegate == null)) {
            this.onEndTWS_GetDevicesStateDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_GetDevicesState);
        }
        if ((this.onTWS_GetDevicesStateCompletedDelegate == null)) {
            this.onTWS_GetDevicesStateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetDevicesStateCompleted);
        }
        base.InvokeAsync(this.onBeginTWS_GetDevicesStateDelegate, new object[] {
                    domainGuid,
                    protocol,
                    firstNumber,
                    lastNumber}, this.onEndTWS_GetDevicesStateDelegate, this.onTWS_GetDevicesStateCompletedDelegate, userState);
    }
    
    /// <remarks/>
    public void TWS_SendMessageEvent(string tokenGuid, string _userGuid, string _class, string _application, string _xmlEvent) {
        base.Channel.TWS_SendMessageEvent(tokenGuid, _userGuid, _class, _application, _xmlEvent);
    }
    
    /// <remarks/>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginTWS_SendMessageEvent(string tokenGuid, string _userGuid, string _class, string _application, string _xmlEvent, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginTWS_SendMessageEvent(tokenGuid, _userGuid, _class, _application, _xmlEvent, callback, asyncState);
    }
    
    /// <remarks/>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public void EndTWS_SendMessageEvent(System.IAsyncResult result) {
        base.Channel.EndTWS_SendMessageEvent(result);
    }
    
    private System.IAsyncResult OnBeginTWS_SendMessageEvent(object[] inValues, System.AsyncCallback callback, object asyncState)
    {
        string tokenGuid = ((string)(inValues[0]));
        string _userGuid = ((string)(inValues[1]));
        string _class = ((string)(inValues[2]));
        string _application = ((string)(inValues[3]));
        string _xmlEvent = ((string)(inValues[4]));
        return this.BeginTWS_SendMessageEvent(tokenGuid, _userGuid, _class, _application, _xmlEvent, callback, asyncState);
    }

    private object[] OnEndTWS_SendMessageEvent(System.IAsyncResult result)
    {
        this.EndTWS_SendMessageEvent(result);
        return null;
    }

    private void OnTWS_SendMessageEventCompleted(object state)
    {
        if ((this.TWS_SendMessageEventCompleted != null))
        {
            System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
            this.TWS_SendMessageEventCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
        }
    }

    /// <remarks/>
    public void TWS_SendMessageEventAsync(string tokenGuid, string _userGuid, string _class, string _application, string _xmlEvent) {
        this.TWS_SendMessageEventAsync(tokenGuid, _userGuid, _class, _application, _xmlEvent, null);
    }

    /// <remarks/>
    public void TWS_SendMessageEventAsync(string tokenGuid, string _userGuid, string _class, string _application, string _xmlEvent, object userState) {
        if ((this.onBeginTWS_SendMessageEventDelegate == null)) {
            this.onBeginTWS_SendMessageEventDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_SendMessageEvent);
        }
        if ((this.onEndTWS_SendMessageEventDelegate == null)) {
            this.onEndTWS_SendMessageEventDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_SendMessageEvent);
        }
        if ((this.onTWS_SendMessageEventCompletedDelegate == null)) {
            this.onTWS_SendMessageEventCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SendMessageEventCompleted);
        }
        base.InvokeAsync(this.onBeginTWS_SendMessageEventDelegate, new object[] {
                    tokenGuid,
                    _userGuid,
                    _class,
                    _application,
                    _xmlEvent}, this.onEndTWS_SendMessageEventDelegate, this.onTWS_SendMessageEventCompletedDelegate, userState);
    }
    
    /// <remarks/>
    public int TWS_OpenMakeCallByDefaultDevice(string tokenGuid, string szTo) {
        return base.Channel.TWS_OpenMakeCallByDefaultDevice(tokenGuid, szTo);
    }
    
    /// <remarks/>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginTWS_OpenMakeCallByDefaultDevice(string tokenGuid, string szTo, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginTWS_OpenMakeCallByDefaultDevice(tokenGuid, szTo, callback, asyncState);
    }
    
    /// <remarks/>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public int EndTWS_OpenMakeCallByDefaultDevice(System.IAsyncResult result) {
        return base.Channel.EndTWS_OpenMakeCallByDefaultDevice(result);
    }
    
    private System.IAsyncResult OnBeginTWS_OpenMakeCallByDefaultDevice(object[] inValues, System.AsyncCallback callback, object asyncState)
    {
        string tokenGuid = ((string)(inValues[0]));
        string szTo = ((string)(inValues[1]));
        return this.BeginTWS_OpenMakeCallByDefaultDevice(tokenGuid, szTo, callback, asyncState);
    }

    private object[] OnEndTWS_OpenMakeCallByDefaultDevice(System.IAsyncResult result)
    {
        int retVal = this.EndTWS_OpenMakeCallByDefaultDevice(result);
        return new object[] {
                retVal};
    }

    private void OnTWS_OpenMakeCallByDefaultDeviceCompleted(object state)
    {
        if ((this.TWS_OpenMakeCallByDefaultDeviceCompleted != null))
        {
            System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
            this.TWS_OpenMakeCallByDefaultDeviceCompleted(this, new TWS_OpenMakeCallByDefaultDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }

    /// <remarks/>
    public void TWS_OpenMakeCallByDefaultDeviceAsync(string tokenGuid, string szTo) {
        this.TWS_OpenMakeCallByDefaultDeviceAsync(tokenGuid, szTo, null);
    }

    /// <remarks/>
    public void TWS_OpenMakeCallByDefaultDeviceAsync(string tokenGuid, string szTo, object userState) {
        if ((this.onBeginTWS_OpenMakeCallByDefaultDeviceDelegate == null)) {
            this.onBeginTWS_OpenMakeCallByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_OpenMakeCallByDefaultDevice);
        }
        if ((this.onEndTWS_OpenMakeCallByDefaultDeviceDelegate == null)) {
            this.onEndTWS_OpenMakeCallByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_OpenMakeCallByDefaultDevice);
        }
        if ((this.onTWS_OpenMakeCallByDefaultDeviceCompletedDelegate == null)) {
            this.onTWS_OpenMakeCallByDefaultDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_OpenMakeCallByDefaultDeviceCompleted);
        }
        base.InvokeAsync(this.onBeginTWS_OpenMakeCallByDefaultDeviceDelegate, new object[] {
                    tokenGuid,
                    szTo}, this.onEndTWS_OpenMakeCallByDefaultDeviceDelegate, this.onTWS_OpenMakeCallByDefaultDeviceCompletedDelegate, userState);
    }
    
    /// <remarks/>
    public int TWS_OpenMakeCall(string tokenGuid, string szDevice, string szTo) {
        return base.Channel.TWS_OpenMakeCall(tokenGuid, szDevice, szTo);
    }
    
    /// <remarks/>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginTWS_OpenMakeCall(string tokenGuid, string szDevice, string szTo, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginTWS_OpenMakeCall(tokenGuid, szDevice, szTo, callback, asyncState);
    }
    
    /// <remarks/>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public int EndTWS_OpenMakeCall(System.IAsyncResult result) {
        return base.Channel.EndTWS_OpenMakeCall(result);
    }
    
    private System.IAsyncResult OnBeginTWS_OpenMakeCall(object[] inValues, System.AsyncCallback callback, object asyncState)
    {
        string tokenGuid = ((string)(inValues[0]));
        string szDevice = ((string)(inValues[1]));
        string szTo = ((string)(inValues[2]));
        return this.BeginTWS_OpenMakeCall(tokenGuid, szDevice, szTo, callback, asyncState);
    }

    private object[] OnEndTWS_OpenMakeCall(System.IAsyncResult result)
    {
        int retVal = this.EndTWS_OpenMakeCall(result);
        return new object[] {
                retVal};
    }

    private void OnTWS_OpenMakeCallCompleted(object state)
    {
        if ((this.TWS_OpenMakeCallCompleted != null))
        {
            System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
            this.TWS_OpenMakeCallCompleted(this, new TWS_OpenMakeCallCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }

    /// <remarks/>
    public void TWS_OpenMakeCallAsync(string tokenGuid, string szDevice, string szTo) {
        this.TWS_OpenMakeCallAsync(tokenGuid, szDevice, szTo, null);
    }

    /// <remarks/>
    public void TWS_OpenMakeCallAsync(string tokenGuid, string szDevice, string szTo, object userState) {
        if ((this.onBeginTWS_OpenMakeCallDelegate == null)) {
            this.onBeginTWS_OpenMakeCallDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_OpenMakeCall);
        }
        if ((this.onEndTWS_OpenMakeCallDelegate == null)) {
            this.onEndTWS_OpenMakeCallDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_OpenMakeCall);
        }
        if ((this.onTWS_OpenMakeCallCompletedDelegate == null)) {
            this.onTWS_OpenMakeCallCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_OpenMakeCallCompleted);
        }
        base.InvokeAsync(this.onBeginTWS_OpenMakeCallDelegate, new object[] {
                    tokenGuid,
                    szDevice,
                    szTo}, this.onEndTWS_OpenMakeCallDelegate, this.onTWS_OpenMakeCallCompletedDelegate, userState);
    }
    
    /// <remarks/>
    public int TWS_Make2CallTransferInGroup(string DomainName, string GroupName, string FirstCall, string SecondCall) {
        return base.Channel.TWS_Make2CallTransferInGroup(DomainName, GroupName, FirstCall, SecondCall);
    }
    
    /// <remarks/>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginTWS_Make2CallTransferInGroup(string DomainName, string GroupName, string FirstCall, string SecondCall, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginTWS_Make2CallTransferInGroup(DomainName, GroupName, FirstCall, SecondCall, callback, asyncState);
    }
    
    /// <remarks/>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public int EndTWS_Make2CallTransferInGroup(System.IAsyncResult result) {
        return base.Channel.EndTWS_Make2CallTransferInGroup(result);
    }
    
    private System.IAsyncResult OnBeginTWS_Make2CallTransferInGroup(object[] inValues, System.AsyncCallback callback, object asyncState)
    {
        string DomainName = ((string)(inValues[0]));
        string GroupName = ((string)(inValues[1]));
        string FirstCall = ((string)(inValues[2]));
        string SecondCall = ((string)(inValues[3]));
        return this.BeginTWS_Make2CallTransferInGroup(DomainName, GroupName, FirstCall, SecondCall, callback, asyncState);
    }

    private object[] OnEndTWS_Make2CallTransferInGroup(System.IAsyncResult result)
    {
        int retVal = this.EndTWS_Make2CallTransferInGroup(result);
        return new object[] {
                retVal};
    }

    private void OnTWS_Make2CallTransferInGroupCompleted(object state)
    {
        if ((this.TWS_Make2CallTransferInGroupCompleted != null))
        {
            System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
            this.TWS_Make2CallTransferInGroupCompleted(this, new TWS_Make2CallTransferInGroupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }

    /// <remarks/>
    public void TWS_Make2CallTransferInGroupAsync(string DomainName, string GroupName, string FirstCall, string SecondCall) {
        this.TWS_Make2CallTransferInGroupAsync(DomainName, GroupName, FirstCall, SecondCall, null);
    }

    /// <remarks/>
    public void TWS_Make2CallTransferInGroupAsync(string DomainName, string GroupName, string FirstCall, string SecondCall, object userState) {
        if ((this.onBeginTWS_Make2CallTransferInGroupDelegate == null)) {
            this.onBeginTWS_Make2CallTransferInGroupDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_Make2CallTransferInGroup);
        }
        if ((this.onEndTWS_Make2CallTransferInGroupDelegate == null)) {
            this.onEndTWS_Make2CallTransferInGroupDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_Make2CallTransferInGroup);
        }
        if ((this.onTWS_Make2CallTransferInGroupCompletedDelegate == null)) {
            this.onTWS_Make2CallTransferInGroupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_Make2CallTransferInGroupCompleted);
        }
        base.InvokeAsync(this.onBeginTWS_Make2CallTransferInGroupDelegate, new object[] {
                    DomainName,
                    GroupName,
                    FirstCall,
                    SecondCall}, this.onEndTWS_Make2CallTransferInGroupDelegate, this.onTWS_Make2CallTransferInGroupCompletedDelegate, userState);
    }
    
    /// <remarks/>
    public string TWS_ConnectToEventService(string tokenGuid) {
        return base.Channel.TWS_ConnectToEventService(tokenGuid);
    }
    
    /// <remarks/>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginTWS_ConnectToEventService(string tokenGuid, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginTWS_ConnectToEventService(tokenGuid, callback, asyncState);
    }
    
    /// <remarks/>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public string EndTWS_ConnectToEventService(System.IAsyncResult result) {
        return base.Channel.EndTWS_ConnectToEventService(result);
    }
    
    private System.IAsyncResult OnBeginTWS_ConnectToEventService(object[] inValues, System.AsyncCallback callback, object asyncState)
    {
        string tokenGuid = ((string)(inValues[0]));
        return this.BeginTWS_ConnectToEventService(tokenGuid, callback, asyncState);
    }

    private object[] OnEndTWS_ConnectToEventService(System.IAsyncResult result)
    {
        string retVal = this.EndTWS_ConnectToEventService(result);
        return new object[] {
                retVal};
    }

    private void OnTWS_ConnectToEventServiceCompleted(object state)
    {
        if ((this.TWS_ConnectToEventServiceCompleted != null))
        {
            System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
            this.TWS_ConnectToEventServiceCompleted(this, new TWS_ConnectToEventServiceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }

    /// <remarks/>
    public void TWS_ConnectToEventServiceAsync(string tokenGuid) {
        this.TWS_ConnectToEventServiceAsync(tokenGuid, null);
    }

    /// <remarks/>
    public void TWS_ConnectToEventServiceAsync(string tokenGuid, object userState) {
        if ((this.onBeginTWS_ConnectToEventServiceDelegate == null)) {
            this.onBeginTWS_ConnectToEventServiceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_ConnectToEventService);
        }
        if ((this.onEndTWS_ConnectToEventServiceDelegate == null)) {
            this.onEndTWS_ConnectToEventServiceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_ConnectToEventService);
        }
        if ((this.onTWS_ConnectToEventServiceCompletedDelegate == null)) {
            this.onTWS_ConnectToEventServiceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_ConnectToEventServiceCompleted);
        }
        base.InvokeAsync(this.onBeginTWS_ConnectToEventServiceDelegate, new object[] {
                    tokenGuid}, this.onEndTWS_ConnectToEventServiceDelegate, this.onTWS_ConnectToEventServiceCompletedDelegate, userState);
    }
    
    /// <remarks/>
    public int TWS_DisconnectFromEventService(string eventId) {
        return base.Channel.TWS_DisconnectFromEventService(eventId);
    }
    
    /// <remarks/>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginTWS_DisconnectFromEventService(string eventId, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginTWS_DisconnectFromEventService(eventId, callback, asyncState);
    }
    
    /// <remarks/>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public int EndTWS_DisconnectFromEventService(System.IAsyncResult result) {
        return base.Channel.EndTWS_DisconnectFromEventService(result);
    }
    
    private System.IAsyncResult OnBeginTWS_DisconnectFromEventService(object[] inValues, System.AsyncCallback callback, object asyncState)
    {
        string eventId = ((string)(inValues[0]));
        return this.BeginTWS_DisconnectFromEventService(eventId, callback, asyncState);
    }

    private object[] OnEndTWS_DisconnectFromEventService(System.IAsyncResult result)
    {
        int retVal = this.EndTWS_DisconnectFromEventService(result);
        return new object[] {
                retVal};
    }

    private void OnTWS_DisconnectFromEventServiceCompleted(object state)
    {
        if ((this.TWS_DisconnectFromEventServiceCompleted != null))
        {
            System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
            this.TWS_DisconnectFromEventServiceCompleted(this, new TWS_DisconnectFromEventServiceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
        }
    }

    /// <remarks/>
    public void TWS_DisconnectFromEventServiceAsync(string eventId) {
        this.TWS_DisconnectFromEventServiceAsync(eventId, null);
    }

    /// <remarks/>
    public void TWS_DisconnectFromEventServiceAsync(string eventId, object userState) {
        if ((this.onBeginTWS_DisconnectFromEventServiceDelegate == null)) {
            this.onBeginTWS_DisconnectFromEventServiceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_DisconnectFromEventService);
        }
        if ((this.onEndTWS_DisconnectFromEventServiceDelegate == null)) {
            this.onEndTWS_DisconnectFromEventServiceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_DisconnectFromEventService);
        }
        if ((this.onTWS_DisconnectFromEventServiceCompletedDelegate == null)) {
            this.onTWS_DisconnectFromEventServiceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_DisconnectFromEventServiceCompleted);
        }
        base.InvokeAsync(this.onBeginTWS_DisconnectFromEventServiceDelegate, new object[] {
                    eventId}, this.onEndTWS_DisconnectFromEventServiceDelegate, this.onTWS_DisconnectFromEventServiceCompletedDelegate, userState);
    }
    
    /// <remarks/>
    public Telvirex.TWS.GenericClass.CTLKGenericEvent TWS_GetEvent(string eventId) {
        return base.Channel.TWS_GetEvent(eventId);
    }
    
    /// <remarks/>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public System.IAsyncResult BeginTWS_GetEvent(string eventId, System.AsyncCallback callback, object asyncState) {
        return base.Channel.BeginTWS_GetEvent(eventId, callback, asyncState);
    }
    }
}
