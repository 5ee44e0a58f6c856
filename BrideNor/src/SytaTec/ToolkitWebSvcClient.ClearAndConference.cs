namespace SytaTec {
    public partial class ToolkitWebSvcClient : System.ServiceModel.ClientBase<IToolkitWebSvc>, IToolkitWebSvc {
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_ClearConnection(System.IAsyncResult result) {
            return base.Channel.EndTWS_ClearConnection(result);
        }

        private System.IAsyncResult OnBeginTWS_ClearConnection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szCall = ((string)(inValues[1]));
            string szDevice = ((string)(inValues[2]));
            return this.BeginTWS_ClearConnection(tokenGuid, szCall, szDevice, callback, asyncState);
        }

        private object[] OnEndTWS_ClearConnection(System.IAsyncResult result) {
            int retVal = this.EndTWS_ClearConnection(result);
            return new object[] {
                    retVal};
        }

        private void OnTWS_ClearConnectionCompleted(object state) {
            if ((this.TWS_ClearConnectionCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e =
                    ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_ClearConnectionCompleted(this, new TWS_ClearConnectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void TWS_ClearConnectionAsync(string tokenGuid, string szCall, string szDevice) {
            this.TWS_ClearConnectionAsync(tokenGuid, szCall, szDevice, null);
        }

        public void TWS_ClearConnectionAsync(string tokenGuid, string szCall, string szDevice, object userState) {
            if ((this.onBeginTWS_ClearConnectionDelegate == null)) {
                this.onBeginTWS_ClearConnectionDelegate = new BeginOperationDelegate(this.OnBeginTWS_ClearConnection);
            }
            if ((this.onEndTWS_ClearConnectionDelegate == null)) {
                this.onEndTWS_ClearConnectionDelegate = new EndOperationDelegate(this.OnEndTWS_ClearConnection);
            }
            if ((this.onTWS_ClearConnectionCompletedDelegate == null)) {
                this.onTWS_ClearConnectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_ClearConnectionCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_ClearConnectionDelegate, new object[] {
                        tokenGuid,
                        szCall,
                        szDevice}, this.onEndTWS_ClearConnectionDelegate, this.onTWS_ClearConnectionCompletedDelegate, userState);
        }

        public int TWS_ClearConnectionActive(string tokenGuid, string szDevice) {
            return base.Channel.TWS_ClearConnectionActive(tokenGuid, szDevice);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_ClearConnectionActive(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ClearConnectionActive(tokenGuid, szDevice, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_ClearConnectionActive(System.IAsyncResult result) {
            return base.Channel.EndTWS_ClearConnectionActive(result);
        }
        
        private System.IAsyncResult OnBeginTWS_ClearConnectionActive(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            return this.BeginTWS_ClearConnectionActive(tokenGuid, szDevice, callback, asyncState);
        }
        
        private object[] OnEndTWS_ClearConnectionActive(System.IAsyncResult result) {
            int retVal = this.EndTWS_ClearConnectionActive(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_ClearConnectionActiveCompleted(object state) {
            if ((this.TWS_ClearConnectionActiveCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_ClearConnectionActiveCompleted(this, new TWS_ClearConnectionActiveCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_ClearConnectionActiveAsync(string tokenGuid, string szDevice) {
            this.TWS_ClearConnectionActiveAsync(tokenGuid, szDevice, null);
        }
        
        public void TWS_ClearConnectionActiveAsync(string tokenGuid, string szDevice, object userState) {
            if ((this.onBeginTWS_ClearConnectionActiveDelegate == null)) {
                this.onBeginTWS_ClearConnectionActiveDelegate = new BeginOperationDelegate(this.OnBeginTWS_ClearConnectionActive);
            }
            if ((this.onEndTWS_ClearConnectionActiveDelegate == null)) {
                this.onEndTWS_ClearConnectionActiveDelegate = new EndOperationDelegate(this.OnEndTWS_ClearConnectionActive);
            }
            if ((this.onTWS_ClearConnectionActiveCompletedDelegate == null)) {
                this.onTWS_ClearConnectionActiveCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_ClearConnectionActiveCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_ClearConnectionActiveDelegate, new object[] {
                        tokenGuid,
                        szDevice}, this.onEndTWS_ClearConnectionActiveDelegate, this.onTWS_ClearConnectionActiveCompletedDelegate, userState);
        }
        
        public int TWS_ClearActiveCallByDefaultDevice(string tokenGuid) {
            return base.Channel.TWS_ClearActiveCallByDefaultDevice(tokenGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_ClearActiveCallByDefaultDevice(string tokenGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ClearActiveCallByDefaultDevice(tokenGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_ClearActiveCallByDefaultDevice(System.IAsyncResult result) {
            return base.Channel.EndTWS_ClearActiveCallByDefaultDevice(result);
        }
        
        private System.IAsyncResult OnBeginTWS_ClearActiveCallByDefaultDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            return this.BeginTWS_ClearActiveCallByDefaultDevice(tokenGuid, callback, asyncState);
        }
        
        private object[] OnEndTWS_ClearActiveCallByDefaultDevice(System.IAsyncResult result) {
            int retVal = this.EndTWS_ClearActiveCallByDefaultDevice(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_ClearActiveCallByDefaultDeviceCompleted(object state) {
            if ((this.TWS_ClearActiveCallByDefaultDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_ClearActiveCallByDefaultDeviceCompleted(this, new TWS_ClearActiveCallByDefaultDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_ClearActiveCallByDefaultDeviceAsync(string tokenGuid) {
            this.TWS_ClearActiveCallByDefaultDeviceAsync(tokenGuid, null);
        }
        
        public void TWS_ClearActiveCallByDefaultDeviceAsync(string tokenGuid, object userState) {
            if ((this.onBeginTWS_ClearActiveCallByDefaultDeviceDelegate == null)) {
                this.onBeginTWS_ClearActiveCallByDefaultDeviceDelegate = new BeginOperationDelegate(this.OnBeginTWS_ClearActiveCallByDefaultDevice);
            }
            if ((this.onEndTWS_ClearActiveCallByDefaultDeviceDelegate == null)) {
                this.onEndTWS_ClearActiveCallByDefaultDeviceDelegate = new EndOperationDelegate(this.OnEndTWS_ClearActiveCallByDefaultDevice);
            }
            if ((this.onTWS_ClearActiveCallByDefaultDeviceCompletedDelegate == null)) {
                this.onTWS_ClearActiveCallByDefaultDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_ClearActiveCallByDefaultDeviceCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_ClearActiveCallByDefaultDeviceDelegate, new object[] {
                        tokenGuid}, this.onEndTWS_ClearActiveCallByDefaultDeviceDelegate, this.onTWS_ClearActiveCallByDefaultDeviceCompletedDelegate, userState);
        }
        
        public int TWS_ClearConnectionActiveByDefaultDevice(string tokenGuid) {
            return base.Channel.TWS_ClearConnectionActiveByDefaultDevice(tokenGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_ClearConnectionActiveByDefaultDevice(string tokenGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ClearConnectionActiveByDefaultDevice(tokenGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_ClearConnectionActiveByDefaultDevice(System.IAsyncResult result) {
            return base.Channel.EndTWS_ClearConnectionActiveByDefaultDevice(result);
        }
        
        private System.IAsyncResult OnBeginTWS_ClearConnectionActiveByDefaultDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            return this.BeginTWS_ClearConnectionActiveByDefaultDevice(tokenGuid, callback, asyncState);
        }
        
        private object[] OnEndTWS_ClearConnectionActiveByDefaultDevice(System.IAsyncResult result) {
            int retVal = this.EndTWS_ClearConnectionActiveByDefaultDevice(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_ClearConnectionActiveByDefaultDeviceCompleted(object state) {
            if ((this.TWS_ClearConnectionActiveByDefaultDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_ClearConnectionActiveByDefaultDeviceCompleted(this, new TWS_ClearConnectionActiveByDefaultDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_ClearConnectionActiveByDefaultDeviceAsync(string tokenGuid) {
            this.TWS_ClearConnectionActiveByDefaultDeviceAsync(tokenGuid, null);
        }
        
        public void TWS_ClearConnectionActiveByDefaultDeviceAsync(string tokenGuid, object userState) {
            if ((this.onBeginTWS_ClearConnectionActiveByDefaultDeviceDelegate == null)) {
                this.onBeginTWS_ClearConnectionActiveByDefaultDeviceDelegate = new BeginOperationDelegate(this.OnBeginTWS_ClearConnectionActiveByDefaultDevice);
            }
            if ((this.onEndTWS_ClearConnectionActiveByDefaultDeviceDelegate == null)) {
                this.onEndTWS_ClearConnectionActiveByDefaultDeviceDelegate = new EndOperationDelegate(this.OnEndTWS_ClearConnectionActiveByDefaultDevice);
            }
            if ((this.onTWS_ClearConnectionActiveByDefaultDeviceCompletedDelegate == null)) {
                this.onTWS_ClearConnectionActiveByDefaultDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_ClearConnectionActiveByDefaultDeviceCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_ClearConnectionActiveByDefaultDeviceDelegate, new object[] {
                        tokenGuid}, this.onEndTWS_ClearConnectionActiveByDefaultDeviceDelegate, this.onTWS_ClearConnectionActiveByDefaultDeviceCompletedDelegate, userState);
        }
        
        public int TWS_ConferenceCall(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev) {
            return base.Channel.TWS_ConferenceCall(tokenGuid, szActiveCall, szActiveDev, szHeldCall, szHeldDev);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_ConferenceCall(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ConferenceCall(tokenGuid, szActiveCall, szActiveDev, szHeldCall, szHeldDev, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_ConferenceCall(System.IAsyncResult result) {
            return base.Channel.EndTWS_ConferenceCall(result);
        }
        
        private System.IAsyncResult OnBeginTWS_ConferenceCall(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szActiveCall = ((string)(inValues[1]));
            string szActiveDev = ((string)(inValues[2]));
            string szHeldCall = ((string)(inValues[3]));
            string szHeldDev = ((string)(inValues[4]));
            return this.BeginTWS_ConferenceCall(tokenGuid, szActiveCall, szActiveDev, szHeldCall, szHeldDev, callback, asyncState);
        }
        
        private object[] OnEndTWS_ConferenceCall(System.IAsyncResult result) {
            int retVal = this.EndTWS_ConferenceCall(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_ConferenceCallCompleted(object state) {
            if ((this.TWS_ConferenceCallCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_ConferenceCallCompleted(this, new TWS_ConferenceCallCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_ConferenceCallAsync(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev) {
            this.TWS_ConferenceCallAsync(tokenGuid, szActiveCall, szActiveDev, szHeldCall, szHeldDev, null);
        }
        
        public void TWS_ConferenceCallAsync(string tokenGuid, string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev, object userState) {
            if ((this.onBeginTWS_ConferenceCallDelegate == null)) {
                this.onBeginTWS_ConferenceCallDelegate = new BeginOperationDelegate(this.OnBeginTWS_ConferenceCall);
            }
            if ((this.onEndTWS_ConferenceCallDelegate == null)) {
                this.onEndTWS_ConferenceCallDelegate = new EndOperationDelegate(this.OnEndTWS_ConferenceCall);
            }
            if ((this.onTWS_ConferenceCallCompletedDelegate == null)) {
                this.onTWS_ConferenceCallCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_ConferenceCallCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_ConferenceCallDelegate, new object[] {
                        tokenGuid,
                        szActiveCall,
                        szActiveDev,
                        szHeldCall,
                        szHeldDev}, this.onEndTWS_ConferenceCallDelegate, this.onTWS_ConferenceCallCompletedDelegate, userState);
        }
        
        public int TWS_ConferenceCallActive(string tokenGuid, string szDevice) {
            return base.Channel.TWS_ConferenceCallActive(tokenGuid, szDevice);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_ConferenceCallActive(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ConferenceCallActive(tokenGuid, szDevice, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_ConferenceCallActive(System.IAsyncResult result) {
            return base.Channel.EndTWS_ConferenceCallActive(result);
        }
        
        private System.IAsyncResult OnBeginTWS_ConferenceCallActive(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            return this.BeginTWS_ConferenceCallActive(tokenGuid, szDevice, callback, asyncState);
        }
        
        private object[] OnEndTWS_ConferenceCallActive(System.IAsyncResult result) {
            int retVal = this.EndTWS_ConferenceCallActive(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_ConferenceCallActiveCompleted(object state) {
            if ((this.TWS_ConferenceCallActiveCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_ConferenceCallActiveCompleted(this, new TWS_ConferenceCallActiveCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_ConferenceCallActiveAsync(string tokenGuid, string szDevice) {
            this.TWS_ConferenceCallActiveAsync(tokenGuid, szDevice, null);
        }
        
        public void TWS_ConferenceCallActiveAsync(string tokenGuid, string szDevice, object userState) {
            if ((this.onBeginTWS_ConferenceCallActiveDelegate == null)) {
                this.onBeginTWS_ConferenceCallActiveDelegate = new BeginOperationDelegate(this.OnBeginTWS_ConferenceCallActive);
            }
            if ((this.onEndTWS_ConferenceCallActiveDelegate == null)) {
                this.onEndTWS_ConferenceCallActiveDelegate = new EndOperationDelegate(this.OnEndTWS_ConferenceCallActive);
            }
            if ((this.onTWS_ConferenceCallActiveCompletedDelegate == null)) {
                this.onTWS_ConferenceCallActiveCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_ConferenceCallActiveCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_ConferenceCallActiveDelegate, new object[] {
                        tokenGuid,
                        szDevice}, this.onEndTWS_ConferenceCallActiveDelegate, this.onTWS_ConferenceCallActiveCompletedDelegate, userState);
        }
        
        public int TWS_ConferenceCallActiveByDefaultDevice(string tokenGuid) {
            return base.Channel.TWS_ConferenceCallActiveByDefaultDevice(tokenGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_ConferenceCallActiveByDefaultDevice(string tokenGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ConferenceCallActiveByDefaultDevice(tokenGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_ConferenceCallActiveByDefaultDevice(System.IAsyncResult result) {
            return base.Channel.EndTWS_ConferenceCallActiveByDefaultDevice(result);
        }
        
        private System.IAsyncResult OnBeginTWS_ConferenceCallActiveByDefaultDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            return this.BeginTWS_ConferenceCallActiveByDefaultDevice(tokenGuid, callback, asyncState);
        }
        
        private object[] OnEndTWS_ConferenceCallActiveByDefaultDevice(System.IAsyncResult result) {
            int retVal = this.EndTWS_ConferenceCallActiveByDefaultDevice(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_ConferenceCallActiveByDefaultDeviceCompleted(object state) {
            if ((this.TWS_ConferenceCallActiveByDefaultDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_ConferenceCallActiveByDefaultDeviceCompleted(this, new TWS_ConferenceCallActiveByDefaultDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_ConferenceCallActiveByDefaultDeviceAsync(string tokenGuid) {
            this.TWS_ConferenceCallActiveByDefaultDeviceAsync(tokenGuid, null);
        }
        
        public void TWS_ConferenceCallActiveByDefaultDeviceAsync(string tokenGuid, object userState) {
            if ((this.onBeginTWS_ConferenceCallActiveByDefaultDeviceDelegate == null)) {
                this.onBeginTWS_ConferenceCallActiveByDefaultDeviceDelegate = new BeginOperationDelegate(this.OnBeginTWS_ConferenceCallActiveByDefaultDevice);
            }
            if ((this.onEndTWS_ConferenceCallActiveByDefaultDeviceDelegate == null)) {
                this.onEndTWS_ConferenceCallActiveByDefaultDeviceDelegate = new EndOperationDelegate(this.OnEndTWS_ConferenceCallActiveByDefaultDevice);
            }
            if ((this.onTWS_ConferenceCallActiveByDefaultDeviceCompletedDelegate == null)) {
                this.onTWS_ConferenceCallActiveByDefaultDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_ConferenceCallActiveByDefaultDeviceCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_ConferenceCallActiveByDefaultDeviceDelegate, new object[] {
                        tokenGuid}, this.onEndTWS_ConferenceCallActiveByDefaultDeviceDelegate, this.onTWS_ConferenceCallActiveByDefaultDeviceCompletedDelegate, userState);
        }
        
        public int TWS_ConsultationCall(string tokenGuid, string szCall, string szDevice, string szTo) {
            return base.Channel.TWS_ConsultationCall(tokenGuid, szCall, szDevice, szTo);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_ConsultationCall(string tokenGuid, string szCall, string szDevice, string szTo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ConsultationCall(tokenGuid, szCall, szDevice, szTo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_ConsultationCall(System.IAsyncResult result) {
            return base.Channel.EndTWS_ConsultationCall(result);
        }
        
        private System.IAsyncResult OnBeginTWS_ConsultationCall(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szCall = ((string)(inValues[1]));
            string szDevice = ((string)(inValues[2]));
            string szTo = ((string)(inValues[3]));
            return this.BeginTWS_ConsultationCall(tokenGuid, szCall, szDevice, szTo, callback, asyncState);
        }
        
        private object[] OnEndTWS_ConsultationCall(System.IAsyncResult result) {
            int retVal = this.EndTWS_ConsultationCall(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_ConsultationCallCompleted(object state) {
            if ((this.TWS_ConsultationCallCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_ConsultationCallCompleted(this, new TWS_ConsultationCallCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_ConsultationCallAsync(string tokenGuid, string szCall, string szDevice, string szTo) {
            this.TWS_ConsultationCallAsync(tokenGuid, szCall, szDevice, szTo, null);
        }
        
        public void TWS_ConsultationCallAsync(string tokenGuid, string szCall, string szDevice, string szTo, object userState) {
            if ((this.onBeginTWS_ConsultationCallDelegate == null)) {
                this.onBeginTWS_ConsultationCallDelegate = new BeginOperationDelegate(this.OnBeginTWS_ConsultationCall);
            }
            if ((this.onEndTWS_ConsultationCallDelegate == null)) {
                this.onEndTWS_ConsultationCallDelegate = new EndOperationDelegate(this.OnEndTWS_ConsultationCall);
            }
            if ((this.onTWS_ConsultationCallCompletedDelegate == null)) {
                this.onTWS_ConsultationCallCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_ConsultationCallCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_ConsultationCallDelegate, new object[] {
                        tokenGuid,
                        szCall,
                        szDevice,
                        szTo}, this.onEndTWS_ConsultationCallDelegate, this.onTWS_ConsultationCallCompletedDelegate, userState);
        }
        
        public int TWS_ConsultationCallActive(string tokenGuid, string szDevice, string szTo) {
            return base.Channel.TWS_ConsultationCallActive(tokenGuid, szDevice, szTo);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_ConsultationCallActive(string tokenGuid, string szDevice, string szTo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ConsultationCallActive(tokenGuid, szDevice, szTo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_ConsultationCallActive(System.IAsyncResult result) {
            return base.Channel.EndTWS_ConsultationCallActive(result);
        }
        
        private System.IAsyncResult OnBeginTWS_ConsultationCallActive(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            string szTo = ((string)(inValues[2]));
            return this.BeginTWS_ConsultationCallActive(tokenGuid, szDevice, szTo, callback, asyncState);
        }
        
        private object[] OnEndTWS_ConsultationCallActive(System.IAsyncResult result) {
            int retVal = this.EndTWS_ConsultationCallActive(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_ConsultationCallActiveCompleted(object state) {
            if ((this.TWS_ConsultationCallActiveCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_ConsultationCallActiveCompleted(this, new TWS_ConsultationCallActiveCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_ConsultationCallActiveAsync(string tokenGuid, string szDevice, string szTo) {
            this.TWS_ConsultationCallActiveAsync(tokenGuid, szDevice, szTo, null);
        }
        
        public void TWS_ConsultationCallActiveAsync(string tokenGuid, string szDevice, string szTo, object userState) {
            if ((this.onBeginTWS_ConsultationCallActiveDelegate == null)) {
                this.onBeginTWS_ConsultationCallActiveDelegate = new BeginOperationDelegate(this.OnBeginTWS_ConsultationCallActive);
            }
            if ((this.onEndTWS_ConsultationCallActiveDelegate == null)) {
                this.onEndTWS_ConsultationCallActiveDelegate = new EndOperationDelegate(this.OnEndTWS_ConsultationCallActive);
            }
            if ((this.onTWS_ConsultationCallActiveCompletedDelegate == null)) {
                this.onTWS_ConsultationCallActiveCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_ConsultationCallActiveCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_ConsultationCallActiveDelegate, new object[] {
                        tokenGuid,
                        szDevice,
                        szTo}, this.onEndTWS_ConsultationCallActiveDelegate, this.onTWS_ConsultationCallActiveCompletedDelegate, userState);
        }
    }
}
