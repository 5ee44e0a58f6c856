/*
 * Maps a cloud container document in the database marked TWS_CLOUD, grouping companies and domains
 * by guid under one server name.
 */
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{

    [CTargetDatabase(EDorsaLix.TWS_CLOUD)]
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CCloudContainer
    {
        /// <summary>
        /// Guid is the document _id; when it is empty on insert the MongoDB driver fills it through
        /// CGuidGenerator.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string TwsServer { get; set; }
        [DataMember]
        public string[] CompaniesGuids { get; set; }
        [DataMember]
        public string[] DomainsGuids { get; set; }
        [DataMember]
        public DateTime CreateOn { get; set; }
    }
}
