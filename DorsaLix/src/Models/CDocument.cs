using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using System.ComponentModel;
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// An entry of the activity log (call, chat, note, SMS, voicemail...) between an owner and a recipient;
    /// replies and follow-ups are kept in ChildDocuments.
    /// </summary>
    [BsonIgnoreExtraElements]
    [CTargetDatabase(EDorsaLix.TWS_DB)]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CDocument : INotifyPropertyChanged
    {
        /// <summary>
        /// The id is filled in by CGuidGenerator on insert when empty.
        /// </summary>
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public string RootGuid { get; set; }

        [DataMember]
        public EActionType ActionType { get; set; }

        [DataMember]
        public DateTime CreateOn { get; set; }

        [DataMember]
        public DateTime UpdateOn { get; set; }

        [DataMember]
        public bool IsOpen { get; set; }

        [DataMember]
        public string OwnerGuid { get; set; }

        [DataMember]
        public string OwnerFirstName { get; set; }

        [DataMember]
        public string OwnerLastName { get; set; }

        [DataMember]
        public string OwnerPicture { get; set; }

        [DataMember]
        public string ToGuid { get; set; }

        [DataMember]
        public string ToFirstName { get; set; }

        [DataMember]
        public string ToLastName { get; set; }

        [DataMember]
        public string ToPhone { get; set; }

        [DataMember]
        public string ToPicture { get; set; }

        [DataMember]
        public string Subject { get; set; }

        [DataMember]
        public string Text { get; set; }

        [DataMember]
        public CCall Call { get; set; }

        [DataMember]
        public CMediaFile MediaFile { get; set; }

        [DataMember]
        public List<CMessage> Messages { get; set; }

        [DataMember]
        public List<CFile> Files { get; set; }

        /// <summary>
        /// The SMS part of an SMS document: its direction.
        /// </summary>
        [DataMember]
        public CSms Sms { get; set; }

        /// <summary>
        /// Guids of the users allowed to read the document.
        /// </summary>
        [DataMember]
        public List<string> Acls { get; set; }

        [DataMember]
        public ObservableCollection<CDocument> ChildDocuments { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Tells bindings that ChildDocuments changed after items were added to or replaced in it.
        /// </summary>
        public void RaiseChildDocumentsChange()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ChildDocuments"));
        }
    }
}
