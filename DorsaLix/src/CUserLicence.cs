/*
 * Stores a licence as a MongoDB document, holding an id and a list of application strings. It also
 * keeps a change flag that exists only in memory.
 */
using System;
using MongoDB.Bson.Serialization.Attributes;
using System.Collections.Generic;
using System.Xml.Serialization;
using RaldaNo;

namespace DorsaLix
{
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    public class CUserLicence
    {
        private string _guid;
        private List<string> _applications;
        private bool _hasChanged;

        
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        public string Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }


        public List<string> Applications
        {
            get { return _applications; }
            set { _applications = value; }
        }


        /// <summary>
        /// HasChanged is left out of both BSON and XmlSerializer output, so it is false whenever an
        /// object is loaded or deserialized.
        /// </summary>
        [BsonIgnore]
        [XmlIgnore]
        public bool HasChanged
        {
            get { return _hasChanged; }
            set { _hasChanged = value; }
        }
   }
}
