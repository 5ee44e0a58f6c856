using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// A group of users of a domain; rights given to the group reach every user in UsersGuids.
    /// </summary>
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CGroup
    {
        /// <summary>
        /// The id is filled in by CGuidGenerator on insert when empty.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public string DomainGuid { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Kind of members the group holds (users unless set otherwise, e.g. contacts).
        /// </summary>
        [DataMember]
        public EGuidType WhatType { get; set; }

        /// <summary>
        /// May be null on a stored group; callers create the list before adding to it.
        /// </summary>
        [DataMember]
        public List<string> UsersGuids { get; set; }
    }
}
