using System.Runtime.Serialization;

namespace Telvirex.TWS.GenericClass {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CTLKCallEvent : CTLKGenericEvent {
        
        private CGenericCCo[] genericCCOsField;
        
        [DataMember(IsRequired=true)]
        public CGenericCCo[] genericCCOs {
            get {
                return this.genericCCOsField;
            }
            set {
                if ((object.ReferenceEquals(this.genericCCOsField, value) != true)) {
                    this.genericCCOsField = value;
                    this.RaisePropertyChanged("genericCCOs");
                }
            }
        }
    }
}
