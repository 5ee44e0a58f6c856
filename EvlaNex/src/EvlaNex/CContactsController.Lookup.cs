using System;
using System.Linq;
using DorsaLix;
using TWS_Context;
using TWS_Interfaces;
using TWS_Logger;

namespace EvlaNex
{
    public partial class CContactsController : IContactsController
    {
        /// <summary>
        /// Contacts of the domain reached at a number: their phones' reverse numbers (built at save
        /// time by BuildReverseNumbers) hold the number as the dialing plan normalizes it, or one of
        /// their devices has it. Shared contacts, plus guidUser's own contacts when given; the
        /// lowest priority comes first. Null on failure.
        /// </summary>
        public CContact[] GetByPhoneNumber(string phoneNumber, string guidDomain, bool onlyUsers = false, string guidUser = null)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(phoneNumber))
                    return new CContact[0];
                string reverse = CContext.Controllers.DialingPlan.NormalizeNumberForReverse(guidDomain, phoneNumber);
                var query = CContext.Database.Queryable<CContact>()
                    .Where(c => c.DomainGuid == guidDomain && (c.DirectoryInfos.Reverses.Contains(reverse) || c.Devices.Any(d => d.Number == phoneNumber)));
                if (onlyUsers)
                    query = query.Where(c => c.IsUser);
                return KeepVisible(query.ToArray(), guidUser);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Contacts of the domain whose username is userName (case ignored), with the same owner
        /// rule and order as GetByPhoneNumber. Null on failure.
        /// </summary>
        public CContact[] GetByUserName(string userName, string guidDomain, string guidUser = null)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(userName))
                    return new CContact[0];
                string name = userName.ToLower();
                var contacts = CContext.Database.Queryable<CContact>()
                    .Where(c => c.DomainGuid == guidDomain && c.UserInfos.Username.ToLower() == name)
                    .ToArray();
                return KeepVisible(contacts, guidUser);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Whether a contact is a confidential newsletter contact that the requester may not see.
        /// The model carries no newsletter or confidentiality mark on a contact, so none is.
        /// </summary>
        private bool _isNewsletterContactConfidentiality(string guidUser, string guidPerson, CContact contact)
        {
            return false;
        }

        /// <summary>
        /// Shared contacts (no owner) and the contacts owned by guidUser, lowest priority first.
        /// </summary>
        private static CContact[] KeepVisible(CContact[] contacts, string guidUser)
        {
            return contacts
                .Where(c => c.DirectoryInfos == null || string.IsNullOrEmpty(c.DirectoryInfos.OwnerGuid) || (!string.IsNullOrEmpty(guidUser) && c.DirectoryInfos.OwnerGuid == guidUser))
                .OrderBy(c => c.DirectoryInfos == null ? 0 : c.DirectoryInfos.Priority)
                .ToArray();
        }
    }
}
