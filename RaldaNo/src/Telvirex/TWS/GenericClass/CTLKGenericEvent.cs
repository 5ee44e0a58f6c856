using System.Runtime.Serialization;
using System.ComponentModel;

namespace Telvirex.TWS.GenericClass {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/DorsaLix")]
    [KnownType(typeof(CTLKGenericDTMFEvent))]
    [KnownType(typeof(CTLKCallEvent))]
    [KnownType(typeof(CTLKConnectionSupervisionEvent))]
    [KnownType(typeof(CTLKPresenceEvent))]
    public class CTLKGenericEvent : INotifyPropertyChanged {
        
        private string eventTypeField;
        
        private string objectGuidField;
        
        private string objectNameField;
        
        private string userGuidField;
        
        [DataMember(IsRequired=true)]
        public string eventType {
            get {
                return this.eventTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.eventTypeField, value) != true)) {
                    this.eventTypeField = value;
                    this.RaisePropertyChanged("eventType");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string objectGuid {
            get {
                return this.objectGuidField;
            }
            set {
                if ((object.ReferenceEquals(this.objectGuidField, value) != true)) {
                    this.objectGuidField = value;
                    this.RaisePropertyChanged("objectGuid");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string objectName {
            get {
                return this.objectNameField;
            }
            set {
                if ((object.ReferenceEquals(this.objectNameField, value) != true)) {
                    this.objectNameField = value;
                    this.RaisePropertyChanged("objectName");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public string userGuid {
            get {
                return this.userGuidField;
            }
            set {
                if ((object.ReferenceEquals(this.userGuidField, value) != true)) {
                    this.userGuidField = value;
                    this.RaisePropertyChanged("userGuid");
                }
            }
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
