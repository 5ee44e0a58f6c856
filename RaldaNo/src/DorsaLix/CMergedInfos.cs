/*
 * Holds merge data for a contact, as held in CContact.MergedInfos: lists of directory names,
 * directory guids, contact guids and internal keys, with a priority and a deleted flag. Each
 * setter raises PropertyChanged. Nothing here keeps DirectoriesNames and DirectoriesGuids the same
 * length or aligned by index.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace DorsaLix
{
    public class CMergedInfos : INotifyPropertyChanged
    {
        /// <summary>
        /// All four lists start empty rather than null. Adding to one raises nothing, because
        /// List&lt;T&gt; has no change events; only assigning a new list notifies.
        /// </summary>
        private List<string> _directoriesNames = new List<string>();
        private List<string> _directoriesGuids = new List<string>();
        private List<string> _contactsGuids = new List<string>();
        private List<string> _internalKeys = new List<string>();
        private bool _isDeleted;
        private int _priority;

        [DataMember(EmitDefaultValue = false)]
        public List<string> DirectoriesNames { get { return _directoriesNames; } set { _directoriesNames = value; RaisePropertyChanged("DirectoriesNames"); } }
        [DataMember(EmitDefaultValue = false)]
        public List<string> DirectoriesGuids { get { return _directoriesGuids; } set { _directoriesGuids = value; RaisePropertyChanged("DirectoriesGuids"); } }
        [DataMember(EmitDefaultValue = false)]
        public List<string> ContactsGuids { get { return _contactsGuids; } set { _contactsGuids = value; RaisePropertyChanged("ContactsGuids"); } }
        [DataMember(EmitDefaultValue = false)]
        public List<string> InternalKeys { get { return _internalKeys; } set { _internalKeys = value; RaisePropertyChanged("InternalKeys"); } }
        [DataMember(EmitDefaultValue = false)]
        public int Priority { get { return _priority; } set { _priority = value; RaisePropertyChanged("Priority"); } }
        [DataMember(EmitDefaultValue = false)]
        public bool IsDeleted { get { return _isDeleted; } set { _isDeleted = value; RaisePropertyChanged("IsDeleted"); } }



        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
