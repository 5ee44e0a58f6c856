/*
 * Reads contacts from the local Outlook contacts store through COM interop and turns them into
 * CContact records for the sync layer. Connect creates the Outlook application object and its MAPI
 * namespace, and OpenDatabase resolves the default contacts folder, which GetContacts needs when
 * it walks that folder and its direct subfolders. When SourceContacts is already set, all three
 * steps skip Outlook and GetContacts uses the supplied list instead. GetContacts points
 * currentOutlookContact at each collected contact before building its CContact, and
 * getFieldRawValue reads from that field, so field values come from whichever contact is current.
 * Template supplies the default directory entry and field mapping for this source.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

using TWS_Logger;
using TWS_Context;
using RaldaNo;
using DorsaLix;
using EvlaNex;
using Microsoft.Office.Interop.Outlook;
using System.Runtime.InteropServices;

namespace ContactSync.Outlook
{
    class OutlookContactsReader : CContactsReaderBase, IContactsReader
    {
        /// <summary>
        /// The three COM fields are set only by Connect and OpenDatabase, and they stay null when
        /// SourceContacts was supplied before those calls.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.Application outlookApp;
        private Microsoft.Office.Interop.Outlook.NameSpace mapiNamespace;
        private Microsoft.Office.Interop.Outlook.MAPIFolder contactsFolder;
        /// <summary>
        /// The contact whose CContact is being built; getFieldRawValue reads from it, so it must be
        /// set before getCurrentContact runs.
        /// </summary>
        private CContactOutlook currentOutlookContact;
        /// <summary>
        /// Replaced with a new list on every GetContacts call, so contacts from an earlier
        /// enumeration never carry over.
        /// </summary>
        private List<CContactOutlook> outlookContacts;
        public void Connect()
        {
            try
            {
                // Outlook is touched only when no contacts were handed in through SourceContacts.
                if (SourceContacts == null)
                {
                    TWS_Logger.CLogger.InfoLog(filename, "IN", new string[0]);
                    // Creates the COM object registered under this CLSID and casts it to the
                    // Outlook Application interface; a failing creation or cast throws into the
                    // catch below.
                    outlookApp = (Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("0006F03A-0000-0000-C000-000000000046")));

                    if (outlookApp != null)
                        TWS_Logger.CLogger.InfoLog(filename, "Outlook Application Initialized", new string[0]);
                    else
                        TWS_Logger.CLogger.InfoLog(filename, "Outlook Application Error", new string[0]);

                    // With a null outlookApp this call throws, the catch logs it and Connect
                    // returns normally with mapiNamespace left null.
                    mapiNamespace = outlookApp.GetNamespace("MAPI");

                    if (mapiNamespace != null)
                        TWS_Logger.CLogger.InfoLog(filename, "MAPI", new string[0]);
                    else
                        TWS_Logger.CLogger.InfoLog(filename, "MAPI Error", new string[0]);
                }
            }
            catch (System.Exception e)
            {
                // Exceptions are logged and swallowed, so Connect never reports failure to its
                // caller; later steps only see null fields.
                TWS_Logger.CLogger.ErrorLog(filename, e);
            }
        }
        public void OpenDatabase()
        {
            try 
            {
                if (SourceContacts == null)
                {
                    TWS_Logger.CLogger.InfoLog(filename, "IN", new string[0]);

                    // These checks only log state; whether the folder can be opened is decided by
                    // the null tests that follow.
                    if (outlookApp == null)
                        TWS_Logger.CLogger.InfoLog(filename, "oApp is null", new string[0]);
                    else
                        TWS_Logger.CLogger.InfoLog(filename, "oApp is not null", new string[0]);

                    if (outlookApp != null)
                    {
                        if (outlookApp.Session == null)
                            TWS_Logger.CLogger.InfoLog(filename, "Session is null", new string[0]);
                        else
                            TWS_Logger.CLogger.InfoLog(filename, "Session is not null", new string[0]);

                        // Without a session contactsFolder is not assigned here and keeps whatever
                        // value it already had.
                        if (outlookApp.Session != null)
                            contactsFolder = outlookApp.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts);

                        if (contactsFolder != null)
                            TWS_Logger.CLogger.InfoLog(filename, "ContactFolder is not null", new string[0]);
                        else
                            TWS_Logger.CLogger.InfoLog(filename, "ContactFolder is null", new string[0]);
                    }
                }
                
            }
            catch (System.Exception e) 
            {
                // As in Connect, a failure is logged and swallowed, and GetContacts will then find
                // contactsFolder unset.
                TWS_Logger.CLogger.Error(e);
            }
        }
         /// <summary>
         /// This is an iterator, so nothing below runs, not even the owner lookup, until
         /// enumeration starts, and every new enumeration repeats the Outlook reads.
         /// </summary>
         public IEnumerable<CContact> GetContacts()
         {
             TWS_Logger.CLogger.InfoLog(filename, "IN", new string[0]);
             outlookContacts = new List<CContactOutlook>();
             // An owner Guid already known for the source wins; the database lookup below runs
             // only when it is null.
             string ownerGuid = SourceContactsOwnerGuid;
             if (ownerGuid == null)
             {
                 // Takes the first user contact in this directory's domain as owner. With no
                 // match, ownerGuid stays null and contacts are yielded without an owner.
                 CContact[] cContacts = TWS_Context.CContext.Database.Queryable<CContact>()
                     .Where(c => c.IsUser && c.DomainGuid == _directory.DomainGuid)
                     .Select(c => new CContact
                     {
                         Guid = c.Guid,
                         Emails = c.Emails
                     }).ToArray();
                 if (cContacts != null && cContacts.Length > 0)
                 {
                     ownerGuid = cContacts[0].Guid;
                 }
             }
                 
             if (SourceContacts == null)
             {
                 // OfType keeps only ContactItem objects, so other kinds of items in the folder
                 // are passed over instead of failing the cast.
                 foreach (ContactItem contactItem in contactsFolder.Items.OfType<ContactItem>())
                 {
                     // A null result means reading the item threw and was logged; that contact is
                     // left out rather than ending the whole read.
                     CContactOutlook cContactOutlook = ConvertContact(contactItem);
                     if (cContactOutlook != null)
                     {
                         outlookContacts.Add(cContactOutlook);
                     }
                 }
                 // Only direct subfolders of the contacts folder are visited; folders nested
                 // deeper are not read.
                 foreach (Folder folder in contactsFolder.Folders)
                 {
                     foreach (ContactItem folderItem in folder.Items.OfType<ContactItem>())
                     {
                         CContactOutlook folderContact = ConvertContact(folderItem);
                         if (folderContact != null)
                         {
                             outlookContacts.Add(folderContact);
                         }
                     }
                 }
             }
             else
             {
                 // Each SourceContacts entry is cast to CContactOutlook by the foreach; null
                 // entries are skipped.
                 foreach (CContactOutlook item in SourceContacts)
                 {
                     if (item != null)
                     {
                         outlookContacts.Add(item);
                     }
                 }
             }
             foreach (CContactOutlook outlookContact in outlookContacts)
             {
                 // Must be assigned before getCurrentContact, because getFieldRawValue reads every
                 // value from this field.
                 currentOutlookContact = outlookContact;
                 CContact currentContact = getCurrentContact(null);
                 // Every yielded contact receives the same owner, including null when the lookup
                 // above found no user.
                 currentContact.DirectoryInfos.OwnerGuid = ownerGuid;
                 yield return currentContact;
             }
             yield break;
         }
        private CContactOutlook ConvertContact(ContactItem contactItem)
        {
            try
            {
                CContactOutlook cContactOutlook = new CContactOutlook();
                // The external key is the hash from CContactOutlook.getMd5Hash of the item's
                // EntryID, so the same Outlook item gives the same key on every run while its
                // EntryID stays the same.
                string externalKey = CContactOutlook.getMd5Hash(contactItem.EntryID);
                // Each property is read from the COM item separately; any one read that throws
                // abandons the whole contact.
                cContactOutlook.LastName = contactItem.LastName;
                cContactOutlook.FirstName = contactItem.FirstName;
                cContactOutlook.CompanyName = contactItem.CompanyName;
                cContactOutlook.MobileTelephoneNumber = contactItem.MobileTelephoneNumber;
                cContactOutlook.HomeTelephoneNumber = contactItem.HomeTelephoneNumber;
                cContactOutlook.Home2TelephoneNumber = contactItem.Home2TelephoneNumber;
                cContactOutlook.BusinessTelephoneNumber = contactItem.BusinessTelephoneNumber;
                cContactOutlook.Business2TelephoneNumber = contactItem.Business2TelephoneNumber;
                cContactOutlook.AssistantTelephoneNumber = contactItem.AssistantTelephoneNumber;
                cContactOutlook.CompanyMainTelephoneNumber = contactItem.CompanyMainTelephoneNumber;
                cContactOutlook.Email1Address = contactItem.Email1Address;
                cContactOutlook.Email2Address = contactItem.Email2Address;
                cContactOutlook.Email3Address = contactItem.Email3Address;
                cContactOutlook.BusinessAddress = contactItem.BusinessAddress;
                cContactOutlook.HomeAddress = contactItem.HomeAddress;
                cContactOutlook.OtherAddress = contactItem.OtherAddress;
                cContactOutlook.WebPage = contactItem.WebPage;
                cContactOutlook.PersonalHomePage = contactItem.PersonalHomePage;
                cContactOutlook.ExternalKey = externalKey;
                return cContactOutlook;
            }
            catch (System.Exception e)
            {
                // Logged with this reader's filename; GetContacts drops the contact when it gets
                // the null returned below.
                TWS_Logger.CLogger.ErrorLog(filename, e);
            }
            return null;
        }
        protected override string getFieldRawValue(string sourceField, string mappedField, CContact contactDictionary)
        {
            // Picture is the only mapped field handled specially; all others are read by property
            // name further down.
            if (mappedField == "Picture")
            {
                string result = null;
                // Returns null when the current contact holds no picture bytes, both for null and
                // for an empty array.
                if (currentOutlookContact.PictureData != null && currentOutlookContact.PictureData.Length > 0)
                {
                    // Example: DataPath "C:\Data" and Guid "abc" give "C:\Data\Pictures\abc.bmp"
                    // on Windows.
                    string path = TWS_Context.CContext.DataPath + Path.DirectorySeparatorChar + "Pictures" + Path.DirectorySeparatorChar + contactDictionary.Guid + ".bmp";
                    // The tick count in the dummy parameter makes the URL different on every call
                    // even for the same contact Guid.
                    result = URL_PICTURE_PREFIX + contactDictionary.Guid + "&dummy=" + DateTime.UtcNow.Ticks.ToString();
                    // Overwrites any earlier picture for this Guid; an I/O error is not caught
                    // here and reaches the caller.
                    File.WriteAllBytes(path, currentOutlookContact.PictureData);
                }
                return result;
            }
            // Any other field is looked up on the current contact by the source field name through
            // getObjectPropertyValue.
            return getObjectPropertyValue(currentOutlookContact, sourceField);
        }
        public void Disconnect()
        {
        }
        /// <summary>
        /// Builds a new CDirectory on every read, so callers can change the result without
        /// affecting later reads.
        /// </summary>
        public CDirectory Template
        {
            get
            {
                CDirectory cDirectory = new CDirectory();
                cDirectory.Name = "Outlook";
                cDirectory.Priority = 1;
                // The server type ties this directory entry to the Outlook contacts source.
                cDirectory.ServerType = EDirectoryServerType.OutlookContacts;
                // Connect takes no connection string or credentials, so these are left empty.
                cDirectory.ConnectionString = string.Empty;
                cDirectory.Username = string.Empty;
                cDirectory.Password = string.Empty;
                cDirectory.Fields = new CContact();
                // The strings on the right name properties of the contact object, which
                // getFieldRawValue resolves by name.
                cDirectory.Fields.Firstname = "FirstName";
                cDirectory.Fields.Lastname = "LastName";
                cDirectory.Fields.Company = "CompanyName";
                cDirectory.Fields.Picture = "PictureDate";
                cDirectory.Fields.Phones = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                cDirectory.Fields.Emails = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                cDirectory.Fields.Addresses = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                cDirectory.Fields.Urls = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                // Most Key strings here match property names that ConvertContact fills from the
                // Outlook item.
                cDirectory.Fields.Phones.Add(new CContactInfo
                {
                    Key = "MobileTelephoneNumber",
                    Label = "Privat",
                    Value = "MobileTelephoneNumber",
                    Type = EContactInfoType.Phone
                });
                cDirectory.Fields.Phones.Add(new CContactInfo
                {
                    Key = "HomeTelephoneNumber",
                    Label = "Privat",
                    Value = "HomeTelephoneNumber",
                    Type = EContactInfoType.Phone
                });
                cDirectory.Fields.Phones.Add(new CContactInfo
                {
                    Key = "Home2TelephoneNumber",
                    Label = "Privat2",
                    Value = "Home2TelephoneNumber",
                    Type = EContactInfoType.Phone
                });
                cDirectory.Fields.Phones.Add(new CContactInfo
                {
                    Key = "BusinessTelephoneNumber",
                    Label = "Work",
                    Value = "BusinessTelephoneNumber",
                    Type = EContactInfoType.Phone
                });
                // This entry is typed Telefax while the other phone entries are typed Phone.
                cDirectory.Fields.Phones.Add(new CContactInfo
                {
                    Key = "AssistantTelephoneNumber",
                    Label = "Callcenter",
                    Value = "AssistantTelephoneNumber",
                    Type = EContactInfoType.Telefax
                });
                cDirectory.Fields.Phones.Add(new CContactInfo
                {
                    Key = "Business2TelephoneNumber",
                    Label = "Work",
                    Value = "Business2TelephoneNumber",
                    Type = EContactInfoType.Phone
                });
                cDirectory.Fields.Phones.Add(new CContactInfo
                {
                    Key = "OtherTelephoneNum",
                    Label = "Work",
                    Value = "OtherTelephoneNumber",
                    Type = EContactInfoType.Phone
                });
                // Each of the three email slots maps to one of the Email1 to Email3 addresses
                // copied in ConvertContact.
                cDirectory.Fields.Emails.Add(new CContactInfo
                {
                    Key = "Email1Address",
                    Label = "Email",
                    Value = "www.email1.de",
                    Type = EContactInfoType.Email
                });
                cDirectory.Fields.Emails.Add(new CContactInfo
                {
                    Key = "Email2Address",
                    Label = "Email",
                    Value = "www.email2.de",
                    Type = EContactInfoType.Email
                });
                cDirectory.Fields.Emails.Add(new CContactInfo
                {
                    Key = "Email3Address",
                    Label = "Email",
                    Value = "www.email3.de",
                    Type = EContactInfoType.Email
                });
                // Home, business and other addresses come from the matching address properties set
                // in ConvertContact.
                cDirectory.Fields.Addresses.Add(new CContactInfo
                {
                    Key = "HomeAddress",
                    Label = "Privat",
                    Type = EContactInfoType.Address,
                    Value = "Adresse Private"
                });
                cDirectory.Fields.Addresses.Add(new CContactInfo
                {
                    Key = "BusinessAddress",
                    Label = "Work",
                    Type = EContactInfoType.Address,
                    Value = "Adresse Work"
                });
                cDirectory.Fields.Addresses.Add(new CContactInfo
                {
                    Key = "OtherAddress",
                    Label = "Sonstige",
                    Type = EContactInfoType.Address,
                    Value = "Adresse CompanyMainTelephoneNumber"
                });
                // Both URL entries map to the web page properties copied in ConvertContact.
                cDirectory.Fields.Urls.Add(new CContactInfo
                {
                    Key = "PersonalHomePage",
                    Label = "Privat",
                    Type = EContactInfoType.URL,
                    Value = "privat.de"
                });
                cDirectory.Fields.Urls.Add(new CContactInfo
                {
                    Key = "WebPage",
                    Label = "Work",
                    Type = EContactInfoType.URL,
                    Value = "work.de"
                });
                cDirectory.Fields.DirectoryInfos = new CDirectoryInfos();
                // Points at the ExternalKey property, which ConvertContact sets from the EntryID
                // hash.
                cDirectory.Fields.DirectoryInfos.ExternalKey = "ExternalKey";
                // The three email properties are listed as internal keys for the contact.
                cDirectory.Fields.DirectoryInfos.InternalKeys = new List<string>(new string[]
                {
                    "Email1Address",
                    "Email2Address",
                    "Email3Address"
                });
                return cDirectory;
            }
        }
    }
}
