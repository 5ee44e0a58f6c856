/*
 * Fetches contacts as JSON over HTTP from a collaboration server URL, one request per mailbox, and
 * converts them into CContact objects for the directory. Connect installs a process-wide
 * certificate policy. GetContacts then picks the owners (every domain user with emails, one given
 * owner, or the directory account for a public directory), builds credentials per owner with
 * getCredential, and calls getZimbraContacts for each. Each downloaded CContactZimbra is placed in
 * _currentContact while getCurrentContact turns it into a CContact, with getFieldRawValue reading
 * mapped property names from it.
 */
using System;
using System.Collections.Generic;
using System.Net;
using TWS_Context;
using System.Linq;
using System.IO;
using RaldaNo;
using TWS_Interfaces;
using DorsaLix;
using TWS_Logger;
using Newtonsoft.Json.Linq;

namespace EvlaNex
{
    class CContactsReaderZimbra : CContactsReaderBase, IContactsReader
    {

        /// <summary>
        /// The item being converted; it is set in GetContacts just before getCurrentContact and
        /// read by getFieldRawValue.
        /// </summary>
        private CContactZimbra _currentContact;

        /// <summary>
        /// The key argument passed to CHelps.Uncrypt for passwords stored in collaboration infos;
        /// the directory's own password uses null instead.
        /// </summary>
        protected string collaborationKey = "COLLABORATION_KEY_PLACEHOLDER";
        
        #region IContactsReader implementation 

        /// <summary>
        /// Replaces ServicePointManager.CertificatePolicy for the whole process, not just this
        /// reader; CertPolicy returns true only when certificateProblem is zero.
        /// </summary>
        public void Connect()
        {
            ServicePointManager.CertificatePolicy = new CertPolicy();
        }

        public void OpenDatabase()
        {
        }

        /// <summary>
        /// Downloads and maps one mailbox's contacts. It never throws and never returns null, so on
        /// failure the caller gets an empty list, or the contacts mapped before the failure.
        /// </summary>
        List<CContactZimbra> getZimbraContacts(string url, string email, NetworkCredential nc, string userGuid)
        {
            List<CContactZimbra> contacts = new List<CContactZimbra>();
            try
            {
                // The Host is a pattern containing an [email] token, for example
                // .../home/[email]/contacts; the token is replaced by the owner's email or, on the
                // retry, by its local part.
                url = url.Replace("[email]", email);
                CLogger.InfoLog(this.filename, "getZimbraContacts with url : " + url + "?fmt=json");

                WebRequest req;
                // fmt=json is appended with '?', so the Host pattern must not already carry a
                // query string.
                req = WebRequest.Create(url + "?fmt=json");
                // With PreAuthenticate set, the credentials are sent up front on later requests to
                // the same URI instead of waiting for a challenge each time.
                req.PreAuthenticate = true;
                req.Credentials = nc;

                HttpWebResponse resp;
                resp = (HttpWebResponse)req.GetResponse();
                string jsonResponse;
                using (StreamReader sr = new StreamReader(resp.GetResponseStream()))
                {
                    jsonResponse = sr.ReadToEnd();
                }
                JObject data = JObject.Parse(jsonResponse);

                // A response without a 'cn' member yields an empty list.
                if (data["cn"] != null)
                {
                    JArray array = (JArray)data.SelectToken("cn");
                    for (int i = 0; i < array.Count; i++)
                    {
                        CContactZimbra contact = new CContactZimbra();
                        // A missing attribute becomes null through the string conversion, but a
                        // missing '_attrs' object throws; that exception is caught below, so only
                        // the contacts mapped before it are kept.
                        contact.LastName = (string)data["cn"][i]["_attrs"]["lastName"];
                        contact.FirstName = (string)data["cn"][i]["_attrs"]["firstName"];
                        contact.CompanyName = (string)data["cn"][i]["_attrs"]["company"];
                        contact.HomeTelephoneNumber = (string)data["cn"][i]["_attrs"]["homePhone"];
                        contact.BusinessTelephoneNumber = (string)data["cn"][i]["_attrs"]["workPhone"];
                        contact.MobileTelephoneNumber = (string)data["cn"][i]["_attrs"]["mobilePhone"];
                        contact.AssistantTelephoneNumber = (string)data["cn"][i]["_attrs"]["assistantPhone"];
                        contact.CompanyMainTelephoneNumber = (string)data["cn"][i]["_attrs"]["companyPhone"];
                        contact.Email1Address = (string)data["cn"][i]["_attrs"]["email"];
                        contact.Email2Address = (string)data["cn"][i]["_attrs"]["email2"];
                        // The server's contact id becomes ExternalKey, which Template names as the
                        // directory's external key.
                        contact.ExternalKey = (string)data["cn"][i]["id"];
                        // userGuid is null for public-folder reads, so those contacts have no
                        // owner.
                        contact.OwnerGuid = userGuid;
                        
                        CLogger.InfoLog(filename, contact.LastName);
                        contacts.Add(contact);
                    }
                }
            }
            catch (WebException e)
            {
                // HTTP and connection failures are reported against the owner's collaboration
                // info, when one exists, before being logged.
                CCollaborationInfos ci = CContext.Controllers.Contacts.GetCollaborationInfo(userGuid, EServerType.eZimbra);

                if (ci != null)
                {
                    CContext.Controllers.Contacts.FailedConnectWithCollaborationInfo(ci, e);
                }
                CLogger.ErrorLog(filename, e);
            }
            catch (Exception e)
            {
                CLogger.ErrorLog(filename, e);
            }

            return contacts;
        }

