/*
 * One named setting for an application, with its current value, its default value, a category and
 * a type. All of these are held as strings and stored as a MongoDB document.
 */
using System;
using RaldaNo;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System.Runtime.Serialization;

namespace DorsaLix.Models.Cloud
{
    [CTargetDatabase(EDorsaLix.INTER_API)]
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CCloudParameter
    {
        /// <summary>
        /// Unlike the other models, Guid has no BsonId attribute or generator, so it is an ordinary
        /// string that callers must fill in.
        /// </summary>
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
        public CCloudParameter()
        { }
    }
}
