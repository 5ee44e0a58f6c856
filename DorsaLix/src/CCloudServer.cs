/*
 * Describes a server record: its name, protocol, address, billing server, last contact time and a
 * file key id, stored in MongoDB.
 */
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// The class derives from CPaymentContact, so the driver stores the inherited mapped members in
    /// the same document as these.
    /// </summary>
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.CLOUD_ORDER)]
    [DataContract]
    public class CCloudServer : CPaymentContact
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public string ServerName { get; set; }
        
        [DataMember]
        public string Protocol { get; set; }

        [DataMember]
        public string ServerIP { get; set; }
        
        [DataMember]
        public string BillingServer { get; set; }

        /// <summary>
        /// LastSignOfLife is DateTime.MinValue until first set, and the driver stores it as UTC.
        /// </summary>
        [DataMember]
        public DateTime LastSignOfLife { get; set; }

        [DataMember]
        public string FileKeyId { get; set; }
   }
}
