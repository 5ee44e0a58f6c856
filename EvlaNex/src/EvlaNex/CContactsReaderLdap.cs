/*
 * Reads contacts from an LDAP directory. Connect opens and binds the connection, OpenDatabase runs
 * a paged subtree search and keeps every matching entry in memory, and GetContacts walks those
 * entries, setting currentEntry so the getFieldRawValue override can read attributes from it.
 * Field names may carry a value index such as "mail[2]", and a dotted form reads the field from a
 * member entry found by a second search. The calls must run in the order Connect, OpenDatabase,
 * GetContacts, Disconnect, because each search uses the bound connection and GetContacts yields
 * nothing before OpenDatabase.
 */
using AttributeReferences;
using Novell.Directory.Ldap;
using Novell.Directory.Ldap.Asn1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Security;
using System.Text.RegularExpressions;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;

namespace EvlaNex
{
    public class CContactsReaderLdap : CContactsReaderBase, IContactsReader
    {
        /// <summary>
        /// OID sent in each page request and looked for again among the response controls to read
        /// the next cookie.
        /// </summary>
        private string SortControleID;
        private LdapConnection conn;
        /// <summary>
        /// All entries found by OpenDatabase; null until then, in which case GetContacts yields
        /// nothing.
        /// </summary>
        private List<LdapEntry> liste = null;
        /// <summary>
        /// Entry being turned into a contact; getFieldRawValue reads its attributes and its Dn.
        /// </summary>
        private LdapEntry currentEntry = null;
        private int SizeLimit;
        private int PageSize;
        /// <summary>
        /// SSL with certificate checking is chosen when the configured DomainGUID parameter equals
        /// the directory's name or the port is 636, so 636 always gets SSL and 389 gets it only on
        /// a name match; the bind uses the decrypted stored password.
        /// </summary>
        public void Connect()
        {
            string password = CHelps.Uncrypt(_directory.Password);
            string domainGUID = CContext.Controllers.Parameters.GetValue(parameter_keys.APPLICATION_PARAMETERS.MAIN, "", _directory.DomainGuid, "DomainGUID");
            CLogger.Debug($"LDAP connect [DomainGUID: {domainGUID} - ConfigName: {_directory.Name} - Host: {_directory.Host} - Port: {_directory.Port} - Username: {_directory.Username}]");
            if (domainGUID == _directory.Name || _directory.Port == 636)
            {
                //Validate the server certificate and enable SSL.
                LdapConnectionOptions cons = new LdapConnectionOptions().ConfigureRemoteCertificateValidationCallback((sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None).UseSsl();
                conn = new LdapConnection(cons);
                conn.SecureSocketLayer = true;
            }
            else
            {
                conn = new LdapConnection();
            }
            conn.Connect(_directory.Host, _directory.Port);
            conn.Bind(_directory.Username, password);

        }
        public void OpenDatabase()
        {
            // These overwrite the constructor's PageSize of 1000, so a directory with PageSize 0
            // is searched without paging.
            PageSize = _directory.PageSize;
            SizeLimit = _directory.SizeLimit;
            string filter = string.IsNullOrWhiteSpace(_directory.Filter) ? "(objectClass=*)" : _directory.Filter;
            liste = getFullIDAPListe(_directory.ConnectionString, filter);
        }
        /// <summary>
        /// Gathers every entry of a subtree search, one page per loop pass, ending when the reply
        /// has no paging control or an empty cookie; with paging off and no response controls, the
        /// empty starting cookie ends it after one pass.
        /// </summary>
        private List<LdapEntry> getFullIDAPListe(string context, string filter)
        {
            List<LdapEntry> list = new List<LdapEntry>();
            // An empty cookie asks the server for the first page.
            Asn1OctetString cookie = new Asn1OctetString(string.Empty);
            do
            {
                LdapSearchConstraints cons = new LdapSearchConstraints();
                if (PageSize > 0)
                {
                    //                This needs to be packed into a sequence.
                    Asn1Sequence controlValue = new Asn1Sequence();
                    // The control value is the sequence {page size, cookie}, e.g. 1000 plus the
                    // last cookie asks for the next 1000 entries.
                    controlValue.Add(new Asn1Integer(PageSize));
                    controlValue.Add(cookie);
                    LberEncoder encoder = new LberEncoder();
                    byte[] controlValueArray = controlValue.GetEncoding(encoder);
                    // Criticality false lets a server that does not support the control still
                    // answer the search.
                    LdapControl sortControl = new LdapControl(SortControleID, false, controlValueArray);
                    cons.SetControls(sortControl);
                }

                // Sent with each page's request, so the cap applies per search call.
                cons.MaxResults = SizeLimit;

                // search now
                ILdapSearchResults searchResults = conn.Search(context, LdapConnection.ScopeSub, filter, null, false, cons);
                int errors = 0;
                // Entries that fail to read are logged and skipped; after 100 such failures the
                // rest of this page is dropped.
                while (searchResults.HasMore() && errors < 100)
                {
                    try
                    {
                        list.Add(searchResults.Next());
                    }
                    catch (Exception e1)
                    {
                        errors++;
                        CLogger.ErrorLog(@filename, e1);
                    }
                }

                if (searchResults.ResponseControls != null)
                {
                    // The reply value is the sequence {size, cookie}; element 1 is the cookie for
                    // the next page.
                    LdapControl control = searchResults.ResponseControls.FirstOrDefault(ctrl => ctrl.Id == SortControleID);
                    if (control == null)
                    {
                        // No paging control in the reply means there are no further pages.
                        cookie = null;
                    }
                    else
                    {
                        LberDecoder decoder = new LberDecoder();
                        Asn1Sequence value = (Asn1Sequence)decoder.Decode(control.GetValue());
                        cookie = (Asn1OctetString)value.get_Renamed(1);
                    }
                }
            } while ((cookie != null) && !string.IsNullOrEmpty(cookie.StringValue()));
            return list;
        }

        /// <summary>
        /// Lazily yields one contact per stored entry; currentEntry moves only when the caller asks
        /// for the next item.
        /// </summary>
        public IEnumerable<CContact> GetContacts()
        {
            if (liste == null)
                yield break;

            foreach (LdapEntry entry in liste)
            {
                // Set before getCurrentContact so field reads during this step look at this entry.
                currentEntry = entry;
                yield return getCurrentContact();
            }
        }
        /// <summary>
        /// Splits "mail[2]" into name "mail" and index 2; a name without brackets keeps index 0.
        /// Empty brackets make int.Parse throw, which each caller catches and logs.
        /// </summary>
        private AttributeReference ReadLdapFullAttribute(string fieldName)
        {
            string patternSplit = @"(.*?)\[(\d*?)\]";
            AttributeReference result = new AttributeReference();
            result.SetIndex(0);
            result.Name = fieldName;
            if (Regex.IsMatch(result.Name, patternSplit))
            {
                Match m = Regex.Match(result.Name, patternSplit);
                result.Name = m.Groups[1].Value;
                result.SetIndex(int.Parse(m.Groups[2].Value));
            }
            return result;
        }

        private string getPictureValue(LdapEntry entry, string fieldName, string uniqueGUID)
        {
            try
            {
                AttributeReference attrFull = ReadLdapFullAttribute(fieldName);
                LdapAttribute attr = entry.GetAttribute(attrFull.Name);
                // A missing attribute or an index past the last value gives null instead of
                // throwing.
                if (attr != null && attr.StringValueArray.Length > attrFull.GetIndex())
                {
                    // The binary value goes to GetPictureURL with the contact's Guid first; only
                    // if that gives nothing is the indexed string value accepted, and only when it
                    // is a well-formed URI.
                    string picFile = GetPictureURL(attr.ByteValue, uniqueGUID);
                    if (!string.IsNullOrWhiteSpace(picFile))
                        return picFile;
                    string picUrl = attr.StringValueArray[attrFull.GetIndex()];
                    if (Uri.IsWellFormedUriString(picUrl, UriKind.RelativeOrAbsolute))
                        return picUrl;
                }
                return null;
            }
            catch (Exception e1)
            {
                CLogger.ErrorLog(@filename, e1);
                return null;
            }
        }
        /// <summary>
        /// The field map's type decides between picture handling and plain text.
        /// </summary>
        private string GetFieldRawValue(LdapEntry entry, string fieldName, string fieldMap, CContact currentContact)
        {
            string result = null;
            if (fieldMap.Contains(CContactFieldMapMandantory.MAPPING_FIELDTYPE_IMAGE))
            {
                // Picture lookups need a Guid, so one is created and stored on the contact when it
                // has none.
                if (string.IsNullOrWhiteSpace(currentContact.Guid))
                {
                    currentContact.Guid = Guid.NewGuid().ToString().ToLower();
                }
                result = getPictureValue(entry, fieldName, currentContact.Guid);
            }
            else
            {
                result = getSimpleValue(entry, fieldName);
            }
            return result;
        }
        /// <summary>
        /// Returns the value at the referenced index, e.g. "mail[1]" gives the second mail value,
        /// or null when absent; errors are logged and give null.
        /// </summary>
        private string getSimpleValue(LdapEntry entry, string fieldName)
        {
            try
            {
                AttributeReference attrFull = ReadLdapFullAttribute(fieldName);
                LdapAttribute attr = entry.GetAttribute(attrFull.Name);
                if (attr != null && attr.StringValueArray.Length > attrFull.GetIndex())
                {
                    return attr.StringValueArray[attrFull.GetIndex()];
                }
                return null;
            }
            catch (Exception e1)
            {
                CLogger.ErrorLog(@filename, e1);
                return null;
            }
        }
        /// <summary>
        /// A dotted name such as "group[1].mail" searches under the current entry's Dn for entries
        /// with memberOf=CN=group, takes the second result and reads mail from it; text after a
        /// second dot is ignored. Plain names read currentEntry directly, and any failure is logged
        /// and gives null.
        /// </summary>
        protected override string getFieldRawValue(string fieldName, string fieldMap, CContact currentContact)
        {
            string value = null;
            try
            {
                if (fieldName.Contains("."))
                {
                    string memberName = fieldName.Split('.')[0];
                    fieldName = fieldName.Split('.')[1];
                    AttributeReference attrFullMemeber = ReadLdapFullAttribute(memberName);
                    // This search reuses the paging settings from OpenDatabase and runs again on
                    // every dotted field read.
                    List<LdapEntry> members = getFullIDAPListe(currentEntry.Dn, "(memberOf=CN=" + attrFullMemeber.Name + ")");
                    if (members != null && members.Count > attrFullMemeber.GetIndex())
                        value = GetFieldRawValue(members[attrFullMemeber.GetIndex()], fieldName, fieldMap, currentContact);
                }
                else
                {
                    value = GetFieldRawValue(currentEntry, fieldName, fieldMap, currentContact);
                } 
            }
            catch (Exception e1)
            {
                CLogger.ErrorLog(@filename, e1);
            }
            return value;
        }

        /// <summary>
        /// Failures are logged and kept in _lastError rather than thrown.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                conn.Disconnect();
            }
            catch (Exception e1)
            {
                CLogger.ErrorLog(@filename, e1);
                _lastError.ErrorMessage = e1.Message;
            }
        }

        /// <summary>
        /// Defaults for a new directory: local host on plain port 389, a match-all filter, and page
        /// size 0, which turns paging off.
        /// </summary>
        public override CDirectory Template => new CDirectory()
        {
            Host = "127.0.0.1",
            Port = 389,
            Filter = "(objectClass=*)",
            PageSize = 0,
            SizeLimit = 0
        };

        public CContactsReaderLdap()
            : base()
        {
            SortControleID = "1.2.840.113556.1.4.319"; // Simple paged results control (RFC 2696)
            PageSize = 1000;
        }
    }
}
