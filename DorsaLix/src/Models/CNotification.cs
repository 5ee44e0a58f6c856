using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// A notification sent to the users listed in Acls (a new message, a missed call, a voice
    /// mail...). Client classes derive from it and raise PropertyChanged through
    /// RaisePropertyChanged.
    /// </summary>
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CNotification : INotifyPropertyChanged
    {
        /// <summary>
        /// Id of the notification; a sender may reuse one (e.g. one per user) so that the stored
        /// notification is replaced rather than added.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string NotifGuid { get; set; }

        [DataMember]
        public EActionType ActionType { get; set; }

        [DataMember]
        public string OwnerGuid { get; set; }

        [DataMember]
        public string OwnerFirstName { get; set; }

        [DataMember]
        public string OwnerLastName { get; set; }

        /// <summary>
        /// The conversation (group) or person the notification is about.
        /// </summary>
        [DataMember]
        public string ToGuid { get; set; }

        /// <summary>
        /// Guid of the document the notification comes from.
        /// </summary>
        [DataMember]
        public string RootDoc { get; set; }

        [DataMember]
        public string Summary { get; set; }

        [DataMember]
        public string Parameter { get; set; }

        [DataMember]
        public DateTime CreatedAt { get; set; }

        /// <summary>
        /// Guids of the users (or groups) the notification is for.
        /// </summary>
        [DataMember]
        public List<string> Acls { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
