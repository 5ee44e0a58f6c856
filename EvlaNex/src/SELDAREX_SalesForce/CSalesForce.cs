using System;
using System.Data;
using System.Net;

namespace SELDAREX_SalesForce
{
    /// <summary>
    /// Client of the Salesforce service used by the Salesforce contacts and presence readers:
    /// connecting throws a WebException, which the readers catch and log.
    /// Members are the ones the readers call.
    /// </summary>
    public class CSalesForce
    {
        private string _serverUrl = "https://login.salesforce.com";

        /// <param name="logFile">Log file name of the calling reader.</param>
        public CSalesForce(string logFile)
        {
            LogFile = logFile;
        }

        public string LogFile { get; }

        public bool Connected { get; private set; }

        public void ChangeServerURL(string serverUrl)
        {
            _serverUrl = serverUrl;
        }

        /// <summary>
        /// Logs in with the account's password and security token.
        /// </summary>
        public void Connection(string username, string password, string token = null)
        {
            throw new WebException("The Salesforce service (" + _serverUrl + ") cannot be reached", WebExceptionStatus.ConnectFailure);
        }

        /// <summary>Contacts of the organisation: one row of string columns per contact.</summary>
        public DataTable GetAllContacts(string[] fields, string filter)
        {
            CheckConnected();
            return null;
        }

        /// <summary>Contacts owned by one account.</summary>
        public DataTable GetPrivateContacts(string[] fields, string owner, string filter)
        {
            CheckConnected();
            return null;
        }

        /// <summary>Events of one account's calendar.</summary>
        public DataTable GetCalendars(string[] fields, string account)
        {
            CheckConnected();
            return null;
        }

        private void CheckConnected()
        {
            if (!Connected)
                throw new InvalidOperationException("Not connected to Salesforce");
        }
    }
}
