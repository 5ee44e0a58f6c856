/*
 * Stores a user account provisioned in a domain and company in TWS_CLOUD, with credentials,
 * creation date and a set of product flags.
 */
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
    [CTargetDatabase(EDorsaLix.TWS_CLOUD)]
    [BsonIgnoreExtraElements]
    public class CCloudTwsUser
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string Username { get; set; }
        [DataMember]
        public string Firstname { get; set; }
        [DataMember]
        public string Lastname { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public string DomainGuid { get; set; }
        [DataMember]
        public string CompanyGuid { get; set; }
        [DataMember]
        public bool IsSoftphone { get; set; }
        [DataMember]
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// These flags are independent booleans; nothing in this class stops several being true at
        /// once or requires any of them.
        /// </summary>
        [DataMember]
        public bool IsTwsInviteSent { get; set; }
        [DataMember]
        public bool IsTwsCaller { get; set; }
        [DataMember]
        public bool IsTwsCallerPlus { get; set; }
        [DataMember]
        public bool IsTwsSmartAttendant { get; set; }
        [DataMember]
        public bool IsTwsRuntime { get; set; }
        [DataMember]
        public bool IsTwsForSkype { get; set; }

        /// <summary>
        /// ToDelete only marks the record; the class itself removes nothing.
        /// </summary>
        [DataMember]
        public bool ToDelete { get; set; }
    }
}
