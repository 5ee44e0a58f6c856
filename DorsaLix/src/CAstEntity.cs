/*
 * Stores a named entity within a domain as a MongoDB document. It keeps a Name and a separate
 * NameLabel, and nothing ties the two together.
 */
using System;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;
using System.Net.Mail;

namespace DorsaLix
{
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    public class CAstEntity
    {
        private string _guid;
        private string _name;
        private string _nameLabel;
        private string _domainGuid;

        /// <summary>
        /// Guid is the document id; on insert, CGuidGenerator fills it when the driver finds it
        /// empty.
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



        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string NameLabel
        {
            get { return _nameLabel; }
            set { _nameLabel = value; }
        }
   }
}
