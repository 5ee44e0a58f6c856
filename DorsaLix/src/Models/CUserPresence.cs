using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// A custom presence of a user: a TWS presence status (its name) with the user's own message.
    /// </summary>
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CUserPresence
    {
        /// <summary>
        /// The id is filled in by CGuidGenerator on insert when empty.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public string UserGuid { get; set; }

        /// <summary>
        /// Name of the presence status, e.g. as given by EPresenceTwsStatus.ToString().
        /// </summary>
        [DataMember]
        public string Presence { get; set; }

        [DataMember]
        public string Message { get; set; }
    }
}
