/*
 * Stores one reachability check in TWS_CLOUD: when it was taken and whether the target was found
 * reachable.
 */
using MongoDB.Bson.Serialization.Attributes;
using System;
using RaldaNo;

namespace DorsaLix
{
    [CTargetDatabase(EDorsaLix.TWS_CLOUD)]
    [BsonIgnoreExtraElements]
    public class CCloudReachable
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        public string Guid { get; set; }
        public DateTime Date { get; set; }
        public bool Reachable { get; set; }
    }
}
