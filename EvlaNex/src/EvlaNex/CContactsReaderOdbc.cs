/*
 * Reads contacts from an ODBC data source described by the inherited _directory. Connect opens the
 * connection, and GetContacts runs a query and lazily yields one contact per row. The base class
 * builds each contact through getFieldRawValue, which reads the current row. Connect must run
 * before enumeration, and Disconnect closes the reader and the connection.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using RaldaNo;
using TWS_Context;
using TWS_Logger;
using DorsaLix;

namespace EvlaNex
{
    /// <summary>
    /// classe per leggere un contatto 
    /// </summary>
    public class CContactsReaderOdbc : CContactsReaderBase, IContactsReader
    {

        OdbcConnection _connection = null;
        OdbcCommand _command = null;
        OdbcDataReader _dbReader = null;

        public void Connect()
        {
            CLogger.Info("connecting to ODBC directory");
            string password = CHelps.Uncrypt(_directory.Password, null);
            String connString = null;
            // Without an explicit connection string, one is built, for example
            // "Database=d;UID=u;PWD=p", leaving out UID or PWD when it is blank.
            if (String.IsNullOrEmpty(_directory.ConnectionString))
            {
                connString = string.Format("Database={0}", _directory.Database);
                if (!String.IsNullOrWhiteSpace(_directory.Username))
                {
                    connString = connString + ";UID=" + _directory.Username;
                }
                if (!String.IsNullOrWhiteSpace(password))
                {
                    connString = connString + ";PWD=" + password;
                }
            }
            else
            {
                // The %%pwd%% placeholder in the stored connection string receives the decrypted
                // password.
                connString = _directory.ConnectionString.Replace("%%pwd%%", password);
            }
            // Every occurrence of the password text is replaced with **** before the string is
            // logged.
            CLogger.Info("OdbcConnection= " + (String.IsNullOrEmpty(password) ? connString : connString.Replace(password, "****")));
            _connection = new OdbcConnection(connString);
            _connection.Open();
        }

        public void OpenDatabase()
        {

        }

        public IEnumerable<CContact> GetContacts()
        {
            string query = null;
            // A non-empty Filter replaces the whole query rather than adding a condition. Either
            // form may contain %%fields%%, which is replaced by the comma-joined names from
            // GetFields.
            if (string.IsNullOrEmpty(_directory.Filter))
            {
                query = string.Format("SELECT * FROM {0}", _directory.Table);
            }
            else
            {
                query = _directory.Filter;
            }
            query = query.Replace(@"%%fields%%", String.Join(",", GetFields()));

            CLogger.Info("OdbcConnection= " + query);
            _command = _connection.CreateCommand();
            _command.CommandText = query;
            _dbReader = _command.ExecuteReader();
            // The query only runs once enumeration starts. Each Read advances to the row that
            // getFieldRawValue then reads while getCurrentContact builds the contact.
            while (_dbReader != null && _dbReader.Read())
            {
                yield return getCurrentContact(null);
            }
        }

        protected override string getFieldRawValue(string fieldName, string fieldMap, CContact currentContact)
        {
            // Returns null for an empty field name or a database null, and otherwise the value as
            // trimmed text.
            string rawValue = null;
            if (!String.IsNullOrEmpty(fieldName))
            {
                if (_dbReader[fieldName] != null && _dbReader[fieldName] != DBNull.Value)
                {
                    rawValue = _dbReader[fieldName].ToString();
                    if(rawValue != null)
                        rawValue = rawValue.Trim();

                   
                }
            }

            return rawValue;
        }

        /// <summary>
        /// disconnection
        /// </summary>
        public void Disconnect()
        {
            if (_dbReader != null)
                _dbReader.Close();
            if (_connection != null)
                _connection.Close();
        }

        public CDirectory Template
        {
            // Each get builds a new sample directory definition.
            get
            {
                return
                    new CDirectory()
                    {
                        Name = "Lotus",
                        ServerType = EDirectoryServerType.coltellodas,
                        Host = @"notes.example/Office",
                        Username = "",
                        Database = @"\\notes.example\DATA\LOTUS\notes.ini",
                        Table = "public"
                    };
            }
        }
    }
}
