using System.Runtime.Serialization;

namespace Telvirex.TWS.GenericClass {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace="http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CTLKPresenceEvent : CTLKGenericEvent {
        
        private CGenericPresence[] genericPresencesField;
        
        [DataMember(IsRequired=true)]
        public CGenericPresence[] genericPresences {
            get {
                return this.genericPresencesField;
            }
            set {
                if ((object.ReferenceEquals(this.genericPresencesField, value) != true)) {
                    this.genericPresencesField = value;
                    this.RaisePropertyChanged("genericPresences");
                }
            }
        }
    }
}
