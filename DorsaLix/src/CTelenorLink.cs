/*
 * Keeps the settings for a link to an outside telephony service as a MongoDB document. These are
 * credentials, an application id, three web service endpoints, the PBX type and the owning domain.
 */
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    public class CTelenorLink
    {
        private string _guid;
        private string _username;
        private string _password;
        private string _applicationId;
        /// <summary>
        /// The three endpoint strings are stored separately, one per service, and nothing here
        /// checks their format.
        /// </summary>
        private string _cstaLineWebSvc;
        private string _tsgBasicWebSvc;
        private string _eventWebSvc;
        /// <summary>
        /// PbxType is stored as the enum's number by default, so changing EPbxType values would
        /// alter how existing documents read.
        /// </summary>
        private EPbxType _pbxType;
        private string _domainGuid;

        /// <summary>
        /// On insert, CGuidGenerator supplies the id when Guid is empty.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        public string Guid
        {
            get { return _guid; }
            set { _guid = value; }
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

        public string ApplicationId
        {
            get { return _applicationId; }
            set { _applicationId = value; }
        }

        public string CSTALineWebSvc
        {
            get { return _cstaLineWebSvc; }
            set { _cstaLineWebSvc = value; }
        }

        public string TSGBasicWebSvc
        {
            get { return _tsgBasicWebSvc; }
            set { _tsgBasicWebSvc = value; }
        }

        public string EventWebSvc
        {
            get { return _eventWebSvc; }
            set { _eventWebSvc = value; }
        }

        public EPbxType PbxType
        {
            get { return _pbxType; }
            set { _pbxType = value; }
        }

        public string DomainGuid
        {
            get { return _domainGuid; }
            set { _domainGuid = value; }
        }
   }
}
