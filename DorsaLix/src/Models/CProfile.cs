using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// A presence profile of a user: the rules it switches on and the outgoing number it sets.
    /// </summary>
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CProfile
    {
        /// <summary>
        /// The id is filled in by CGuidGenerator on insert when empty.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public string UserGuid { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public EPresenceType Type { get; set; }

        [DataMember]
        public bool IsDefault { get; set; }

        [DataMember]
        public string OutNumber { get; set; }

        /// <summary>
        /// The number the profile answers on (030 keeps it in step with the user's device number).
        /// </summary>
        [DataMember]
        public string AnswerNumber { get; set; }

        [DataMember]
        public string OutSet { get; set; }

        [DataMember]
        public List<string> RulesGuids { get; set; }

        [DataMember]
        public List<CRule> Rules { get; set; }

        [DataMember]
        public List<CRule> RulesDisabled { get; set; }
    }
}
