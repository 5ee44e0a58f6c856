/*
 * Fetches Zimbra address books over HTTP as JSON and hands them to the rest of the program as
 * CContact objects. GetContacts chooses whose address book to read from the directory type. For
 * each owner it gets credentials from ResolveCredentials and calls ReadContactsFromJson, which
 * maps each JSON contact onto a CContactZimbra. It then converts every collected contact through
 * the base class's getCurrentContact. getFieldRawValue reads field values from the shared
 * _lastContact, so that field must be set to the contact being converted before each
 * getCurrentContact call.
 */
using CertificatePolicies;
using ExchangeFolders;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using RaldaNo;
using EvlaNex;
using TWS_Context;
using DorsaLix;
using TWS_Logger;

namespace ZimbraContacts
{
    internal class ZimbraContactsReader : CContactsReaderBase, IContactsReader
    {
        /// <summary>
        /// Key passed to CHelps.Uncrypt for passwords stored in per-owner collaboration info; the
        /// directory's own password is decrypted with a null key instead.
        /// </summary>
        protected string cryptKey = "dPjb46dH";
        /// <summary>
        /// Contact currently being converted in GetContacts; getFieldRawValue reads property values
        /// from it, so it only holds meaning during that loop.
        /// </summary>
        private CContactZimbra _lastContact;

        /// <summary>
        /// Left empty because every call to ReadContactsFromJson builds and authenticates its own
        /// request, so no connection is kept between calls.
        /// </summary>
        public void Connect()
        {
        }

        public void OpenDatabase()
        {
        }

