/*
 * Describes a stored file by its identifier, name, size, last-update time, tags, MIME type and
 * thumbnail id, with the file content carried separately in Stream.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.IO;

namespace DorsaLix
{
    public class CFile
    {
        private string _guid;
        private string _name;
        private long _size;
        private DateTime _lastUpdated;
        private ObservableCollection<string> _tags;
        private string _mimeType;
        private string _thumbnailId;

        [DataMember]
        public string Guid { get => _guid; set => _guid = value; }
        [DataMember]
        public string Name { get => _name; set => _name = value; }
        [DataMember]
        public long Size { get => _size; set => _size = value; }
        [DataMember]
        public DateTime LastUpdated
        {
            get => _lastUpdated; 
            set => _lastUpdated = value; 
        }

        /// <summary>
        /// Excluded from data-contract serialization, so a serialized CFile holds only metadata and
        /// the stream must be passed by other means; this class never opens or disposes it.
        /// </summary>
        [IgnoreDataMember]
        public Stream Stream { get; set; }

        /// <summary>
        /// An ObservableCollection, so bound views are told when tags are added or removed; it is
        /// null until assigned.
        /// </summary>
        [DataMember]
        public ObservableCollection<string> Tags { get => _tags; set => _tags = value; }
        [DataMember]
        public string MimeType { get => _mimeType; set => _mimeType = value; }
        [DataMember]
        public string ThumbnailId { get => _thumbnailId; set => _thumbnailId = value; }
    }
}
