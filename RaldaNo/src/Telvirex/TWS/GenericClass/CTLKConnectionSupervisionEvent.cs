using System.Runtime.Serialization;

namespace Telvirex.TWS.GenericClass {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CTLKConnectionSupervisionEvent : CTLKGenericEvent {
        
        private CGenericConnectionSupervision genericConnectionSupervisionField;
        
        [DataMember(IsRequired=true)]
        public CGenericConnectionSupervision genericConnectionSupervision {
            get {
                return this.genericConnectionSupervisionField;
            }
            set {
                if ((object.ReferenceEquals(this.genericConnectionSupervisionField, value) != true)) {
                    this.genericConnectionSupervisionField = value;
                    this.RaisePropertyChanged("genericConnectionSupervision");
                }
            }
        }
    }
}
