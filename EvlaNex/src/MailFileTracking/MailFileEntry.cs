/*
 * Pairs an opened Domino mail database with the local user contact that owns it, so its personal
 * contacts can be tagged with that owner.
 */
using lotus.domino;
using DorsaLix;
namespace MailFileTracking
{
    internal class MailFileEntry
    {
        private Database mail;
        private CContact contact;

        public CContact GetContact()
        {
            return contact;
        }

        public void SetContact(CContact value)
        {
            contact = value;
        }

        public Database Mail
        {
            get { return mail; }
            set { mail = value; }
        }
    }
}
