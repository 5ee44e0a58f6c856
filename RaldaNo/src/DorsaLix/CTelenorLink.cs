/*
 * Holds the settings for one operator link: login credentials, an application id, three
 * web-service addresses, the PBX type and the owning domain guid. Each property only reads and
 * writes its private field, with no checks.
 */
using RaldaNo;
using System;

namespace DorsaLix
{
    public class CTelenorLink
    {
        /// <summary>
        /// Backing fields for the properties below; all strings start as null and the PBX type
        /// starts at its enum's default value.
        /// </summary>
        private string _guid;
        private string _username;
        private string _password;
        private string _applicationId;
        /// <summary>
        /// The three web-service fields hold separate addresses; nothing here checks their format
        /// or that they are set together.
        /// </summary>
        private string _cstaLineWebSvc;
        private string _tsgBasicWebSvc;
        private string _eventWebSvc;
        private EPbxType _pbxType;
        private string _domainGuid;

        public string Guid
        {
            get
            {
                return _guid;
            }

            set
            {
                _guid = value;
            }
        }

        public string Username
        {
            get
            {
                return _username;
            }

            set
            {
                _username = value;
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }

            set
            {
                _password = value;
            }
        }

        public string ApplicationId
        {
            get
            {
                return _applicationId;
            }

            set
            {
                _applicationId = value;
            }
        }

        public string CSTALineWebSvc
        {
            get
            {
                return _cstaLineWebSvc;
            }

            set
            {
                _cstaLineWebSvc = value;
            }
        }

        public string TSGBasicWebSvc
        {
            get
            {
                return _tsgBasicWebSvc;
            }

            set
            {
                _tsgBasicWebSvc = value;
            }
        }

        public string EventWebSvc
        {
            get
            {
                return _eventWebSvc;
            }

            set
            {
                _eventWebSvc = value;
            }
        }

        /// <summary>
        /// Uses the same EPbxType enum as CPbxLink.
        /// </summary>
        public EPbxType PbxType
        {
            get
            {
                return _pbxType;
            }

            set
            {
                _pbxType = value;
            }
        }

        /// <summary>
        /// Ties the link to a domain by guid only; nothing here verifies that the domain exists.
        /// </summary>
        public string DomainGuid
        {
            get
            {
                return _domainGuid;
            }

            set
            {
                _domainGuid = value;
            }
        }
    }
}
