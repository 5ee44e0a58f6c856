/*
 * Builds a SQL Server connection from the directory settings and streams query rows as contacts.
 * Connect must run before GetContacts, which keeps one shared SqlDataReader open between yields.
 * getFieldRawValue reads from whatever row that reader is on. Disconnect closes the reader and the
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

using RaldaNo;
using DorsaLix;
using TWS_Logger;
using TWS_Context;

namespace EvlaNex
{
	public class CContactsReaderSqlServer : CContactsReaderBase, IContactsReader
	{
		private SqlConnection _connection = null;
		private SqlCommand _command = null;
		private SqlDataReader _dataReader = null;

		public void Connect()
		{
            // The stored password is decrypted with a null key, unlike the presence reader, which
            // passes its collaboration key.
            string password = CHelps.Uncrypt(_directory.Password, null);
            string connectionString = null;

            // An empty ConnectionString means one is built from host, database and username;
            // otherwise the configured string is used as is, with each {PASSWORD} token replaced
            // by the decrypted password.
            if(string.IsNullOrEmpty(this._directory.ConnectionString))
                connectionString = String.Format("Data Source={0};Initial Catalog={1};User Id={2};Password={3}", _directory.Host, _directory.Database, _directory.Username, password);
            else
                connectionString = this._directory.ConnectionString.Replace("{PASSWORD}", password);

            _connection = new SqlConnection(connectionString);
            _connection.Open();
		}

        public void OpenDatabase()
        {
            return;
        }

		public IEnumerable<CContact> GetContacts()
		{
            string sqlRequest = null;
            // A non-empty Filter replaces the whole query rather than adding a WHERE clause. In
            // either form, a {FIELDS} token becomes the comma-joined result of GetFields, for
            // example "a,b,c".
            if (string.IsNullOrEmpty(_directory.Filter))
                sqlRequest = String.Format("SELECT * FROM {0}", _directory.Table);
            else
                sqlRequest = _directory.Filter;

            sqlRequest = sqlRequest.Replace("{FIELDS}", String.Join(",", GetFields()));

            CLogger.InfoLog(filename, sqlRequest);
			_command = _connection.CreateCommand();
			_command.CommandText = sqlRequest;
            _command.CommandTimeout = 120;

			// As an iterator, this method runs nothing until it is enumerated. The reader then
			// stays open across each yield.
			_dataReader = _command.ExecuteReader();
			while (_dataReader != null && _dataReader.Read())
			{
                yield return this.getCurrentContact(null);               
			}
		}

		protected override string getFieldRawValue(string fieldName, string fieldMap, CContact currentContact)
		{
			string result = null;
            // Returns null for an empty field name or a database NULL, and otherwise the column
            // value as text.
            if (!string.IsNullOrEmpty(fieldName) && _dataReader[fieldName] != null && _dataReader[fieldName] != DBNull.Value)
            {
                result = _dataReader[fieldName].ToString();
            }
			return result;
		}

		public void Disconnect()
		{
			// The reader is only created when GetContacts is enumerated, so it may still be null.
			if (_dataReader != null)
				_dataReader.Close();
			if (_connection != null)
				_connection.Close();
		}

        public CDirectory Template
        {
            get
            {                
                return new CDirectory { Name = "Database", ServerType = EDirectoryServerType.Sql, Host = "sqlserver.example\\SQLEXPRESS", Username = "root", Database = "master", Table = "sys.tables" };
            }
        }
	}
}
