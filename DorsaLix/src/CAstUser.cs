/*
 * Represents a user as a MongoDB document. It ties the user to an outside user id and an entity,
 * and holds name and contact fields, an outgoing call label with its type, and the ids of the
 * user's lines. All state sits in private fields behind plain properties that do no checking.
 */
using System;
using MongoDB.Bson.Serialization.Attributes;
using System.Collections.Generic;
using RaldaNo;
using System.Net.Mail;

namespace DorsaLix
{
    /// <summary>
    /// Stored fields with no matching member are skipped on load instead of raising an error.
    /// </summary>
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    public class CAstUser
    {
        private string _guid;
        private string _twsUserGuid;
        private string _entityGuid;
        
        private string _firstName;
        private string _lastName;
        private string _email;
        private string _callLabel;
        /// <summary>
        /// The driver writes enums as their numeric value by default, so renumbering
        /// EAstOutcallLabelType members would change what stored OutcallLabelType values mean.
        /// </summary>
        private EAstOutcallLabelType _outcallLabelType;
        private string _outcallLabel;

        /// <summary>
        /// LineGuids stays null until set, so code reading it must allow null.
        /// </summary>
        private List<string> _lineGuids;
        
        /// <summary>
        /// On insert, CGuidGenerator supplies the id when Guid is empty.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        public string Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// TwsUserGuid and EntityGuid are stored as plain elements; only Guid carries BsonId. Any
        /// change to these attributes changes which member the driver maps as the document id.
        /// </summary>
        [BsonElement]
        public string TwsUserGuid
        {
            get { return _twsUserGuid; }
            set { _twsUserGuid = value; }
        }

        [BsonElement]
        public string EntityGuid
        {
            get { return _entityGuid; }
            set { _entityGuid = value; }
        }

        public string FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }


        public string LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }

        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        public EAstOutcallLabelType OutcallLabelType
        {
            get { return _outcallLabelType; }
            set { _outcallLabelType = value; }
        }

        public string OutcallLabel
        {
            get { return _outcallLabel; }
            set { _outcallLabel = value; }
        }
  
        public List<string> LineGuids
        {
            get { return _lineGuids; }
            set { _lineGuids = value; }
        }
   }
}
