/*
 * Holds a bank account record with its owner and banking identifiers. The record is stored in
 * MongoDB and exposed through DataContract serialization.
 */
using MongoDB.Bson.Serialization.Attributes;
using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.CLOUD_ORDER)]
    [DataContract]
    public class CCloudAccount
    {
        private string _accountOwner;
        private string _ics;
        private string _iban;
        private string _bic;
  
        /// <summary>
        /// ID is an int, so a new object holds 0 until the id generator, typed on this class,
        /// assigns a value on insert.
        /// </summary>
        [BsonId(IdGenerator = typeof(CIntIdGenerator<CCloudAccount>))]
        [DataMember]
        public int ID { get; set; }

        /// <summary>
        /// Only DataMember members go through DataContractSerializer; all five members of this
        /// class carry the attribute.
        /// </summary>
        [DataMember]
        public string AccountOwner
        {
            get { return _accountOwner; }
            set { _accountOwner = value; }
        }

        [DataMember]
        public string Ics
        {
            get { return _ics; }
            set { _ics = value; }
        }
        
        [DataMember]
        public string Iban
        {
            get { return _iban; }
            set { _iban = value; }
        }

        [DataMember]
        public string Bic
        {
            get { return _bic; }
            set { _bic = value; }
        }
    }
}
