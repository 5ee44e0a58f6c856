/*
 * Streams Salesforce contacts for each directory user. It loads the domain's users that have
 * emails and keeps those authorized for this directory. For each one it queries private contacts
 * through the user's own stored Salesforce account, or, if there is none, through the shared
 * connection opened by Connect, once per email. Each returned row is stored in _current and turned
 * into a CContact by getCurrentContact, with getFieldRawValue reading that row, and the contact is
 * stamped with the owning user's Guid. Connect must run before enumeration whenever a user has no
 * stored account.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;
using SELDAREX_SalesForce;

namespace EvlaNex
{
    public class CContactsReaderSalesforcePrivate : CContactsReaderBase, IContactsReader
    {
        /// <summary>
        /// Shared connection built by Connect; it is used only for users without a stored
        /// Salesforce account.
        /// </summary>
        CSalesForce _dataReader;
        /// <summary>
        /// Row currently being converted; getFieldRawValue reads from it, so it must be assigned
        /// before each getCurrentContact call.
        /// </summary>
        DataRow _current;

        public void Connect()
        {
            CLogger.Info(filename, "Connecting...");
            _dataReader = new CSalesForce(filename);
            if (!string.IsNullOrWhiteSpace(_directory.Host))
            {
                _dataReader.ChangeServerURL(_directory.Host);
            }
            CLogger.Info(filename, "Url -> " + _directory.Host);
            // The stored directory password is decrypted and then passed along with the username
            // and token.
            string pwd_ = CHelps.Uncrypt(_directory.Password);
            _dataReader.Connection(_directory.Username, pwd_, _directory.Token);
            CLogger.Info(filename, "Connected!");
        }

        public void OpenDatabase()
        {
        }

        /// <summary>
        /// Gets contacts
        /// </summary>
        public IEnumerable<CContact> GetContacts()
        {
            // Guids of users authorized for this directory; the database query below does not
            // filter on them, so the loop checks each user against this array.
            string[] myUsersGuids = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(_directory.Guid, EGuidType.Directory);
            CContact[] users = null;
            if (myUsersGuids != null && myUsersGuids.Length > 0)
            {
                users =
                    (from p in CContext.Database.Queryable<CContact>()
                     where p.IsUser && p.Emails != null &&
                     p.DomainGuid == _directory.DomainGuid
                     select new CContact { Guid = (string)p.Guid, Emails = p.Emails, UserInfos = p.UserInfos }).ToArray();
            }
            CLogger.Info(filename, (users == null ? "0" : users.Length.ToString()) + " contact(s) found for citrix provider");

            List<string> fields = GetFields();
            // ContactId is always requested so each row can be tested against it below.
            if (!fields.Contains("ContactId"))
                fields.Add("ContactId");

            // With no authorized guids or no matching users the sequence is empty; since this is
            // an iterator, the queries and log above run only once enumeration starts.
            if (users == null)
            {
                yield break;
            }

            foreach (CContact user in users)
            {
                if (!myUsersGuids.Any(u => u == user.Guid))
                {
                    continue;
                }
                CLogger.Info(filename, "Get account for user -> " + user.Guid);
                List<DataTable> dts = new List<DataTable>();
                // A SALESFORCE collaboration record supplies the user's own credentials; only the
                // first match is used.
                CCollaborationInfos citrix = CContext.Database.Queryable<CCollaborationInfos>().FirstOrDefault(p => p.UserGuid == user.Guid && p.ServerType == EServerType.SALESFORCE);
                if (citrix != null)
                {
                    CLogger.Info(filename, "Citrix account found! Get infirmations...");
                    CSalesForce cl = new CSalesForce(filename);
                    // A separate connection is opened per user with that account and no token, and
                    // contacts are queried by the account username.
                    string crypt = CHelps.Uncrypt(citrix.Password, null);
                    cl.Connection(citrix.Username, crypt);
                    DataTable tmp = cl.GetPrivateContacts(fields.ToArray(), citrix.Username, _directory.Filter);
                    if (tmp != null)
                    {
                        dts.Add(tmp);
                    }
                }
                else
                {
                    // The shared connection is queried once per email address, so a user with two
                    // emails can produce two tables.
                    foreach (var email in user.Emails)
                    {
                        DataTable tmp = _dataReader.GetPrivateContacts(fields.ToArray(), email.Value, _directory.Filter);

                        if (tmp != null)
                        {
                            dts.Add(tmp);
                        }
                    }
                }

                foreach (DataTable dt in dts)
                {
                    CLogger.Info(filename, dt.Rows.Count + " row(s) found for " + user.UserInfos.Username);
                    foreach (DataRow row in dt.Rows)
                    {
                        // Only rows whose ContactId is null or empty are yielded; if the table
                        // lacks the column, every row passes.
                        if (dt.Columns.Contains("ContactId") && !string.IsNullOrEmpty(row["ContactId"] as string))
                            continue;
                        _current = row;
                        CContact contact = getCurrentContact(null);
                        contact.DirectoryInfos.OwnerGuid = user.Guid;
                        yield return contact;
                    }
                }
            }
        }

        /// <summary>
        /// Returns empty for an empty field name or a missing column, where the indexer throws and
        /// the catch swallows it; a non-string value such as DBNull gives null through the as cast.
        /// </summary>
        protected override string getFieldRawValue(string fieldName, string fieldMap, CContact currentContact)
        {
            try
            {
                if (string.IsNullOrEmpty(fieldName))
                {
                    return string.Empty;
                }

                return _current[fieldName] as string;
            }
            catch
            {
                return string.Empty;
            }
        }

        public void Disconnect()
        {

        }
    }
}
