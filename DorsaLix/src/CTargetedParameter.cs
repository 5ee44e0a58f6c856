/*
 * Binds a parameter, by ParameterGuid, to one target given by GuidWho and its EGuidType kind. It
 * holds the value that applies to that target within a domain.
 */
using System;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    public class CTargetedParameter
    {
        private string _guid;

        private string _parameterGuid;
        private string _guidWho;
        /// <summary>
        /// GuidWhoType says what kind of id GuidWho holds. The driver stores it as the enum's
        /// number by default.
        /// </summary>
        private EGuidType _guidWhoType;
        private string _guidWhoLabel;
      
        private string _value;
        private string _domainGuid;
        
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        public string Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        public string ParameterGuid
        {
            get { return _parameterGuid; }
            set { _parameterGuid = value; }
        }

 
        public string GuidWho
        {
            get { return _guidWho; }
            set { _guidWho = value; }
        }

        public EGuidType GuidWhoType
        {
            get { return _guidWhoType; }
            set { _guidWhoType = value; }
        }

        /// <summary>
        /// GuidWhoLabel is never written to or read from the database. After a load it is null
        /// until code fills it, and any value set on it is dropped on save.
        /// </summary>
        [BsonIgnore]
        public string GuidWhoLabel
        {
            get { return _guidWhoLabel; }
            set { _guidWhoLabel = value; }
        }

        public string Value
        {
            get { return _value; }
            set { _value= value; }
        }
        
        public string DomainGuid
        {
            get { return _domainGuid; }
            set { _domainGuid= value; }
        }
     }
}
