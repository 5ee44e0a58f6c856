using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// What a rule does with a call: the action (an EActionType value, e.g. DEVIATION) and the forward type.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CRuleForward
    {
        [DataMember]
        public int Action { get; set; }

        [DataMember]
        public EForwardType ForwardType { get; set; }
    }
}
