/*
 * Groups directory data for a contact, as held in CContact.DirectoryInfos: the directory's guid, a
 * priority, an external key, an owner guid, and lists of internal keys, reverses and searches.
 * Each setter replaces the value and raises PropertyChanged with the property's name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace DorsaLix
{
    public class CDirectoryInfos : INotifyPropertyChanged
    {
        private string _directoryGuid;
        private int _priority;
        private string _externalKey;
        private string _ownerGuid;
        /// <summary>
        /// Unlike in CMergedInfos, these three lists start null, so readers must check for null
        /// before enumerating or adding.
        /// </summary>
        private List<string> _internalKeys;
        private List<string> _reverses;
        private List<string> _searches;

        /// <summary>
        /// With EmitDefaultValue = false, a serializer that honours it omits null members and a
        /// Priority of 0. When the data is read back, a zero priority and a missing one look alike.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string DirectoryGuid { get { return _directoryGuid; } set { _directoryGuid = value; RaisePropertyChanged("DirectoryGuid"); } }
        [DataMember(EmitDefaultValue = false)]
        public int Priority { get { return _priority; } set { _priority = value; RaisePropertyChanged("Priority"); } }
        [DataMember(EmitDefaultValue = false)]
        public List<string> InternalKeys { get { return _internalKeys; } set { _internalKeys = value; RaisePropertyChanged("InternalKeys"); } }
        [DataMember(EmitDefaultValue = false)]
        public string ExternalKey { get { return _externalKey; } set { _externalKey = value; RaisePropertyChanged("ExternalKey"); } }
        [DataMember(EmitDefaultValue = false)]
        public string OwnerGuid { get { return _ownerGuid; } set { _ownerGuid = value; RaisePropertyChanged("OwnerGuid"); } }
        [DataMember(EmitDefaultValue = false)]
        public List<string> Reverses { get { return _reverses; } set { _reverses = value; RaisePropertyChanged("Reverses"); } }
        [DataMember(EmitDefaultValue = false)]
        public List<string> Searches { get { return _searches; } set { _searches = value; RaisePropertyChanged("Searches"); } }


        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
