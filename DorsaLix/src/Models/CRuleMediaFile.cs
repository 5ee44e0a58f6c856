using System;
using System.Runtime.Serialization;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace DorsaLix
{
    /// <summary>
    /// The media file a rule refers to, by its Guid (ElementGuid). When the rules are applied the file is read
    /// from the database and put in RuleMediaFile.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CRuleMediaFile
    {
        /// <summary>
        /// Stored as the 2.x drivers wrote Guids by default.
        /// </summary>
        [BsonGuidRepresentation(GuidRepresentation.CSharpLegacy)]
        [DataMember]
        public Guid ElementGuid { get; set; }

        [DataMember]
        public CMediaFile RuleMediaFile { get; set; }

        /// <summary>
        /// A media file read for a rule's reference becomes the reference, still pointing at that file.
        /// No file gives no reference.
        /// </summary>
        public static implicit operator CRuleMediaFile(CMediaFile mediaFile)
        {
            if (mediaFile == null)
                return null;
            Guid.TryParse(mediaFile.Guid, out Guid elementGuid);
            return new CRuleMediaFile { ElementGuid = elementGuid, RuleMediaFile = mediaFile };
        }
    }
}
