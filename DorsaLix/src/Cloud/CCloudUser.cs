/*
 * Ties a generated document id to a contact record for a cloud user.
 */
using System;
 using System.Runtime.Serialization;
using RaldaNo;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace DorsaLix.Cloud
{
    [CTargetDatabase(EDorsaLix.INTER_API)]
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CCloudUser
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember] public string Guid;
        /// <summary>
        /// Lacking [DataMember], the contact is left out of data-contract output, though as a
        /// public field it is still part of the BSON document.
        /// </summary>
        public CContact contact;

        public CCloudUser()
        {
        }
    }
}
