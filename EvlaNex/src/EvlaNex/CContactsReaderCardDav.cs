/*
 * Reads contacts from CardDav servers for the users allowed to see a directory, and turns each
 * server card into a CContact. GetContacts takes the authorized users, chooses credentials for
 * each, builds that user's connection string, lists their address books and downloads every card
 * in them. Each card is kept in the vcard field while base.getCurrentContact builds the contact,
 * and getFieldRawValue reads from that field. The Template property supplies the default field
 * mapping for a new directory of this kind. GetContacts is an iterator, so no connection is made
 * until a caller enumerates its result.
 */
namespace EvlaNex
{
    using CardDav;
    using CardDav.Card;
    using CardDav.Response;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;
    using RaldaNo;
    using TWS_Context;
    using DorsaLix;
    using TWS_Logger;

    /// <summary>
    /// Connection state lives in the Client objects that GetContacts creates for each user.
    /// _directory, filename and getCurrentContact come from CContactsReaderBase.
    /// </summary>
    public class CContactsReaderCardDav : CContactsReaderBase, IContactsReader
    {
        /// <summary>
        /// The card being converted right now. GetContacts sets it before calling
        /// getCurrentContact, and getFieldRawValue reads from it, so reading one card at a time
        /// keeps the values from mixing between cards.
        /// </summary>
        private vCard vcard;

        public CContactsReaderCardDav()
        {
        }

        /// <summary>
        /// Does nothing. GetContacts opens its own Client for each user.
        /// </summary>
        public void Connect()
        {
        }

        public void Disconnect()
        {
        }

