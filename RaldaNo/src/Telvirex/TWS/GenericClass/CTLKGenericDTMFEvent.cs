using System.Runtime.Serialization;

namespace Telvirex.TWS.GenericClass {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CTLKGenericDTMFEvent : CTLKGenericEvent {
        
        private CGenericDTMFEvent genericDTMFField;
        
        [DataMember(IsRequired=true)]
        public CGenericDTMFEvent genericDTMF {
            get {
                return this.genericDTMFField;
            }
            set {
                if ((object.ReferenceEquals(this.genericDTMFField, value) != true)) {
                    this.genericDTMFField = value;
                    this.RaisePropertyChanged("genericDTMF");
                }
            }
        }
    }
}
