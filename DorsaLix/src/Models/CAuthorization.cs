using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// A right: "who" (a user, group...) may use "what" (an application, a directory, a rule...).
    /// Each side carries its type and its domain.
    /// </summary>
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CAuthorization
    {
        /// <summary>
        /// The id is filled in by CGuidGenerator on insert when empty.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public string GuidWho { get; set; }

        [DataMember]
        public EGuidType GuidWhoType { get; set; }

        [DataMember]
        public string GuidWhoDomainGuid { get; set; }

        [DataMember]
        public string GuidWhat { get; set; }

        [DataMember]
        public EGuidType GuidWhatType { get; set; }

        [DataMember]
        public string GuidWhatDomainGuid { get; set; }
    }
}
