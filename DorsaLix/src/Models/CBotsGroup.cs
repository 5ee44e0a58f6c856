using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// The devices (channels) an application of a domain uses for its automatic calls, and the
    /// audio codec they use.
    /// </summary>
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CBotsGroup
    {
        /// <summary>
        /// The id is filled in by CGuidGenerator on insert when empty.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public string DomainGuid { get; set; }

        /// <summary>
        /// One of the CTwsApplicationsGuids.
        /// </summary>
        [DataMember]
        public string ApplicationGuid { get; set; }

        [DataMember]
        public ECodec Codec { get; set; }

        [DataMember]
        public List<CDevice> Devices { get; set; }
    }
}
