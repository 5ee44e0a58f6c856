/*
 * Records one call relation from a guid and number to another guid and number, with a count of
 * transfers. Guid alone lacks a DataMember attribute.
 */
using System;
using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
    public class CRelationCall
    {
        public string Guid { get; set; }

        [DataMember]
        public string FromGuid { get; set; }
        [DataMember]
        public string FromNumber { get; set; }
        [DataMember]
        public string ToGuid { get; set; }
        [DataMember]
        public string ToNumber { get; set; }
        [DataMember]
        public int TransferCount { get; set; }

    }
}