        /// <summary>
        /// Starts from the directory's own account and switches to the user's collaboration account
        /// when one is stored for userGuid; in that case the password goes through CHelps.Uncrypt
        /// with collaborationKey rather than null. A failed lookup is logged, and the directory
        /// account is kept.
        /// </summary>
        public NetworkCredential getCredential(string userGuid)
        {
            NetworkCredential nc = new NetworkCredential();

            // lecture des informations du serveur de collaboration
            nc.UserName = this._directory.Username;
            nc.Password = CHelps.Uncrypt(this._directory.Password, null);

            try
            {
                CCollaborationInfos ci = CContext.Controllers.Contacts.GetCollaborationInfo(userGuid, EServerType.eZimbra);
                if (ci != null)
                {
                    nc.UserName = ci.Username;
                    nc.Password = CHelps.Uncrypt(ci.Password, collaborationKey);
                }
            }
            catch (Exception e)
            {
                CLogger.ErrorLog(filename, e);
            }

            return nc;
        }

        /// <summary>
        /// This is a lazy iterator: the owner queries and all HTTP requests run when enumeration
        /// begins, and every contact is fetched before the first one is yielded. Directory types
        /// other than private and public yield nothing.
        /// </summary>
        public IEnumerable<CContact> GetContacts()
        {
            List<CContactZimbra> lContactZimbra = new List<CContactZimbra>();
            List<CContactZimbra> lContactZimbraTemp = null;
            
            if (this._directory.Type == EDirectoryType.ePrivate)
            {
                CContact[] owners = null;
                // With no preset owner, every domain user with an Emails collection is synced;
                // otherwise only the contact whose Guid matches SourceContactsOwnerGuid is. Only
                // Guid and Emails are projected.
                if (string.IsNullOrWhiteSpace(this.SourceContactsOwnerGuid))
                {
                    owners = CContext.Database.Queryable<CContact>()
                    .Where(c => c.IsUser == true && c.Emails != null && c.DomainGuid == this._directory.DomainGuid)
                    .Select(c => new CContact { Guid = c.Guid, Emails = c.Emails }).ToArray();
                } else
                {
                    owners = CContext.Database.Queryable<CContact>()
                    .Where(c => c.Guid ==this.SourceContactsOwnerGuid)
                    .Select(c => new CContact { Guid = c.Guid, Emails = c.Emails }).ToArray();
                } 
                
                foreach(CContact owner in owners)
                {
                    try
                    {
                        CLogger.InfoLog(filename, "Try Synchro user {0}", owner.UserInfos.Username);
                        // The first attempt puts the full first email address into the URL.
                        lContactZimbraTemp = getZimbraContacts(this._directory.Host, owner.Emails[0].Value, getCredential(owner.Guid), owner.Guid);
                        // An empty result, whether from no contacts or from a swallowed failure,
                        // triggers one retry using the part before '@': for local@domain, the URL
                        // gets local.
                        if (lContactZimbraTemp == null || lContactZimbraTemp.Count == 0)
                        {
                            if (owner.Emails != null && owner.Emails.Count > 0)
                            {
                                CLogger.InfoLog(filename, "Impossible with user {0} , try with {1}", owner.UserInfos.Username, owner.Emails[0].Value);

                                string[] debutMail = owner.Emails[0].Value.Split('@');

                                string email = debutMail[0];
                                CLogger.InfoLog(filename, "Try Synchro user mail {0}", email);
                                lContactZimbraTemp = getZimbraContacts(_directory.Host, email, getCredential(owner.Guid), owner.Guid);
                            }
                        }

                        lContactZimbra.AddRange(lContactZimbraTemp);
                    }
                    catch (Exception e)
                    {
                        // An exception for one owner, such as an empty Emails list, is logged, and
                        // the loop moves on to the next owner.
                        CLogger.ErrorLog(filename, e);
                    }
                }
            }
            else
            {
                if (this._directory.Type == EDirectoryType.ePublic)
                {
                    CLogger.Info("CContactsReaderZimbra : Try Synchro public folder");
                    // A public directory makes a single request, with the directory Username in
                    // place of [email], credentials from getCredential with an empty user guid,
                    // and no owner.
                    lContactZimbraTemp = getZimbraContacts(this._directory.Host, this._directory.Username, getCredential(string.Empty), null);
                    if (lContactZimbraTemp != null && lContactZimbraTemp.Count > 0)
                    {
                        CLogger.Info("CContactsReaderZimbra public : " + lContactZimbraTemp.Count + " contacts");
                    }
                    else
                    {
                        CLogger.Info("CContactsReaderZimbra public : 0 contacts");
                    }
                    lContactZimbra.AddRange(lContactZimbraTemp);
                }
            }

            if (lContactZimbra != null)
            {
                foreach (CContactZimbra current in lContactZimbra)
                {
                    this._currentContact = current;
                    // The owner guid is passed on, and for private directories it is also stored
                    // on DirectoryInfos.
                    CContact contact = this.getCurrentContact(current.OwnerGuid);
                    if (this._directory.Type == EDirectoryType.ePrivate)
                    {
                        contact.DirectoryInfos.OwnerGuid = current.OwnerGuid;
                    }

                    yield return contact;
                }
            }
        }

