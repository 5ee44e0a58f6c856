/*
 * Runs full-text people searches for a signed-in user or a domain administrator, triggers
 * re-indexing, and resolves contacts from phone numbers. The user search turns a token into a
 * user, reads that user's parameters, narrows the directory set to what the user is authorized
 * for, asks fullTextIndexer for matching guids, and loads full contacts only when the hit count is
 * within the configured maximum. Both timings in a result come from one start timestamp: the index
 * time first, then the database time as the remainder. The user search records, in the shared
 * contactOwners map, which users have received each contact guid. Most methods log exceptions and
 * return null, an empty string or an error message instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorsaLix;
using TWS_Interfaces;
using RaldaNo;
using TWS_Context;
using System.IO;
using System.Data;
using TWS_Logger;

namespace EvlaNex
{
    public partial class CContactsController : IContactsController
    {
        #region Functions
        public CSearchResult SearchPeople(string guidToken, string search, string[] guidsDirectories = null, bool onlyUsers = false)
        {
            try
            {
                string[] peopleGuids = null;
                CContact user = CContext.Controllers.Tokens.GetUserByToken(guidToken);
                // Defaults to 50 per user; when the index returns more guids than this, no
                // contacts are loaded and Count reports the raw hit count, so a caller can see
                // Count 120 with Results null.
                int maxResult = CContext.Controllers.Parameters.GetValue<int>(CParameters._PeopleMaxResult, 50, user.Guid);
                bool exactSearch = CContext.Controllers.Parameters.GetValue<bool>(CParameters._PeopleExactSearch, false, user.Guid);
                // The optional directory filter below can only narrow this authorized set by
                // intersection, never widen it: authorized {A,B,C} with requested {B,D} gives {B}.
                peopleGuids = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(user.Guid, EGuidType.PeopleDirectory);
                if (guidsDirectories != null && guidsDirectories.Length > 0)
                {
                    peopleGuids = peopleGuids.Intersect(guidsDirectories).ToArray();
                    // If any of the selected directories has a GOOGLEAPPS or OUTLOOK server type,
                    // the search is handed to SearchInDirectories and the full-text path below is
                    // skipped.
                    CDirectory[] directories = CContext.Database.Queryable<CDirectory>().Where(d => peopleGuids.Contains(d.Guid) && (d.ServerType == EDirectoryServerType.GOOGLEAPPS || d.ServerType == EDirectoryServerType.OUTLOOK)).ToArray();
                    if (directories != null && directories.Length > 0)
                    {
                        return SearchInDirectories(search, directories);
                    }
                }
                if (onlyUsers)
                {
                    // Filters whatever set peopleGuids holds at this point, so it applies after
                    // the intersection with the requested directories.
                    peopleGuids = CContext.Database.Queryable<CDirectory>().Where(d => peopleGuids.Contains(d.Guid) && (d.Type == EDirectoryType.GoogleApps || d.ServerType == EDirectoryServerType.OUTLOOK)).Select(d => d.Guid).ToArray();
                }
                CSearchResult searchResult = new CSearchResult();
                searchResult.SearchValue = search;
                DateTime start = DateTime.Now;
                // True whenever an array is passed, even an empty one, although an empty array
                // skipped the intersection above.
                bool onlyDirectories = (guidsDirectories != null);
                List<string> contactsGuids = this.fullTextIndexer.Search(user.Guid, peopleGuids, search, user.DomainGuid, onlyDirectories, exactSearch);
                searchResult.TimeIndex = (int)(DateTime.Now - start).TotalMilliseconds;

                CContact[] contacts = null;
                if (contactsGuids.Count <= maxResult)
                {
                    contacts = CContext.Controllers.Contacts.GetPeople(user.Guid, contactsGuids.ToArray());
                }
                // Total elapsed minus index time, each truncated to whole milliseconds: 80 ms in
                // all with 30 ms in the index gives 50.
                searchResult.TimeDatabase = (int)(DateTime.Now - start).TotalMilliseconds - searchResult.TimeIndex;
                if (contacts != null)
                {
                    // Contact guids carry no type prefix (plain guids): every merged contact that has a guid
                    // (a merged contact keeps one only when it is a user) is recorded.
                    foreach (string directoryGuid in contacts.Where(c => c.Guid != null).Select(c => c.Guid))
                    {
                        // The owner list is a List, so a user who runs the same search twice is
                        // appended twice for the same contact guid.
                        if (!this.contactOwners.ContainsKey(directoryGuid))
                        {
                            this.contactOwners.Add(directoryGuid, new List<string>());
                        }
                        this.contactOwners[directoryGuid].Add(user.Guid);
                    }
                }
                if (contacts != null)
                {
                    List<CContact> contacts_ = new List<CContact>(contacts);
                    // Copied into a list so entries with no first name, last name or company can
                    // be removed; such contacts never reach the caller.
                    contacts_.RemoveAll(c => string.IsNullOrEmpty(c.Firstname) && string.IsNullOrEmpty(c.Lastname) && string.IsNullOrEmpty(c.Company));
                    // Every returned contact gets a fresh CDirectoryInfos, replacing anything it
                    // carried.
                    contacts_.ForEach(c => { c.DirectoryInfos = new CDirectoryInfos(); });
                    contacts = contacts_.ToArray();
                }
                // When contacts were loaded this is the count after the empty-name filter, so it
                // can be lower than the number of index hits.
                searchResult.Count = (contacts == null) ? contactsGuids.Count : contacts.Count();
                searchResult.Results = contacts;
                return searchResult;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                // Callers must handle a null result; the exception is only logged.
                return null;
            }
        }

        private CSearchResult SearchInDirectories(string search, CDirectory[] directories)
        {
            try
            {
                CSearchResult result = new CSearchResult();
                foreach (CDirectory directory in directories)
                {
                }
                return result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Scopes the search by domain instead of by user authorizations: the domain guid is passed
        /// to the indexer as both owner and domain, the maximum is read without a user, and no
        /// exact-search flag is passed.
        /// </summary>
        public CSearchResult SearchPeopleForAdmin(string guidDomain, string search, string[] guidsDirectories = null, bool onlyUsers = false)
        {
            try
            {
                int maxResult = CContext.Controllers.Parameters.GetValue<int>(CParameters._PeopleMaxResult, 50);
                string[] directoriesGuids = null;
                if (onlyUsers)
                {
                    // Users are taken to live in directories with an OUTLOOK server type or a
                    // GoogleApps type.
                    directoriesGuids = CContext.Database.Queryable<CDirectory>().Where(d => d.DomainGuid == guidDomain && (d.ServerType == EDirectoryServerType.OUTLOOK || d.Type == EDirectoryType.GoogleApps)).Select(d => d.Guid).ToArray();
                }
                else
                {
                    directoriesGuids = CContext.Database.Queryable<CDirectory>().Where(d => d.DomainGuid == guidDomain).Select(d => d.Guid).ToArray();
                }
                if (guidsDirectories != null && guidsDirectories.Length > 0)
                {
                    directoriesGuids = directoriesGuids.Intersect(guidsDirectories).ToArray();
                }
                CSearchResult searchResult = new CSearchResult();

                DateTime start = DateTime.Now;
                bool onlyDirectories = (guidsDirectories != null);
                List<string> contactsGuids = this.fullTextIndexer.Search(guidDomain, directoriesGuids, search, guidDomain, onlyDirectories);
                searchResult.TimeIndex = (int)(DateTime.Now - start).TotalMilliseconds;

                CContact[] contacts = null;
                if (contactsGuids.Count <= maxResult)
                {
                    // Unlike the user search, loaded contacts are neither filtered for empty names
                    // nor recorded in contactOwners, so Count equals the number loaded.
                    contacts = GetPeopleForAdmin(guidDomain, contactsGuids.ToArray());
                }
                searchResult.TimeDatabase = (int)(DateTime.Now - start).TotalMilliseconds - searchResult.TimeIndex;


                searchResult.Count = (contacts == null) ? contactsGuids.Count : contacts.Count();
                searchResult.Results = contacts;
                return searchResult;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns guids only, never contacts; Count is always the raw hit count, and ResultsGuids
        /// stays unset when hits exceed the maximum.
        /// </summary>
        public CSearchResult SearchUsersForAdmin(string guidDomain, string search)
        {
            try
            {
                int maxResult = CContext.Controllers.Parameters.GetValue<int>(CParameters._PeopleMaxResult, 50);
                string[] directoriesGuids = null;
                directoriesGuids = CContext.Database.Queryable<CDirectory>().Where(d => d.DomainGuid == guidDomain && (d.ServerType == EDirectoryServerType.OUTLOOK || d.Type == EDirectoryType.GoogleApps)).Select(d => d.Guid).ToArray();
                CSearchResult searchResult = new CSearchResult();

                DateTime start = DateTime.Now;
                List<string> usersGuids = this.fullTextIndexer.Search(guidDomain, directoriesGuids, search, guidDomain, false);
                searchResult.TimeIndex = (int)(DateTime.Now - start).TotalMilliseconds;
                searchResult.Count = (usersGuids != null) ? usersGuids.Count : 0;
                if (usersGuids.Count <= maxResult)
                {
                    searchResult.ResultsGuids = usersGuids.ToArray();
                }
                return searchResult;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Never throws: a failure is reported through ErrorMessage holding the exception message,
        /// and success returns a CResult with no message.
        /// </summary>
        public CResult IndexDirectory(string guidDirectory)
        {
            CResult result = new CResult();
            try
            {
                this.fullTextIndexer.Directory(guidDirectory);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Same contract as IndexDirectory, applied to a single contact.
        /// </summary>
        public CResult IndexContact(string guidContact)
        {
            CResult result = new CResult();
            try
            {
                this.fullTextIndexer.Contact(guidContact);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Lowercases each non-empty field, splits on the listed separators and keeps distinct
        /// trimmed tokens longer than one character, in first-seen order: "Jean-Paul Dupont" and
        /// "J." give jean, paul, dupont.
        /// </summary>
        private List<string> TokenizeFields(params string[] fields)
        {
            List<string> hash_blackList = new List<string>();
            try
            {
                foreach (string field in fields)
                {
                    if (!string.IsNullOrEmpty(field))
                    {
                        foreach (string s_blackList in field.ToLower().Trim().Split(new char[] { ' ', '-', '.', ',', ';', ':', '*', '_' }))
                        {
                            // The length test also drops the empty tokens produced by adjacent
                            // separators such as ", ".
                            if (s_blackList != null && s_blackList.Trim().Length > 1 && !hash_blackList.Contains(s_blackList.Trim()))
                            {
                                hash_blackList.Add(s_blackList.Trim());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return hash_blackList;
        }

        /// <summary>
        /// Rebuilds the normalized numbers used for reverse lookup; does nothing when the contact
        /// or its phone list is null, and logs any exception instead of throwing.
        /// </summary>
        private void BuildReverseNumbers(CContact contact)
        {
            try
            {
                if (contact != null && contact.Phones != null)
                {
                    if (contact.DirectoryInfos == null)
                    {
                        contact.DirectoryInfos = new CDirectoryInfos();
                    }
                    // Reset on every call, so earlier reverses are discarded even if no phone now
                    // qualifies.
                    contact.DirectoryInfos.Reverses = new List<string>();
                    foreach (CContactInfo cInfo in contact.Phones)
                    {
                        if (cInfo != null && !string.IsNullOrWhiteSpace(cInfo.Value) && !string.IsNullOrWhiteSpace(cInfo.Key) && !cInfo.Key.StartsWith(CContactInfos.Private))
                        {
                            // Fax numbers count only for company-only contacts: empty first and
                            // last name with Company "Acme" keeps the fax, while a named person's
                            // fax is skipped.
                            if (!cInfo.Key.StartsWith(CContactInfos.Fax) || (string.IsNullOrWhiteSpace(contact.Firstname + contact.Lastname) && !string.IsNullOrWhiteSpace(contact.Company)))
                            {
                                string reverse = CContext.Controllers.DialingPlan.NormalizeNumberForReverse(contact.DomainGuid, cInfo.Value);
                                // Normalized values that are blank or a single character are not
                                // stored.
                                if (!string.IsNullOrWhiteSpace(reverse) && reverse.Length > 1)
                                {
                                    contact.DirectoryInfos.Reverses.Add(reverse);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Returns an empty string when nothing matches or an error occurs; otherwise the first
        /// match is formatted with its company.
        /// </summary>
        public string GetContactNameByPhoneNumber(string guidDomain, string guidUser, string number)
        {
            string result = string.Empty;
            try
            {
                CContact[] contacts = GetByPhoneNumber(number, guidDomain, false, guidUser);
                if (contacts != null && contacts.Length > 0)
                {
                    if (contacts[0] != null)
                    {
                        result = this.ToString(guidUser, contacts[0].Guid, (int)EToStringContactOptions.WithCompanie, contacts[0]);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// This function returns the CContact object corresponding to contactGuid.
        /// If the guid is null or corresponds to no contact, the function returns the first result from a contact search by phone number.
        /// </summary>
        public CContact GetContactOrSearchByPhoneNumber(string guidDomain, string guidUser, string guidContact, string number)
        {
            CContact contact = null;
            if (!string.IsNullOrEmpty(guidContact))
            {
                // Not wrapped in try/catch, so a database failure here reaches the caller, while
                // failures in the phone search are only logged.
                contact = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == guidContact);
            }
            if (contact == null)
            {
                contact = this.GetFirstContactByPhoneNumber(guidDomain, guidUser, number);
            }
            return contact;
        }



        /// <summary>
        /// This function returns a contact search by phone number using the guidUser user permissions.
        /// </summary>
        public CContact GetFirstContactByPhoneNumber(string guidDomain, string guidUser, string number)
        {
            // Uses the same lookup as GetContactNameByPhoneNumber but returns the contact itself,
            // or null when none is found or the search fails.
            CContact contact = null;
            try
            {
                CContact[] contacts = GetByPhoneNumber(number, guidDomain, false, guidUser);
                if (contacts != null && contacts.Length > 0)
                {
                    if (contacts[0] != null)
                    {
                        contact = contacts[0];
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return contact;
        }
        #endregion
    }
}
