using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// A phone line (extension) on a PBX link, with what is needed to monitor it or run it as a softphone.
    /// </summary>
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CDevice
    {
        /// <summary>
        /// The id is filled in by CGuidGenerator on insert when empty.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public string DomainGuid { get; set; }

        [DataMember]
        public string PbxLinkGuid { get; set; }

        [DataMember]
        public string PbxDomain { get; set; }

        [DataMember]
        public string Pass { get; set; }

        [DataMember]
        public EProtocol Protocole { get; set; }

        [DataMember]
        public EMediaProtocol MediaProtocole { get; set; }

        [DataMember]
        public CSipConfiguration SipConfiguration { get; set; }

        [DataMember]
        public int Type { get; set; }

        [DataMember]
        public int Cco { get; set; }

        [DataMember]
        public string Ip { get; set; }

        /// <summary>
        /// Kind of object the device is attached to (UNDEFINED when none).
        /// </summary>
        [DataMember]
        public EGuidType Parent { get; set; }

        [DataMember]
        public bool IsSoftphoneNotSupervised { get; set; }

        [DataMember]
        public bool IsOneNumber { get; set; }

        [DataMember]
        public bool AutoStart { get; set; }

        [DataMember]
        public string AdminUsername { get; set; }

        [DataMember]
        public string AdminPassword { get; set; }
    }
}
