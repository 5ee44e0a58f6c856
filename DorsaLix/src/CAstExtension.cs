/*
 * Describes one extension as a MongoDB document. It holds its number and related phone numbers,
 * login fields, device details and links by id to a context, a domain and a user. Two string
 * dictionaries carry open-ended extra settings, so values with no dedicated property can be stored
 * without changing the class. Every property only reads or writes its backing field; nothing here
 * validates values or resolves the linked ids.
 */
using System.Collections.Generic;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// Stored fields that match no member are skipped on load, so documents with more or fewer
    /// fields still deserialize.
    /// </summary>
    [BsonIgnoreExtraElements]
    [CTargetDatabase( EDorsaLix.TWS_DB)]
    public class CAstExtension
    {
        private string _guid;
        private string _name;
        private string _number;
        private string _did;
        private string _gsm;
        private string _userName;
        private string _email;
        private string _password;
        /// <summary>
        /// ContextGuid, DomainGuid and UserGuid hold ids of other documents as plain strings;
        /// nothing here checks that those documents exist.
        /// </summary>
        private string _contextGuid;
        private string _domainGuid;
        private string _userGuid;
        private string _macAddress;
        private string _provisionningCode;
        private string _model;
        /// <summary>
        /// Both dictionaries start null. With the driver's default dictionary mapping, each key
        /// becomes an element name inside a nested document.
        /// </summary>
        private Dictionary<string, string> _extraParameters;
        private Dictionary<string, string> _extraPbxInfos;


        /// <summary>
        /// When an extension is inserted without an id the generator accepts, CGuidGenerator
        /// assigns one.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        public string Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }



        public string DomainGuid
        {
            get { return _domainGuid; }
            set { _domainGuid = value; }
        }

        public string UserGuid
        {
            get { return _userGuid; }
            set { _userGuid = value; }
        }
 
 
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Number
        {
            get { return _number; }
            set { _number = value; }
        }

        public string Did
        {
            get { return _did; }
            set { _did = value; }
        }

        public string Gsm
        {
            get { return _gsm; }
            set { _gsm = value; }
        }

        public string MacAddress
        {
            get { return _macAddress; }
            set { _macAddress = value; }
        }
 
        public string ProvisionningCode
        {
            get { return _provisionningCode; }
            set { _provisionningCode = value; }
        }

        public string Model
        {
            get { return _model; }
            set { _model = value; }
        }
  
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
 
        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public string ContextGuid
        {
            get { return _contextGuid; }
            set { _contextGuid = value; }
        }

        public Dictionary<string, string> ExtraParameters
        {
            get { return _extraParameters; }
            set { _extraParameters = value; }
        }

        public Dictionary<string, string> ExtraPbxInfos
        {
            get { return _extraPbxInfos; }
            set { _extraPbxInfos = value; }
        }
    }
}