        private List<CContactZimbra> ReadContactsFromJson(string url, string email, NetworkCredential csidcred, string ownerguid)
        {
            List<CContactZimbra> res = new List<CContactZimbra>();
            try
            {
                url = url.Replace("@place@", email);
                TWS_Logger.CLogger.InfoLog(filename, "ReadContactsFromJson URL: " + url + "?action=query");
                WebRequest request = WebRequest.Create(url + "?action=query");
                request.PreAuthenticate = true;
                request.Credentials = csidcred;

                using (var sr = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
                {
                    var val = sr.ReadToEnd();
                    JObject collection = JObject.Parse(val);
                    // A response without a "contact" key, such as an empty address book, returns
                    // an empty list rather than failing.
                    if (collection["contact"] != null)
                    {
                        JArray contactjson = (JArray)collection.SelectToken("contact");

                        for (int i = 0; i < contactjson.Count; i++)
                        {
                            CContactZimbra contact = new CContactZimbra();

                            // Indexing a JObject with a key it lacks gives null, and the explicit
                            // string cast turns that into a null property, so absent fields stay
                            // null.
                            contact.LastName = (string)collection["contact"][i]["fields"]["lastName"];
                            contact.FirstName = (string)collection["contact"][i]["fields"]["firstName"];
                            contact.CompanyName = (string)collection["contact"][i]["fields"]["company"];
                            contact.HomeTelephoneNumber = (string)collection["contact"][i]["fields"]["homePhone"];
                            contact.BusinessTelephoneNumber = (string)collection["contact"][i]["fields"]["workPhone"];
                            contact.MobileTelephoneNumber = (string)collection["contact"][i]["fields"]["mobilePhone"];
                            contact.AssistantTelephoneNumber = (string)collection["contact"][i]["fields"]["assistantPhone"];
                            contact.CompanyMainTelephoneNumber = (string)collection["contact"][i]["fields"]["companyPhone"];
                            contact.Email1Address = (string)collection["contact"][i]["fields"]["email"];
                            contact.Email2Address = (string)collection["contact"][i]["fields"]["email2"];
                            // The contact's folderId becomes ExternalKey, which the Template maps
                            // as the directory's external key.
                            contact.ExternalKey = (string)collection["contact"][i]["folderId"];
                            contact.OwnerGuid = ownerguid;
                            TWS_Logger.CLogger.InfoLog(filename, contact.LastName);

                            res.Add(contact);
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                // A request failure is recorded against the owner's collaboration info, when one
                // exists, before being logged; other exceptions are only logged.
                var iteminfo = CContext.Controllers.Contacts.GetCollaborationInfo(ownerguid, EServerType.Zimbra);
                if (iteminfo != null)
                {
                    CContext.Controllers.Contacts.FailedConnectWithCollaborationInfo(iteminfo, ex);
                }
                CLogger.ErrorLog(filename, ex);
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
            }

            return res;
        }

        /// <summary>
        /// Starts from the directory's account with its password decrypted using a null key. If
        /// collaboration info exists for guid, that owner's username and password, decrypted with
        /// cryptKey, replace the defaults. A failed lookup is logged and leaves the directory
        /// account in place. Directory mode passes an empty guid.
        /// </summary>
        public NetworkCredential ResolveCredentials(string guid)
        {
            var res = new NetworkCredential();
            res.UserName = _directory.Username;
            res.Password = CHelps.Uncrypt(_directory.Password, null);
            try
            {
                var iteminfo = CContext.Controllers.Contacts.GetCollaborationInfo(guid, RaldaNo.EServerType.Zimbra);

                if (iteminfo != null)
                {
                    res.UserName = iteminfo.Username;
                    res.Password = CHelps.Uncrypt(iteminfo.Password, cryptKey);
                }
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
            }

            return res;
        }

        /// <summary>
        /// Uses yield return, so nothing is fetched until the result is enumerated. All HTTP
        /// requests then run on the first MoveNext, before the first contact is yielded.
        /// </summary>
        public IEnumerable<CContact> GetContacts()
        {
            List<CContactZimbra> res = new List<CContactZimbra>();
            try
            {
                // In user mode each user is queried with their own mailbox in the URL and their
                // own credentials.
                if (_directory.Type == RaldaNo.EDirectoryType.user)
                {
                    CContact[] users = null;

                    // Without SourceContactsOwnerGuid every user of the directory's domain that
                    // has emails is read; with it, only that one contact.
                    if (string.IsNullOrWhiteSpace(this.SourceContactsOwnerGuid))
                    {
                        // The projection keeps only Guid and Emails, which are the values the loop
                        // below passes to ReadContactsFromJson and ResolveCredentials.
                        users = CContext.Database.Queryable<CContact>()
                            .Where(d => d.IsUser && d.Emails != null && d.DomainGuid == _directory.DomainGuid)
                            .Select(d => new CContact { Guid = d.Guid, Emails = d.Emails }).ToArray();
                    }
                    else
                    {
                        users = CContext.Database.Queryable<CContact>()
                            .Where(d => d.Guid == this.SourceContactsOwnerGuid)
                            .Select(d => new CContact { Guid = d.Guid, Emails = d.Emails }).ToArray();
                    }

                    foreach (var rawContact in users)
                    {
                        List<CContactZimbra> returnedContacts = null;

                        try
                        {
                            TWS_Logger.CLogger.InfoLog(this.filename, "Fetching contacts for: {0}", rawContact.UserInfos.Username);
                            // The first attempt puts the full first email address into the URL
                            // placeholder.
                            returnedContacts = ReadContactsFromJson(_directory.Host, rawContact.Emails[0].Value, ResolveCredentials(rawContact.Guid), rawContact.Guid);

                            if ((returnedContacts == null || returnedContacts.Count == 0) && rawContact.Emails != null && rawContact.Emails.Count > 0)
                            {
                                TWS_Logger.CLogger.InfoLog(this.filename, "Try to fetching contacts with email for: {0}, {1}", rawContact.UserInfos.Username, rawContact.Emails[0].Value);
                                string mailprefix = rawContact.Emails[0].Value.Split('@')[0];
                                TWS_Logger.CLogger.InfoLog(this.filename, "Try to fetching contacts with prefix for: {0}", mailprefix);
                                returnedContacts = ReadContactsFromJson(_directory.Host, mailprefix, ResolveCredentials(rawContact.Guid), rawContact.Guid);
                            }

                            res.AddRange(returnedContacts);
                        }
                        catch (Exception ex)
                        {
                            // A failure for one user is logged and the loop moves on to the next
                            // user, so one user's error does not stop the others.
                            TWS_Logger.CLogger.ErrorLog(this.filename, ex);
                        }
                    }
                }
                else if (_directory.Type == RaldaNo.EDirectoryType.directory)
                {
                    CLogger.Info("Fetching contacts from global zimbra user");

                    // Directory mode makes a single request with the directory's username in the
                    // placeholder and no owner guid, reading one shared address book.
                    List<CContactZimbra> returnedContacts = ReadContactsFromJson(_directory.Host, _directory.Username, ResolveCredentials(string.Empty), null);

                    if (returnedContacts != null && returnedContacts.Count > 0)
                    {
                        CLogger.Info(" Found contacts: {0}", returnedContacts.Count);
                    }
                    else
                    {
                        CLogger.Info("No contacts found!");
                    }

                    res.AddRange(returnedContacts);
                }
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
            }

            if (res != null)
            {
                // Conversion happens only after every request has finished, with each contact set
                // as _lastContact right before getCurrentContact builds its CContact.
                foreach (CContactZimbra contact in res)
                {
                    _lastContact = contact;
                    CContact c = getCurrentContact(contact.OwnerGuid);
                    // Only user mode copies the owner onto DirectoryInfos; in directory mode
                    // OwnerGuid is null and is not copied.
                    if (_directory.Type == RaldaNo.EDirectoryType.user)
                    {
                        c.DirectoryInfos.OwnerGuid = contact.OwnerGuid;
                    }
                    yield return c;
                }
            }
        }

        /// <summary>
        /// Ignores value and ContactObject and reads the property named by field from _lastContact;
        /// field names come from the Template's mappings, e.g. "LastName".
        /// </summary>
        protected override string getFieldRawValue(string field, string value, CContact ContactObject)
        {
            return getObjectPropertyValue(_lastContact, field);
        }

        private void setContactDateValues(Dictionary<string, string> ret)
        {
        }

        private void setContactCommonValues(ref CContact ret, FolderInfo item)
        {
        }

        public void Disconnect()
        {
        }

        /// <summary>
        /// Default Zimbra directory entry. Fields maps each contact slot to the name of a
        /// CContactZimbra property, and getFieldRawValue later resolves those names against
        /// _lastContact.
        /// </summary>
        public CDirectory Template
        {
            get
            {
                CDirectory ret = new CDirectory();
                ret.Name = "Zimbra";
                ret.Host = "https://zimbraserver.example/service/soap/GetContactsRequest";
                ret.Priority = 1;
                ret.ServerType = RaldaNo.EDirectoryServerType.Zimbra;
                ret.ConnectionString = string.Empty;
                ret.Username = string.Empty;
                ret.Password = string.Empty;

                ret.Fields = new CContact();
                ret.Fields.Firstname = "FirstName";
                ret.Fields.Lastname = "LastName";
                ret.Fields.Company = "CompanyName";

                ret.Fields.Phones = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                ret.Fields.Emails = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                ret.Fields.Addresses = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                ret.Fields.Urls = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();

                // Each Value names the CContactZimbra property read for that phone slot, while Key
                // and Label identify and display it.
                ret.Fields.Phones.Add(new CContactInfo() { Key = "PhysicalOfficeItem01", Label = "Office", Value = "BusinessTelephoneNumber", Type = EContactInfoType.PHONE });
                ret.Fields.Phones.Add(new CContactInfo() { Key = "Business2TelephoneNumber", Label = "2. Business", Value = "WorkPhone2", Type = EContactInfoType.PHONE });
                ret.Fields.Phones.Add(new CContactInfo() { Key = "Business3TelephoneNumber", Label = "3. Business", Value = "WorkPhone3", Type = EContactInfoType.PHONE });
                ret.Fields.Phones.Add(new CContactInfo() { Key = "HomeTelephoneNumber", Label = "Home", Value = "HomeTelephoneNumber", Type = EContactInfoType.HOME });
                ret.Fields.Phones.Add(new CContactInfo() { Key = "Home2TelephoneNumber", Label = "2. Home", Value = "HomePhone2", Type = EContactInfoType.PHONE });
                ret.Fields.Phones.Add(new CContactInfo() { Key = "MobileTelephoneNumber", Label = "Mobile", Value = "MobileTelephoneNumber", Type = EContactInfoType.PHONE });
                ret.Fields.Emails.Add(new CContactInfo() { Key = "Email1Address", Label = "EMail 1", Value = "Email1Address", Type = EContactInfoType.EMAIL });
                ret.Fields.Emails.Add(new CContactInfo() { Key = "Email2Address", Label = "EMail 1", Value = "Email2Address", Type = EContactInfoType.EMAIL });

                ret.Fields.DirectoryInfos = new CDirectoryInfos();
                ret.Fields.DirectoryInfos.ExternalKey = "ExternalKey";
                // Both email properties are listed as internal keys for this directory's contacts.
                ret.Fields.DirectoryInfos.InternalKeys = new List<string> { "Email1Address", "Email2Address" };
                return ret;
            }
        }
    }
}
