namespace Telvirex.TWS.GenericClass {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CGenericQueueConnection : object, System.ComponentModel.INotifyPropertyChanged {
        
        private CGenericUser genericForwardedUserField;
        
        private CGenericUser genericLastRedirectedUserField;
        
        private CGenericUser m_UsersField;
        
        private string m_callLogIdField;
        
        private string m_connectionIdField;
        
        private RaldaNo.EStateReason m_currentReasonField;
        
        private RaldaNo.EConnectionState m_currentStateField;
        
        private string m_deviceNumberField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public CGenericUser genericForwardedUser {
            get {
                return this.genericForwardedUserField;
            }
            set {
                if ((object.ReferenceEquals(this.genericForwardedUserField, value) != true)) {
                    this.genericForwardedUserField = value;
                    this.RaisePropertyChanged("genericForwardedUser");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public CGenericUser genericLastRedirectedUser {
            get {
                return this.genericLastRedirectedUserField;
            }
            set {
                if ((object.ReferenceEquals(this.genericLastRedirectedUserField, value) != true)) {
                    this.genericLastRedirectedUserField = value;
                    this.RaisePropertyChanged("genericLastRedirectedUser");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public CGenericUser m_Users {
            get {
                return this.m_UsersField;
            }
            set {
                if ((object.ReferenceEquals(this.m_UsersField, value) != true)) {
                    this.m_UsersField = value;
                    this.RaisePropertyChanged("m_Users");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string m_callLogId {
            get {
                return this.m_callLogIdField;
            }
            set {
                if ((object.ReferenceEquals(this.m_callLogIdField, value) != true)) {
                    this.m_callLogIdField = value;
                    this.RaisePropertyChanged("m_callLogId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string m_connectionId {
            get {
                return this.m_connectionIdField;
            }
            set {
                if ((object.ReferenceEquals(this.m_connectionIdField, value) != true)) {
                    this.m_connectionIdField = value;
                    this.RaisePropertyChanged("m_connectionId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public RaldaNo.EStateReason m_currentReason {
            get {
                return this.m_currentReasonField;
            }
            set {
                if ((this.m_currentReasonField.Equals(value) != true)) {
                    this.m_currentReasonField = value;
                    this.RaisePropertyChanged("m_currentReason");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public RaldaNo.EConnectionState m_currentState {
            get {
                return this.m_currentStateField;
            }
            set {
                if ((this.m_currentStateField.Equals(value) != true)) {
                    this.m_currentStateField = value;
                    this.RaisePropertyChanged("m_currentState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string m_deviceNumber {
            get {
                return this.m_deviceNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.m_deviceNumberField, value) != true)) {
                    this.m_deviceNumberField = value;
                    this.RaisePropertyChanged("m_deviceNumber");
                }
            }
        }
        
        public CGenericQueueConnection(ref CGenericConnection genericConnection) {
            this.m_connectionId = genericConnection.m_connectionId;
            this.m_currentState = genericConnection.m_currentState;
            this.m_currentReason = genericConnection.m_currentReason;
            this.m_deviceNumber = genericConnection.m_deviceNumber;
            this.m_callLogId = genericConnection.m_callLogId;
            if ((genericConnection.m_Users[0] != null)) {
                genericConnection.m_QueueUsers = genericConnection.m_Users[0];
            }
            this.m_Users = genericConnection.m_QueueUsers;
            this.genericLastRedirectedUser = genericConnection.genericLastRedirectedUser;
            this.genericForwardedUser = genericConnection.genericForwardedUser;
        }
        
        public CGenericQueueConnection() {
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
