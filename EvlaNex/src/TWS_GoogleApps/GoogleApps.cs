using System;
using System.Net;

namespace Telvirex.TWS.Common.TWS_GoogleApps
{
    /// <summary>
    /// A Google contact or domain user, with the fields the Google Apps reader maps by name.
    /// </summary>
    public class GA_Contact
    {
        public string OwnerGuid { get; set; }
        public string Url { get; set; }
        public string Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Company { get; set; }
        public string HomePhone { get; set; }
        public string MobilePhone { get; set; }
        public string PagerPhone { get; set; }
        public string Work1Phone { get; set; }
        public string Work2Phone { get; set; }
        public string Work1Email { get; set; }
        public string Work2Email { get; set; }
        public string HomeEmail { get; set; }
    }

    /// <summary>
    /// An event of a Google calendar.
    /// </summary>
    public class GA_Calendar
    {
        public string Title { get; set; }
        public string Status { get; set; }
        public string Visibility { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
    }

    /// <summary>
    /// Client of the Google Apps services (contacts, domain users, calendars) used by the Google Apps
    /// contacts and presence readers: a request throws a WebException, which the readers catch and
    /// log. Members are the ones the readers call.
    /// </summary>
    public class GoogleApps
    {
        public GoogleApps(string account, string keyFile, string domain, string logFile)
        {
            Account = account;
            KeyFile = keyFile;
            Domain = domain;
            LogFile = logFile;
        }

        public string Account { get; }
        public string KeyFile { get; }
        public string Domain { get; }
        public string LogFile { get; }

        public GA_Contact[] GetContacts(string user, string ownerGuid, string authToken) { throw NoService(); }

        public GA_Contact[] GetUsers(string token) { throw NoService(); }

        public GA_Calendar[] GetCalendars(string user) { throw NoService(); }

        private WebException NoService()
        {
            return new WebException("Google (" + Domain + ") cannot be reached", WebExceptionStatus.ConnectFailure);
        }
    }
}
