#pragma warning disable 1591

namespace SytaTec {
    
    
    public partial class ToolkitWebSvcClient : System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>, SytaTec.IToolkitWebSvc {
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SingleStepTransActive(string tokenGuid, string szDevice, string szTo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SingleStepTransActive(tokenGuid, szDevice, szTo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_SingleStepTransActive(System.IAsyncResult result) {
            return base.Channel.EndTWS_SingleStepTransActive(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SingleStepTransActive(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            string szTo = ((string)(inValues[2]));
            return this.BeginTWS_SingleStepTransActive(tokenGuid, szDevice, szTo, callback, asyncState);
        }
        
        private object[] OnEndTWS_SingleStepTransActive(System.IAsyncResult result) {
            int retVal = this.EndTWS_SingleStepTransActive(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SingleStepTransActiveCompleted(object state) {
            if ((this.TWS_SingleStepTransActiveCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SingleStepTransActiveCompleted(this, new TWS_SingleStepTransActiveCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void TWS_SingleStepTransActiveAsync(string tokenGuid, string szDevice, string szTo) {
            this.TWS_SingleStepTransActiveAsync(tokenGuid, szDevice, szTo, null);
        }
        
        public void TWS_SingleStepTransActiveAsync(string tokenGuid, string szDevice, string szTo, object userState) {
            if ((this.onBeginTWS_SingleStepTransActiveDelegate == null)) {
                this.onBeginTWS_SingleStepTransActiveDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_SingleStepTransActive);
            }
            if ((this.onEndTWS_SingleStepTransActiveDelegate == null)) {
                this.onEndTWS_SingleStepTransActiveDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_SingleStepTransActive);
            }
            if ((this.onTWS_SingleStepTransActiveCompletedDelegate == null)) {
                this.onTWS_SingleStepTransActiveCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SingleStepTransActiveCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SingleStepTransActiveDelegate, new object[] {
                        tokenGuid,
                        szDevice,
                        szTo}, this.onEndTWS_SingleStepTransActiveDelegate, this.onTWS_SingleStepTransActiveCompletedDelegate, userState);
        }
        
        public int TWS_SingleStepTransActiveByDefaultDevice(string tokenGuid, string szTo) {
            return base.Channel.TWS_SingleStepTransActiveByDefaultDevice(tokenGuid, szTo);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SingleStepTransActiveByDefaultDevice(string tokenGuid, string szTo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SingleStepTransActiveByDefaultDevice(tokenGuid, szTo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_SingleStepTransActiveByDefaultDevice(System.IAsyncResult result) {
            return base.Channel.EndTWS_SingleStepTransActiveByDefaultDevice(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SingleStepTransActiveByDefaultDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szTo = ((string)(inValues[1]));
            return this.BeginTWS_SingleStepTransActiveByDefaultDevice(tokenGuid, szTo, callback, asyncState);
        }
        
        private object[] OnEndTWS_SingleStepTransActiveByDefaultDevice(System.IAsyncResult result) {
            int retVal = this.EndTWS_SingleStepTransActiveByDefaultDevice(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SingleStepTransActiveByDefaultDeviceCompleted(object state) {
            if ((this.TWS_SingleStepTransActiveByDefaultDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SingleStepTransActiveByDefaultDeviceCompleted(this, new TWS_SingleStepTransActiveByDefaultDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SingleStepTransActiveByDefaultDeviceAsync(string tokenGuid, string szTo) {
            this.TWS_SingleStepTransActiveByDefaultDeviceAsync(tokenGuid, szTo, null);
        }
        
        public void TWS_SingleStepTransActiveByDefaultDeviceAsync(string tokenGuid, string szTo, object userState) {
            if ((this.onBeginTWS_SingleStepTransActiveByDefaultDeviceDelegate == null)) {
                this.onBeginTWS_SingleStepTransActiveByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_SingleStepTransActiveByDefaultDevice);
            }
            if ((this.onEndTWS_SingleStepTransActiveByDefaultDeviceDelegate == null)) {
                this.onEndTWS_SingleStepTransActiveByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_SingleStepTransActiveByDefaultDevice);
            }
            if ((this.onTWS_SingleStepTransActiveByDefaultDeviceCompletedDelegate == null)) {
                this.onTWS_SingleStepTransActiveByDefaultDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SingleStepTransActiveByDefaultDeviceCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SingleStepTransActiveByDefaultDeviceDelegate, new object[] {
                        tokenGuid,
                        szTo}, this.onEndTWS_SingleStepTransActiveByDefaultDeviceDelegate, this.onTWS_SingleStepTransActiveByDefaultDeviceCompletedDelegate, userState);
        }
        
        public int TWS_TransferCall(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDev) {
            return base.Channel.TWS_TransferCall(tokenGuid, szCall, szDevice, szHeldCall, szHeldDev);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_TransferCall(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDev, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_TransferCall(tokenGuid, szCall, szDevice, szHeldCall, szHeldDev, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_TransferCall(System.IAsyncResult result) {
            return base.Channel.EndTWS_TransferCall(result);
        }
        
        private System.IAsyncResult OnBeginTWS_TransferCall(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szCall = ((string)(inValues[1]));
            string szDevice = ((string)(inValues[2]));
            string szHeldCall = ((string)(inValues[3]));
            string szHeldDev = ((string)(inValues[4]));
            return this.BeginTWS_TransferCall(tokenGuid, szCall, szDevice, szHeldCall, szHeldDev, callback, asyncState);
        }
        
        private object[] OnEndTWS_TransferCall(System.IAsyncResult result) {
            int retVal = this.EndTWS_TransferCall(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_TransferCallCompleted(object state) {
            if ((this.TWS_TransferCallCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_TransferCallCompleted(this, new TWS_TransferCallCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_TransferCallAsync(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDev) {
            this.TWS_TransferCallAsync(tokenGuid, szCall, szDevice, szHeldCall, szHeldDev, null);
        }
        
        public void TWS_TransferCallAsync(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDev, object userState) {
            if ((this.onBeginTWS_TransferCallDelegate == null)) {
                this.onBeginTWS_TransferCallDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_TransferCall);
            }
            if ((this.onEndTWS_TransferCallDelegate == null)) {
                this.onEndTWS_TransferCallDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_TransferCall);
            }
            if ((this.onTWS_TransferCallCompletedDelegate == null)) {
                this.onTWS_TransferCallCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_TransferCallCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_TransferCallDelegate, new object[] {
                        tokenGuid,
                        szCall,
                        szDevice,
                        szHeldCall,
                        szHeldDev}, this.onEndTWS_TransferCallDelegate, this.onTWS_TransferCallCompletedDelegate, userState);
        }
        
        public int TWS_TransferCallTransActive(string tokenGuid, string szDevice) {
            return base.Channel.TWS_TransferCallTransActive(tokenGuid, szDevice);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_TransferCallTransActive(string tokenGuid, string szDevice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_TransferCallTransActive(tokenGuid, szDevice, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_TransferCallTransActive(System.IAsyncResult result) {
            return base.Channel.EndTWS_TransferCallTransActive(result);
        }
        
        private System.IAsyncResult OnBeginTWS_TransferCallTransActive(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szDevice = ((string)(inValues[1]));
            return this.BeginTWS_TransferCallTransActive(tokenGuid, szDevice, callback, asyncState);
        }
        
        private object[] OnEndTWS_TransferCallTransActive(System.IAsyncResult result) {
            int retVal = this.EndTWS_TransferCallTransActive(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_TransferCallTransActiveCompleted(object state) {
            if ((this.TWS_TransferCallTransActiveCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_TransferCallTransActiveCompleted(this, new TWS_TransferCallTransActiveCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_TransferCallTransActiveAsync(string tokenGuid, string szDevice) {
            this.TWS_TransferCallTransActiveAsync(tokenGuid, szDevice, null);
        }
        
        public void TWS_TransferCallTransActiveAsync(string tokenGuid, string szDevice, object userState) {
            if ((this.onBeginTWS_TransferCallTransActiveDelegate == null)) {
                this.onBeginTWS_TransferCallTransActiveDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_TransferCallTransActive);
            }
            if ((this.onEndTWS_TransferCallTransActiveDelegate == null)) {
                this.onEndTWS_TransferCallTransActiveDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_TransferCallTransActive);
            }
            if ((this.onTWS_TransferCallTransActiveCompletedDelegate == null)) {
                this.onTWS_TransferCallTransActiveCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_TransferCallTransActiveCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_TransferCallTransActiveDelegate, new object[] {
                        tokenGuid,
                        szDevice}, this.onEndTWS_TransferCallTransActiveDelegate, this.onTWS_TransferCallTransActiveCompletedDelegate, userState);
        }
        
        public int TWS_TransferCallActiveByDefaultDevice(string tokenGuid) {
            return base.Channel.TWS_TransferCallActiveByDefaultDevice(tokenGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_TransferCallActiveByDefaultDevice(string tokenGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_TransferCallActiveByDefaultDevice(tokenGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_TransferCallActiveByDefaultDevice(System.IAsyncResult result) {
            return base.Channel.EndTWS_TransferCallActiveByDefaultDevice(result);
        }
        
        private System.IAsyncResult OnBeginTWS_TransferCallActiveByDefaultDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            return this.BeginTWS_TransferCallActiveByDefaultDevice(tokenGuid, callback, asyncState);
        }
        
        private object[] OnEndTWS_TransferCallActiveByDefaultDevice(System.IAsyncResult result) {
            int retVal = this.EndTWS_TransferCallActiveByDefaultDevice(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_TransferCallActiveByDefaultDeviceCompleted(object state) {
            if ((this.TWS_TransferCallActiveByDefaultDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_TransferCallActiveByDefaultDeviceCompleted(this, new TWS_TransferCallActiveByDefaultDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_TransferCallActiveByDefaultDeviceAsync(string tokenGuid) {
            this.TWS_TransferCallActiveByDefaultDeviceAsync(tokenGuid, null);
        }
        
        public void TWS_TransferCallActiveByDefaultDeviceAsync(string tokenGuid, object userState) {
            if ((this.onBeginTWS_TransferCallActiveByDefaultDeviceDelegate == null)) {
                this.onBeginTWS_TransferCallActiveByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_TransferCallActiveByDefaultDevice);
            }
            if ((this.onEndTWS_TransferCallActiveByDefaultDeviceDelegate == null)) {
                this.onEndTWS_TransferCallActiveByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_TransferCallActiveByDefaultDevice);
            }
            if ((this.onTWS_TransferCallActiveByDefaultDeviceCompletedDelegate == null)) {
                this.onTWS_TransferCallActiveByDefaultDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_TransferCallActiveByDefaultDeviceCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_TransferCallActiveByDefaultDeviceDelegate, new object[] {
                        tokenGuid}, this.onEndTWS_TransferCallActiveByDefaultDeviceDelegate, this.onTWS_TransferCallActiveByDefaultDeviceCompletedDelegate, userState);
        }
        
        public int TWS_ParkCall(string tokenGuid, string szCall, string szDevice, string szTo) {
            return base.Channel.TWS_ParkCall(tokenGuid, szCall, szDevice, szTo);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_ParkCall(string tokenGuid, string szCall, string szDevice, string szTo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ParkCall(tokenGuid, szCall, szDevice, szTo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_ParkCall(System.IAsyncResult result) {
            return base.Channel.EndTWS_ParkCall(result);
        }
        
        private System.IAsyncResult OnBeginTWS_ParkCall(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szCall = ((string)(inValues[1]));
            string szDevice = ((string)(inValues[2]));
            string szTo = ((string)(inValues[3]));
            return this.BeginTWS_ParkCall(tokenGuid, szCall, szDevice, szTo, callback, asyncState);
        }
        
        private object[] OnEndTWS_ParkCall(System.IAsyncResult result) {
            int retVal = this.EndTWS_ParkCall(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_ParkCallCompleted(object state) {
            if ((this.TWS_ParkCallCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_ParkCallCompleted(this, new TWS_ParkCallCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_ParkCallAsync(string tokenGuid, string szCall, string szDevice, string szTo) {
            this.TWS_ParkCallAsync(tokenGuid, szCall, szDevice, szTo, null);
        }
        
        public void TWS_ParkCallAsync(string tokenGuid, string szCall, string szDevice, string szTo, object userState) {
            if ((this.onBeginTWS_ParkCallDelegate == null)) {
                this.onBeginTWS_ParkCallDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_ParkCall);
            }
            if ((this.onEndTWS_ParkCallDelegate == null)) {
                this.onEndTWS_ParkCallDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_ParkCall);
            }
            if ((this.onTWS_ParkCallCompletedDelegate == null)) {
                this.onTWS_ParkCallCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_ParkCallCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_ParkCallDelegate, new object[] {
                        tokenGuid,
                        szCall,
                        szDevice,
                        szTo}, this.onEndTWS_ParkCallDelegate, this.onTWS_ParkCallCompletedDelegate, userState);
        }
        
        public int TWS_ParkCallActiveByDefaultDevice(string tokenGuid, string szTo) {
            return base.Channel.TWS_ParkCallActiveByDefaultDevice(tokenGuid, szTo);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_ParkCallActiveByDefaultDevice(string tokenGuid, string szTo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_ParkCallActiveByDefaultDevice(tokenGuid, szTo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_ParkCallActiveByDefaultDevice(System.IAsyncResult result) {
            return base.Channel.EndTWS_ParkCallActiveByDefaultDevice(result);
        }
        
        private System.IAsyncResult OnBeginTWS_ParkCallActiveByDefaultDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szTo = ((string)(inValues[1]));
            return this.BeginTWS_ParkCallActiveByDefaultDevice(tokenGuid, szTo, callback, asyncState);
        }
        
        private object[] OnEndTWS_ParkCallActiveByDefaultDevice(System.IAsyncResult result) {
            int retVal = this.EndTWS_ParkCallActiveByDefaultDevice(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_ParkCallActiveByDefaultDeviceCompleted(object state) {
            if ((this.TWS_ParkCallActiveByDefaultDeviceCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_ParkCallActiveByDefaultDeviceCompleted(this, new TWS_ParkCallActiveByDefaultDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_ParkCallActiveByDefaultDeviceAsync(string tokenGuid, string szTo) {
            this.TWS_ParkCallActiveByDefaultDeviceAsync(tokenGuid, szTo, null);
        }
        
        public void TWS_ParkCallActiveByDefaultDeviceAsync(string tokenGuid, string szTo, object userState) {
            if ((this.onBeginTWS_ParkCallActiveByDefaultDeviceDelegate == null)) {
                this.onBeginTWS_ParkCallActiveByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_ParkCallActiveByDefaultDevice);
            }
            if ((this.onEndTWS_ParkCallActiveByDefaultDeviceDelegate == null)) {
                this.onEndTWS_ParkCallActiveByDefaultDeviceDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_ParkCallActiveByDefaultDevice);
            }
            if ((this.onTWS_ParkCallActiveByDefaultDeviceCompletedDelegate == null)) {
                this.onTWS_ParkCallActiveByDefaultDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_ParkCallActiveByDefaultDeviceCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_ParkCallActiveByDefaultDeviceDelegate, new object[] {
                        tokenGuid,
                        szTo}, this.onEndTWS_ParkCallActiveByDefaultDeviceDelegate, this.onTWS_ParkCallActiveByDefaultDeviceCompletedDelegate, userState);
        }
        
        public int TWS_SendFacility(string tokenGuid, string szPrefix, string szArg) {
            return base.Channel.TWS_SendFacility(tokenGuid, szPrefix, szArg);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SendFacility(string tokenGuid, string szPrefix, string szArg, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SendFacility(tokenGuid, szPrefix, szArg, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_SendFacility(System.IAsyncResult result) {
            return base.Channel.EndTWS_SendFacility(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SendFacility(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string szPrefix = ((string)(inValues[1]));
            string szArg = ((string)(inValues[2]));
            return this.BeginTWS_SendFacility(tokenGuid, szPrefix, szArg, callback, asyncState);
        }
        
        private object[] OnEndTWS_SendFacility(System.IAsyncResult result) {
            int retVal = this.EndTWS_SendFacility(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SendFacilityCompleted(object state) {
            if ((this.TWS_SendFacilityCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SendFacilityCompleted(this, new TWS_SendFacilityCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SendFacilityAsync(string tokenGuid, string szPrefix, string szArg) {
            this.TWS_SendFacilityAsync(tokenGuid, szPrefix, szArg, null);
        }
        
        public void TWS_SendFacilityAsync(string tokenGuid, string szPrefix, string szArg, object userState) {
            if ((this.onBeginTWS_SendFacilityDelegate == null)) {
                this.onBeginTWS_SendFacilityDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_SendFacility);
            }
            if ((this.onEndTWS_SendFacilityDelegate == null)) {
                this.onEndTWS_SendFacilityDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_SendFacility);
            }
            if ((this.onTWS_SendFacilityCompletedDelegate == null)) {
                this.onTWS_SendFacilityCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SendFacilityCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SendFacilityDelegate, new object[] {
                        tokenGuid,
                        szPrefix,
                        szArg}, this.onEndTWS_SendFacilityDelegate, this.onTWS_SendFacilityCompletedDelegate, userState);
        }
        
        public int TWS_SetAgentState(string tokenGuid, string agentId, int state) {
            return base.Channel.TWS_SetAgentState(tokenGuid, agentId, state);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetAgentState(string tokenGuid, string agentId, int state, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetAgentState(tokenGuid, agentId, state, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndTWS_SetAgentState(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetAgentState(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SetAgentState(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string tokenGuid = ((string)(inValues[0]));
            string agentId = ((string)(inValues[1]));
            int state = ((int)(inValues[2]));
            return this.BeginTWS_SetAgentState(tokenGuid, agentId, state, callback, asyncState);
        }
        
        private object[] OnEndTWS_SetAgentState(System.IAsyncResult result) {
            int retVal = this.EndTWS_SetAgentState(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SetAgentStateCompleted(object state) {
            if ((this.TWS_SetAgentStateCompleted != null)) {
                System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IToolkitWebSvc>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetAgentStateCompleted(this, new TWS_SetAgentStateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SetAgentStateAsync(string tokenGuid, string agentId, int state) {
            this.TWS_SetAgentStateAsync(tokenGuid, agentId, state, null);
        }
        
        public void TWS_SetAgentStateAsync(string tokenGuid, string agentId, int state, object userState) {
            if ((this.onBeginTWS_SetAgentStateDelegate == null)) {
                this.onBeginTWS_SetAgentStateDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.BeginOperationDelegate(this.OnBeginTWS_SetAgentState);
            }
            if ((this.onEndTWS_SetAgentStateDelegate == null)) {
                this.onEndTWS_SetAgentStateDelegate = new System.ServiceModel.ClientBase<IToolkitWebSvc>.EndOperationDelegate(this.OnEndTWS_SetAgentState);
            }
            if ((this.onTWS_SetAgentStateCompletedDelegate == null)) {
                this.onTWS_SetAgentStateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetAgentStateCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SetAgentStateDelegate, new object[] {
                        tokenGuid,
                        agentId,
                        state}, this.onEndTWS_SetAgentStateDelegate, this.onTWS_SetAgentStateCompletedDelegate, userState);
        }
        
        public int TWS_AgentLogin(string tokenGuid, string szDevice, string agentDevice, string agentID, string agentGroup, string password) {
            return base.Channel.TWS_AgentLogin(tokenGuid, szDevice, agentDevice, agentID, agentGroup, password);
        }
    }
}

#pragma warning restore 1591
