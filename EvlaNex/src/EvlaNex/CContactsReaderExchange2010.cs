/*
 * Reads contacts from an Exchange server over EWS and turns them into CContact records. Connect
 * builds the EWS Service from the directory credentials and splits the connection string into the
 * endpoint, a folder filter and a list of folder paths. OpenDatabase then fills _contactFolders,
 * either by walking the public folder tree or by searching user mailboxes for contact folders,
 * depending on the directory type and the filter. GetContacts lazily pages through every folder
 * marked as default and maps each item through the base class, and it downloads contact pictures
 * once per page. Connect must run before OpenDatabase, and OpenDatabase before GetContacts,
 * because each step relies on fields the previous one sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Independentsoft.Exchange;
using ExchangeFolders;
using DorsaLix;
using RaldaNo;
using System.IO;
using System.Net;
using TWS_Logger;
using TWS_Context;

namespace EvlaNex
{
    /// <summary>
    /// Reader state is kept in fields and shared across calls, so one instance serves one directory
    /// at a time.
    /// </summary>
    public class CContactsReaderExchange2010 : CContactsReaderBase, IContactsReader
    {
        /// <summary>
        /// Passed to CHelps.Uncrypt only for passwords that come from collaboration infos; the
        /// directory's own password is decrypted with a null key.
        /// </summary>
        protected string collaborationKey;
        private Service _serviceExchange;
        /// <summary>
        /// Holds the second '|' segment of the connection string and is compared case-insensitively
        /// with "default" and "filtered".
        /// </summary>
        private string FolderFilter;
        /// <summary>
        /// Holds the third '|' segment split on commas; it stays null when that segment is absent,
        /// which turns path filtering off.
        /// </summary>
        private string[] FolderPaths;
        /// <summary>
        /// Filled by OpenDatabase and read by GetContacts; GetContactFolders also reads it while
        /// building the list, to find parent folder names.
        /// </summary>
        private List<FolderInfo> _contactFolders;

        /// <summary>
        /// The Exchange contact currently being mapped; getFieldRawValue reads every field value
        /// from it.
        /// </summary>
        private Contact _exchangeContact;

        public CContactsReaderExchange2010()
        {
            collaborationKey = "<COLLABORATION_KEY>";
            // Starting empty lets OpenDatabase call ToLower without a null check when the
            // connection string has no filter segment.
            FolderFilter = "";
        }

        public void Connect()
        {
            // Besides building the service, this call parses the connection string into
            // FolderFilter and FolderPaths, which OpenDatabase needs.
            _serviceExchange = GetService(_directory.Username, _directory.Password);
        }
        private Service GetService(string username, string password, string collaborationKey = null)
        {
            string domain = null;
            if (username.Contains('\\'))
            {
                domain = username.Split('\\')[0];
                username = username.Split('\\')[1];
            }
            string pwd = CHelps.Uncrypt(password, collaborationKey);
            NetworkCredential credential = new NetworkCredential(username, pwd, domain);

            string[] cs = _directory.ConnectionString.Split('|');
            _directory.ConnectionString = cs[0];
            if (cs.Length > 1)
            {
                FolderFilter = cs[1];
                if (cs.Length > 2)
                {
                    FolderPaths = cs[2].Split(',');
                }
            }

            // An empty endpoint falls back to the standard EWS path on the directory host.
            return new Service(string.IsNullOrEmpty(_directory.ConnectionString) ? "https://" + _directory.Host + "/ews/exchange.asmx" : _directory.ConnectionString, credential);
        }

        
        /// <summary>
        /// Chooses among four folder sources: for a user directory, the default mailbox contact
        /// folders or the public folder tree; for a team directory, every user's contact folders,
        /// with or without the path filter.
        /// </summary>
        public void OpenDatabase()
        {
            _contactFolders = new List<FolderInfo>();
            if (_directory.Type == EDirectoryType.user)
            {
                if (FolderFilter.ToLower() == "default")
                {
                    CLogger.InfoLog(filename, "Get User Default Folder...");
                    string guid = _directory.Username;
                    if (!CTools.IsValidEmail(guid))
                    {
                        // When the login is not an email address, looks for a user contact in the
                        // same domain whose username matches case-insensitively and takes its
                        // first email. ToArray runs the query first, so this comparison happens in
                        // memory.
                        guid = CContext.Database.Queryable<CContact>().Where(p => p.IsUser && p.Emails != null && _directory.DomainGuid == p.DomainGuid).Select(c => new CContact() { Guid = c.Guid, UserInfos = c.UserInfos, Emails = c.Emails }).ToArray().FirstOrDefault (x => x.UserInfos.Username.ToLower() == _directory.Username.ToLower()).Emails[0].Value;
                    }
                    // A null owner guid and flat mode leave OwnerGuid unset on the folders found;
                    // the paths are matched against folder display names.
                    GetModuleFolders(null, guid, true, FolderPaths);
                }
                else
                {
                    CLogger.InfoLog(filename, "Get User Folders...");
                    LoadUserFolders();
                }
            }
            else if (_directory.Type == EDirectoryType.team)
            {
                if (FolderFilter.ToLower() == "default")
                {
                    CLogger.InfoLog(filename, "Get User Shared Folder...");
                    // In team mode flat is false, so every folder found is tagged with the owning
                    // user's guid.
                    GetUserSharedFolders(false, FolderPaths);
                }
                else
                {
                    CLogger.InfoLog(filename, "Get User Public Folders...");
                    GetUserSharedFolders(false);
                }
            }
        }
        /// <summary>
        /// Walks the whole public folder tree from its root. With the "filtered" mode it then keeps
        /// only the folders whose full backslash path is listed.
        /// </summary>
        private void LoadUserFolders()
        {
            Folder folderRoot = _serviceExchange.GetFolder(StandardFolder.PublicFoldersRoot);
            GetContactFolders(folderRoot.FolderId, _serviceExchange);
            if (FolderFilter.ToLower() == "filtered" && FolderPaths != null && FolderPaths.Length > 0)
            {
                for (int i = 0; i < FolderPaths.Length; i++)
                {
                    // Entries are trimmed and given a leading backslash so they match the names
                    // GetContactFolders builds. For example, "Sales\Clients" becomes
                    // "\Sales\Clients". The array is changed in place, and the prefix check keeps
                    // a repeated call from adding a second backslash.
                    FolderPaths[i] = FolderPaths[i].Trim();
                    if (!FolderPaths[i].StartsWith(@"\"))
                    {
                        FolderPaths[i] = @"\" + FolderPaths[i];
                    }
                }
                // Contains on a string array uses ordinal, case-sensitive equality, so the paths
                // must match the folder names exactly.
                _contactFolders = _contactFolders.Where(f => FolderPaths.Contains(f.Name)).ToList();
            }
        }
        /// <summary>
        /// Searches the whole mailbox below its root (deep traversal) for folders of the contact
        /// folder class and marks each one as default so that GetContacts reads it. Collaboration
        /// info found for the owner replaces the credentials and can also replace the mailbox
        /// address. Without collaboration info and without a directory username, the method returns
        /// without adding anything.
        /// </summary>
        private void GetModuleFolders(string directoryGuid, string username, bool flat = false, string[] paths = null)
        {
            CCollaborationInfos collab = null;
            try
            {
                Service service = _serviceExchange;

                collab = CContext.Controllers.Contacts.GetCollaborationInfo(directoryGuid, EServerType.exchange);

                if (collab != null)
                {
                    if (string.IsNullOrWhiteSpace(collab.Username))
                    {
                        // This exception is caught by the outer handler below, which records the
                        // collaboration connection as failed.
                        throw new Exception("Error when connect with collaboration info");
                    }
                    if (!string.IsNullOrWhiteSpace(collab.Email))
                    {
                        username = collab.Email;
                        CLogger.InfoLog(filename, "Connect with another email: " + username);
                    }

                    // Each collaboration account gets its own Service. That Service is stored on
                    // every folder found, so GetContacts reads those folders with that account.
                    service = GetService(collab.Username, collab.Password, collaborationKey);
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(_directory.Username))
                    {
                        CLogger.InfoLog(filename, "Collaboration disable, no directory defauld user access...");
                        return;
                    }
                    else
                    {
                        CLogger.InfoLog(filename, "Collaboration disable, dircetory defauld user access: " + _directory.Username);
                    }
                }
                try
                {
                    Mailbox mb = new Mailbox(username);
                    StandardFolderId fid = new StandardFolderId(StandardFolder.Root, mb);
                    Restriction restriction = new IsEqualTo(FolderPropertyPath.FolderClass, FolderClass.ContactFolder);

                    FindFolderResponse fidres = service.FindFolder(fid, restriction, FolderQueryTraversal.Deep);

                    CLogger.InfoLog(filename, "GetModuleFolders... for " + username + " found " + fidres.Folders.Count);

                    Folder[] folders = fidres.Folders.ToArray();
                    if (paths != null)
                    {
                        // Filtering here compares display names only, not full paths as
                        // LoadUserFolders does.
                        folders = fidres.Folders.ToArray().Where(u => paths.Contains(u.DisplayName)).ToArray();
                    }

                    foreach (Folder u in folders)
                    {
                        FolderInfo f = new FolderInfo();

                        f.Id = u.FolderId;
                        f.Name = u.DisplayName;

                        if (!flat)
                        {
                            f.OwnerGuid = directoryGuid;
                        }
                        f.SetUsername(username);
                        f.SetIsDefault(true);
                        f.SetService(service);

                        _contactFolders.Add(f);
                    }
                    if (collab != null)
                    {
                        // Success is recorded only after every matching folder has been added.
                        CContext.Controllers.Contacts.UpsetConnectWithCollaborationInfo(collab);
                    }
                }
                catch (WebException ex)
                {
                    // Web failures are reported with the exception object, while the outer handler
                    // passes only the message.
                    CLogger.ErrorLog(filename, ex, username + " Error for " + directoryGuid);
                    if (collab != null)
                    {
                        CContext.Controllers.Contacts.FailedConnectWithCollaborationInfo(collab, ex);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex, username + " Error for " + directoryGuid);
                if (collab != null)
                {
                    CContext.Controllers.Contacts.FailedConnectWithCollaborationInfo(collab, ex.Message);
                }
            }
        }
        /// <summary>
        /// Searches the mailboxes of all domain users that have emails or, when
        /// SourceContactsOwnerGuid is set, of that one contact only. GetModuleFolders is called
        /// once per non-empty address, so a user with two addresses has both mailboxes searched.
        /// </summary>
        private void GetUserSharedFolders(bool flat = false, string[] paths = null)
        {
            CContact[] users;

            if (string.IsNullOrWhiteSpace(SourceContactsOwnerGuid))
            {
                users = CContext.Database.Queryable<CContact>().Where(p => p.IsUser && p.Emails != null && _directory.DomainGuid == p.DomainGuid).Select(c => new CContact() { Guid = c.Guid, Emails = c.Emails }).ToArray();
            }
            else
            {
                users = CContext.Database.Queryable<CContact>().Where(c => c.Guid == SourceContactsOwnerGuid).Select(c => new CContact() { Guid = c.Guid, Emails = c.Emails }).ToArray();
            }
            CLogger.InfoLog(filename, "GetUserFolders..1, users: " + users.Length);

            foreach (CContact u in users)
            {
                foreach (CContactInfo e in u.Emails)
                {
                    if (e != null && !string.IsNullOrEmpty(e.Value))
                    {
                        GetModuleFolders(u.Guid, e.Value, flat, paths);
                    }
                }
            }
        }
        /// <summary>
        /// Adds every subfolder depth-first and marks it as default only when its class is the
        /// contact folder class. A folder's name is its parent's name, found in _contactFolders by
        /// id, plus a backslash and its display name. The root is never in the list, so names come
        /// out as "\Sales" and then "\Sales\Clients". Adding each folder before recursing is what
        /// lets its children find that name.
        /// </summary>
        private void GetContactFolders(FolderId id, Service service)
        {
            try
            {
                FindFolderResponse itemInfos = service.FindFolder(id);

                CLogger.InfoLog(filename, "GetContactFolders ... " + itemInfos.Folders.Count);

                foreach (Folder item in itemInfos.Folders)
                {
                    if (item != null && item.FolderId != null)
                    {
                        CLogger.InfoLog(filename, "GetContactFolders for " + item.DisplayName);

                        FolderInfo f = new FolderInfo();
                        f.Id = item.FolderId;
                        f.SetIsDefault(item.FolderClass == FolderClass.ContactFolder);
                        f.Name = _contactFolders.Where(p => p.Id.Id == id.Id).Select(p => p.Name).FirstOrDefault() ?? "";
                        f.Name += "\\" + item.DisplayName;

                        f.SetService(service);
                        _contactFolders.Add(f);

                        GetContactFolders(item.FolderId, service);
                    }
                }

            }

            catch (Exception ex)
            {
                // A failure is only logged and skips the rest of that subtree, so the folders
                // collected so far are kept.
                CLogger.ErrorLog(filename, ex);
            }
        }

        /// <summary>
        /// Iterates lazily over every default folder. For each page of up to 100 items, the first
        /// FindItem fetches only ids and classes. A single GetItems call then loads all properties
        /// for the contact items. A folder ends when a page returns no items or when a call fails.
        /// </summary>
        public IEnumerable<CContact> GetContacts()
        {
            foreach (FolderInfo cd in _contactFolders.Where(f => f != null && f.GetIsDefault()))
            {
                CLogger.InfoLog(filename, cd.ToString());
                int page = 0;
                int nItemByPage = 100;
                int itemsCount = 0;

                do
                {
                    // Both collections are recreated for every page, so pictures are downloaded
                    // and released page by page.
                    List<Item> contacts = new List<Item>();
                    Dictionary<string, string> pictures = new Dictionary<string, string>();
                    try
                    {
                        itemsCount = 0;
                        IndexedPageView view = new IndexedPageView(page, IndexBasePoint.Beginning, nItemByPage);
                        FindItemResponse itemInfos = cd.GetService().FindItem(cd.Id, new List<PropertyPath>() { ItemPropertyPath.ItemId, ItemPropertyPath.ItemClass }, view);

                        List<ItemId> items = new List<ItemId>();
                        // Non-contact items are left out of the fetch but still counted in
                        // itemsCount, so that the offset advances past them.
                        items.AddRange(itemInfos.Items.Cast<Item>().Where(i => i.ItemClass == ItemClass.Contact).Select(i => i.ItemId).ToArray());
                        itemsCount = itemInfos.Items.Cast<Item>().Count();

                        if (items.Count > 0)
                        {
                            IList<ItemInfoResponse> getitemres = cd.GetService().GetItems(items, ContactPropertyPath.AllPropertyPaths);
                            contacts.AddRange(getitemres.Cast<ItemInfoResponse>().SelectMany(iir => iir.Items.Cast<Item>()).ToArray());

                        }

                        CLogger.InfoLog(filename, cd.ToString() + ", page " + page + "/" + (page + itemsCount) + "/" + contacts.Count);

                        // The page offset advances by the number of items returned, including
                        // non-contact items, so each page starts right after the previous one.
                        page = page + itemsCount;
                    }
                    catch (Exception ex)
                    {
                        CLogger.ErrorLog(filename, ex);
                        // Setting the count to zero after an error ends this folder's loop, and
                        // enumeration moves on to the next folder.
                        itemsCount = 0;
                    }

                    foreach (Item contact in contacts)
                    {
                        if (contact is Contact)
                        {
                            // This must be set before getCurrentContact, because the base mapping
                            // obtains field values through getFieldRawValue, which reads this
                            // field.
                            _exchangeContact = contact as Contact;

                            CContact c = getCurrentContact();
                            if (c != null)
                            {
                                if (string.IsNullOrEmpty(c.Guid))
                                {
                                    // A lowercase guid is created when the mapping gives none,
                                    // because the picture file name and the picture URL are built
                                    // from it.
                                    c.Guid = Guid.NewGuid().ToString().ToLower();
                                }

                                c.DirectoryInfos.OwnerGuid = cd.OwnerGuid;
                                c.Picture = SetPicture(contact, c.Guid, ref pictures);

                                SetCollaborationInfos(ref c, cd, cd.GetService());
                            }
                            
                            // The caller handles each contact before SetAttachments writes that
                            // page's picture files, and the files are written only if enumeration
                            // continues past the page.
                            yield return c;
                        }
                    }
                    SetAttachments(pictures, cd.GetService());
                    pictures = null;

                } while (itemsCount > 0);
            }
        }
        /// <summary>
        /// Fetches all of a page's picture attachments in one GetAttachments call and writes each
        /// file attachment's bytes to the path registered for its id, replacing any existing file.
        /// Any error is logged and stops the remaining writes.
        /// </summary>
        private void SetAttachments(Dictionary<string, string> pictures, Service service)
        {
            try
            {
                if (pictures != null && pictures.Keys != null && pictures.Keys.Count > 0)
                {
                    IList<Attachment> attachments = service.GetAttachments(pictures.Keys.ToArray());

                    foreach (Attachment attachment in attachments)
                    {

                        FileAttachment fileAttachment = attachment as FileAttachment;
                        if (fileAttachment != null)
                        {
                            File.WriteAllBytes(pictures[fileAttachment.AttachmentId.Id], fileAttachment.Content);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
            }
        }
        /// <summary>
        /// Registers every attachment named exactly "ContactPicture.jpg" for later download to
        /// DataPath/Resources/&lt;guid&gt;_picture.jpg. It returns the picture prefix plus guid,
        /// "=" and the current UTC ticks, so the URL differs on each read, or null when there is no
        /// such attachment or an error occurs.
        /// </summary>
        private string SetPicture(Item contact, string guid, ref Dictionary<string, string> pictures)
        {
            try
            {
                string pictureUrl = null;
                if (contact != null && contact.Attachments != null && contact.Attachments.Count > 0)
                {
                    foreach (AttachmentInfo a in contact.Attachments)
                    {
                        if (a.Name == "ContactPicture.jpg")
                        {

                            // This local filename exists only in this block, so the catch below
                            // logs with the class's own filename.
                            string filename = CContext.DataPath + Path.DirectorySeparatorChar + "Resources" + Path.DirectorySeparatorChar + guid + "_picture.jpg";
                            pictures.Add(a.Id, filename);
                            pictureUrl = URL_PICTURE_PREFIX + guid + "=" + DateTime.UtcNow.Ticks;
                        }
                    }
                }
                return pictureUrl;
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
                return null;
            }
        }
        /// <summary>
        /// Adds an OWA web link to the contact, built from the endpoint's scheme and host. In team
        /// mode the item id is converted with the folder's mailbox path; otherwise it is converted
        /// as a public folder item. The link goes in at index 0 under the key "ows", the key the
        /// template maps. If the endpoint is not an absolute URI, the Uri constructor throws, the
        /// error is logged and no link is added.
        /// </summary>
        private void SetCollaborationInfos(ref CContact c, FolderInfo directory, Service service)
        {
            try
            {
                Uri url = new Uri(_directory.ConnectionString);
                string uri = url.Scheme + "://" + url.Host + "/owa/#path=/mail/item";

                string ewsId = null;
                if (_directory.Type == EDirectoryType.team)
                {
                    SourceId source = new AlternateId(IdFormat.EwsId, _exchangeContact.ItemId.Id, directory.GetPath());
                    ewsId = service.ConvertId(source, IdFormat.OwaId).AlternateId.Id;
                }
                else
                {
                    SourceId source = new AlternatePublicFolderItemId(IdFormat.EwsId, directory.Id.Id, _exchangeContact.ItemId.Id);
                    ewsId = service.ConvertId(source, IdFormat.OwaId).AlternateId.ItemId;
                }

                if (ewsId != null)
                {
                    uri += ewsId;

                    if (c.Urls == null)
                    {
                        c.Urls = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                    }
                    c.Urls.Insert(0, new CContactInfo() { Key = "ows", Type = EContactInfoType.vcard, Value = uri });
                }
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
            }
        }
        protected override string getFieldRawValue(string fieldName, string fieldMap, CContact currentContact)
        {
            // The field map entry names a property of the Exchange contact, and
            // getObjectPropertyValue reads that property's value from the current contact.
            string value = getObjectPropertyValue(_exchangeContact, fieldName);
            return value;
        }
        public void Disconnect()
        {
        }

        /// <summary>
        /// Builds the default directory definition for this reader. Field values such as
        /// "BusinessPhone" are the names of the Exchange contact properties that getFieldRawValue
        /// reads. The external key property identifies each contact, and the two email properties
        /// serve as internal keys.
        /// </summary>
        public CDirectory Template
        {
            get
            {
                CDirectory template = new CDirectory();

                template.Name = "Exchange Server 2007-2010";
                template.Priority = 1;

                template.ServerType = EDirectoryServerType.exchange;
                template.ConnectionString = "https://mail.example/ews/exchange.asmx";
                template.Username = "myaddress@mydomain.com";
                template.Password = "mypassword";

                template.Fields = new CContact();
                template.Fields.Firstname = "FirstName";
                template.Fields.Lastname = "LastName";
                template.Fields.Company = "CompanyName";

                template.Fields.Phones = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                template.Fields.Emails = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                template.Fields.Addresses = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                template.Fields.Urls = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();

                template.Fields.Phones.Add(new CContactInfo() { Key = "CompanyMainPhone", Label = "work", Value = "CompanyMainPhone", Type = EContactInfoType.phone });
                template.Fields.Phones.Add(new CContactInfo() { Key = "BusinessPhone", Label = "work", Value = "BusinessPhone", Type = EContactInfoType.phone });
                template.Fields.Phones.Add(new CContactInfo() { Key = "Business2Phone", Label = "work", Value = "Business2Phone", Type = EContactInfoType.phone });
                template.Fields.Phones.Add(new CContactInfo() { Key = "Mobilephone", Label = "mobile", Value = "Mobilephone", Type = EContactInfoType.mobilePhone });
                template.Fields.Phones.Add(new CContactInfo() { Key = "HomePhone", Label = "home", Value = "HomePhone", Type = EContactInfoType.phone });
                template.Fields.Emails.Add(new CContactInfo() { Key = "Email1EmailAddress", Label = "work", Value = "Email1EmailAddress", Type = EContactInfoType.email });
                template.Fields.Emails.Add(new CContactInfo() { Key = "Email2EmailAddress", Label = "work", Value = "Email2EmailAddress", Type = EContactInfoType.email });
                template.Fields.Addresses.Add(new CContactInfo() { Key = "BusinessAddressStreet", Label = "work", Value = "BusinessAddressStreet", Type = EContactInfoType.postal });
                template.Fields.Addresses.Add(new CContactInfo() { Key = "HomeAddressStreet", Label = "home", Value = "HomeAddressStreet", Type = EContactInfoType.postal });
                // The key "ows" matches the link that SetCollaborationInfos inserts, so the
                // template maps that link.
                template.Fields.Urls.Add(new CContactInfo() { Key = "ows", Label = "work", Value = "ows", Type = EContactInfoType.vcard });


                template.Fields.DirectoryInfos = new CDirectoryInfos();
                template.Fields.DirectoryInfos.ExternalKey = "AlternateHexEntryIdSanitized";
                template.Fields.DirectoryInfos.InternalKeys = new List<string>(new string[] { "Email1EmailAddress", "Email2EmailAddress" });


                return template;
            }
        }

    }
}
