using System;
using System.Runtime.Serialization;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace DorsaLix
{
    /// <summary>
    /// A contact a rule refers to: by the PersonGuid of the contact (ElementGuid) or, when that is empty, by a value.
    /// When the rules are applied the contact is read from the database and put in RuleContact.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CRuleContact
    {
        /// <summary>
        /// Stored as the 2.x drivers wrote Guids by default.
        /// </summary>
        [BsonGuidRepresentation(GuidRepresentation.CSharpLegacy)]
        [DataMember]
        public Guid ElementGuid { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public CContact RuleContact { get; set; }

        /// <summary>
        /// A contact read for a rule's reference becomes the reference, still pointing at that contact.
        /// No contact gives no reference.
        /// </summary>
        public static implicit operator CRuleContact(CContact contact)
        {
            if (contact == null)
                return null;
            Guid.TryParse(contact.PersonGuid, out Guid elementGuid);
            return new CRuleContact { ElementGuid = elementGuid, RuleContact = contact };
        }
    }
}
