// The end of the generated UserServiceClient (UserServiceClient.NotificationsAndPresences.cs stops after
// OnEndTWS_StoreFile), in the generated shape, for the operations whose fields and events the
// other pieces declare (TWS_StoreFile's completion,
// TWS_GetFile, TWS_GetPbxLinkByGuid, TWS_SetDeviceAdminInfo, TWS_SetDeviceIp).
namespace LorsaLor {
    
    
    public partial class UserServiceClient : System.ServiceModel.ClientBase<IUserService>, IUserService {

        public DorsaLix.CResult<string> TWS_GetFile(string guid) {
            return base.Channel.TWS_GetFile(guid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetFile(string guid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetFile(guid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult<string> EndTWS_GetFile(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetFile(result);
        }
        
        private System.IAsyncResult OnBeginTWS_GetFile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guid = ((string)(inValues[0]));
            return this.BeginTWS_GetFile(guid, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetFile(System.IAsyncResult result) {
            DorsaLix.CResult<string> retVal = this.EndTWS_GetFile(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_GetFileCompleted(object state) {
            if ((this.TWS_GetFileCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetFileCompleted(this, new TWS_GetFileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_GetFileAsync(string guid) {
            this.TWS_GetFileAsync(guid, null);
        }
        
        public void TWS_GetFileAsync(string guid, object userState) {
            if ((this.onBeginTWS_GetFileDelegate == null)) {
                this.onBeginTWS_GetFileDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetFile);
            }
            if ((this.onEndTWS_GetFileDelegate == null)) {
                this.onEndTWS_GetFileDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_GetFile);
            }
            if ((this.onTWS_GetFileCompletedDelegate == null)) {
                this.onTWS_GetFileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetFileCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetFileDelegate, new object[] {
                        guid}, this.onEndTWS_GetFileDelegate, this.onTWS_GetFileCompletedDelegate, userState);
        }

        public DorsaLix.CResult<DorsaLix.CPbxLink> TWS_GetPbxLinkByGuid(string pbxLinkGuid) {
            return base.Channel.TWS_GetPbxLinkByGuid(pbxLinkGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_GetPbxLinkByGuid(string pbxLinkGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_GetPbxLinkByGuid(pbxLinkGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult<DorsaLix.CPbxLink> EndTWS_GetPbxLinkByGuid(System.IAsyncResult result) {
            return base.Channel.EndTWS_GetPbxLinkByGuid(result);
        }
        
        private System.IAsyncResult OnBeginTWS_GetPbxLinkByGuid(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string pbxLinkGuid = ((string)(inValues[0]));
            return this.BeginTWS_GetPbxLinkByGuid(pbxLinkGuid, callback, asyncState);
        }
        
        private object[] OnEndTWS_GetPbxLinkByGuid(System.IAsyncResult result) {
            DorsaLix.CResult<DorsaLix.CPbxLink> retVal = this.EndTWS_GetPbxLinkByGuid(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_GetPbxLinkByGuidCompleted(object state) {
            if ((this.TWS_GetPbxLinkByGuidCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_GetPbxLinkByGuidCompleted(this, new TWS_GetPbxLinkByGuidCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_GetPbxLinkByGuidAsync(string pbxLinkGuid) {
            this.TWS_GetPbxLinkByGuidAsync(pbxLinkGuid, null);
        }
        
        public void TWS_GetPbxLinkByGuidAsync(string pbxLinkGuid, object userState) {
            if ((this.onBeginTWS_GetPbxLinkByGuidDelegate == null)) {
                this.onBeginTWS_GetPbxLinkByGuidDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_GetPbxLinkByGuid);
            }
            if ((this.onEndTWS_GetPbxLinkByGuidDelegate == null)) {
                this.onEndTWS_GetPbxLinkByGuidDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_GetPbxLinkByGuid);
            }
            if ((this.onTWS_GetPbxLinkByGuidCompletedDelegate == null)) {
                this.onTWS_GetPbxLinkByGuidCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_GetPbxLinkByGuidCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_GetPbxLinkByGuidDelegate, new object[] {
                        pbxLinkGuid}, this.onEndTWS_GetPbxLinkByGuidDelegate, this.onTWS_GetPbxLinkByGuidCompletedDelegate, userState);
        }

        public DorsaLix.CResult TWS_SetDeviceAdminInfo(string guidToken, string deviceNumber, string adminUsername, string adminPassword) {
            return base.Channel.TWS_SetDeviceAdminInfo(guidToken, deviceNumber, adminUsername, adminPassword);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetDeviceAdminInfo(string guidToken, string deviceNumber, string adminUsername, string adminPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetDeviceAdminInfo(guidToken, deviceNumber, adminUsername, adminPassword, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndTWS_SetDeviceAdminInfo(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetDeviceAdminInfo(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SetDeviceAdminInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string deviceNumber = ((string)(inValues[1]));
            string adminUsername = ((string)(inValues[2]));
            string adminPassword = ((string)(inValues[3]));
            return this.BeginTWS_SetDeviceAdminInfo(guidToken, deviceNumber, adminUsername, adminPassword, callback, asyncState);
        }
        
        private object[] OnEndTWS_SetDeviceAdminInfo(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndTWS_SetDeviceAdminInfo(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SetDeviceAdminInfoCompleted(object state) {
            if ((this.TWS_SetDeviceAdminInfoCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetDeviceAdminInfoCompleted(this, new TWS_SetDeviceAdminInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SetDeviceAdminInfoAsync(string guidToken, string deviceNumber, string adminUsername, string adminPassword) {
            this.TWS_SetDeviceAdminInfoAsync(guidToken, deviceNumber, adminUsername, adminPassword, null);
        }
        
        public void TWS_SetDeviceAdminInfoAsync(string guidToken, string deviceNumber, string adminUsername, string adminPassword, object userState) {
            if ((this.onBeginTWS_SetDeviceAdminInfoDelegate == null)) {
                this.onBeginTWS_SetDeviceAdminInfoDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_SetDeviceAdminInfo);
            }
            if ((this.onEndTWS_SetDeviceAdminInfoDelegate == null)) {
                this.onEndTWS_SetDeviceAdminInfoDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_SetDeviceAdminInfo);
            }
            if ((this.onTWS_SetDeviceAdminInfoCompletedDelegate == null)) {
                this.onTWS_SetDeviceAdminInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetDeviceAdminInfoCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SetDeviceAdminInfoDelegate, new object[] {
                        guidToken, deviceNumber, adminUsername, adminPassword}, this.onEndTWS_SetDeviceAdminInfoDelegate, this.onTWS_SetDeviceAdminInfoCompletedDelegate, userState);
        }

        public DorsaLix.CResult TWS_SetDeviceIp(string guidToken, string deviceNumber, string ip) {
            return base.Channel.TWS_SetDeviceIp(guidToken, deviceNumber, ip);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginTWS_SetDeviceIp(string guidToken, string deviceNumber, string ip, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginTWS_SetDeviceIp(guidToken, deviceNumber, ip, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DorsaLix.CResult EndTWS_SetDeviceIp(System.IAsyncResult result) {
            return base.Channel.EndTWS_SetDeviceIp(result);
        }
        
        private System.IAsyncResult OnBeginTWS_SetDeviceIp(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string guidToken = ((string)(inValues[0]));
            string deviceNumber = ((string)(inValues[1]));
            string ip = ((string)(inValues[2]));
            return this.BeginTWS_SetDeviceIp(guidToken, deviceNumber, ip, callback, asyncState);
        }
        
        private object[] OnEndTWS_SetDeviceIp(System.IAsyncResult result) {
            DorsaLix.CResult retVal = this.EndTWS_SetDeviceIp(result);
            return new object[] {
                    retVal};
        }
        
        private void OnTWS_SetDeviceIpCompleted(object state) {
            if ((this.TWS_SetDeviceIpCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_SetDeviceIpCompleted(this, new TWS_SetDeviceIpCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_SetDeviceIpAsync(string guidToken, string deviceNumber, string ip) {
            this.TWS_SetDeviceIpAsync(guidToken, deviceNumber, ip, null);
        }
        
        public void TWS_SetDeviceIpAsync(string guidToken, string deviceNumber, string ip, object userState) {
            if ((this.onBeginTWS_SetDeviceIpDelegate == null)) {
                this.onBeginTWS_SetDeviceIpDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_SetDeviceIp);
            }
            if ((this.onEndTWS_SetDeviceIpDelegate == null)) {
                this.onEndTWS_SetDeviceIpDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_SetDeviceIp);
            }
            if ((this.onTWS_SetDeviceIpCompletedDelegate == null)) {
                this.onTWS_SetDeviceIpCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_SetDeviceIpCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_SetDeviceIpDelegate, new object[] {
                        guidToken, deviceNumber, ip}, this.onEndTWS_SetDeviceIpDelegate, this.onTWS_SetDeviceIpCompletedDelegate, userState);
        }
        
        private void OnTWS_StoreFileCompleted(object state) {
            if ((this.TWS_StoreFileCompleted != null)) {
                System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IUserService>.InvokeAsyncCompletedEventArgs)(state));
                this.TWS_StoreFileCompleted(this, new TWS_StoreFileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void TWS_StoreFileAsync(string guid, string filePath) {
            this.TWS_StoreFileAsync(guid, filePath, null);
        }
        
        public void TWS_StoreFileAsync(string guid, string filePath, object userState) {
            if ((this.onBeginTWS_StoreFileDelegate == null)) {
                this.onBeginTWS_StoreFileDelegate = new System.ServiceModel.ClientBase<IUserService>.BeginOperationDelegate(this.OnBeginTWS_StoreFile);
            }
            if ((this.onEndTWS_StoreFileDelegate == null)) {
                this.onEndTWS_StoreFileDelegate = new System.ServiceModel.ClientBase<IUserService>.EndOperationDelegate(this.OnEndTWS_StoreFile);
            }
            if ((this.onTWS_StoreFileCompletedDelegate == null)) {
                this.onTWS_StoreFileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnTWS_StoreFileCompleted);
            }
            base.InvokeAsync(this.onBeginTWS_StoreFileDelegate, new object[] {
                        guid, filePath}, this.onEndTWS_StoreFileDelegate, this.onTWS_StoreFileCompletedDelegate, userState);
        }
    }
}
