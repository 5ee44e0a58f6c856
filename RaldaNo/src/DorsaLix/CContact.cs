/*
 * Represents one contact as a bindable data-contract object. Most scalar setters store a field and
 * raise PropertyChanged with the property's name. Phones, emails, addresses, URLs, custom fields,
 * presences, devices and external accounts live in ObservableCollections that report their own
 * changes. Each new instance creates four info objects for directory, user, personal and merged
 * data. IsGroup and GetFullName are computed on each read, and Clone makes a shallow copy.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices; 
using RaldaNo;

namespace DorsaLix
{
    /// <summary>
    /// The explicit Namespace fixes the contract name used in serialized data. Moving the class to
    /// another CLR namespace keeps it compatible, but editing this string breaks exchange with
    /// peers that still use the old value.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DorsaLix")]
    public class CContact : INotifyPropertyChanged, ICloneable
    {
        private string _guid;
        private string _personGuid;
        private bool _isNew;

        protected string _firstname;
        protected string _lastname;
        protected string _company;
        private string _picture;
        private bool _isUser;
        private bool _isGroup;

        private EContactType _type;

        [DataMember]
        public string Guid { get { return _guid; } set { _guid = value; RaisePropertyChanged("Guid"); } }
        [DataMember]
        public string PersonGuid { get { return _personGuid; } set { _personGuid = value; RaisePropertyChanged("PersonGuid"); } }

        /// <summary>
        /// Unlike the neighbouring setters, IsNew raises no PropertyChanged.
        /// </summary>
        [DataMember]
        public bool IsNew { get { return _isNew; } set { _isNew = value; } }

        [DataMember]
        public string Firstname { get { return _firstname; } set { _firstname = value; RaisePropertyChanged("Firstname"); } }
        [DataMember]
        public string Lastname { get { return _lastname; } set { _lastname = value; RaisePropertyChanged("Lastname"); } }
        [DataMember]
        public string Company { get { return _company; } set { _company = value; RaisePropertyChanged("Company"); } }
        [DataMember]
        public String Picture { get { return _picture; } set { _picture = value; RaisePropertyChanged("Picture"); } }

        /// <summary>
        /// Setting Type to USER also sets _isUser, without raising an IsUser notification. Any
        /// other type leaves IsUser unchanged.
        /// </summary>
        [DataMember]
        public EContactType Type { get { return _type; } set { _type = value; if (_type == EContactType.USER) _isUser = true; RaisePropertyChanged("Type"); } }

        [DataMember]
        public bool IsUser { get { return _isUser; } set { _isUser = value; RaisePropertyChanged("IsUser"); } }
        /// <summary>
        /// Computed from Type on each read: true for GROUP or DUO. The empty setter drops any
        /// value, including one read from serialized data, and a change of Type raises no IsGroup
        /// notification.
        /// </summary>
        [DataMember]
        public bool IsGroup { get { return (Type == EContactType.GROUP || Type == EContactType.DUO); } set { } }

        private CGroupCollab _groupCollab;
        [DataMember]
        public CGroupCollab GroupCollab { get { return _groupCollab; } set { _groupCollab = value; RaisePropertyChanged("GroupCollab"); } }

        private string _domainGuid;
        [DataMember]
        public string DomainGuid { get { return _domainGuid; } set { _domainGuid = value; RaisePropertyChanged("DomainGuid"); } }

        private DateTime _createdOn;
        [DataMember]
        public DateTime CreatedOn { get { return _createdOn; } set { _createdOn = value; RaisePropertyChanged("CreatedOn"); } }
        private DateTime _updatedOn;
        [DataMember]
        public DateTime UpdatedOn { get { return _updatedOn; } set { _updatedOn = value; RaisePropertyChanged("UpdatedOn"); } }

        /// <summary>
        /// The collections and info objects start non-null in a new instance.
        /// DataContractSerializer runs no initializers or constructors when it reads, so any member
        /// missing from the payload stays null; DefaultDevice checks Devices for that.
        /// </summary>
        [DataMember]
        public ObservableCollection<CDevice> Devices { get; set; } = new ObservableCollection<CDevice>();
        /// <summary>
        /// The first device, which the server parts take as the contact's default device (046
        /// reads Devices[0] so); null without devices. Not stored: read from Devices.
        /// </summary>
        public CDevice DefaultDevice { get { return (Devices != null && Devices.Count > 0) ? Devices[0] : null; } }
        /// <summary>
        /// Whether the default device is a softphone that no PBX supervises (046: "a SIPVIEW not
        /// attached to a PBX"). Not stored: read from DefaultDevice.
        /// </summary>
        public bool IsDefaultDeviceSoftphoneNS { get { return DefaultDevice != null && DefaultDevice.IsSoftphoneNotSupervised; } }
        /// <summary>
        /// These are auto-properties, so assigning a new collection raises no PropertyChanged. Only
        /// changes inside a collection are reported, through its CollectionChanged event.
        /// </summary>
        [DataMember]
        public ObservableCollection<CContactInfo> Phones { get; set; } = new ObservableCollection<CContactInfo>();
        [DataMember]
        public ObservableCollection<CContactInfo> Emails { get; set; } = new ObservableCollection<CContactInfo>();
        [DataMember]
        public ObservableCollection<CContactInfo> Addresses { get; set; } = new ObservableCollection<CContactInfo>();
        [DataMember]
        public ObservableCollection<CContactInfo> Urls { get; set; } = new ObservableCollection<CContactInfo>();
        [DataMember]
        public ObservableCollection<CContactInfo> Customs { get; set; } = new ObservableCollection<CContactInfo>();
        [DataMember]
        public ObservableCollection<CPresenceInfo> Presences { get; set; } = new ObservableCollection<CPresenceInfo>();
        [DataMember]
        public ObservableCollection<CExternalUserInfos> ExternalUserInfos { get; set; } = new ObservableCollection<CExternalUserInfos>();
        private CDirectoryInfos _directoryInfos = new CDirectoryInfos();
        private CUserInfos _userInfos = new CUserInfos();
        private CPersonalInfos _personalInfos = new CPersonalInfos();
        private CMergedInfos _mergedInfos = new CMergedInfos();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills the name only when none is passed. Each call here passes a
        /// literal, so renaming a property means changing its literal too, or bindings stop
        /// updating.
        /// </summary>
        protected void RaisePropertyChanged([CallerMemberName] string propertyName = "") =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        [DataMember]
        public CDirectoryInfos DirectoryInfos { get { return _directoryInfos; } set { _directoryInfos = value; RaisePropertyChanged("DirectoryInfos"); } }
        [DataMember]
        public CUserInfos UserInfos { get { return _userInfos; } set { _userInfos = value; RaisePropertyChanged("UserInfos"); } }
        [DataMember]
        public CPersonalInfos PersonalInfos { get { return _personalInfos; } set { _personalInfos = value; RaisePropertyChanged("PersonalInfos"); } }
        [DataMember]
        public CMergedInfos MergedInfos { get { return _mergedInfos; } set { _mergedInfos = value; RaisePropertyChanged("MergedInfos"); } }

        /// <summary>
        /// Firstname and Lastname joined by a space, either left out when empty.
        /// </summary>
        public string GetFullName()
        {
            // Example: Firstname "A" with Lastname "B" gives "A B". Firstname "A" with a blank
            // Lastname gives "A", and two null or blank parts give an empty result.
            return string.Join(" ", new[] { Firstname, Lastname }.Where(n => !string.IsNullOrWhiteSpace(n)));
        }

        public object Clone()
        {
            // MemberwiseClone copies references. The clone therefore shares its collections and
            // info objects with the original, and the PropertyChanged handlers subscribed at that
            // moment are copied along with the event field.
            return this.MemberwiseClone();
        }
    }
}
