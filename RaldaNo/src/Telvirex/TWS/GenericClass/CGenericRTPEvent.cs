using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using RaldaNo;

namespace Telvirex.TWS.GenericClass {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CGenericRTPEvent : INotifyPropertyChanged {
        
        private string distantNetworkField;
        
        private int distantRTCPTsapIdField;
        
        private int distantRTPTsapIdField;
        
        private ERTCPCodecSubType distantcodecSubTypeField;
        
        private ERTCPCodecType distantcodecTypeField;
        
        private int distantframesLengthField;
        
        private int rtpPayloadTypeField;
        
        private EVOCommand voCommandField;
        
        [DataMember(IsRequired=true)]
        public string distantNetwork {
            get {
                return this.distantNetworkField;
            }
            set {
                if ((object.ReferenceEquals(this.distantNetworkField, value) != true)) {
                    this.distantNetworkField = value;
                    this.RaisePropertyChanged("distantNetwork");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public int distantRTCPTsapId {
            get {
                return this.distantRTCPTsapIdField;
            }
            set {
                if ((this.distantRTCPTsapIdField.Equals(value) != true)) {
                    this.distantRTCPTsapIdField = value;
                    this.RaisePropertyChanged("distantRTCPTsapId");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public int distantRTPTsapId {
            get {
                return this.distantRTPTsapIdField;
            }
            set {
                if ((this.distantRTPTsapIdField.Equals(value) != true)) {
                    this.distantRTPTsapIdField = value;
                    this.RaisePropertyChanged("distantRTPTsapId");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public ERTCPCodecSubType distantcodecSubType {
            get {
                return this.distantcodecSubTypeField;
            }
            set {
                if ((this.distantcodecSubTypeField.Equals(value) != true)) {
                    this.distantcodecSubTypeField = value;
                    this.RaisePropertyChanged("distantcodecSubType");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public ERTCPCodecType distantcodecType {
            get {
                return this.distantcodecTypeField;
            }
            set {
                if ((this.distantcodecTypeField.Equals(value) != true)) {
                    this.distantcodecTypeField = value;
                    this.RaisePropertyChanged("distantcodecType");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public int distantframesLength {
            get {
                return this.distantframesLengthField;
            }
            set {
                if ((this.distantframesLengthField.Equals(value) != true)) {
                    this.distantframesLengthField = value;
                    this.RaisePropertyChanged("distantframesLength");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public int rtpPayloadType {
            get {
                return this.rtpPayloadTypeField;
            }
            set {
                if ((this.rtpPayloadTypeField.Equals(value) != true)) {
                    this.rtpPayloadTypeField = value;
                    this.RaisePropertyChanged("rtpPayloadType");
                }
            }
        }
        
        [DataMember(IsRequired=true)]
        public EVOCommand voCommand {
            get {
                return this.voCommandField;
            }
            set {
                if ((this.voCommandField.Equals(value) != true)) {
                    this.voCommandField = value;
                    this.RaisePropertyChanged("voCommand");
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

        public CGenericRTPEvent() {
        }

        public CGenericRTPEvent(RaldaNo.EVOCommand _voCommand, string _distantNetwork, int _distantRTPTsapId, int _distantRTCPTsapId, RaldaNo.ERTCPCodecType _distantcodecType, RaldaNo.ERTCPCodecSubType _distantcodecSubType, int _distantframesLength) {
            this.voCommand = _voCommand;
            this.distantNetwork = _distantNetwork;
            this.distantRTPTsapId = _distantRTPTsapId;
            this.distantRTCPTsapId = _distantRTCPTsapId;
            this.distantcodecType = _distantcodecType;
            this.distantcodecSubType = _distantcodecSubType;
            this.distantframesLength = _distantframesLength;
        }

        public void setFromVTIVoiceOrder(int _voCommand, string _distantNetwork, int _distantRTPTsapId, int _distantRTCPTsapId, int _distantcodecType, int _distantcodecSubType, int _distantframesNumber, int _payLoadType) {
            if ((_voCommand == 0)) {
                this.voCommand = RaldaNo.EVOCommand.start;
            }
            else {
                this.voCommand = RaldaNo.EVOCommand.stop;
            }
            this.distantNetwork = _distantNetwork;
            this.distantRTPTsapId = _distantRTPTsapId;
            this.distantRTCPTsapId = _distantRTCPTsapId;
            this.rtpPayloadType = _payLoadType;
            switch (_distantcodecType) {
                case 0:
                    this.distantcodecType = RaldaNo.ERTCPCodecType.G711;
                    if ((_distantcodecSubType == 18)) {
                        this.distantcodecSubType = RaldaNo.ERTCPCodecSubType.Mu;
                    }
                    else {
                        if ((_distantcodecSubType == 17)) {
                            this.distantcodecSubType = RaldaNo.ERTCPCodecSubType.A;
                        }
                        else {
                            this.distantcodecSubType = RaldaNo.ERTCPCodecSubType.NONE;
                        }
                    }
                    this.distantframesLength = _distantframesNumber;
                    break;
                case 1:
                    this.distantcodecType = RaldaNo.ERTCPCodecType.G723;
                    this.distantcodecSubType = RaldaNo.ERTCPCodecSubType.NONE;
                    this.distantframesLength = (_distantframesNumber * 30);
                    break;
                case 2:
                    this.distantcodecType = RaldaNo.ERTCPCodecType.G729;
                    this.distantframesLength = (_distantframesNumber * 10);
                    break;
                default:
                    break;
            }
        }

        public override string ToString() {
            return string.Format("voCommand: {0}, distantnetwork: {1}, distantRTPPort: {2}, codecType: {3}, codecSubtype: {4}, framesLength: {5}", this.voCommand.ToString(), this.distantNetwork, this.distantRTPTsapId, this.distantcodecType.ToString(), this.distantcodecSubType.ToString(), this.distantframesLength);
        }
    }
}
