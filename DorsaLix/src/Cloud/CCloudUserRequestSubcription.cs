/*
 * Stores one user's request to subscribe to the cloud service: names, email, domain, three phone
 * numbers and an accepted flag. It is persisted as a MongoDB document and exposed through data
 * contracts.
 */
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix.Cloud
{
    [CTargetDatabase(EDorsaLix.INTER_API)]
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CCloudUserRequestSubcription
    {
        /// <summary>
        /// userGuid serves as the document _id and is generated when empty on insert.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string userGuid { get; set; }
        [DataMember]
        public string lastName { get; set; }
        [DataMember]
        public string firstName { get; set; }
        [DataMember]
        public string email { get; set; }
        [DataMember]
        public string domain { get; set; }
        [DataMember]
        public string professionalNumber { get; set; }
        [DataMember]
        public string mobileNumber { get; set; }
        [DataMember]
        public string privateNumber { get; set; }
        /// <summary>
        /// Defaults to false for a new request.
        /// </summary>
        [DataMember]
        public bool accepted { get; set; }
    }
}
