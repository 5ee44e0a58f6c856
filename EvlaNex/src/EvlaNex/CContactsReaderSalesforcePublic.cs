/*
 * Reads all Salesforce contacts through the one connection opened by Connect and converts each row
 * into a CContact. GetContacts requests the mapped fields plus ContactId and passes the directory
 * filter. It yields lazily, storing each row in _current so getFieldRawValue can read it while
 * getCurrentContact builds the contact.
 */
using System.Collections.Generic;
using System.Data;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;
using SELDAREX_SalesForce;

namespace EvlaNex
{
    public class CContactsReaderSalesforcePublic : CContactsReaderBase, IContactsReader
    {
        CSalesForce _dataReader;
        DataRow _current;

        public void Connect()
        {
            CLogger.Info("Connecting...");
            _dataReader = new CSalesForce(filename);
            if (!string.IsNullOrWhiteSpace(_directory.Host))
            {
                _dataReader.ChangeServerURL(_directory.Host);
            }
            CLogger.Info("Url -> " + _directory.Host);
            string pwd_ = CHelps.Uncrypt(_directory.Password);
            _dataReader.Connection(_directory.Username, pwd_, _directory.Token);
            CLogger.Info("Connected!");
        }

        public void OpenDatabase()
        {
        }

        /// <summary>
        /// Gets contacts
        /// </summary>
        public IEnumerable<CContact> GetContacts()
        {
            List<string> fields = GetFields();
            if (!fields.Contains("ContactId"))
                fields.Add("ContactId");
            // A null table produces an empty sequence.
            DataTable dt = _dataReader.GetAllContacts(fields.ToArray(), _directory.Filter);
            if (dt != null)
            {
                CLogger.Info(dt.Rows.Count + " contact(s) found");
                foreach (DataRow row in dt.Rows)
                {
                    // Rows with a null or empty ContactId are skipped, so only rows carrying one
                    // are yielded; without the column, every row passes.
                    if (dt.Columns.Contains("ContactId") && string.IsNullOrEmpty(row["ContactId"] as string))
                        continue;
                    _current = row;
                    yield return getCurrentContact(null);
                }
            }
        }

        /// <summary>
        /// Empty field name or missing column gives empty; a non-string value such as DBNull gives
        /// null.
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
