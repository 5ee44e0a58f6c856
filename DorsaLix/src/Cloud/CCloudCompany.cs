/*
 * Describes a cloud customer company: its contact and login details, the servers and domains it
 * uses, its edition and option, and its active period and flag. It is stored as a MongoDB document
 * and exposed through data contracts.
 */
using System;
using System.Collections.Generic;
 using System.Runtime.Serialization;
using RaldaNo;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace DorsaLix.Cloud
{
    [CTargetDatabase(EDorsaLix.INTER_API)]
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CCloudCompany
    {
        private string _email;

        /// <summary>
        /// When Guid is empty on insert, the driver asks CGuidGenerator for a value and uses it as
        /// the document _id.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember] public string Guid;
        [DataMember] public System.Collections.Generic.List<string> TwsDomains;
        [DataMember] public string Name;
        [DataMember] public string Country;
        [DataMember] public string Lastname;
        [DataMember] public string Firstname;
        [DataMember] public string Password;
        [DataMember] public string KamailioServer;
        [DataMember] public string TwsServer;
        [DataMember] public string CloudEdition;
        [DataMember] public string CloudOption;
        /// <summary>
        /// With EmitDefaultValue false, an unset DateTime is left out of data-contract output
        /// instead of being sent as DateTime.MinValue.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]public System.DateTime CreatedOn;
        [DataMember(IsRequired = false, EmitDefaultValue = false)] public System.DateTime EndOn;
        [DataMember] public bool isActive;
        [DataMember] public string Email
        {
            get => _email;
            // The email is stored lowercased so lookups can compare it directly; a null value
            // stays null.
            set => _email = value?.ToLower();
        }

        public CCloudCompany()
        {
        }
    }
}
