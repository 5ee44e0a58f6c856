/*
 * Holds a contact's personal data, as held in CContact.PersonalInfos: a display name, a default
 * phone and the guids of contact lists. Each setter raises PropertyChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace DorsaLix
{
    public class CPersonalInfos : INotifyPropertyChanged
    {
        private string _displayName;
        private string _defaultPhone;
        /// <summary>
        /// Starts as an empty list. Add or Remove on it raise nothing; only assigning a new list
        /// notifies.
        /// </summary>
        private List<string> _contactsListsGuids = new List<string>();

        [DataMember(EmitDefaultValue = false)]
        public string DisplayName { get { return _displayName; } set { _displayName = value; RaisePropertyChanged("DisplayName"); } }
        [DataMember(EmitDefaultValue = false)]
        public string DefaultPhone { get { return _defaultPhone; } set { _defaultPhone = value; RaisePropertyChanged("DefaultPhone"); } }
        [DataMember(EmitDefaultValue = false)]
        public List<string> ContactsListsGuids { get { return _contactsListsGuids; } set { _contactsListsGuids = value; RaisePropertyChanged("ContactsListsGuids"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
