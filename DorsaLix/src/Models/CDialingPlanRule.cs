using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// One rule of a dialing plan: a number matching Pattern is rewritten with Value. Pattern and
    /// Value may hold the words InternationalPrefix, LocalCountryPrefix and ExternalPrefix, which
    /// are replaced by the plan's values.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CDialingPlanRule
    {
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Rules are tried from the lowest value upward.
        /// </summary>
        [DataMember]
        public int Priority { get; set; }

        /// <summary>
        /// A pattern in square brackets is a regular expression; any other is a literal prefix.
        /// </summary>
        [DataMember]
        public string Pattern { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public EDialingPlanRuleDirection Direction { get; set; }

        [DataMember]
        public EDialingPlanRuleType Type { get; set; }
    }
}
