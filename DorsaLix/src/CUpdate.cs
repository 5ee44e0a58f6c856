/*
 * Logs one change as a MongoDB document: what changed, when, and a free-form parameter string,
 * under a generated id.
 */
using System;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    public class CUpdate
    {
        private string _guid;
        private string _what;
        /// <summary>
        /// When defaults to DateTime.MinValue. The driver stores it as UTC, so a local time comes
        /// back converted after a round trip.
        /// </summary>
        private DateTime _when;
        private string _parameter;

        

        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        public string Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        public string What
        {
            get { return _what; }
            set { _what = value; }
        }

        public DateTime When
        {
            get { return _when; }
            set { _when = value; }
        }
 
        public string Parameter
        {
            get { return _parameter; }
            set { _parameter = value; }
        }
    }
}
