using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// A list of contacts shown in the client (normal, directory, suggestions, collaboration group...).
    /// </summary>
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CContactsList : ICloneable
    {
        /// <summary>
        /// The id is filled in by CGuidGenerator on insert when empty.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public ETypeList Type { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string PublicIdentifier { get; set; }

        [DataMember]
        public string OwnerGuid { get; set; }

        [DataMember]
        public string OwnerFirstname { get; set; }

        [DataMember]
        public string OwnerLastname { get; set; }

        [DataMember]
        public int Position { get; set; }

        [DataMember]
        public bool IsInCaller { get; set; }

        [DataMember]
        public bool IsFold { get; set; }

        [DataMember]
        public bool IsGroup { get; set; }

        [DataMember]
        public List<ESortContact> SortContact { get; set; }

        [DataMember]
        public EDisplayContact DisplayContact { get; set; }

        /// <summary>
        /// Guid of the collaboration group contact when the list stands for one.
        /// </summary>
        [DataMember]
        public string GroupCollabGuid { get; set; }

        [DataMember]
        public CContact GroupCollab { get; set; }

        /// <summary>
        /// Shallow copy: the lists and the group contact are shared with the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
