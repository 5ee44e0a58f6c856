namespace Telvirex.TWS.GenericClass {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CGenericMediaDeviceEvent : object, System.ComponentModel.INotifyPropertyChanged {
        
        private CGenericCCo _ccoField;
        
        private RaldaNo.EGenericConferenceEvent _confEventField;
        
        private string _conferenceIdField;
        
        private RaldaNo.EConnectionState _connectionStateField;
        
        private string _deviceField;
        
        private RaldaNo.ECCoState _deviceStateField;
        
        private string _dtmfEventField;
        
        private RaldaNo.EGenericMediaDeviceEventType _eventTypeField;
        
        private string _fileNameField;
        
        private bool _isConferencePrivateField;
        
        private int _numberOfAllChannelsField;
        
        private int _numberOfFreeChannelsField;
        
        private int _numberOfReservedChannelsField;
        
        private int _recordDurationField;
        
        private bool _successField;
        
        private RaldaNo.EGenericVoiceEvent _voiceEventField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CGenericCCo _cco {
            get {
                return this._ccoField;
            }
            set {
                if ((object.ReferenceEquals(this._ccoField, value) != true)) {
                    this._ccoField = value;
                    this.RaisePropertyChanged("_cco");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RaldaNo.EGenericConferenceEvent _confEvent {
            get {
                return this._confEventField;
            }
            set {
                if ((this._confEventField.Equals(value) != true)) {
                    this._confEventField = value;
                    this.RaisePropertyChanged("_confEvent");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string _conferenceId {
            get {
                return this._conferenceIdField;
            }
            set {
                if ((object.ReferenceEquals(this._conferenceIdField, value) != true)) {
                    this._conferenceIdField = value;
                    this.RaisePropertyChanged("_conferenceId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RaldaNo.EConnectionState _connectionState {
            get {
                return this._connectionStateField;
            }
            set {
                if ((this._connectionStateField.Equals(value) != true)) {
                    this._connectionStateField = value;
                    this.RaisePropertyChanged("_connectionState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string _device {
            get {
                return this._deviceField;
            }
            set {
                if ((object.ReferenceEquals(this._deviceField, value) != true)) {
                    this._deviceField = value;
                    this.RaisePropertyChanged("_device");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RaldaNo.ECCoState _deviceState {
            get {
                return this._deviceStateField;
            }
            set {
                if ((this._deviceStateField.Equals(value) != true)) {
                    this._deviceStateField = value;
                    this.RaisePropertyChanged("_deviceState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string _dtmfEvent {
            get {
                return this._dtmfEventField;
            }
            set {
                if ((object.ReferenceEquals(this._dtmfEventField, value) != true)) {
                    this._dtmfEventField = value;
                    this.RaisePropertyChanged("_dtmfEvent");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RaldaNo.EGenericMediaDeviceEventType _eventType {
            get {
                return this._eventTypeField;
            }
            set {
                if ((this._eventTypeField.Equals(value) != true)) {
                    this._eventTypeField = value;
                    this.RaisePropertyChanged("_eventType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string _fileName {
            get {
                return this._fileNameField;
            }
            set {
                if ((object.ReferenceEquals(this._fileNameField, value) != true)) {
                    this._fileNameField = value;
                    this.RaisePropertyChanged("_fileName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool _isConferencePrivate {
            get {
                return this._isConferencePrivateField;
            }
            set {
                if ((this._isConferencePrivateField.Equals(value) != true)) {
                    this._isConferencePrivateField = value;
                    this.RaisePropertyChanged("_isConferencePrivate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int _numberOfAllChannels {
            get {
                return this._numberOfAllChannelsField;
            }
            set {
                if ((this._numberOfAllChannelsField.Equals(value) != true)) {
                    this._numberOfAllChannelsField = value;
                    this.RaisePropertyChanged("_numberOfAllChannels");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int _numberOfFreeChannels {
            get {
                return this._numberOfFreeChannelsField;
            }
            set {
                if ((this._numberOfFreeChannelsField.Equals(value) != true)) {
                    this._numberOfFreeChannelsField = value;
                    this.RaisePropertyChanged("_numberOfFreeChannels");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int _numberOfReservedChannels {
            get {
                return this._numberOfReservedChannelsField;
            }
            set {
                if ((this._numberOfReservedChannelsField.Equals(value) != true)) {
                    this._numberOfReservedChannelsField = value;
                    this.RaisePropertyChanged("_numberOfReservedChannels");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int _recordDuration {
            get {
                return this._recordDurationField;
            }
            set {
                if ((this._recordDurationField.Equals(value) != true)) {
                    this._recordDurationField = value;
                    this.RaisePropertyChanged("_recordDuration");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool _success {
            get {
                return this._successField;
            }
            set {
                if ((this._successField.Equals(value) != true)) {
                    this._successField = value;
                    this.RaisePropertyChanged("_success");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RaldaNo.EGenericVoiceEvent _voiceEvent {
            get {
                return this._voiceEventField;
            }
            set {
                if ((this._voiceEventField.Equals(value) != true)) {
                    this._voiceEventField = value;
                    this.RaisePropertyChanged("_voiceEvent");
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
