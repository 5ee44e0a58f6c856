using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// A call script of an application of a domain, started on EventName; scripts are ordered by
    /// Priority.
    /// </summary>
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CScript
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
        public string Name { get; set; }

        [DataMember]
        public EScriptStartEvent EventName { get; set; }

        [DataMember]
        public int Priority { get; set; }

        [DataMember]
        public EScriptType Type { get; set; }
    }
}
