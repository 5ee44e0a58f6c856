using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// Dialing plan of a domain (or of one PBX link when GuidPbxLink is set): the prefixes used to
    /// normalize numbers and the rules tried in priority order.
    /// </summary>
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CDialingPlan
    {
        /// <summary>
        /// International prefix given to the plan of a new domain when no other is chosen.
        /// </summary>
        public const string DefaultInternationalPrefix = "00";

        /// <summary>
        /// The id is filled in by CGuidGenerator on insert when empty.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public string DomainGuid { get; set; }

        /// <summary>
        /// Null for the plan of the domain itself.
        /// </summary>
        [DataMember]
        public string GuidPbxLink { get; set; }

        /// <summary>
        /// Numbers up to this length are extensions.
        /// </summary>
        [DataMember]
        public int InternalLength { get; set; }

        /// <summary>
        /// One '#' per internal digit.
        /// </summary>
        [DataMember]
        public string InternalPattern { get; set; }

        /// <summary>
        /// Number of trailing digits kept for reverse lookups.
        /// </summary>
        [DataMember]
        public int InternalReverseLength { get; set; }

        [DataMember]
        public string ExternalPrefix { get; set; }

        [DataMember]
        public string InternationalPrefix { get; set; }

        [DataMember]
        public string LocalCountryPrefix { get; set; }

        /// <summary>
        /// Removed from the front of an outbound number no rule matched.
        /// </summary>
        [DataMember]
        public string Remove { get; set; }

        /// <summary>
        /// Put in front of an outbound number no rule matched.
        /// </summary>
        [DataMember]
        public string Add { get; set; }

        [DataMember]
        public List<CDialingPlanRule> DialingPlanRules { get; set; }
    }
}
