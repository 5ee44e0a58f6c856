using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// Definition of a parameter: name, category, default value and the level it can be set at.
    /// </summary>
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CParameter
    {
        /// <summary>
        /// The id is filled in by CGuidGenerator on insert when empty.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string V4Name { get; set; }

        [DataMember]
        public string Category { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string DefaultValue { get; set; }

        [DataMember]
        public int Level { get; set; }

        [DataMember]
        public EParameterType ParameterType { get; set; }

        [DataMember]
        public string ApplicationGuid { get; set; }

        [DataMember]
        public EInstallType InstallType { get; set; }

        /// <summary>
        /// Guid of the parameter this one is derived from.
        /// </summary>
        [DataMember]
        public string BaseOnGuid { get; set; }
    }
}
