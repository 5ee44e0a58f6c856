/*
 * Holds one context record as a MongoDB document. It stores the context's id, name, the entity and
 * domain it belongs to, an EAstContextType kind and a list of the ids of other contexts it
 * includes. Every property simply reads or writes its private field, with no checks.
 */
using System;
using MongoDB.Bson.Serialization.Attributes;
using System.Collections.Generic;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// BsonIgnoreExtraElements makes the driver skip stored fields that match no member on load,
    /// rather than failing deserialization.
    /// </summary>
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    public class CAstContext
    {
        private string _guid;
        private string _name;
        private string _entityGuid;
        private string _domainGuid;
        private EAstContextType _contextType;
        /// <summary>
        /// ContextIncluded stays null until assigned, so readers must handle null as well as an
        /// empty list.
        /// </summary>
        private List<string> _contextIncluded;

        /// <summary>
        /// On insert, the driver asks CGuidGenerator for an id when Guid is one the generator
        /// reports as empty, so new objects need not set it.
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

        public string EntityGuid
        {
            get { return _entityGuid; }
            set { _entityGuid = value; }
        }

        public EAstContextType ContextType
        {
            get { return _contextType; }
            set { _contextType = value; }
        }

        public List<string> ContextIncluded
        {
            get { return _contextIncluded; }
            set { _contextIncluded = value; }
        }
   }
}
