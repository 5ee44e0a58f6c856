namespace SytaTec {
    public partial class ToolkitWebSvcClient : System.ServiceModel.ClientBase<IToolkitWebSvc>, IToolkitWebSvc {
        public int TWS_SetMessageLight(string tokenGuid, string userGuid, bool bState) {
            return base.Channel.TWS_SetMessageLight(tokenGuid, userGuid, bState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetMessageLight(string tokenGuid, string userGuid, bool bState, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetMessageLight(tokenGuid, userGuid, bState, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_SetMessageLight(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetMessageLight(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SetMessageLight(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string userGuid = ((string)(inValues[1]));
            bool bState = ((bool)(inValues[2]));
            return this.BeginTWS_SetMessageLight(tokenGuid, userGuid, bState, callback, asyncState);
        }
        
        private object[] OnEndTWS_SetMessageLight(System.IAsyncResult result) {
            int retVal = this.EndTWS_SetMessageLight(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SetMessageLightCompleted(object state) {
            if ((this.TWS_SetMessageLightCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetMessageLightCompleted(this, new TWS_SetMessageLightCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SetMessageLightAsync(string tokenGuid, string userGuid, bool bState) {
            this.TWS_SetMessageLightAsync(tokenGuid, userGuid, bState, null);
        }
        
        public void TWS_SetMessageLightAsync(string tokenGuid, string userGuid, bool bState, object userState) {
            if ((this.onBeginTWS_SetMessageLightDelegate == null)) {
                this.onBeginTWS_SetMessageLightDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_SetMessageLight);
            }
            if ((this.onEndTWS_SetMessageLightDelegate == null)) {
                this.onEndTWS_SetMessageLightDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_SetMessageLight);
            }
            if ((this.onTWS_SetMessageLightCompletedDelegate == null)) {
                this.onTWS_SetMessageLightCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetMessageLightCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SetMessageLightDelegate, new object[] {
                        tokenGuid,
                        userGuid,
                        bState}, this.onEndTWS_SetMessageLightDelegate, this.onTWS_SetMessageLightCompletedDelegate, userState);
        }
        
        public int TWS_SnapshotDevice(string tokenGuid, string szDevice) {
            return base.Channel.TWS_SnapshotDevice(tokenGuid, szDevice);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SnapshotDevice(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SnapshotDevice(tokenGuid, szDevice, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_SnapshotDevice(System.IAsyncResult result) {
            return base.Channel.EndTWS_SnapshotDevice(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SnapshotDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            return this.BeginTWS_SnapshotDevice(tokenGuid, szDevice, callback, asyncState);
        }
        
        private object[] OnEndTWS_SnapshotDevice(System.IAsyncResult result) {
            int retVal = this.EndTWS_SnapshotDevice(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SnapshotDeviceCompleted(object state) {
            if ((this.TWS_SnapshotDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SnapshotDeviceCompleted(this, new TWS_SnapshotDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SnapshotDeviceAsync(string tokenGuid, string szDevice) {
            this.TWS_SnapshotDeviceAsync(tokenGuid, szDevice, null);
        }
        
        public void TWS_SnapshotDeviceAsync(string tokenGuid, string szDevice, object userState) {
            if ((this.onBeginTWS_SnapshotDeviceDelegate == null)) {
                this.onBeginTWS_SnapshotDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_SnapshotDevice);
            }
            if ((this.onEndTWS_SnapshotDeviceDelegate == null)) {
                this.onEndTWS_SnapshotDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_SnapshotDevice);
            }
            if ((this.onTWS_SnapshotDeviceCompletedDelegate == null)) {
                this.onTWS_SnapshotDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SnapshotDeviceCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SnapshotDeviceDelegate, new object[] {
                        tokenGuid,
                        szDevice}, this.onEndTWS_SnapshotDeviceDelegate, this.onTWS_SnapshotDeviceCompletedDelegate, userState);
        }
        
        public int TWS_ReconnectCall(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDevice) {
            return base.Channel.TWS_ReconnectCall(tokenGuid, szCall, szDevice, szHeldCall, szHeldDevice);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_ReconnectCall(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDevice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ReconnectCall(tokenGuid, szCall, szDevice, szHeldCall, szHeldDevice, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_ReconnectCall(System.IAsyncResult result) {
            return base.Channel.EndTWS_ReconnectCall(result);
        }
        
        private System.IAsyncResult OnBeginTWS_ReconnectCall(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szCall = ((string)(inValues[1]));
            string szDevice = ((string)(inValues[2]));
            string szHeldCall = ((string)(inValues[3]));
            string szHeldDevice = ((string)(inValues[4]));
            return this.BeginTWS_ReconnectCall(tokenGuid, szCall, szDevice, szHeldCall, szHeldDevice, callback, asyncState);
        }
        
        private object[] OnEndTWS_ReconnectCall(System.IAsyncResult result) {
            int retVal = this.EndTWS_ReconnectCall(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_ReconnectCallCompleted(object state) {
            if ((this.TWS_ReconnectCallCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_ReconnectCallCompleted(this, new TWS_ReconnectCallCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_ReconnectCallAsync(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDevice) {
            this.TWS_ReconnectCallAsync(tokenGuid, szCall, szDevice, szHeldCall, szHeldDevice, null);
        }
        
        public void TWS_ReconnectCallAsync(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDevice, object userState) {
            if ((this.onBeginTWS_ReconnectCallDelegate == null)) {
                this.onBeginTWS_ReconnectCallDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_ReconnectCall);
            }
            if ((this.onEndTWS_ReconnectCallDelegate == null)) {
                this.onEndTWS_ReconnectCallDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_ReconnectCall);
            }
            if ((this.onTWS_ReconnectCallCompletedDelegate == null)) {
                this.onTWS_ReconnectCallCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_ReconnectCallCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_ReconnectCallDelegate, new object[] {
                        tokenGuid,
                        szCall,
                        szDevice,
                        szHeldCall,
                        szHeldDevice}, this.onEndTWS_ReconnectCallDelegate, this.onTWS_ReconnectCallCompletedDelegate, userState);
        }
        
        public int TWS_ReconnectCallActive(string tokenGuid, string szDevice) {
            return base.Channel.TWS_ReconnectCallActive(tokenGuid, szDevice);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_ReconnectCallActive(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ReconnectCallActive(tokenGuid, szDevice, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_ReconnectCallActive(System.IAsyncResult result) {
            return base.Channel.EndTWS_ReconnectCallActive(result);
        }
        
        private System.IAsyncResult OnBeginTWS_ReconnectCallActive(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            return this.BeginTWS_ReconnectCallActive(tokenGuid, szDevice, callback, asyncState);
        }
        
        private object[] OnEndTWS_ReconnectCallActive(System.IAsyncResult result) {
            int retVal = this.EndTWS_ReconnectCallActive(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_ReconnectCallActiveCompleted(object state) {
            if ((this.TWS_ReconnectCallActiveCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_ReconnectCallActiveCompleted(this, new TWS_ReconnectCallActiveCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_ReconnectCallActiveAsync(string tokenGuid, string szDevice) {
            this.TWS_ReconnectCallActiveAsync(tokenGuid, szDevice, null);
        }
        
        public void TWS_ReconnectCallActiveAsync(string tokenGuid, string szDevice, object userState) {
            if ((this.onBeginTWS_ReconnectCallActiveDelegate == null)) {
                this.onBeginTWS_ReconnectCallActiveDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_ReconnectCallActive);
            }
            if ((this.onEndTWS_ReconnectCallActiveDelegate == null)) {
                this.onEndTWS_ReconnectCallActiveDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_ReconnectCallActive);
            }
            if ((this.onTWS_ReconnectCallActiveCompletedDelegate == null)) {
                this.onTWS_ReconnectCallActiveCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_ReconnectCallActiveCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_ReconnectCallActiveDelegate, new object[] {
                        tokenGuid,
                        szDevice}, this.onEndTWS_ReconnectCallActiveDelegate, this.onTWS_ReconnectCallActiveCompletedDelegate, userState);
        }
        
        public int TWS_ReconnectCallActiveByDefaultDevice(string tokenGuid) {
            return base.Channel.TWS_ReconnectCallActiveByDefaultDevice(tokenGuid);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_ReconnectCallActiveByDefaultDevice(string tokenGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ReconnectCallActiveByDefaultDevice(tokenGuid, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_ReconnectCallActiveByDefaultDevice(System.IAsyncResult result) {
            return base.Channel.EndTWS_ReconnectCallActiveByDefaultDevice(result);
        }
        
        private System.IAsyncResult OnBeginTWS_ReconnectCallActiveByDefaultDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            return this.BeginTWS_ReconnectCallActiveByDefaultDevice(tokenGuid, callback, asyncState);
        }
        
        private object[] OnEndTWS_ReconnectCallActiveByDefaultDevice(System.IAsyncResult result) {
            int retVal = this.EndTWS_ReconnectCallActiveByDefaultDevice(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_ReconnectCallActiveByDefaultDeviceCompleted(object state) {
            if ((this.TWS_ReconnectCallActiveByDefaultDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_ReconnectCallActiveByDefaultDeviceCompleted(this, new TWS_ReconnectCallActiveByDefaultDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_ReconnectCallActiveByDefaultDeviceAsync(string tokenGuid) {
            this.TWS_ReconnectCallActiveByDefaultDeviceAsync(tokenGuid, null);
        }
        
        public void TWS_ReconnectCallActiveByDefaultDeviceAsync(string tokenGuid, object userState) {
            if ((this.onBeginTWS_ReconnectCallActiveByDefaultDeviceDelegate == null)) {
                this.onBeginTWS_ReconnectCallActiveByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_ReconnectCallActiveByDefaultDevice);
            }
            if ((this.onEndTWS_ReconnectCallActiveByDefaultDeviceDelegate == null)) {
                this.onEndTWS_ReconnectCallActiveByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_ReconnectCallActiveByDefaultDevice);
            }
            if ((this.onTWS_ReconnectCallActiveByDefaultDeviceCompletedDelegate == null)) {
                this.onTWS_ReconnectCallActiveByDefaultDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_ReconnectCallActiveByDefaultDeviceCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_ReconnectCallActiveByDefaultDeviceDelegate, new object[] {
                        tokenGuid}, this.onEndTWS_ReconnectCallActiveByDefaultDeviceDelegate, this.onTWS_ReconnectCallActiveByDefaultDeviceCompletedDelegate, userState);
        }
        
        public int TWS_RetrieveCall(string tokenGuid, string szCall, string szDevice) {
            return base.Channel.TWS_RetrieveCall(tokenGuid, szCall, szDevice);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_RetrieveCall(string tokenGuid, string szCall, string szDevice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_RetrieveCall(tokenGuid, szCall, szDevice, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_RetrieveCall(System.IAsyncResult result) {
            return base.Channel.EndTWS_RetrieveCall(result);
        }
        
        private System.IAsyncResult OnBeginTWS_RetrieveCall(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szCall = ((string)(inValues[1]));
            string szDevice = ((string)(inValues[2]));
            return this.BeginTWS_RetrieveCall(tokenGuid, szCall, szDevice, callback, asyncState);
        }
        
        private object[] OnEndTWS_RetrieveCall(System.IAsyncResult result) {
            int retVal = this.EndTWS_RetrieveCall(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_RetrieveCallCompleted(object state) {
            if ((this.TWS_RetrieveCallCompleted != null))
            {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_RetrieveCallCompleted(this, new TWS_RetrieveCallCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_RetrieveCallAsync(string tokenGuid, string szCall, string szDevice) {
            this.TWS_RetrieveCallAsync(tokenGuid, szCall, szDevice, null);
        }
        
        public void TWS_RetrieveCallAsync(string tokenGuid, string szCall, string szDevice, object userState) {
            if ((this.onBeginTWS_RetrieveCallDelegate == null)) {
                this.onBeginTWS_RetrieveCallDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_RetrieveCall);
            }
            if ((this.onEndTWS_RetrieveCallDelegate == null)) {
                this.onEndTWS_RetrieveCallDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_RetrieveCall);
            }
            if ((this.onTWS_RetrieveCallCompletedDelegate == null)) {
                this.onTWS_RetrieveCallCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_RetrieveCallCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_RetrieveCallDelegate, new object[] {
                        tokenGuid,
                        szCall,
                        szDevice}, this.onEndTWS_RetrieveCallDelegate, this.onTWS_RetrieveCallCompletedDelegate, userState);
        }
        
        public int TWS_RetrieveCallHeld(string tokenGuid, string szDevice) {
            return base.Channel.TWS_RetrieveCallHeld(tokenGuid, szDevice);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_RetrieveCallHeld(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_RetrieveCallHeld(tokenGuid, szDevice, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_RetrieveCallHeld(System.IAsyncResult result) {
            return base.Channel.EndTWS_RetrieveCallHeld(result);
        }
        
        private System.IAsyncResult OnBeginTWS_RetrieveCallHeld(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            return this.BeginTWS_RetrieveCallHeld(tokenGuid, szDevice, callback, asyncState);
        }
        
        private object[] OnEndTWS_RetrieveCallHeld(System.IAsyncResult result) {
            int retVal = this.EndTWS_RetrieveCallHeld(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_RetrieveCallHeldCompleted(object state) {
            if ((this.TWS_RetrieveCallHeldCompleted != null))
            {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_RetrieveCallHeldCompleted(this, new TWS_RetrieveCallHeldCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_RetrieveCallHeldAsync(string tokenGuid, string szDevice) {
            this.TWS_RetrieveCallHeldAsync(tokenGuid, szDevice, null);
        }
        
        public void TWS_RetrieveCallHeldAsync(string tokenGuid, string szDevice, object userState) {
            if ((this.onBeginTWS_RetrieveCallHeldDelegate == null)) {
                this.onBeginTWS_RetrieveCallHeldDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_RetrieveCallHeld);
            }
            if ((this.onEndTWS_RetrieveCallHeldDelegate == null)) {
                this.onEndTWS_RetrieveCallHeldDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_RetrieveCallHeld);
            }
            if ((this.onTWS_RetrieveCallHeldCompletedDelegate == null)) {
                this.onTWS_RetrieveCallHeldCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_RetrieveCallHeldCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_RetrieveCallHeldDelegate, new object[] {
                        tokenGuid,
                        szDevice}, this.onEndTWS_RetrieveCallHeldDelegate, this.onTWS_RetrieveCallHeldCompletedDelegate, userState);
        }
        
        public int TWS_RetrieveCallHeldByDefaultDevice(string tokenGuid) {
            return base.Channel.TWS_RetrieveCallHeldByDefaultDevice(tokenGuid);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_RetrieveCallHeldByDefaultDevice(string tokenGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_RetrieveCallHeldByDefaultDevice(tokenGuid, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_RetrieveCallHeldByDefaultDevice(System.IAsyncResult result) {
            return base.Channel.EndTWS_RetrieveCallHeldByDefaultDevice(result);
        }
        
        private System.IAsyncResult OnBeginTWS_RetrieveCallHeldByDefaultDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            return this.BeginTWS_RetrieveCallHeldByDefaultDevice(tokenGuid, callback, asyncState);
        }
        
        private object[] OnEndTWS_RetrieveCallHeldByDefaultDevice(System.IAsyncResult result) {
            int retVal = this.EndTWS_RetrieveCallHeldByDefaultDevice(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_RetrieveCallHeldByDefaultDeviceCompleted(object state) {
            if ((this.TWS_RetrieveCallHeldByDefaultDeviceCompleted != null))
            {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_RetrieveCallHeldByDefaultDeviceCompleted(this, new TWS_RetrieveCallHeldByDefaultDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_RetrieveCallHeldByDefaultDeviceAsync(string tokenGuid) {
            this.TWS_RetrieveCallHeldByDefaultDeviceAsync(tokenGuid, null);
        }
        
        public void TWS_RetrieveCallHeldByDefaultDeviceAsync(string tokenGuid, object userState) {
            if ((this.onBeginTWS_RetrieveCallHeldByDefaultDeviceDelegate == null)) {
                this.onBeginTWS_RetrieveCallHeldByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_RetrieveCallHeldByDefaultDevice);
            }
            if ((this.onEndTWS_RetrieveCallHeldByDefaultDeviceDelegate == null)) {
                this.onEndTWS_RetrieveCallHeldByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_RetrieveCallHeldByDefaultDevice);
            }
            if ((this.onTWS_RetrieveCallHeldByDefaultDeviceCompletedDelegate == null)) {
                this.onTWS_RetrieveCallHeldByDefaultDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_RetrieveCallHeldByDefaultDeviceCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_RetrieveCallHeldByDefaultDeviceDelegate, new object[] {
                        tokenGuid}, this.onEndTWS_RetrieveCallHeldByDefaultDeviceDelegate, this.onTWS_RetrieveCallHeldByDefaultDeviceCompletedDelegate, userState);
        }
        
        public int TWS_SingleStepTrans(string tokenGuid, string szCall, string szDevice, string szTo) {
            return base.Channel.TWS_SingleStepTrans(tokenGuid, szCall, szDevice, szTo);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SingleStepTrans(string tokenGuid, string szCall, string szDevice, string szTo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SingleStepTrans(tokenGuid, szCall, szDevice, szTo, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_SingleStepTrans(System.IAsyncResult result) {
            return base.Channel.EndTWS_SingleStepTrans(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SingleStepTrans(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szCall = ((string)(inValues[1]));
            string szDevice = ((string)(inValues[2]));
            string szTo = ((string)(inValues[3]));
            return this.BeginTWS_SingleStepTrans(tokenGuid, szCall, szDevice, szTo, callback, asyncState);
        }
        
        private object[] OnEndTWS_SingleStepTrans(System.IAsyncResult result) {
            int retVal = this.EndTWS_SingleStepTrans(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SingleStepTransCompleted(object state) {
            if ((this.TWS_SingleStepTransCompleted != null))
            {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SingleStepTransCompleted(this, new TWS_SingleStepTransCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SingleStepTransAsync(string tokenGuid, string szCall, string szDevice, string szTo) {
            this.TWS_SingleStepTransAsync(tokenGuid, szCall, szDevice, szTo, null);
        }
        
        public void TWS_SingleStepTransAsync(string tokenGuid, string szCall, string szDevice, string szTo, object userState) {
            if ((this.onBeginTWS_SingleStepTransDelegate == null)) {
                this.onBeginTWS_SingleStepTransDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_SingleStepTrans);
            }
            if ((this.onEndTWS_SingleStepTransDelegate == null)) {
                this.onEndTWS_SingleStepTransDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_SingleStepTrans);
            }
            if ((this.onTWS_SingleStepTransCompletedDelegate == null)) {
                this.onTWS_SingleStepTransCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SingleStepTransCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SingleStepTransDelegate, new object[] {
                        tokenGuid,
                        szCall,
                        szDevice,
                        szTo}, this.onEndTWS_SingleStepTransDelegate, this.onTWS_SingleStepTransCompletedDelegate, userState);
        }
        
        public int TWS_SingleStepTransActive(string tokenGuid, string szDevice, string szTo) {
            return base.Channel.TWS_SingleStepTransActive(tokenGuid, szDevice, szTo);
        }
    }
}
