/*
 * Groups the people in a collaboration room under a common id and a numeric room id, and describes
 * each participant.
 */
using System.Collections.Concurrent;
using Telephony.Database;

namespace DorsaLix.Models.Collaboration
{
    public class UCCRoomHub
    {
        /// <summary>
        /// Neither private dictionary is created by the constructor, so both are null until
        /// assigned.
        /// </summary>
        private ConcurrentDictionary<string, string> ids;

        public string commonId;

        public int janusRoomId;
        private ConcurrentDictionary<string, CConferenceUser> conferenceUsers;

        public UCCRoomHub()
        {
            
        }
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
        
        public CConferenceUser()
        {
            
        }
        
        /// <summary>
        /// Copies only PersonGuid from the contact and leaves the other properties unchanged; a
        /// null contact throws NullReferenceException.
        /// </summary>
        public void SetContact(CContact contact)
        {
            PersonGuid=contact.PersonGuid;
        }
    }
}
