namespace Telvirex.TWS.GenericClass {
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CGenericMediaServerFileEvent : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string actionField;
        
        private string mediaDeviceIdField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string action {
            get {
                return this.actionField;
            }
            set {
                if ((object.ReferenceEquals(this.actionField, value) != true)) {
                    this.actionField = value;
                    this.RaisePropertyChanged("action");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mediaDeviceId {
            get {
                return this.mediaDeviceIdField;
            }
            set {
                if ((object.ReferenceEquals(this.mediaDeviceIdField, value) != true)) {
                    this.mediaDeviceIdField = value;
                    this.RaisePropertyChanged("mediaDeviceId");
                }
            }
        }
        
        public CGenericMediaServerFileEvent(string _mediaDeviceId, string _action) {
            this.action = _action;
            this.mediaDeviceId = _mediaDeviceId;
        }
        
        public CGenericMediaServerFileEvent() {
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
