/*
 * Extension methods on contacts: wrapping a CContact and its owning CUser into a CContactExt or
 * CCollabGroup, merging an incoming presence notification into the contact's Presences list,
 * building map-service links for its addresses, and ordering CContactExt lists by a set of sort
 * keys. ChangePresence and GetAddresses change the contact's objects in place. Both log and
 * swallow any exception, so changes made before a failure stay applied, and GetAddresses then
 * returns null.
 */
namespace ZenvoTec.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using RaldaNo;
    using DorsaLix;
    using TWS_Logger;
    using ZenvoTec.Tools;

    public static class CContactExtensions
    {
        /// <summary>
        /// Converts to ContactExt.
        /// </summary>
        /// <param name="contact">The contact.</param>
        /// <param name="user">The user.</param>
        /// <returns></returns>
        public static CContactExt ToContactExt(this CContact contact, CUser user)
        {
            // Passes null as the third constructor argument; callers that need that argument must
            // construct CContactExt directly.
            return new CContactExt(contact, user, null);
        }

        /// <summary>
        /// Converts to collabgroup.
        /// </summary>
        /// <param name="contact">The contact.</param>
        /// <param name="user">The user.</param>
        /// <returns></returns>
        public static CCollabGroup ToCollabGroup(this CContact contact, CUser user)
        {
            return new CCollabGroup(contact, user);
        }

        /// <summary>
        /// Changes the presence.
        /// </summary>
        /// <param name="contact">The contact.</param>
        /// <param name="presence">The presence.</param>
        public static void ChangePresence(this CContact contact, Telvirex.TWS.GenericClass.CGenericPresence presence)
        {
            // Any exception is logged and swallowed, including one from a null contact, presence
            // or Presences list.
            try
            {
                CLogger.Debug($"ChangePresence for contact {contact.Guid} - PresenceType:{presence.PresenceType}");
                // Each branch updates only the first entry of its type instead of appending
                // another one. Presence types other than the four handled here are ignored.
                if (presence.PresenceType == EPresenceType.BUSY)
                {
                    var newInfo = new CPresenceInfo
                    {
                        Type = EPresenceType.BUSY
                        ,
                        StatusBusy = presence.StatusBusy
                        ,
                        Summary = presence.Summary
                        ,
                        UserPresenceGuid = presence.UserPresenceGuid
                        ,
                        Start = presence.TimeStart
                    };
                    // The lookup uses only the type. When no BUSY entry exists, a fresh one is
                    // appended, and then the same four fields are copied onto whichever entry was
                    // found or created.
                    var actualInfo = contact.Presences.FirstOrDefault(u => u.Type == newInfo.Type);
                    if (actualInfo == null)
                    {
                        actualInfo = new CPresenceInfo { Type = EPresenceType.BUSY };
                        contact.Presences.Add(actualInfo);
                    }
                    actualInfo.StatusBusy = presence.StatusBusy;
                    actualInfo.Summary = presence.Summary;
                    actualInfo.UserPresenceGuid = presence.UserPresenceGuid;
                    actualInfo.Start = presence.TimeStart;
                }
                else if (presence.PresenceType == EPresenceType.VACATION)
                {
                    // The entry is created and appended before the DELETED check. A deletion for a
                    // contact without a vacation entry therefore adds it and removes it again,
                    // leaving the list as it was. With an existing entry, that entry is removed
                    // and nothing else changes.
                    var actualInfo = contact.Presences.FirstOrDefault(u => u.Type == EPresenceType.VACATION);
                    if (actualInfo == null)
                    {
                        actualInfo = new CPresenceInfo();
                        contact.Presences.Add(actualInfo);
                    }

                    if (presence.Status == "DELETED")
                    {
                        contact.Presences.Remove(actualInfo);
                        return;
                    }
                    // Type is set here because a newly created entry starts without it. Vacation
                    // records End and IsPrivate, but not UserPresenceGuid.
                    actualInfo.Type = EPresenceType.VACATION;
                    actualInfo.IsPrivate = presence.IsPrivate;
                    actualInfo.Summary = presence.Summary;
                    actualInfo.Start = presence.TimeStart;
                    actualInfo.End = presence.TimeEnd;
                    actualInfo.StatusBusy = presence.StatusBusy;
                }
                else if (presence.PresenceType == EPresenceType.MISSION)
                {
                    var newInfo = new CPresenceInfo
                    {
                        Type = EPresenceType.MISSION
                        ,
                        StatusBusy = presence.StatusBusy
                        ,
                        Summary = presence.Summary
                        ,
                        UserPresenceGuid = presence.UserPresenceGuid
                        ,
                        Start = presence.TimeStart
                    };
                    // Same pattern as BUSY: matched by type only, created if missing, then
                    // refreshed.
                    var actualInfo = contact.Presences.FirstOrDefault(u => u.Type == newInfo.Type);
                    if (actualInfo == null)
                    {
                        actualInfo = new CPresenceInfo { Type = EPresenceType.MISSION };
                        contact.Presences.Add(actualInfo);
                    }
                    actualInfo.StatusBusy = presence.StatusBusy;
                    actualInfo.Summary = presence.Summary;
                    actualInfo.UserPresenceGuid = presence.UserPresenceGuid;
                    actualInfo.Start = presence.TimeStart;
                }
                else if (presence.PresenceType == EPresenceType.MANUAL)
                {
                    // A MANUAL entry is never created here. Only an existing one is updated, and
                    // its previous StatusBusy is kept in LastStatusBusy before being overwritten.
                    var actualInfo = contact.Presences.FirstOrDefault(u => u.Type == EPresenceType.MANUAL);
                    if (actualInfo != null)
                    {
                        actualInfo.LastStatusBusy = actualInfo.StatusBusy;
                        actualInfo.StatusBusy = presence.StatusBusy;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            
        }

        /// <summary>
        /// Gets the addresses.
        /// </summary>
        /// <param name="contact">The contact.</param>
        /// <param name="ownerUser">The owner user.</param>
        /// <returns></returns>
        public static CContactInfo[] GetAddresses(this CContact contact, CUser ownerUser)
        {
            try
            {
                // The collected entries are the contact's own CContactInfo objects, so the
                // RawValue set below remains visible on the contact afterwards.
                var addresses = new List<CContactInfo>();

                if (contact.Addresses != null)
                    addresses.AddRange(contact.Addresses);

                // Only custom infos of type ADDRESS are added. Either source may be null and is
                // then skipped, giving an empty array rather than null.
                if (contact.Customs != null)
                    addresses.AddRange(contact.Customs.Where(u=>u.Type == EContactInfoType.ADDRESS));
                if (addresses.Count > 0)
                {
                    // MapServiceUrl is read only when at least one address exists, so a contact
                    // without addresses never touches ownerUser.
                    string format = ownerUser.Parameters.MapServiceUrl.TypedValue;
                    foreach (var address in addresses)
                    {
                        // With no map format configured, RawValue is just the address text.
                        if (string.IsNullOrWhiteSpace(format))
                        {
                            address.RawValue = address.Value;
                        }
                        else
                        {
                            
                            // Spaces and line breaks become '+' before the text is substituted
                            // into the [-Address-] placeholder. For example, "1 Main St\r\nParis"
                            // becomes "1+Main+St+Paris". The \r\n pair is replaced before a lone
                            // \r so it yields one '+' rather than two. A lone \n is left
                            // unchanged.
                            string raw = address.Value.Replace(" ", "+");
                            raw = raw.Replace("\r\n", "+");
                            raw = raw.Replace("\r", "+");
                            // Every occurrence of the placeholder is replaced and the result
                            // trimmed; no other characters are encoded.
                            var url = format.Replace("[-Address-]", raw).Trim();
                            address.RawValue = url;
                        }

                        
                    }
                }
                return addresses.ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            // Reached only after a logged exception, for example a null Value or ownerUser, so
            // callers must handle a null result.
            return null;
        }

        /// <summary>
        /// Sorts the contacts.
        /// </summary>
        /// <param name="contacts">The contacts.</param>
        /// <param name="sortTypes">The sort types.</param>
        /// <returns></returns>
        public static ObservableCollection<CContactExt> SortContacts(this IEnumerable<CContactExt> contacts, IEnumerable<ESortContact> sortTypes)
        {
            // Keys are ordered by enum value and then reversed, so the highest-valued sort type
            // becomes the primary key and lower ones break ties; the order the caller passes is
            // ignored. For example, if COMPANY_ASC has a higher value than DISPLAYNAME_ASC,
            // contacts are grouped by company and sorted by name within each company. sortTypes
            // must not be null, because it is enumerated here before the check below.
            sortTypes = sortTypes.OrderBy(u => u).Reverse().ToList();
            IOrderedEnumerable<CContactExt> sortedContacts = null;
            if (sortTypes != null && sortTypes.Count() > 0)
            {
                // The first key starts the ordering with OrderBy, and every later key refines it
                // with ThenBy, so earlier keys stay dominant.
                bool isFisrt = true;
                foreach (var sortType in sortTypes)
                {
                    switch (sortType)
                    {
                        // Presence order comes from CompareContactsPresences applied to whole
                        // contacts.
                        case ESortContact.PRESENCE_ASC:
                            if (isFisrt)
                                sortedContacts = contacts.OrderBy(u => u, new CompareContactsPresences());
                            else
                                sortedContacts = sortedContacts.ThenBy(u => u, new CompareContactsPresences());
                            break;
                        case ESortContact.PRESENCE_DESC:
                            if (isFisrt)
                                sortedContacts = contacts.OrderByDescending(u => u, new CompareContactsPresences());
                            else
                                sortedContacts = sortedContacts.ThenByDescending(u => u, new CompareContactsPresences());
                            break;
                        // Company and DisplayName comparisons ignore case through ToLower, so
                        // those values must not be null.
                        case ESortContact.COMPANY_ASC:
                            if (isFisrt)
                                sortedContacts = contacts.OrderBy(u => u.Contact.Company.ToLower());
                            else
                                sortedContacts = sortedContacts.ThenBy(u => u.Contact.Company.ToLower());
                            break;
                        case ESortContact.COMPANY_DESC:
                            if (isFisrt)
                                sortedContacts = contacts.OrderByDescending(u => u.Contact.Company.ToLower());
                            else
                                sortedContacts = sortedContacts.ThenByDescending(u => u.Contact.Company.ToLower());
                            break;
                        case ESortContact.DISPLAYNAME_ASC:
                            if (isFisrt)
                                sortedContacts = contacts.OrderBy(u => u.DisplayName.ToLower());
                            else
                                sortedContacts = sortedContacts.ThenBy(u => u.DisplayName.ToLower());
                            break;
                        case ESortContact.DISPLAYNAME_DESC:
                            if (isFisrt)
                                sortedContacts = contacts.OrderByDescending(u => u.DisplayName.ToLower());
                            else
                                sortedContacts = sortedContacts.ThenByDescending(u => u.DisplayName.ToLower());
                            break;
                        // These keys order by CurrentDefaultNumber.
                        case ESortContact.HASVOICEMAIL_ASC:
                            if (isFisrt)
                                sortedContacts = contacts.OrderBy(u => u.CurrentDefaultNumber);
                            else
                                sortedContacts = sortedContacts.ThenBy(u => u.CurrentDefaultNumber);
                            break;
                        case ESortContact.HASVOICEMAIL_DESC:
                            if (isFisrt)
                                sortedContacts = contacts.OrderByDescending(u => u.CurrentDefaultNumber);
                            else
                                sortedContacts = sortedContacts.ThenByDescending(u => u.CurrentDefaultNumber);
                            break;
                    }
                    isFisrt = false;
                }
                // Materialising here runs the deferred sort once. With no sort types, the input
                // order is kept.
                contacts = sortedContacts.ToArray();
            }
            return contacts.ToObservableCollection();
        }

    }
}
