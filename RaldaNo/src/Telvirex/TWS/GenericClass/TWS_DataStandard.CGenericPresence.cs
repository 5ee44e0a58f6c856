namespace Telvirex.TWS.GenericClass {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CGenericPresence : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string ContactGuidField;
        
        private string GuidField;
        
        private bool IsPrivateField;
        
        private string ObjectGuidField;
        
        private RaldaNo.EPresenceType PresenceTypeField;
        
        private string StatusField;
        
        private string StatusBusyField;
        
        private string SummaryField;
        
        private System.DateTime TimeEndField;
        
        private System.DateTime TimeStartField;
        
        private string UidField;
        
        private string UpdatedField;
        
        private string UserPresenceGuidField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContactGuid {
            get {
                return this.ContactGuidField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactGuidField, value) != true)) {
                    this.ContactGuidField = value;
                    this.RaisePropertyChanged("ContactGuid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Guid {
            get {
                return this.GuidField;
            }
            set {
                if ((object.ReferenceEquals(this.GuidField, value) != true)) {
                    this.GuidField = value;
                    this.RaisePropertyChanged("Guid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsPrivate {
            get {
                return this.IsPrivateField;
            }
            set {
                if ((this.IsPrivateField.Equals(value) != true)) {
                    this.IsPrivateField = value;
                    this.RaisePropertyChanged("IsPrivate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ObjectGuid {
            get {
                return this.ObjectGuidField;
            }
            set {
                if ((object.ReferenceEquals(this.ObjectGuidField, value) != true)) {
                    this.ObjectGuidField = value;
                    this.RaisePropertyChanged("ObjectGuid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RaldaNo.EPresenceType PresenceType {
            get {
                return this.PresenceTypeField;
            }
            set {
                if ((this.PresenceTypeField.Equals(value) != true)) {
                    this.PresenceTypeField = value;
                    this.RaisePropertyChanged("PresenceType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Status {
            get {
                return this.StatusField;
            }
            set {
                if ((object.ReferenceEquals(this.StatusField, value) != true)) {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StatusBusy {
            get {
                return this.StatusBusyField;
            }
            set {
                if ((object.ReferenceEquals(this.StatusBusyField, value) != true)) {
                    this.StatusBusyField = value;
                    this.RaisePropertyChanged("StatusBusy");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Summary {
            get {
                return this.SummaryField;
            }
            set {
                if ((object.ReferenceEquals(this.SummaryField, value) != true)) {
                    this.SummaryField = value;
                    this.RaisePropertyChanged("Summary");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TimeEnd {
            get {
                return this.TimeEndField;
            }
            set {
                if ((this.TimeEndField.Equals(value) != true)) {
                    this.TimeEndField = value;
                    this.RaisePropertyChanged("TimeEnd");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TimeStart {
            get {
                return this.TimeStartField;
            }
            set {
                if ((this.TimeStartField.Equals(value) != true)) {
                    this.TimeStartField = value;
                    this.RaisePropertyChanged("TimeStart");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Uid {
            get {
                return this.UidField;
            }
            set {
                if ((object.ReferenceEquals(this.UidField, value) != true)) {
                    this.UidField = value;
                    this.RaisePropertyChanged("Uid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Updated {
            get {
                return this.UpdatedField;
            }
            set {
                if ((object.ReferenceEquals(this.UpdatedField, value) != true)) {
                    this.UpdatedField = value;
                    this.RaisePropertyChanged("Updated");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserPresenceGuid {
            get {
                return this.UserPresenceGuidField;
            }
            set {
                if ((object.ReferenceEquals(this.UserPresenceGuidField, value) != true)) {
                    this.UserPresenceGuidField = value;
                    this.RaisePropertyChanged("UserPresenceGuid");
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
