/*
 * Holds a WebDAV Exchange Resource together with its contacts address, mailbox, owner guid and
 * user contact.
 */
using Independentsoft.Webdav.Exchange;
using DorsaLix;

namespace EvlaNex
{
    internal class ExchangeInfoResource
    {
        public Resource Resource { get; set; }
        public string ContactsAdress { get; set; }
        public string OwnerGuid { get; set; }
        public string Mailbox { get; set; }
        public CContact User { get; set; }
    }
}
