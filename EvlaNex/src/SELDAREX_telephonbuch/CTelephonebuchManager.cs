using System;
using System.Net;

namespace SELDAREX_telephonbuch
{
    /// <summary>
    /// A contact answered by the Das Telefonbuch search service.
    /// </summary>
    public class CContactsDTB
    {
        public string Name;
        public string Firstname;
        public string Street;
        public string StreetNumber;
        public string ZipCode;
        public string City;
        public string Phone;
        public string Fax;
        public string Mobile;
        public string Email;
        public string Url;
    }

    /// <summary>
    /// Client of the Das Telefonbuch search service used by its contacts reader: a search throws a
    /// WebException, which the reader catches and logs. Members are the ones the reader
    /// calls.
    /// </summary>
    public class CTelephonebuchManager
    {
        private string _connectionString;

        public void initialise(string connectionString)
        {
            _connectionString = connectionString;
        }

        public CContactsDTB[] Search(string name, string firstname, string street, string city, string zipCode, string area, string phoneNumber)
        {
            throw new WebException("The Das Telefonbuch service (" + _connectionString + ") cannot be reached", WebExceptionStatus.ConnectFailure);
        }
    }
}
