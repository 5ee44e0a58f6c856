/*
 * Reads each Domino user's personal contacts and hands them out as CContact objects. Connect opens
 * the Notes session that every later call uses. OpenDatabase walks the ($Users) view of names.nsf
 * and matches each user's Internet address to a user contact of this domain already in the local
 * store; for each match it keeps an entry pairing that contact with its opened mail database.
 * GetContacts then lazily walks each kept mail database's $PersonalContacts view, keeping the
 * current Notes document in a field that getFieldRawValue reads, and stamps each contact with its
 * owner's Guid. Calls run in the order Connect, OpenDatabase, GetContacts, then Disconnect, which
 * recycles the session.
 */
using java.util;
using lotus.domino;
using MailFileTracking;
using System;
using System.Collections.Generic;
using System.Linq;
using TWS_Context;
using DorsaLix;
using TWS_Logger;
namespace EvlaNex
{
    public class CContactsReaderLotusPrivate : CContactsReaderBase, IContactsReader
    {
        /// <summary>
        /// Notes session opened by Connect and used by OpenDatabase and Disconnect, so Connect must
        /// run first.
        /// </summary>
        private Session domSess;
        /// <summary>
        /// Mail files whose owner matched a local user contact. This stays null until OpenDatabase
        /// finds a first match, and while it is null GetContacts yields nothing.
        /// </summary>
        private List<MailFileEntry> users;
        /// <summary>
        /// Notes document of the entry GetContacts is currently on. getFieldRawValue reads from it,
        /// so it only reflects the entry being enumerated.
        /// </summary>
        private Document doc;

        public void Connect()
        {
            try
            {
                string pwd = CHelps.Uncrypt(_directory.Password);
                // The session address is built as host:port from the directory settings.
                domSess = NotesFactory.createSession(_directory.Host + ":" + _directory.Port,
                    _directory.Username, pwd);
                if (_directory.Fields == null)
                    _directory.Fields = new CContact();
                if (_directory.Fields.DirectoryInfos == null)
                    _directory.Fields.DirectoryInfos = new CDirectoryInfos();
                // Setting ExternalKey to FDesignationKey makes getFieldRawValue return each
                // document's universal ID for that key.
                _directory.Fields.DirectoryInfos.ExternalKey= "FDesignationKey";
                CLogger.InfoLog(filename, "Connect ok");
            }
            catch (NotesException e)
            {
                CLogger.ErrorLog(filename, e);
                // Notes failures are logged, then rethrown as a plain Exception carrying the Notes
                // message text.
                throw new Exception(e.text, e);
            }
        }

        /// <summary>
        /// Picks a value from a ';'-separated list. An entry without ':' is taken as is, and a
        /// name:value entry is taken only when the name equals this directory's name, ignoring
        /// case; the first pick wins. With directory Paris, "paris:Ventes;Sales" gives Ventes and
        /// "Sales;Paris:Ventes" gives Sales. Entries with more than one ':' are skipped, and the
        /// result is empty when nothing fits.
        /// </summary>
        string GetTextCategory(string categorieValue)
        {
            string res = "";
            foreach (string s in categorieValue.Split(';'))
            {
                string[] values = s.Split(':');
                if( values.Length==1)
                    res = values[0];
                if (values.Length == 2)
                {
                    if (!String.IsNullOrEmpty(values[0]))
                        if (_directory.Name.ToLower() == values[0].ToLower())
                            res = values[1];
                }if (res != "")
                    break;
            }
            return res;
        }

        /// <summary>
        /// Returns the text between the first '[' and the first ']', so "[abc]" gives "abc".
        /// Without brackets, the method calls itself on an empty string with defaultValue true,
        /// which returns empty.
        /// </summary>
        string Uncrypt(string crypted, bool defaultValue = false)
        {
            string res = crypted;
            if (crypted.IndexOf('[') >= 0 && crypted.IndexOf(']') > 1)
            {
                res = res.Substring(crypted.IndexOf('[') + 1, crypted.IndexOf(']') - crypted.IndexOf('[') - 1);
            }
            else
            {
                if (!defaultValue)
                    return Uncrypt("", true);
            }
            return res;
        }

