using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace DorsaLix
{
    /// <summary>
    /// A picture of a person: either its url (as a directory gives it) or uploaded image bytes
    /// with their format. The client class that derives from it raises PropertyChanged through
    /// RaisePropertyChanged.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CContactPicture : INotifyPropertyChanged
    {
        [DataMember]
        public string Url { get; set; }

        [DataMember]
        public byte[] Data { get; set; }

        /// <summary>
        /// File extension of Data, e.g. "png".
        /// </summary>
        [DataMember]
        public string ImageFormat { get; set; }

        /// <summary>
        /// Name of the directory the picture comes from.
        /// </summary>
        [DataMember]
        public string DirectoryName { get; set; }

        /// <summary>
        /// True for the picture currently shown for the person.
        /// </summary>
        [DataMember]
        public bool IsCurrent { get; set; }

        [DataMember]
        public bool IsCustom { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
