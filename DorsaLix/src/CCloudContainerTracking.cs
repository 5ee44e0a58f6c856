/*
 * Records one email action for a container: which container, when the email was sent, its
 * ECloudTrackingAction kind and whether it went through. The record is stored in MongoDB and is
 * serializable through DataContract.
 */
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.CLOUD_ORDER)]
    [DataContract]
    public class CCloudContainerTracking
    {
        private string _containerGuid;
        /// <summary>
        /// DateSendEMail is DateTime.MinValue until set. The driver stores DateTime values as UTC
        /// by default, so local times come back converted after a round trip.
        /// </summary>
        private DateTime _dateSendEMail;
        private ECloudTrackingAction _emailType;
        /// <summary>
        /// Ok defaults to false, so a record saved before its outcome is set reads as not ok.
        /// </summary>
        private bool _ok;
        
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public DateTime DateSendEMail
        {
            get { return _dateSendEMail; }
            set { _dateSendEMail = value; }
        }

        [DataMember]
        public string ContainerGuid
        {
            get { return _containerGuid; }
            set { _containerGuid = value; }
        }

        [DataMember]
        public ECloudTrackingAction EmailType
        {
            get { return _emailType; }
            set { _emailType = value; }
        }

        [DataMember]
        public bool Ok
        {
            get { return _ok; }
            set { _ok = value; }
        }
   }
}
