/*
 * Describes one named cloud setting, with its value, default value, application short name,
 * category and type, all strings. CTargetDatabase points it at TWS_CLOUD, and
 * BsonIgnoreExtraElements lets MongoDB load stored documents with fields unknown here instead of
 * throwing.
 */
using System.Runtime.Serialization;
using RaldaNo;
using MongoDB.Bson.Serialization.Attributes;

namespace DorsaLix.Models.Cloud
{
    [CTargetDatabase( EDorsaLix.TWS_CLOUD)]
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CCloudParameter
    {
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Value { get; set; }
        [DataMember]
        public string DefaultValue { get; set; }
        [DataMember]
        public string AppShortName { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string Type { get; set; }
    }
}
