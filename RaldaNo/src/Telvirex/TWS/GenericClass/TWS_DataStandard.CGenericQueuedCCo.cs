namespace Telvirex.TWS.GenericClass {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CGenericQueuedCCo : object, System.ComponentModel.INotifyPropertyChanged {
        
        private CGenericQueueConnection m_QueueConnectionsField;
        
        private string m_ccoIdField;
        
        private RaldaNo.ECCoState m_ccoStateField;
        
        private RaldaNo.ECCoType m_ccoTypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public CGenericQueueConnection m_QueueConnections {
            get {
                return this.m_QueueConnectionsField;
            }
            set {
                if ((object.ReferenceEquals(this.m_QueueConnectionsField, value) != true)) {
                    this.m_QueueConnectionsField = value;
                    this.RaisePropertyChanged("m_QueueConnections");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string m_ccoId {
            get {
                return this.m_ccoIdField;
            }
            set {
                if ((object.ReferenceEquals(this.m_ccoIdField, value) != true)) {
                    this.m_ccoIdField = value;
                    this.RaisePropertyChanged("m_ccoId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public RaldaNo.ECCoState m_ccoState {
            get {
                return this.m_ccoStateField;
            }
            set {
                if ((this.m_ccoStateField.Equals(value) != true)) {
                    this.m_ccoStateField = value;
                    this.RaisePropertyChanged("m_ccoState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public RaldaNo.ECCoType m_ccoType {
            get {
                return this.m_ccoTypeField;
            }
            set {
                if ((this.m_ccoTypeField.Equals(value) != true)) {
                    this.m_ccoTypeField = value;
                    this.RaisePropertyChanged("m_ccoType");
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
