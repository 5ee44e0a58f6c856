/*
 * Reads contacts from Exchange mailboxes over WebDAV and turns each one into a CContact. Callers
 * use three steps in order. Connect parses the directory settings and builds the list of
 * properties to fetch. OpenDatabase then adds one session entry per mailbox to _exchangeParams: a
 * single mailbox for an ONLINE directory, or one per stored user email for a LOCAL one.
 * GetContacts walks each entry's folder tree and puts each contact row in _tabProps before
 * building the contact from it; getFieldRawValue answers field lookups against whatever row
 * _tabProps holds at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TWS_Context;
using RaldaNo;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;
using System.Net;
using Independentsoft.Webdav.Exchange;
using Independentsoft.Webdav.Exchange.Properties;
using Independentsoft.Webdav.Exchange.Sql;
using PresenceModels;

namespace EvlaNex
{
    /// <summary>
    /// Exchange reader built on CContactsReaderBase; its session list and current-row fields are
    /// instance state, so one instance serves one read pass at a time.
    /// </summary>
    public class CContactsReaderExchange : CContactsReaderBase, IContactsReader
    {
        #region private declaration variables

        /// <summary>
        /// Lowercased connection string: the mailbox URL in online mode, or in local mode either a
        /// template with {username}/{email} placeholders or a prefix that an account name is
        /// appended to.
        /// </summary>
        private string _connection;
        private string _username;
        private string _password;
        /// <summary>
        /// Stays empty unless the directory login has a backslash; InitSession treats blank as no
        /// domain.
        /// </summary>
        private string _domain = null;

        /// <summary>
        /// One entry per opened mailbox: session resource, folder address to search, and owner
        /// guid. Created on first use and appended to on every OpenDatabase call; nothing here
        /// empties it.
        /// </summary>
        private List<PresenceEntry> _exchangeParams;

        PropertyName[] _properties = null;

        /// <summary>
        /// Property row of the contact GetContacts is currently yielding, read back by
        /// getFieldRawValue.
        /// </summary>
        Property[] _tabProps = null;

        #endregion


        #region Methods

        /// <summary>
        /// Builds a WebDAV session for one mailbox URL, adding the domain to the credentials only
        /// when it is not blank; if construction throws, the error is logged and null is returned.
        /// </summary>
        public Resource InitSession(string mailBox, string username, string password, string domain = null)
        {
            try
            {
                NetworkCredential networkCredential;
                if (string.IsNullOrWhiteSpace(domain))
                {
                    networkCredential = new NetworkCredential(username, password);
                }
                else
                {
                    networkCredential = new NetworkCredential(username, password, domain);
                }

                WebdavSession webdavSession = new WebdavSession(networkCredential);
                webdavSession.UserMailbox = mailBox;

                Resource resource = new Resource(webdavSession);
                return resource;
            }
            catch (Exception ex2)
            {
                CLogger.ErrorLog(filename, ex2);
            }

            return null;
        }

        public void Connect()
        {
            // Lowercasing the whole string means placeholders written in any case, such as
            // {UserName}, still match the lowercase "{username}" and "{email}" checks in
            // getDbSession.
            _connection = _directory.ConnectionString.ToLower();
            _username   = _directory.Username;
            _domain     = string.Empty;
            // A login such as "CORP\jdoe" gives domain "CORP" and username "jdoe"; without a
            // backslash the whole login is the username and the domain stays empty.
            string[] values = _username.Split('\\');
            if (values.Length > 1)
            {
                _domain     = values[0];
                _username   = values[1];
            }
            _password = CHelps.Uncrypt(_directory.Password, null);

            _properties = getProperties();
        }

        public void OpenDatabase()
        {
            // Any other directory type opens no session, so GetContacts then yields nothing.
            if (_directory.Type == EDirectoryType.ONLINE)
            {
                getOnlineSession();
            }
            else if (_directory.Type == EDirectoryType.LOCAL)
            {
                getDbSession();
            }
        }

        /// <summary>
        /// Online mode opens one session on the configured URL with the directory account and
        /// searches from the mailbox root (Mailbox.Address), not only the Contacts folder as local
        /// mode does; no owner guid is set on the entry.
        /// </summary>
        private void getOnlineSession()
        {
            try
            {
                Resource resource = InitSession(_connection, _username, _password, _domain);

                string folderId = resource.Mailbox.Address;

                if (_exchangeParams == null)
                {
                    _exchangeParams = new List<PresenceEntry>();
                }

                PresenceEntry param = new PresenceEntry();
                param.SetResource(resource);
                param.SetUsername(folderId);
                _exchangeParams.Add(param);
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
            }
        }

        private void getDbSession()
        {
            CContact[] users = null;
            // With no owner guid configured, every user contact in this directory's domain that
            // has an email list is loaded; otherwise only the contact with that guid, with no user
            // or domain filter.
            if (string.IsNullOrWhiteSpace(SourceContactsOwnerGuid))
            {
                users = CContext.Database.Queryable<CContact>()
                                .Where(u => u.IsUser && u.Emails != null && u.DomainGuid == _directory.DomainGuid)
                                .Select(u => new CContact() { Guid = u.Guid, Emails = u.Emails, UserInfos = u.UserInfos }).ToArray();
            }
            else
            {
                users = CContext.Database.Queryable<CContact>()
                                .Where(u => u.Guid == SourceContactsOwnerGuid)
                                .Select(u => new CContact() { Guid = u.Guid, Emails = u.Emails, UserInfos = u.UserInfos }).ToArray();
            }

            foreach (CContact user in users)
            {
                // Each address yields its own session entry, so a user with two emails has two
                // mailboxes searched.
                foreach (CContactInfo email in user.Emails)
                {
                    try
                    {
                        // Stored Exchange credentials for the user, when present, replace the
                        // derived mailbox name and the directory account; the lookup depends only
                        // on the user, so every email of that user gets the same result.
                        CCollaborationInfos collabInfos = CContext.Database.Queryable<CCollaborationInfos>().FirstOrDefault(c => c.UserGuid == user.Guid && c.ServerType == EServerType.EXCHANGE);

                        Resource resource = null;
                        string username = string.Empty;
                        if (collabInfos == null)
                        {
                            if (email != null && string.IsNullOrEmpty(email.Value) == false)
                            {
                                if (_connection.Contains("{username}"))
                                {
                                    username = _connection.Replace("{username}", user.UserInfos.Username);
                                }
                                else if (_connection.Contains("{email}"))
                                {
                                    username = _connection.Replace("{email}", email.Value);
                                }
                                else
                                {
                                    int index = email.Value.LastIndexOf('@');

                                    string domain = email.Value;
                                    if (index > 0)
                                    {
                                        domain = email.Value.Substring(0, index);
                                    }

                                    username = string.Concat(_connection, domain);
                                }
                            }
                            else
                            {
                                // A null or empty address falls back to appending the user's login
                                // name to the connection string.
                                username = string.Concat(_connection, user.UserInfos.Username);
                            }
                            // The derived mailbox is opened with the directory account, not the
                            // user's own login.
                            resource = InitSession(username, _username, _password, _domain);
                        }
                        else
                        {
                            // With stored credentials and no placeholder, the full email, not just
                            // its local part, is appended.
                            if (_connection.Contains("{username}"))
                            {
                                username = _connection.Replace("{username}", collabInfos.Username);
                            }
                            else if (_connection.Contains("{email}"))
                            {
                                username = _connection.Replace("{email}", collabInfos.Email);
                            }
                            else
                            {
                                username = string.Concat(_connection, collabInfos.Email);
                            }
                            // This session logs in with the user's stored username and password
                            // and never uses a domain.
                            resource = InitSession(username, collabInfos.Username, collabInfos.Password, null);
                        }

                        // Only the mailbox's Contacts folder is searched in local mode.
                        string folderId = resource.Mailbox.Contacts;

                        if (_exchangeParams == null)
                        {
                            _exchangeParams = new List<PresenceEntry>();
                        }

                        PresenceEntry param = new PresenceEntry();
                        param.SetResource(resource);
                        param.SetUsername(folderId);
                        param.OwnerGuid = user.Guid;
                        _exchangeParams.Add(param);
                    }
                    catch (Exception ex)
                    {
                        // A failure on one email is logged and the loop goes on with the next
                        // email and user.
                        CLogger.ErrorLog(filename, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Runs a shallow WebDAV SQL search on one folder and recurses into each contact subfolder,
        /// so nested folders are covered at any depth. Person rows are appended to lProps; rows of
        /// any other content class are ignored.
        /// </summary>
        private void getSubFolder(Resource resource, string ressource, ref List<Property[]> lProps)
        {
            PropertyName[] properties = getProperties();
            Select select = new Select(properties);
            From from = new From(ressource, Scope.Shallow);
            Where where = new Where();
            SqlQuery query = new SqlQuery(select, from, where);

            SearchResult results = new SearchResult(resource.Search(ressource, query), properties);
            SearchResultRecord[] records = results.Record;
            for (int a = 0; a < records.Length; a++)
            {
                string recordId = records[a].Address;
                Property[] attributes = records[a].Property;

                // Index 0 is read as the content class because getProperties inserts ContentClass
                // first and the same array is handed to SearchResult.
                if (((ContentClassType)attributes[0].DecodedValue) == ContentClassType.ContactFolder)
                {
                    this.getSubFolder(resource, recordId, ref lProps);
                }
                else if (((ContentClassType)attributes[0].DecodedValue) == ContentClassType.Person)
                {
                    if (lProps == null)
                    {
                        lProps = new List<Property[]>();
                    }
                    lProps.Add(attributes);
                }
            }
        }

        /// <summary>
        /// Builds the request list: fourteen fixed properties at indexes 0 to 13, then each custom
        /// directory field that resolves, in Customs order; names that resolve to nothing are
        /// dropped.
        /// </summary>
        private PropertyName[] getProperties()
        {
            List<PropertyName> properties = new List<PropertyName>();
            properties.Insert(0, ItemProperty.ContentClass);
            properties.Insert(1, ContactProperty.Surname);
            properties.Insert(2, ContactProperty.GivenName);
            properties.Insert(3, ContactProperty.Organization);
            properties.Insert(4, ContactProperty.SecretaryPhone);
            properties.Insert(5, ContactProperty.OrganizationMainPhone);
            properties.Insert(6, ContactProperty.TelephoneNumber);
            properties.Insert(7, ContactProperty.Mobile);
            properties.Insert(8, ContactProperty.HomePhone);
            properties.Insert(9, ContactProperty.Email1OriginalDisplayName);
            properties.Insert(10, ContactProperty.Email2OriginalDisplayName);
            properties.Insert(11, ItemProperty.HRef);
            properties.Insert(12, ItemProperty.ID);
            properties.Insert(13, ItemProperty.UID);

            for (int a = 0; a < _directory.Fields.Customs.Count; a++)
            {
                fillCustomProps(_directory.Fields.Customs[a].Value, ref properties);
            }
            return properties.ToArray();
        }

        /// <summary>
        /// Appends the resolved property and returns its index, or returns 0 when the name is empty
        /// or unknown; getProperties ignores the result.
        /// </summary>
        private int fillCustomProps(string propName, ref List<PropertyName> properties)
        {
            PropertyName property = null;
            if (string.IsNullOrEmpty(propName) == false)
            {
                property = getCustomProperty(propName);
                if (property != null)
                {
                    properties.Add(property);
                    return properties.Count - 1;
                }
            }
            return 0;
        }

        private PropertyName getCustomProperty(string name)
        {
            // Only the text after the last colon is matched, so "urn:schemas:contacts:sn" looks up
            // "sn" and a name without a colon is used whole. ContactProperty fields are tried
            // before ItemProperty fields, both ignoring case; SingleOrDefault throws if two fields
            // of one type match.
            string[] values = name.Split(':');
            string nameToLower = values[values.Length-1];
            var contactPropField = typeof(ContactProperty).GetFields().SingleOrDefault(u => u.Name.ToLower() == nameToLower.ToLower());
            if (contactPropField != null)
            {
                return (PropertyName)contactPropField.GetValue(null);
            }
            var itemPropField = typeof(ItemProperty).GetFields().SingleOrDefault(u => u.Name.ToLower() == nameToLower.ToLower());
            if (itemPropField != null)
            {
                return (PropertyName)itemPropField.GetValue(null);
            }
            return null;
        }

        /// <summary>
        /// Iterator: no search runs until the caller enumerates, and each folder tree is searched
        /// only when its entry is reached. Each entry gets a fresh list, so rows never carry over
        /// between mailboxes.
        /// </summary>
        public IEnumerable<CContact> GetContacts()
        {
            if (_exchangeParams != null)
            {
                foreach (PresenceEntry param in _exchangeParams)
                {
                    List<Property[]> lProps = new List<Property[]>();
                    getSubFolder(param.GetResource(), param.GetUsername(), ref lProps);

                    foreach (Property[] props in lProps)
                    {
                        _tabProps = props;

                        CContact item = getCurrentContact(null);
                        // The owner comes from the session entry, linking the contact to the user
                        // whose mailbox it was read from.
                        item.DirectoryInfos.OwnerGuid = param.OwnerGuid;

                        if (item.Urls != null && item.Urls.Count > 0)
                        {
                            string link = item.Urls[0].Value;
                            // The photo address is the first URL plus "$value?&timestamp=" and the
                            // current tick count. For example, ".../c1/" becomes
                            // ".../c1/$value?&timestamp=<ticks>", which gives a different address
                            // on every run.
                            string pictureUrl = string.Concat(link, string.Concat("$value?&timestamp=", DateTime.UtcNow.Ticks));
                            item.Picture = downloadPicture(item.Guid, pictureUrl, "Photo", true);
                        }

                        yield return item;
                    }
                }
            }
        }

        protected override string getFieldRawValue(string fieldName, string fieldMap, CContact currentSeldarexContact)
        {
            // Matches the row's property names against fieldName ignoring case; a field absent
            // from the row yields an empty string rather than null.
            Property foundProp = _tabProps.SingleOrDefault(u => u.Name.ToLower() == fieldName.ToLower());
            return foundProp == null ? string.Empty : foundProp.Value;
        }

        public void Disconnect()
        {
        }

        #endregion


        #region Properties.

        /// <summary>
        /// Returns a new default Exchange directory on every get; the field keys and values below
        /// are the mapping a new directory starts with, and the connection string shows the URL
        /// pattern to fill in.
        /// </summary>
        public CDirectory Template
        {
            get
            {
                CDirectory template = new CDirectory();
                template.Priority = 1;
                template.ServerType = EDirectoryServerType.Exchange;

                template.ConnectionString = "http://server_host_name[:port]/exchange/[user_email]";

                template.Fields = new CContact();
                template.Fields.Firstname = "givenName";
                template.Fields.Lastname = "sn";
                template.Fields.Company = "O";
                template.Fields.Phones = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                template.Fields.Emails = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                template.Fields.Addresses = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                template.Fields.Urls = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();

                template.Fields.Phones.Add(new CContactInfo() { Key = "telephoneNumber", Label = "Phone", Value = "Phone", Type = EContactInfoType.PHONE });
                template.Fields.Phones.Add(new CContactInfo() { Key = "homePhone", Label = "HomePhone", Value = "HomePhone", Type = EContactInfoType.PHONE });
                template.Fields.Phones.Add(new CContactInfo() { Key = "mobile", Label = "Mobile", Value = "Mobile", Type = EContactInfoType.PHONE });
                template.Fields.Phones.Add(new CContactInfo() { Key = "organizationMainPhone", Label = "HomeFax", Value = "HomeFax", Type = EContactInfoType.FAX });
                template.Fields.Phones.Add(new CContactInfo() { Key = "pager", Label = "Executive Assistant", Value = "ExecutiveAssistant", Type = EContactInfoType.PHONE });

                template.Fields.Emails.Add(new CContactInfo() { Key = "email1OriginalDisplayName", Label = "Email1Address", Value = "Email1Address", Type = EContactInfoType.EMAIL });
                template.Fields.Emails.Add(new CContactInfo() { Key = "email2OriginalDisplayName", Label = "Email1Address", Value = "Email1Address", Type = EContactInfoType.EMAIL });

                template.Fields.Urls.Add(new CContactInfo() { Key = "Href", Label = "Web page", Value = "Web page", Type = EContactInfoType.WEB_PAGE });

                template.Fields.DirectoryInfos = new CDirectoryInfos();
                // Sets the contact's external key to the displayName field.
                template.Fields.DirectoryInfos.ExternalKey = "displayName";

                return template;
            }
        }

        #endregion
    }
}
