/*
 * Maps a cloud domain document in the TWS_CLOUD database, linked to its company by CompanyGuid;
 * each property simply reads and writes its private backing field.
 */
using MongoDB.Bson.Serialization.Attributes;
using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{

    /// <summary>
    /// Elements in stored documents that have no matching property are skipped on read instead of
    /// raising an error.
    /// </summary>
    [CTargetDatabase(EDorsaLix.TWS_CLOUD)]
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CCloudDomain
    {
        private string _guid;
        private string _name;
        private string _companyGuid;

        /// <summary>
        /// Used as the document _id; CGuidGenerator supplies a lowercase guid string when it is
        /// empty.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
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
        [DataMember]
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }
        [DataMember]
        public string CompanyGuid
        {
            get
            {
                return _companyGuid;
            }

            set
            {
                _companyGuid = value;
            }
        }
    }
}
