/*
 * Reads contacts either from the Outlook contacts folder through COM interop or from a supplied
 * SourceContacts list, turning each into a CContactOutlook and then into a CContact for the
 * directory. When SourceContacts is null, Connect creates the application and namespace,
 * OpenDatabase resolves the default contacts folder, and GetContacts then enumerates that folder
 * and its direct subfolders, so the calls must run in that order. During enumeration,
 * _currentContact holds the item being converted, and the getFieldRawValue override reads mapped
 * property names from it, writing picture bytes to disk when the Picture field is requested.
 * Template supplies the default field map, whose values name CContactOutlook properties.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using TWS_Context;
using System.Linq;
using RaldaNo;
using TWS_Interfaces;
using DorsaLix;
using TWS_Logger;
using System.Collections;

namespace EvlaNex
{
    class CContactsReaderOutlook : CContactsReaderBase, IContactsReader
    {
        /// <summary>
        /// These COM objects are kept between Connect, OpenDatabase and GetContacts; they stay null
        /// when SourceContacts is set, because those calls then do nothing.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.Application outlookApplication;
        private Microsoft.Office.Interop.Outlook.NameSpace oNS;
        /// <summary>
        /// Set only by OpenDatabase; GetContacts enumerates it directly when SourceContacts is
        /// null, so it must be resolved by then.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.MAPIFolder contactsFolder;

        /// <summary>
        /// The item currently being converted; GetContacts sets it before each getCurrentContact
        /// call, and getFieldRawValue reads it.
        /// </summary>
        private CContactOutlook _currentContact;
        /// <summary>
        /// Rebuilt as a new list on every GetContacts enumeration.
        /// </summary>
        private List<CContactOutlook> _contacts;

        #region IContactsReader implementation 

        /// <summary>
        /// Starts the Outlook application and opens the MAPI namespace, but only when no
        /// SourceContacts were supplied. Any exception is logged and swallowed, leaving unassigned
        /// fields null rather than propagating the failure.
        /// </summary>
        public void Connect()
        {
            try
            {
                if (this.SourceContacts == null)
                {
                    CLogger.InfoLog(this.filename, "Connect()");

                    this.outlookApplication = new Microsoft.Office.Interop.Outlook.Application();
                    if (this.outlookApplication != null)
                    {
                        CLogger.InfoLog(this.filename, "outlookApplication found");
                    }
                    else
                    {
                        CLogger.InfoLog(this.filename, "outlookApplication null");
                    }
                    // The namespace object is stored, but OpenDatabase later reaches the contacts
                    // folder through outlookApplication.Session.
                    this.oNS = this.outlookApplication.GetNamespace("mapi");
                    if (this.oNS != null)
                    {
                        CLogger.InfoLog(this.filename, "outlookApplication Get MAPI -> ok");
                    }
                    else
                    {
                        CLogger.InfoLog(this.filename, "outlookApplication Get MAPI -> null");
                    }
                }
            }
            catch (Exception e)
            {
                CLogger.ErrorLog(this.filename, e);
            }
        }

        /// <summary>
        /// Resolves the session's default contacts folder. It needs Connect to have created
        /// outlookApplication first, and it leaves contactsFolder null when the application or its
        /// Session is missing; exceptions are logged, not rethrown.
        /// </summary>
        public void OpenDatabase()
        {
            try
            {
                if (this.SourceContacts == null)
                {
                    CLogger.InfoLog(this.filename, "OpenDatabase");

                    if (this.outlookApplication == null)
                    {
                        CLogger.InfoLog(this.filename, "outlookApplication == null");
                    }
                    else
                    {
                        CLogger.InfoLog(this.filename, "outlookApplication != null");
                    }
                    if (this.outlookApplication != null)
                    {
                        if (this.outlookApplication.Session == null)
                        {
                            CLogger.InfoLog(this.filename, "outlookApplication.Session == null");
                        }
                        else
                        {
                            CLogger.InfoLog(this.filename, "outlookApplication.Session != null");
                        }
                        if (this.outlookApplication.Session != null)
                        {
                            contactsFolder = this.outlookApplication.Session.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderContacts);
                        }
                        if (contactsFolder != null)
                        {
                            CLogger.InfoLog(this.filename, "contactsFolder -> ok");
                        }
                        else
                        {
                            CLogger.InfoLog(this.filename, "contactsFolder -> null");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// This is a lazy iterator: the owner lookup and the full read of items run only when
        /// enumeration starts, and every yielded CContact receives the same OwnerGuid.
        /// </summary>
        public IEnumerable<CContact> GetContacts()
        {
            CLogger.InfoLog(this.filename, "GetContacts()");
            _contacts = new List<CContactOutlook>();

            string ownerGuid = this.SourceContactsOwnerGuid;
            // With no owner supplied, the first user contact in the directory's domain becomes the
            // owner of every contact; with no such user, ownerGuid stays null.
            if (ownerGuid == null)
            {
                var owners = CContext.Database.Queryable<CContact>().Where(c => c.IsUser == true && c.DomainGuid == this._directory.DomainGuid)
                    .Select(c => new CContact { Guid = c.Guid , Emails = c.Emails }).ToArray();

                if (owners != null && owners.Length > 0)
                {
                    ownerGuid = owners[0].Guid;
                }
            }

            if (this.SourceContacts == null)
            {
                // OfType skips items that are not ContactItem, and items whose conversion fails
                // come back null and are dropped.
                foreach (Microsoft.Office.Interop.Outlook.ContactItem contactItem in contactsFolder.Items.OfType<Microsoft.Office.Interop.Outlook.ContactItem>())
                {
                    CContactOutlook c = contactItemToContactOutlook(contactItem);
                    if (c != null)
                    {
                        _contacts.Add(c);
                    }
                }

                // Only the direct subfolders are read; folders nested below them are not visited.
                foreach (var contactLists in contactsFolder.Folders)
                {
                    foreach (Microsoft.Office.Interop.Outlook.ContactItem contactItem in ((Microsoft.Office.Interop.Outlook.Folder)contactLists).Items.OfType<Microsoft.Office.Interop.Outlook.ContactItem>())
                    {
                        CContactOutlook c = contactItemToContactOutlook(contactItem);
                        if (c != null)
                        {
                            _contacts.Add(c);
                        }
                    }
                }
            } 
            else
            {
                // Supplied contacts bypass Outlook entirely: the foreach casts each element to
                // CContactOutlook, and null entries are skipped.
                foreach (CContactOutlook contactItem in this.SourceContacts)
                {
                    if (contactItem != null)
                    {
                        _contacts.Add(contactItem);
                    }
                }
            }

            foreach (CContactOutlook contact in _contacts)
            {
                // Set first so that getFieldRawValue, which reads this field, sees the item being
                // converted.
                _currentContact = contact;

                // A null owner is passed here; the owner is written onto DirectoryInfos afterwards
                // instead.
                CContact dbContact = getCurrentContact(null);
                dbContact.DirectoryInfos.OwnerGuid = ownerGuid;

                yield return dbContact;
            }
        }

        /// <summary>
        /// Copies the COM contact's name, company, phone, email, address and web fields into a
        /// CContactOutlook, which getFieldRawValue later reads. Any exception is logged and turned
        /// into null, which GetContacts skips.
        /// </summary>
        private CContactOutlook contactItemToContactOutlook(Microsoft.Office.Interop.Outlook.ContactItem contactItem)
        {
            try
            {
                CContactOutlook contact = new CContactOutlook();

                // Template maps DirectoryInfos.ExternalKey to the ExternalKey property, so this
                // value, derived from EntryID through CContactOutlook.getMd5Hash, is what
                // identifies the item.
                string entryid = CContactOutlook.getMd5Hash(contactItem.EntryID);
                contact.LastName = contactItem.LastName;
                contact.FirstName = contactItem.FirstName;
                contact.CompanyName = contactItem.CompanyName;
                contact.MobileTelephoneNumber = contactItem.MobileTelephoneNumber;
                contact.HomeTelephoneNumber = contactItem.HomeTelephoneNumber;
                contact.Home2TelephoneNumber = contactItem.Home2TelephoneNumber;
                contact.BusinessTelephoneNumber = contactItem.BusinessTelephoneNumber;
                contact.Business2TelephoneNumber = contactItem.Business2TelephoneNumber;
                contact.AssistantTelephoneNumber = contactItem.AssistantTelephoneNumber;
                contact.CompanyMainTelephoneNumber = contactItem.CompanyMainTelephoneNumber;
                contact.Email1Address = contactItem.Email1Address;
                contact.Email2Address = contactItem.Email2Address;
                contact.Email3Address = contactItem.Email3Address;
                contact.BusinessAddress = contactItem.BusinessAddress;
                contact.HomeAddress = contactItem.HomeAddress;
                contact.OtherAddress = contactItem.OtherAddress;
                contact.WebPage = contactItem.WebPage;
                contact.PersonalHomePage = contactItem.PersonalHomePage;

                contact.ExternalKey = entryid;

                return contact;
            }
            catch (Exception e)
            {
                CLogger.ErrorLog(filename, e);
                return null;
            }
        }

        /// <summary>
        /// fieldName is a CContactOutlook property name taken from the Template map and read
        /// through getObjectPropertyValue. fieldMap 'Picture' is handled separately: instead of
        /// returning raw bytes, it writes a file and returns a URL.
        /// </summary>
        protected override string getFieldRawValue(string fieldName, string fieldMap, CContact currentContact)
        {
            if (fieldMap == "Picture")
            {
                string val = null;

                // With no picture bytes, null is returned and no file is written.
                if (_currentContact.PictureData != null && _currentContact.PictureData.Length > 0)
                {
                    // The path uses the CContact's Guid, so the same Guid always overwrites one
                    // file; for Guid g, the file is <DataPath>/Pictures/g.jpg.
                    string url = CContext.DataPath + Path.DirectorySeparatorChar + "Pictures" + Path.DirectorySeparatorChar + currentContact.Guid + ".jpg";

                    // The tick count appended as a query string makes the returned URL differ on
                    // every call, for example prefix + g.jpg?<ticks>, while the file name stays
                    // the same.
                    val = URL_PICTURE_PREFIX + currentContact.Guid + ".jpg?" + DateTime.UtcNow.Ticks.ToString();
                    // WriteAllBytes creates or overwrites the file; it throws if the Pictures
                    // directory does not exist, and nothing here catches that.
                    File.WriteAllBytes(url, _currentContact.PictureData);
                }
                return val;
            }
            else
            {
                return getObjectPropertyValue(_currentContact, fieldName);
            }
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
        /// Builds a new default directory definition on every get. Each CContactInfo Value names a
        /// CContactOutlook property filled in contactItemToContactOutlook, which getFieldRawValue
        /// reads back.
        /// </summary>
        public CDirectory Template
        {
            get
            {
                CDirectory template = new CDirectory();

                template.Name = "Outlook";
                template.Priority = 1;
                template.ServerType = EDirectoryServerType.eOutlook;
                template.ConnectionString = string.Empty;
                template.Username = string.Empty;
                template.Password = string.Empty;
                template.Fields = new CContact();

                template.Fields.Firstname = "FirstName";
                template.Fields.Lastname =  "LastName";
                template.Fields.Company = "CompanyName";

                // Picture maps to PictureData, the byte array that getFieldRawValue's Picture
                // branch writes to disk.
                template.Fields.Picture =  "PictureData";
                template.Fields.Phones = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                template.Fields.Emails = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                template.Fields.Addresses = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                template.Fields.Urls = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();

                // Keys follow the token, index, '_outlook' form that CContactInfosComparer
                // reduces: 'work1_outlook' becomes 'a1' and 'mobile0_outlook' becomes 'b0', so
                // phones sort as work, mobile, home, assistant, standard.
                template.Fields.Phones.Add(new CContactInfo() { Key = "work0_outlook", Label = "[Work]", Value = "BusinessTelephoneNumber", Type = EContactInfoType.eWork });
                template.Fields.Phones.Add(new CContactInfo() { Key = "work1_outlook", Label = "[Work]", Value = "Business2TelephoneNumber", Type = EContactInfoType.eWork });
                template.Fields.Phones.Add(new CContactInfo() { Key = "assistant0_outlook", Label = "[Assistant]", Value = "AssistantTelephoneNumber", Type = EContactInfoType.eWork });
                template.Fields.Phones.Add(new CContactInfo() { Key = "standard0_outlook", Label = "[Standard]", Value = "CompanyMainTelephoneNumber", Type = EContactInfoType.eWork });
                template.Fields.Phones.Add(new CContactInfo() { Key = "mobile0_outlook", Label = "[Mobile]", Value = "MobileTelephoneNumber", Type = EContactInfoType.eMobile });
                template.Fields.Phones.Add(new CContactInfo() { Key = "home0_outlook", Label = "[Home]", Value = "HomeTelephoneNumber", Type = EContactInfoType.eWork });
                template.Fields.Phones.Add(new CContactInfo() { Key = "home1_outlook", Label = "[Home]", Value = "Home2TelephoneNumber", Type = EContactInfoType.eWork });


                template.Fields.Emails.Add(new CContactInfo() { Key = "email0_outlook", Label = "[Email]", Value = "Email1Address", Type = EContactInfoType.eEmail });
                template.Fields.Emails.Add(new CContactInfo() { Key = "email1_outlook", Label = "[Email]", Value = "Email2Address", Type = EContactInfoType.eEmail });
                template.Fields.Emails.Add(new CContactInfo() { Key = "email2_outlook", Label = "[Email]", Value = "Email3Address", Type = EContactInfoType.eEmail });

                template.Fields.Addresses.Add(new CContactInfo() { Key = "work0_outlook", Label = "[Work]", Type = EContactInfoType.eAddress, Value = "BusinessAddress" });
                template.Fields.Addresses.Add(new CContactInfo() { Key = "home0_outlook", Label = "[Home]", Type = EContactInfoType.eAddress, Value = "HomeAddress" });
                template.Fields.Addresses.Add(new CContactInfo() { Key = "other0_outlook", Label = "[Other]", Type = EContactInfoType.eAddress, Value = "OtherAddress" });

                template.Fields.Urls.Add(new CContactInfo() { Key = "work0_outlook", Label = "[Work]", Type = EContactInfoType.ePersonal, Value = "WebPage" });
                template.Fields.Urls.Add(new CContactInfo() { Key = "home0_outlook", Label = "[Home]", Type = EContactInfoType.ePersonal, Value = "PersonalHomePage" });

                template.Fields.DirectoryInfos = new CDirectoryInfos();
                // ExternalKey names the property holding the hashed EntryID, and InternalKeys
                // lists all three email properties.
                template.Fields.DirectoryInfos.ExternalKey = "ExternalKey";
                template.Fields.DirectoryInfos.InternalKeys = new List<string>(new String[] { "Email1Address", "Email2Address", "Email3Address" });
                return template;
            }
        }

        #endregion
    }
}
