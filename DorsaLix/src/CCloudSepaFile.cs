/*
 * Records a generated file by integer id, file id, creation date and file name, stored in MongoDB
 * and exposed through DataContract.
 */
using System;
using MongoDB.Bson.Serialization.Attributes;
using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.CLOUD_ORDER)]
    [DataContract]
    public class CCloudSepaFile
    {
        /// <summary>
        /// When ID is left empty, the integer generator typed on this class assigns it on insert.
        /// </summary>
        [BsonId(IdGenerator = typeof(CIntIdGenerator<CCloudSepaFile>))]
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string FileId { get; set; }

        [DataMember]
        public DateTime CreationDate { get; set; }

        [DataMember]
        public string Filename { get; set; }
    }
}
