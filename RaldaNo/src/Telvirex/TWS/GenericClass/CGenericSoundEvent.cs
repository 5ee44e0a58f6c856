using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using RaldaNo;

namespace Telvirex.TWS.GenericClass {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CGenericSoundEvent : INotifyPropertyChanged {
        
        private ERingTone waveToneField;
        
        
        [DataMember(IsRequired=true)]
        public ERingTone waveTone {
            get {
                return this.waveToneField;
            }
            set {
                if ((this.waveToneField.Equals(value) != true)) {
                    this.waveToneField = value;
                    this.RaisePropertyChanged("waveTone");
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
