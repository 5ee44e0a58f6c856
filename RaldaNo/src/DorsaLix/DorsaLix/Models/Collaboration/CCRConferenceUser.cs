/*
 * Holds conference participants: CConferenceUser carries one person's identity, role flags and
 * display fields, and UCCRoomHub pairs a common id and room id with private string-keyed
 * concurrent tables.
 */
using System.Collections.Concurrent;
using RaldaNo;

namespace DorsaLix.DorsaLix.Models.Collaboration
{
    public class UCCRoomHub
    {
        private ConcurrentDictionary<string, string> ids;
        public string         commonId;
        public string         roomId;
        private ConcurrentDictionary<string, CConferenceUser> conferenceUsers;
    }

    public class CConferenceUser
    {
        public string PersonGuid { get; set; }
        public bool IsMaster { get; set; }
        public bool IsUser { get; set; }
        public string Picture { get; set; }
        public string Company { get; set; }
        public string DisplayName { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }

        /// <summary>
        /// Copies only PersonGuid from the contact; every other field keeps its value, and a null
        /// contact throws NullReferenceException.
        /// </summary>
        public void SetContact(CContact contact)
        {
            PersonGuid = contact.PersonGuid;
        }
    }
}
