using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// Short reference to another object: its guid, what kind it is and a label to show.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CMiniData
    {
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public EGuidType Type { get; set; }
    }
}
