using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// Session token given to a user at login; its Guid is passed to every later call.
    /// </summary>
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CToken
    {
        /// <summary>
        /// The id is filled in by CGuidGenerator on insert when empty.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public string DomainGuid { get; set; }

        [DataMember]
        public string UserGuid { get; set; }

        [DataMember]
        public string Username { get; set; }

        /// <summary>
        /// Numbers of the user's devices, copied from the user at login.
        /// </summary>
        [DataMember]
        public string[] Devices { get; set; }

        [DataMember]
        public DateTime DeliveryTime { get; set; }
    }
}
