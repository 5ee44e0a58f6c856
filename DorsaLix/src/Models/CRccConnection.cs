using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// A remote call control connection of a domain.
    /// </summary>
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CRccConnection
    {
        /// <summary>
        /// The id is filled in by CGuidGenerator on insert when empty.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public string DomainGuid { get; set; }
    }
}
