namespace Telvirex.TWS.GenericClass {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CGenericMediaConferenceEvent : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string conferenceIdField;
        
        private RaldaNo.EConnectionState connectionStateField;
        
        private RaldaNo.ECCoState deviceStateField;
        
        private bool isInConferenceField;
        
        private bool isTheActiveTalkerField;
        
        private CGenericMediaDeviceEvent mediaDeviceEventField;
        
        private string mediaSessionIdField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string conferenceId {
            get {
                return this.conferenceIdField;
            }
            set {
                if ((object.ReferenceEquals(this.conferenceIdField, value) != true)) {
                    this.conferenceIdField = value;
                    this.RaisePropertyChanged("conferenceId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RaldaNo.EConnectionState connectionState {
            get {
                return this.connectionStateField;
            }
            set {
                if ((this.connectionStateField.Equals(value) != true)) {
                    this.connectionStateField = value;
                    this.RaisePropertyChanged("connectionState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RaldaNo.ECCoState deviceState {
            get {
                return this.deviceStateField;
            }
            set {
                if ((this.deviceStateField.Equals(value) != true)) {
                    this.deviceStateField = value;
                    this.RaisePropertyChanged("deviceState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isInConference {
            get {
                return this.isInConferenceField;
            }
            set {
                if ((this.isInConferenceField.Equals(value) != true)) {
                    this.isInConferenceField = value;
                    this.RaisePropertyChanged("isInConference");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isTheActiveTalker {
            get {
                return this.isTheActiveTalkerField;
            }
            set {
                if ((this.isTheActiveTalkerField.Equals(value) != true)) {
                    this.isTheActiveTalkerField = value;
                    this.RaisePropertyChanged("isTheActiveTalker");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CGenericMediaDeviceEvent mediaDeviceEvent {
            get {
                return this.mediaDeviceEventField;
            }
            set {
                if ((object.ReferenceEquals(this.mediaDeviceEventField, value) != true)) {
                    this.mediaDeviceEventField = value;
                    this.RaisePropertyChanged("mediaDeviceEvent");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string mediaSessionId {
            get {
                return this.mediaSessionIdField;
            }
            set {
                if ((object.ReferenceEquals(this.mediaSessionIdField, value) != true)) {
                    this.mediaSessionIdField = value;
                    this.RaisePropertyChanged("mediaSessionId");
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
