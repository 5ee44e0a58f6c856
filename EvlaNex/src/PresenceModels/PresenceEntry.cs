using Independentsoft.Webdav.Exchange;
using DorsaLix;

namespace PresenceModels
{
    /// <summary>
    /// Holds what is needed to query one mailbox and to attribute its result to a contact.
    /// </summary>
    internal class PresenceEntry
    {
        Resource _resource;
        string _username;
        string _email;
        CContact _contact;

        /// <summary>
        /// Ressource
        /// </summary>	
        public Resource GetResource()
        {
            return _resource;
        }

        public void SetResource(Resource resource)
        {
            _resource = resource;
        }

        /// <summary>
        /// Identifiant de connexion à la boite mail
        /// </summary>	
        public string GetUsername()
        {
            return _username;
        }

        public void SetUsername(string username)
        {
            _username = username;
        }

        /// <summary>
        /// GUID du possesseur du calendrier
        /// </summary>	
        public string OwnerGuid { get; set; }

        /// <summary>
        /// Boite mail de l'utilisateur
        /// </summary>        
        public string GetEmail()
        {
            return _email;
        }

        public void SetEmail(string email)
        {
            _email = email;
        }

        /// <summary>
        /// Possesseur du calendrier
        /// </summary>	
        public CContact GetContact()
        {
            // The same CContact instance serves as the dictionary key in GetPresences, so entries
            // of one user merge only if they share this reference or CContact equality.
            return _contact;
        }

        public void SetContact(CContact contact)
        {
            _contact = contact;
        }
    }
}
