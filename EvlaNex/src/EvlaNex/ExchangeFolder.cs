/*
 * Holds one Exchange folder's id, name, owner and whether it contains contacts, together with the
 * Service used to reach it.
 */
using Independentsoft.Exchange;

namespace EvlaNex
{
    class ExchangeFolder
    {
        private FolderId _id;
        private bool _hasContacts;
        private string _name;
        private string _ownerGuid;
        private string _ownerEmail;

        public Service Service { get; set; }

        public FolderId Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public bool HasContacts
        {
            get { return _hasContacts; }
            set { _hasContacts = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string OwnerGuid
        {
            get { return _ownerGuid; }
            set { _ownerGuid = value; }
        }

        public string OwnerEmail
        {
            get { return _ownerEmail; }
            set { _ownerEmail = value; }
        }

        public override string ToString()
        {
            // For example, a null email, guid g and name Contacts give ' / g / Contacts', since
            // null parts print as empty text; with neither owner field set, only the name is
            // returned.
            if (_ownerGuid != null || _ownerEmail != null)
            {
                return _ownerEmail + " / " +  _ownerGuid + " / " + _name;
            }

            return _name;
        }
    }
}