        public void OpenDatabase()
        {
            // Loads only Guid, Emails and UserInfos of this domain's user contacts that have
            // emails, and does so once, so each address-book entry is matched in memory.
            var allTestContacts = CContext.Database.Queryable<CContact>()
                .Where(u => u.IsUser && u.Emails!=null && u.DomainGuid == _directory.DomainGuid)
                .Select(u => new CContact
                {
                    Guid = u.Guid,
                    Emails = u.Emails,
                    UserInfos = u.UserInfos
                }).ToArray();

            try
            {
                DbDirectory dbDirectory = domSess.getDbDirectory(null);

                // Falls back to a fixed data path when the directory name is null.
                string staticFileName = dbDirectory.getName() ?? "C:\\Domino\\Data\\";
                Database dbAddressBook = domSess.getDatabase(staticFileName, "names.nsf", false);

                if (dbAddressBook != null && dbAddressBook.isOpen())
                {
                    string dbName = dbAddressBook.getFileName();

                    CLogger.InfoLog(filename, "Lotus Address Book openned : " + dbName);

                    //The design element (a view or form), containing the user's profile information
                    dbAddressBook.setDelayUpdates(true);
                    ViewNavigator view = dbAddressBook.getView("($Users)").createViewNav();
                    ViewEntry entry = view.getFirstDocument();

                    string staticMailFileFormat = CToolsLotus.GetDomainMailFileFormat(_directory.DomainGuid, _directory.Name);
                    // The item name is derived from the domain's mail file format and is read from
                    // each user document below.
                    string fileNameItem = CToolsLotus.GetMailFileItemFromFormat(staticMailFileFormat, false);

                    while (entry != null)
                    {
                        try
                        {
                            Document userDoc = entry.getDocument();

                            // getItemValue returns a Java Vector, whose toString wraps the values
                            // in brackets.
                            string mailFile = userDoc.getItemValue(fileNameItem).toString();


                            if (!string.IsNullOrEmpty(mailFile))
                            {
                                string mail = CToolsLotus.GetLotusFileNameFormatted(mailFile, staticMailFileFormat, fileNameItem);
                                CLogger.InfoLog(filename, "Process file" + mailFile + " resolved to " + mail);
                                Database dbMail = domSess.getDatabase(staticFileName, mail, false);
                                CLogger.InfoLog(filename, "database for " + mail + " openned");
                                string email = userDoc.getItemValue("Internetaddress").toString();
                                if (!string.IsNullOrEmpty(email))
                                {
                                    // The brackets added by the Vector's toString are removed
                                    // before matching.
                                    email = email.Replace("[", "");
                                    email = email.Replace("]", "");
                                    // Matches a stored email value equal to the lower-cased
                                    // address, so stored values in another case are not found.
                                    CContact seldarexContact = allTestContacts.FirstOrDefault(u => u.Emails.Count(v => v.Value == email.ToLower()) > 0);
                                    if (seldarexContact != null)
                                    {
                                        if (dbMail != null && dbMail.isOpen())
                                        {
                                            CLogger.InfoLog(filename, "Contact found : " + seldarexContact.UserInfos.Username+ "="+ email);
                                            // The list is created lazily, so it stays null when no
                                            // user matches.
                                            if (users == null)
                                                users = new List<MailFileEntry>();
                                            MailFileEntry mailEntry = new MailFileEntry { Mail = dbMail };
                                            mailEntry.SetContact(seldarexContact);
                                            users.Add(mailEntry);
                                        }
                                        else
                                        {
                                            CLogger.WarnLog(filename, "Mail file not found for user : " + email);
                                        }
                                    }
                                    else
                                    {
                                        CLogger.WarnLog(filename, "Contact "+ email+ " contact not found");
                                    }
                                }
                                else
                                {
                                    CLogger.WarnLog(filename, "Empty mailfile for : " + mailFile);
                                }
                            }
                            else
                            {
                                CLogger.WarnLog(filename, "Field indicated to find username is empty");
                            }
                        }
                        catch(NotesException e)
                        {
                            CLogger.ErrorLog(filename, e);
                        }
                        catch (Exception e)
                        {
                            CLogger.ErrorLog(filename, e);
                        }
                        finally
                        {
                            // Advancing in finally moves the loop on past a failing entry rather
                            // than stopping or retrying it.
                            entry = view.getNextDocument();
                        }
                    }
                }
                else
                {
                    CLogger.WarnLog(filename, "public not found");
                }

            }
            catch (Exception e)
            {
                // Any other failure is logged and swallowed, leaving users as gathered so far.
                CLogger.ErrorLog(filename, e);
            }
        }

        /// <summary>
        /// As an iterator, this runs nothing until enumerated, and each mail file is read as the
        /// caller advances.
        /// </summary>
        public IEnumerable<CContact> GetContacts()
        {
            if (users != null)
            {
                foreach (var user in users)
                {
                    CLogger.InfoLog(filename, "Collect contacts of "+user.GetContact().UserInfos.Username);
                    View viewLo = user.Mail.getView("$PersonalContacts");
                    ViewNavigator view = viewLo.createViewNav();
                    ViewEntry entry = view.getFirstDocument();

                    int count = 0;
                    while (entry != null)
                    {
                        // The document is stored in the field rather than in a local because
                        // getFieldRawValue reads field values from doc.
                        doc = entry.getDocument();

                        CContact seldarexContact = getCurrentContact();

                        if(seldarexContact.DirectoryInfos == null)
                            seldarexContact.DirectoryInfos = new CDirectoryInfos();
                        // Each contact is tagged with the Guid of the user whose mail file holds
                        // it.
                        seldarexContact.DirectoryInfos.OwnerGuid = user.GetContact().Guid;
                        count++;
                        yield return seldarexContact;
                        
                        entry = view.getNextDocument();
                    }
                    // The count is logged only once the caller enumerates past this user's last
                    // entry.
                    CLogger.InfoLog(filename, "Collect " +count +" contacts of "+ user.GetContact().UserInfos.Username);
                    view = null;
                }
            }
        }

        /// <summary>
        /// FDesignationKey, set as ExternalKey in Connect, maps to the document's universal ID.
        /// Other names read the item and trim leading and trailing brackets, so a single value
        /// Smith, shown as [Smith], becomes Smith, and two values a and b, shown as [a, b], become
        /// "a, b".
        /// </summary>
        protected override string getFieldRawValue(string fieldName, string fieldMap, CContact currentSeldarexContact)
        {
            string value = string.Empty;
            if (fieldName == "FDesignationKey")
            {
                value = doc.getUniversalID();
            }
            else
            {
                Vector valueAsVect = doc.getItemValue(fieldName);
                if (valueAsVect != null)
                {
                    value = valueAsVect.toString();
                    value = value.Trim(new List<char> { '[', ']' }.ToArray());
                }
            }
            return value;
        }

        public void Disconnect()
        {
            // Requires Connect to have set domSess.
            domSess.recycle();
        }

        /// <summary>
        /// Builds a new empty CDirectory on each access.
        /// </summary>
        public CDirectory Template => new CDirectory();
    }
}
