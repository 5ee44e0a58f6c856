/*
 * Stores the connection settings for an SMS sending service as a MongoDB document. These are host,
 * port, credentials, an API key, a system type and the owning domain id, all kept in plain
 * field-backed properties.
 */
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    public class CSmsProvider
    {
        private string _guid;
        private string _host;
        /// <summary>
        /// Port defaults to 0 when unset, and nothing here checks its range.
        /// </summary>
        private int _port;
        private string _username;
        private string _password;
        private string _apikey;
        private string _systemType;
        private string _domainGuid;

        /// <summary>
        /// On insert, CGuidGenerator supplies Guid when it is missing.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        public string Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        public string Host
        {
            get { return _host; }
            set { _host= value; }
        }

        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
 
        /// <summary>
        /// API exposes the _apikey field. The stored element name follows the property name, API,
        /// not the field name.
        /// </summary>
        public string API
        {
            get { return _apikey; }
            set { _apikey = value; }
        }
   
        public string SystemType
        {
            get { return _systemType; }
            set { _systemType = value; }
        }
 
        public string DomainGuid
        {
            get { return _domainGuid; }
            set { _domainGuid = value; }
        }
   }
}
