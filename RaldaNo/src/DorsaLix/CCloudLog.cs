/*
 * Records one API call in the TWS_CLOUD database: which API and method, which cloud user and
 * container, when, and a payload.
 */
using MongoDB.Bson.Serialization.Attributes;
using System;
using RaldaNo;

namespace DorsaLix
{

    [CTargetDatabase(EDorsaLix.TWS_CLOUD)]
    [BsonIgnoreExtraElements]
    public class CCloudLog
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        public string Guid { get; set; }
        public string Api { get; set; }
        public string ApiMethod { get; set; }
        public string CloudUserEmail { get; set; }
        public string CloudUserGuid { get; set; }
        public string ContainerGuid { get; set; }
        public DateTime When { get; set; }
        /// <summary>
        /// Typed as object, so each entry can carry a payload of any shape.
        /// </summary>
        public object Data { get; set; }
    }
}