        /// <summary>
        /// Always reads the CContactZimbra property named by fieldName; unlike the Outlook reader,
        /// there is no picture branch.
        /// </summary>
        protected override string getFieldRawValue(string fieldName, string fieldMap, CContact currentContact)
        {
            return getObjectPropertyValue(_currentContact, fieldName);
        }

        private void downloadAttachements(Dictionary<String, String> attachmentsIds)
        {
        }

        private void buildCurrentContactUrl(ref CContact contact, ExchangeFolder exchangeFolder)
        {
        }

        public void Disconnect()
        {
        }

        #endregion


        #region IContactsReader properties

        /// <summary>
        /// Built fresh on each get; Host holds the [email] pattern consumed by getZimbraContacts,
        /// and each Value names a CContactZimbra property filled from the JSON.
        /// </summary>
        public CDirectory Template
        {
            get
            {
                CDirectory template = new CDirectory();

                template.Name = "Zimbra";
                template.Host = "https://zimbraserver/home/[email]/contacts";
                template.Priority = 1;
                template.ServerType = EDirectoryServerType.eZimbra;
                template.ConnectionString = string.Empty;
                template.Username = string.Empty;
                template.Password = string.Empty;
                template.Fields = new CContact();

                template.Fields.Firstname = "FirstName";
                template.Fields.Lastname = "LastName";
                template.Fields.Company = "CompanyName";

                template.Fields.Phones = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                template.Fields.Emails = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                template.Fields.Addresses = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                template.Fields.Urls = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();

                // These keys have no suffix, but CContactInfosComparer maps them the same way:
                // 'work0' becomes 'a0' and 'home0' becomes 'c0'.
                template.Fields.Phones.Add(new CContactInfo() { Key = "work0", Label = "[Work]", Value = "BusinessTelephoneNumber", Type = EContactInfoType.eWork });
                template.Fields.Phones.Add(new CContactInfo() { Key = "assistant0", Label = "[Assistant]", Value = "AssistantTelephoneNumber", Type = EContactInfoType.eWork });
                template.Fields.Phones.Add(new CContactInfo() { Key = "standard0", Label = "[Standard]", Value = "CompanyMainTelephoneNumber", Type = EContactInfoType.eWork });
                template.Fields.Phones.Add(new CContactInfo() { Key = "mobile0", Label = "[Mobile]", Value = "MobileTelephoneNumber", Type = EContactInfoType.eMobile });
                template.Fields.Phones.Add(new CContactInfo() { Key = "home0", Label = "[Home]", Value = "HomeTelephoneNumber", Type = EContactInfoType.eWork });

                template.Fields.Emails.Add(new CContactInfo() { Key = "email0", Label = "[Email]", Value = "Email1Address", Type = EContactInfoType.eEmail });
                template.Fields.Emails.Add(new CContactInfo() { Key = "email1", Label = "[Email]", Value = "Email2Address", Type = EContactInfoType.eEmail });

                template.Fields.DirectoryInfos = new CDirectoryInfos();
                template.Fields.DirectoryInfos.ExternalKey = "ExternalKey";
                // ExternalKey names the property holding the server's contact id, and both email
                // properties serve as InternalKeys.
                template.Fields.DirectoryInfos.InternalKeys = new List<string>(new String[] { "Email1Address", "Email2Address" });
                return template;
            }
        }

        #endregion
    }
}
