using System.Collections.Generic;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// What one user (the owner) keeps of his own about a person: the name shown, the default
    /// phone and the contacts lists the person is in. Copied into CContact.PersonalInfos when the
    /// owner reads the person.
    /// </summary>
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    public class CPersonalContact
    {
        /// <summary>
        /// The id is filled in by CGuidGenerator on insert when empty.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        public string Guid { get; set; }

        public string OwnerGuid { get; set; }

        public string OwnerDomainGuid { get; set; }

        public string PersonGuid { get; set; }

        /// <summary>
        /// Set only when the person is a user.
        /// </summary>
        public string UserGuid { get; set; }

        public string Firstname { get; set; }

        public string Lastname { get; set; }

        public string Company { get; set; }

        public string DisplayName { get; set; }

        /// <summary>
        /// Key of the phone the owner calls the person on by default.
        /// </summary>
        public string DefaultPhone { get; set; }

        public List<string> ContactsListsGuids { get; set; }
    }
}
