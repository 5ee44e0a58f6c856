using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// A sound file (announcement, music on hold...) kept by the server and played by the PBX connectors.
    /// </summary>
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CMediaFile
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
        public string Path { get; set; }

        [DataMember]
        public string URL { get; set; }

        /// <summary>
        /// Folder the file at Path stands in (the cleaning service removes the file only when both exist).
        /// </summary>
        [DataMember]
        public string Directory { get; set; }

        [DataMember]
        public int Duration { get; set; }

        [DataMember]
        public EMediaTWSType MediaType { get; set; }

        [DataMember]
        public string MediaReferenceGuid { get; set; }

        [DataMember]
        public string ApplicationGuid { get; set; }

        [DataMember]
        public string OwnerGuid { get; set; }

        [DataMember]
        public string State { get; set; }

        [DataMember]
        public bool IsOnline { get; set; }

        [DataMember]
        public DateTime DateStart { get; set; }

        [DataMember]
        public DateTime DateEnd { get; set; }
    }
}