        /// <summary>
        /// Lazy sequence. Each item is built while the caller enumerates, and a card that fails to
        /// load still yields an item, which is null.
        /// </summary>
        public IEnumerable<CContact> GetContacts()
        {
            string username;
            string password;
            // Any other directory type ends the sequence with no items.
            if (base._directory.Type == EDirectoryType.CardDav)
            {
                CContact[] users;
                username = base._directory.Username;
                password = CHelps.Uncrypt(base._directory.Password, null);
                // GUIDs of the users who are authorized on this directory.
                string[] authorizedUsersGuidsBySomething = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(base._directory.Guid, EGuidType.USER);
                // When there are no authorized users, the empty array keeps the loop below from
                // running, so the null list is never searched.
                if ((authorizedUsersGuidsBySomething == null) || (authorizedUsersGuidsBySomething.Length <= 0))
                {
                    users = new CContact[0];
                }
                else
                {
                    // Only user contacts with a non-empty username are candidates, since that
                    // username fills the connection string below.
                    users = CContext.Database.Queryable<CContact>().Where<CContact>(u => (u.IsUser && (u.UserInfos != null)) && ((u.UserInfos.Username != null) && (u.UserInfos.Username != ""))).ToArray<CContact>();
                }
                if (users != null)
                {
                    foreach (CContact user in users)
                    {
                        // Candidates outside the authorized list are skipped.
                        if (authorizedUsersGuidsBySomething.Any<string>(u => u == user.Guid))
                        {
                            // Takes the first DAV collaboration entry stored for this user, if
                            // there is one.
                            CCollaborationInfos infos = (from c in CContext.Database.Queryable<CCollaborationInfos>()
                                                         where (c.UserGuid == user.Guid) && (c.ServerType == EServerType.DAV)
                                                         select c).FirstOrDefault<CCollaborationInfos>();
                            // A user's own CardDav collaboration account replaces the directory
                            // account. A user without their own account logs on with the
                            // directory account.
                            if (infos != null)
                            {
                                username = infos.Username;
                                password = CHelps.Uncrypt(infos.Password, null);
                            }
                            else
                            {
                                username = base._directory.Username;
                                password = CHelps.Uncrypt(base._directory.Password, null);
                            }
                            string connectionString = base._directory.ConnectionString;
                            // The connection string is rebuilt from the directory template for
                            // each user, so one user's values never carry over to the next.
                            connectionString = connectionString.Replace(CDirectories.CContactsReaderExchange.CONNECTION_STRING_MACRO_USERNAME, user.UserInfos.Username);
                            // The email macros are filled only when the first email contains '@'.
                            // Otherwise they stay in the string unchanged.
                            if (((user.Emails != null) && (user.Emails.Count > 0)) && ((user.Emails[0] != null) && (!string.IsNullOrWhiteSpace(user.Emails[0].Value) && user.Emails[0].Value.Contains<char>('@'))))
                            {
                                string email = user.Emails[0].Value;
                                connectionString = connectionString.Replace(CDirectories.CContactsReaderExchange.CONNECTION_STRING_MACRO_EMAIL, email);
                                connectionString = connectionString.Replace(CDirectories.CContactsReaderExchange.CONNECTION_STRING_MACRO_EMAIL_USERNAME, email.Remove(email.IndexOf('@')));
                            }
                            CardDavResponse response = null;
                            Client client = null;
                            try
                            {
                                // These ServicePointManager settings are static, so they hold for
                                // the whole process. The callback accepts a server certificate
                                // only when there are no SSL policy errors.
                                ServicePointManager.ServerCertificateValidationCallback = (s, cer, chain, errors) => errors == SslPolicyErrors.None;
                                ServicePointManager.Expect100Continue = true;
                                ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
                                // Only the password's length is written to the log.
                                CLogger.InfoLog(base.filename, user.UserInfos.Username + " - connectionString in " + connectionString + " with username " + username + " and password length " + password.Length, new string[0]);
                                client = new Client(connectionString, username, password);
                                // The first Get, made against the user's connection string,
                                // returns the address books found there.
                                response = client.Get();
                            }
                            catch (Exception exception)
                            {
                                CLogger.ErrorLog(base.filename, user.UserInfos.Username + " - GetAllContacts error " + exception.Message, new string[0]);
                            }
                            // Null means the client could not be created or the Get threw. The
                            // user is skipped and the loop goes on to the next one.
                            if (response == null)
                            {
                                CLogger.InfoLog(base.filename, user.UserInfos.Username + " - Cant find Contact", new string[0]);
                                continue;
                            }
                            if ((response.AddressBooks != null) && (response.AddressBooks.Count > 0))
                            {
                                foreach (AddressBookElement element in response.AddressBooks)
                                {
                                    CLogger.InfoLog(base.filename, user.UserInfos.Username + " - AddressBook url " + element.Url.ToString(), new string[0]);
                                    // The client is pointed at each address book in turn, and
                                    // that book's cards are read with a fresh Get. A book whose Get fails
                                    // is logged and skipped.
                                    client.SetServer(element.Url.ToString());
                                    CardDavResponse bookResponse = null;
                                    try
                                    {
                                        // Reuses the same client. SetServer has already redirected
                                        // it to this book's URL.
                                        bookResponse = client.Get();
                                    }
                                    catch (Exception exception)
                                    {
                                        CLogger.ErrorLog(base.filename, user.UserInfos.Username + " - GetAllContacts error " + exception.Message, new string[0]);
                                        continue;
                                    }
                                    // Each card listed in the book is downloaded separately by its
                                    // Id.
                                    foreach (CardElement cardElement in bookResponse.Cards)
                                    {
                                        CContact currentContact = null;
                                        try
                                        {
                                            vCard card = client.GetVCard(cardElement.Id);
                                            // Must be set before getCurrentContact, because the
                                            // field lookups read this card.
                                            this.vcard = card;
                                            CLogger.InfoLog(base.filename, user.UserInfos.Username + " - Card FormattedName " + card.FormattedName, new string[0]);
                                            currentContact = base.getCurrentContact(null);
                                            // Marks the contact as belonging to the user whose
                                            // books are being read.
                                            currentContact.DirectoryInfos.OwnerGuid = user.Guid;
                                        }
                                        catch (Exception exception2)
                                        {
                                            CLogger.Error(exception2, "GetAllSharedContactsWithAccessRight error ", new string[0]);
                                        }
                                        // Runs even after a failure, so the caller receives null
                                        // for a card that could not be read or converted.
                                        yield return currentContact;
                                    }
                                }
                            }
                            else
                            {
                                // Logs "0" for an empty book list and "null" for a missing one,
                                // then moves on to the next user.
                                string[] textArray1 = new string[] { user.UserInfos.Username, " - AddressBooks is ", (response.AddressBooks != null) ? response.AddressBooks.Count.ToString() : "null" };
                                CLogger.InfoLog(base.filename, string.Concat(textArray1), new string[0]);
                                continue;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the value for one mapped field from the current card. fieldMap picks the kind of
        /// lookup and fieldName picks the entry. fieldMap must be non-null whenever fieldName is
        /// set. When nothing matches, the base implementation decides.
        /// </summary>
        protected override string getFieldRawValue(string fieldName, string fieldMap, CContact currentContact)
        {
            if (!string.IsNullOrWhiteSpace(fieldName))
            {
                if (fieldMap.StartsWith("PHONE"))
                {
                    foreach (PhoneNumber number in this.vcard.PhoneNumbers)
                    {
                        PhoneNumberType_enum numberType = number.NumberType;
                        // Compares the enum member's name with fieldName, so fieldName must be
                        // spelled exactly like the library's phone type name.
                        if (numberType.ToString() == fieldName)
                        {
                            return number.Number;
                        }
                    }
                }
                else if (fieldMap.StartsWith("ADDRESS"))
                {
                    foreach (DeliveryAddress address in this.vcard.Addresses)
                    {
                        if (address.AddressType.ToString() == fieldName)
                        {
                            // Joins street, extended address, postal code and locality with
                            // newlines, in that order, even when some parts are empty.
                            return (((address.Street + Environment.NewLine) + address.ExtendedAddress + Environment.NewLine) + address.PostalCode + Environment.NewLine) + address.Locality;
                        }
                    }
                }
                else if (fieldMap.StartsWith("EMAIL") || fieldMap.StartsWith("IMADDRESS"))
                {
                    // fieldName is a zero-based index. "1" returns the card's second email
                    // address.
                    int emailIndex = -1;
                    // A non-numeric fieldName, like a negative or too-large index, matches nothing
                    // and falls through to the base.
                    if (!int.TryParse(fieldName, out emailIndex))
                        emailIndex = -1;
                    int emailPosition = 0;
                    // Counts positions while walking the addresses, because the sequence is only
                    // enumerated, not indexed.
                    foreach (EmailAddress emailAddress in this.vcard.EmailAddresses)
                    {
                        if (emailIndex == emailPosition)
                        {
                            return emailAddress.Email;
                        }
                        emailPosition++;
                    }
                }
                else
                {
                    // For any other map, fieldName names a member of the vCard, which
                    // base.getObjectPropertyValue reads.
                    return base.getObjectPropertyValue(this.vcard, fieldName);
                }
            }
            // Reached when fieldName is blank, or when a phone, address or email lookup finds no
            // match.
            return base.getFieldRawValue(fieldName, fieldMap, currentContact);
        }

        /// <summary>
        /// Does nothing. This reader has no local database.
        /// </summary>
        public void OpenDatabase()
        {
        }

        public override CDirectory Template
        {
            get
            {
                // Starts from the base template and fills in the defaults for this reader.
                CDirectory template = base.Template;
                template.ConnectionString = "https://mailserver.example/Autodiscover/Autodiscover.xml";
                template.Fields = new CContact();
                template.Fields.DirectoryInfos = new CDirectoryInfos();
                // "UID" is the external key, and the three email fields below are the internal
                // keys.
                template.Fields.DirectoryInfos.ExternalKey = "UID";
                template.Fields.DirectoryInfos.InternalKeys = new List<string> { "Mail", "HomeMail", "BusinessMail" };
                template.Fields.Firstname = "FirstName";
                template.Fields.Lastname = "LastName";
                template.Fields.Company = "Organization";
                template.Fields.Phones = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                template.Fields.Emails = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                template.Fields.Addresses = new System.Collections.ObjectModel.ObservableCollection<CContactInfo>();
                // Key holds the entry's identifier and Value holds the source field name that
                // getFieldRawValue receives for the entry.
                template.Fields.Phones.Add(new CContactInfo { Key = "BusinessTelephoneNumber", Label = "Custom", Value = "BusinessPhone", Type = EContactInfoType.PHONE });
                template.Fields.Phones.Add(new CContactInfo { Key = "MobileTelephoneNumber", Label = "MobileTelephoneNumber", Value = "MobilePhone", Type = EContactInfoType.PHONE_MOBILE });
                template.Fields.Phones.Add(new CContactInfo { Key = "HomeTelephoneNumber", Label = "Custom", Value = "HomePhone", Type = EContactInfoType.PHONE });
                template.Fields.Emails.Add(new CContactInfo { Key = "EmailAddress1", Label = "EmailAddress 1", Value = "Mail", Type = EContactInfoType.EMAIL });
                template.Fields.Emails.Add(new CContactInfo { Key = "EmailAddress2", Label = "EmailAddress 1", Value = "HomeMail", Type = EContactInfoType.EMAIL });
                template.Fields.Emails.Add(new CContactInfo { Key = "EmailAddress3", Label = "EmailAddress 1", Value = "BusinessMail", Type = EContactInfoType.EMAIL });
                template.Fields.Addresses.Add(new CContactInfo { Key = "BusinessTelephoneNumber", Label = "Custom", Value = "BusinessPhone", Type = EContactInfoType.ADDRESS });
                template.Fields.Addresses.Add(new CContactInfo { Key = "HomeTelephoneNumber", Label = "Custom", Value = "HomePhone", Type = EContactInfoType.ADDRESS });
                return template;
            }
        }
    }
}
