using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// An A5000 directory server of a domain (the PBX's own directory), reached at Ip.
    /// </summary>
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CDirectoryServerA5000
    {
        /// <summary>
        /// The id is filled in by CGuidGenerator on insert when empty.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public string DomainGuid { get; set; }

        [DataMember]
        public string Ip { get; set; }
    }
}
