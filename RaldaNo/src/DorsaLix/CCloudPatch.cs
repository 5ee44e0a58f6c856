/*
 * Records a named patch in the TWS_CLOUD database, with a flag for whether it is applied and the
 * date it was applied.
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
    public class CCloudPatch
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public bool Apply { get; set; }
        /// <summary>
        /// A DateTime value, so it holds default(DateTime) until set.
        /// </summary>
        [DataMember]
        public DateTime ApplyDate { get; set; }
    }
}
