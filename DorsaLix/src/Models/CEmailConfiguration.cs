using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// How the e-mails of one application of a domain are made: sender, subject, and the body
    /// template file found under WebRoot / WebDirectory.
    /// </summary>
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CEmailConfiguration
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
        public string From { get; set; }

        [DataMember]
        public string Subject { get; set; }

        [DataMember]
        public string BodyFileName { get; set; }

        [DataMember]
        public string WebRoot { get; set; }

        [DataMember]
        public string WebDirectory { get; set; }
    }
}
