/*
 * Reads contacts from Google Apps for one configured directory and turns each into a CContact.
 * Connect finds a credentials JSON file and stores its path in _clientSecretFilename, which
 * GetContacts then passes to GoogleApps, so Connect has to run before GetContacts. OpenDatabase
 * swaps the directory's field map for the one built by Template. GetContacts first gathers raw
 * GA_Contact items, either per authorized user or from the domain user list. For each item it sets
 * _googleContact and then builds the contact, and the base mapping reads every field back through
 * getFieldRawValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using TWS_Context;
using DorsaLix;
using RaldaNo;
using System.IO;
using TWS_Logger;
using Telvirex.TWS.Common.TWS_GoogleApps;

namespace EvlaNex
{
    public class CContactsReaderGoogleApps : CContactsReaderBase, IContactsReader
    {
        /// <summary>
        /// Holds the item currently being mapped. getFieldRawValue reads from it, and the
        /// GetContacts loop assigns it just before each mapping call.
        /// </summary>
        private GA_Contact _googleContact;
        /// <summary>
        /// Set by Connect and null until Connect has run.
        /// </summary>
        private string _clientSecretFilename;

        [System.Security.SecuritySafeCritical]
        public void Connect()
        {
            var identifier = new MailAddress(_directory.Username);
            var username = identifier.User;
            var googleFilename = $@"Cred_{username}.json";
            _clientSecretFilename = Path.Combine(CContext.ConfigPath, googleFilename);

            // The fallback file name uses the directory Guid with its dashes removed and lives
            // under DataPath/_ClientSecrets/<DomainGuid>. If neither file exists, Connect throws
            // and leaves the path pointing at the second candidate.
            if (!File.Exists(_clientSecretFilename))
            {
                googleFilename = $@"Cred_{_directory.Guid.Replace("-","")}.json";
                _clientSecretFilename = Path.Combine(CContext.DataPath, "_ClientSecrets", _directory.DomainGuid, googleFilename);
                if (!File.Exists(_clientSecretFilename))
                {
                    throw new Exception("Missing Google Apps authorization json file : " + _clientSecretFilename);
                }
            }
            CLogger.InfoLog(filename, _clientSecretFilename + " correctly loaded");
        }

        public void OpenDatabase()
        {
            // Force Template usage
            bool setInternalKeysToNull = _directory.Fields.DirectoryInfos.InternalKeys == null
                    || _directory.Fields.DirectoryInfos.InternalKeys.Count == 0;
            // Template builds a new CDirectory on each access, so any mapping previously set on
            // this directory is replaced.
            _directory.Fields = Template.Fields;
            if (setInternalKeysToNull)
            {
                _directory.Fields.DirectoryInfos.InternalKeys = null;
            }
        }

        public IEnumerable<CContact> GetContacts()
        {
            // The method is an iterator, so none of this code runs, including the Google calls,
            // until the caller starts enumerating. All raw items are collected before the first
            // mapped contact is yielded.
            List<GA_Contact> googleContacts = new List<GA_Contact>();

            CHelps.Uncrypt(_directory.Password);
            var google = new GoogleApps(_directory.Username, _clientSecretFilename, _directory.Domain, filename);
            if (_directory.Type == EDirectoryType.Apps)
            {
                // Only users authorized for this directory are queried. If the result is null or
                // empty, nothing is fetched.
                string[] owners = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(_directory.Guid, EGuidType.Directory);
                if (owners != null && owners.Length > 0)
                {
                    // The projection loads only Guid, Emails and UserInfos for user contacts in
                    // the directory's domain. ToArray runs the query once, before the loop starts.
                    var usersWithEmails = CContext.Database.Queryable<CContact>().Where((u) => u.IsUser == true && u.DomainGuid == _directory.DomainGuid)
                        .Select((u) => new CContact()
                        {
                            Guid = u.Guid,
                            Emails = u.Emails,
                            UserInfos = u.UserInfos
                        }
                    ).ToArray();
                    if (usersWithEmails != null)
                        foreach (CContact auth in usersWithEmails)
                        {
                            // Exceptions are logged per user so that one failing account does not
                            // stop the rest. Contacts already added for that user stay in the
                            // list.
                            try
                            {
                                if (!owners.Contains(auth.Guid))
                                    continue;

                                string authToken = "";
                                CLogger.InfoLog(filename, "Searching contacts for user : " + auth.UserInfos.Username);
                                if (auth.Emails != null && auth.Emails.Count > 0)
                                {
                                    // The token is read once per user and reused for each of that
                                    // user's addresses.
                                    authToken = CContext.Controllers.Parameters.GetValue<string>(EParameter.GoogleToken,
                                        null, auth.Guid);
                                    foreach (CContactInfo email in auth.Emails)
                                    {
                                        CLogger.InfoLog(filename, "Try to get contacts :" + email.Value);
                                        MailAddress mail = new MailAddress(email.Value);
                                        // The query uses the local part of each address. A user
                                        // with two addresses makes two calls, and matching results
                                        // are not merged.
                                        GA_Contact[] userGoogleContacts = google.GetContacts(mail.User, auth.Guid , authToken);
                                        if (userGoogleContacts != null)
                                        {
                                            CLogger.InfoLog(filename, userGoogleContacts.Length + " found.");
                                            googleContacts.AddRange(userGoogleContacts);
                                        }
                                        else
                                        {
                                            CLogger.InfoLog(filename, "No contact found.");
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                CLogger.ErrorLog(filename, ex);
                            }
                        }
                }
            }
            else if (_directory.Type == EDirectoryType.Builtin)
            {
                CLogger.InfoLog(filename, "Get all users");
                // Google user list
                var googleUsers = google.GetUsers(_directory.Token);
                if (googleUsers == null)
                {
                    CLogger.InfoLog(filename, "No user found.");
                }
                else
                {
                    googleContacts.AddRange(googleUsers);
                    CLogger.InfoLog(filename, "Google users (" + googleUsers.Length + ")");
                }
            }
            foreach (var ggc in googleContacts)
            {
                // This must be assigned before getCurrentContact, because every field of the new
                // contact is read from it.
                _googleContact = ggc;
                // Get and fill CContact
                CContact infoContact = getCurrentContact(null);
                
                infoContact.DirectoryInfos.OwnerGuid = ggc.OwnerGuid;
                
                if (infoContact.Urls == null) infoContact.Urls = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                // Inserting at index 0 puts the Google web address ahead of any URLs that were
                // mapped from fields.
                infoContact.Urls.Insert(0, new CContactInfo() { Key = "ContactWebSite", Type = EContactInfoType.ContactWeb, Value = ggc.Url });

                yield return infoContact;
            }
        }

        protected override string getFieldRawValue(string fieldName, string fieldMap, CContact currentContact)
        {
            try
            {                
                // If reading the property fails, the error is logged and null is returned. A bad
                // field then leaves only that value empty instead of stopping the whole contact.
                return getObjectPropertyValue(_googleContact, fieldName);
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
                return null;
            }
        }

        public void Disconnect()
        {
        }

        public override DorsaLix.CDirectory Template
        {
            get
            {
                // A fresh instance is built on each access, so OpenDatabase can change its
                // internal keys without affecting later reads.
                CDirectory directory = new CDirectory();
                // Generate fields
                directory.Fields = new CContact();
                directory.Fields.Firstname = "FirstName";
                directory.Fields.Lastname = "LastName";
                directory.Fields.Company = "Company";
                directory.Fields.Phones = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                directory.Fields.Emails = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                directory.Fields.Addresses = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                directory.Fields.Urls = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                directory.Fields.Phones.Add(new CContactInfo() { Key = "HomePhone", Label = "Home", Value = "email1", Type = EContactInfoType.Phone });
                directory.Fields.Phones.Add(new CContactInfo() { Key = "MobilePhone", Label = "Mobile", Value = "email1", Type = EContactInfoType.Phone });
                directory.Fields.Phones.Add(new CContactInfo() { Key = "PagerPhone", Label = "Pager", Value = "email1", Type = EContactInfoType.Phone });
                directory.Fields.Phones.Add(new CContactInfo() { Key = "Work1Phone", Label = "Work1", Value = "email1", Type = EContactInfoType.Phone });
                directory.Fields.Phones.Add(new CContactInfo() { Key = "Work2Phone", Label = "Work2", Value = "email1", Type = EContactInfoType.Phone });
                directory.Fields.Emails.Add(new CContactInfo() { Key = "Work1Email", Label = "Work", Value = "email1", Type = EContactInfoType.Email });
                directory.Fields.Emails.Add(new CContactInfo() { Key = "Work2Email", Label = "Work", Value = "email1", Type = EContactInfoType.Email });
                directory.Fields.DirectoryInfos = new CDirectoryInfos();
                directory.Fields.DirectoryInfos.ExternalKey = "ConsolidationId";
                // The internal keys refer to the two work email entries by their Key. OpenDatabase
                // sets this to null for directories that had none.
                directory.Fields.DirectoryInfos.InternalKeys = new List<string>(new string[] { "Work1Email", "Work2Email" });

                return directory;
            }
        }
    }
}
