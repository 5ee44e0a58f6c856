using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using RaldaNo;
using DorsaLix;
using TWS_Logger;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;
using ZenvoTec.LocalDatabase;
using ZenvoTec.Messenger;
using Newtonsoft.Json;
using ZenvoTec.Tools;

namespace ZenvoTec
{
    /// <seealso cref="GalaSoft.MvvmLight.ObservableObject" />
    public class CUser : ObservableObject
    {
        /// <summary>
        /// Session model for one logged-in user. It is built from the token and CUserProfile
        /// returned at login and kept current by messenger notifications for server, presence and
        /// supervision.
        /// </summary>
        private CContact _user;
        private CContactExt _contact;
        private CToken _token;
        private ObservableCollection<CProfile> _profiles;
        private CParameters _parameters;
        private ObservableCollection<CContactsList> _contactsLists;
        private ObservableCollection<CPhoneQueue> _phoneQueues;
        private ObservableCollection<CUserPresence> _userPresences;
        private ObservableCollection<CUserPhone> _phones;
        private ObservableCollection<CDirectory> _directories;
        private CSupervisionsState _currentSupervisionState;
        private string _currentServerName;
        private string _alerterTemplate;
        private CServerInfos _serverInfos;
        private CProfile _selectedProfile;
        private CAuthorizations _authorizations;
        private CDevice _monitoredDevice;
        private CDialingPlan _dialingPlan;

        /// <summary>
        /// Initializes a new instance of the <see cref="CUser" /> class.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="userProfile">The user profile.</param>
        /// <param name="servername">The servername.</param>
        /// <param name="tws_uri">The tws_uri.</param>
        public CUser(CToken token, CUserProfile userProfile, string servername, string tws_uri)
        {
            TWS_URI = tws_uri;
            CurrentServerName = servername;
            UserProfile = userProfile;
            Token = token;
            // Null when userProfile is null. The later steps that read User (profile match,
            // devices, Contact) expect it to be set.
            User = userProfile?.User;
            if (userProfile?.AuthorizedApplications != null)
            {
                Authorizations.SetAuthorizedApplications(userProfile.AuthorizedApplications);
            }

            if (userProfile?.Profiles != null)
            {
                Profiles = userProfile.Profiles.ToObservableCollection();
            }

            if (Profiles != null)
            {
                // Requires User.UserInfos. If no profile matches, SelectedProfile is null and its
                // setter writes a null SupervisedNumber. This must run before MonitoredDevice is
                // first read, because that getter caches the device found by this number.
                SelectedProfile = Profiles.FirstOrDefault(u => u.Guid == User.UserInfos.ActiveProfileGuid);
            }

            if (userProfile?.ContactsLists != null)
            {
                ContactsLists = userProfile.ContactsLists.ToObservableCollection();
            }

            if (userProfile?.PhoneQueues != null)
            {
                PhoneQueues = userProfile.PhoneQueues.ToObservableCollection();
            }

            if (userProfile?.UserPresences != null)
            {
                UserPresences = userProfile.UserPresences.ToObservableCollection();
            }

            // Each Unreceive mirrors the Receive after it, with the same recipient, key and
            // handler, so change them together. The presence channel is keyed by token.UserGuid,
            // so token must not be null.
            CMessengerManager.GENERICEVENT_SERVER.Unreceive(this, onServerEvent);
            CMessengerManager.GENERICEVENT_PRESENCE.Unreceive(this, token.UserGuid, onPresenceChanged);
            CMessengerManager.GENERICEVENT_SERVER.Receive(this, onServerEvent);
            CMessengerManager.GENERICEVENT_PRESENCE.Receive(this, token.UserGuid, onPresenceChanged);
            // There is one supervision subscription per device number, though onSupervisionChanged
            // acts only on the first device.
            if (User != null && User.Devices.Count > 0)
            {
                foreach (var d in User.Devices)
                {
                    CMessengerManager.GENERICEVENT_SUPERVISION.Unreceive(this, d.Number, onSupervisionChanged);
                    CMessengerManager.GENERICEVENT_SUPERVISION.Receive(this, d.Number, onSupervisionChanged);
                }
            }

            // Built after User and the collections are set, and given this instance.
            Contact = new CContactExt(User, this, null);
            ServerInfos.Servername = CurrentServerName;
            // Ip is filled only when an IDispatcherHelper is registered; otherwise it keeps its
            // default.
            if (SimpleIoc.Default.IsRegistered<IDispatcherHelper>())
            {
                ServerInfos.Ip = SimpleIoc.Default.GetInstance<IDispatcherHelper>().GetMyIp();
            }

            // Kept last: reading MonitoredDevice resolves and caches the device from the
            // SupervisedNumber set above. That number is registered in CBlacklist under the
            // "MYNUMBER" key.
            CBlacklist.Add("MYNUMBER", MonitoredDevice.Number, "", "");
        }

        /// <summary>
        /// Gets or sets the current application.
        /// </summary>
        /// <value>The current application.</value>
        public EApplication CurrentApplication
        {
            // Reads and writes go through LocalSettings, which is assigned after construction;
            // access before then throws NullReferenceException.
            get => LocalSettings.ChoosedApplication;
            set => LocalSettings.ChoosedApplication = value;
        }

        /// <summary>
        /// Gets the user.
        /// </summary>
        /// <value>The user.</value>
        public CContact User
        {
            get => _user;
            internal set
            {
                _user = value;
                RaisePropertyChanged("User");
            }
        }

        /// <summary>
        /// Gets the contact.
        /// </summary>
        /// <value>The contact.</value>
        public CContactExt Contact
        {
            get => _contact;
            private set
            {
                _contact = value;
                RaisePropertyChanged("Contact");
            }
        }

        /// <summary>
        /// Gets the token.
        /// </summary>
        /// <value>The token.</value>
        public CToken Token
        {
            get => _token;
            private set
            {
                _token = value;
                RaisePropertyChanged("Token");
            }
        }

        /// <summary>
        /// Gets the user profile.
        /// </summary>
        /// <value>The user profile.</value>
        public CUserProfile UserProfile { get; private set; }

        /// <summary>
        /// Gets the profiles.
        /// </summary>
        /// <value>The profiles.</value>
        public ObservableCollection<CProfile> Profiles
        {
            get => _profiles;
            internal set
            {
                _profiles = value;
                RaisePropertyChanged("Profiles");
            }
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        public CParameters Parameters
        {
            get => _parameters;
            set
            {
                _parameters = value;
                RaisePropertyChanged("Parameters");
            }
        }
        /// <summary>
        /// Gets the contacts lists.
        /// </summary>
        /// <value>The contacts lists.</value>
        public ObservableCollection<CContactsList> ContactsLists
        {
            get => _contactsLists;
            set
            {
                _contactsLists = value;
                RaisePropertyChanged("ContactsLists");
            }
        }
        /// <summary>
        /// Gets the phones.
        /// </summary>
        /// <value>The phones.</value>
        public ObservableCollection<CUserPhone> Phones
        {
            get => _phones;
            set
            {
                _phones = value;
                RaisePropertyChanged("Phones");
            }
        }

        /// <summary>
        /// Gets the directories.
        /// </summary>
        /// <value>The directories.</value>
        public ObservableCollection<CDirectory> Directories
        {
            get => _directories;
            set
            {
                _directories = value;
                RaisePropertyChanged("Directories");
            }
        }
        /// <summary>
        /// Gets the monitored device.
        /// </summary>
        /// <value>The monitored device.</value>
        public CDevice MonitoredDevice
        {
            // Resolved once and cached: the device whose Number equals
            // ServerInfos.SupervisedNumber, else the first device, else null. Later changes to
            // SupervisedNumber do not re-resolve it; only the setter replaces it.
            get
            {
                if (_monitoredDevice == null)
                {
                    if(ServerInfos!=null){
                    _monitoredDevice = User.Devices
                                                 .FirstOrDefault(u => u.Number == ServerInfos.SupervisedNumber);
                    }
                    if (_monitoredDevice == null)
                    {
                        if(User.Devices!=null && User.Devices.Count > 0){
                            _monitoredDevice = User.Devices.First();
                        }
                    }
                }
                return _monitoredDevice;
            }
            set
            {
                // value must not be null, since its Number is registered right away. IsSoftphone,
                // IsUsingSoftphone and the server Display all derive from this device, so each is
                // raised.
                _monitoredDevice = value;
                CBlacklist.Add("MYNUMBER", _monitoredDevice.Number, "", "");
                ServerInfos.RaisePropertyChanged("Display");
                RaisePropertyChanged("MonitoredDevice");
                RaisePropertyChanged("IsSoftphone");
                RaisePropertyChanged(() => IsUsingSoftphone);
            }
        }
        /// <summary>
        /// Gets the phone queues.
        /// </summary>
        /// <value>The phone queues.</value>
        public ObservableCollection<CPhoneQueue> PhoneQueues
        {
            get => _phoneQueues;
            set
            {
                _phoneQueues = value;
                RaisePropertyChanged("PhoneQueues");
            }
        }

        /// <summary>
        /// Gets the user presences.
        /// </summary>
        /// <value>The user presences.</value>
        public ObservableCollection<CUserPresence> UserPresences
        {
            get => _userPresences;
            set
            {
                _userPresences = value;
                RaisePropertyChanged("UserPresences");
            }
        }

        /// <summary>
        /// Gets the authorized applications.
        /// </summary>
        /// <value>The authorized applications.</value>
        public CAuthorizations Authorizations => _authorizations ?? (_authorizations = new CAuthorizations());

        /// <summary>
        /// Gets or sets the name of the current server.
        /// </summary>
        /// <value>The name of the current server.</value>
        public string CurrentServerName
        {
            get => _currentServerName;
            set
            {
                _currentServerName = value;
                RaisePropertyChanged("CurrentServerName");
            }
        }

        /// <summary>
        /// Gets or sets the state of the current supervision.
        /// </summary>
        /// <value>The state of the current supervision.</value>
        public CSupervisionsState CurrentSupervisionState
        {
            get => _currentSupervisionState;
            set
            {
                _currentSupervisionState = value;
                RaisePropertyChanged("CurrentSupervisionState");
            }
        }

        /// <summary>
        /// Gets the presence.
        /// </summary>
        /// <value>The presence.</value>
        public CPresenceInfo TwsPresence
        {
            get
            {
                // The first presence of type ST, or null when the user has none.
                var presence = User.Presences.FirstOrDefault((u) => u.Type == EPresenceType.ST);
                return presence;
            }
            set
            {
            }
        }

        /// <summary>
        /// Displaies the text presence.
        /// </summary>
        /// <value>The display text presence.</value>
        public string DisplaySummaryPresence
        {
            // Summary when it has visible text, otherwise StatusBusy. Example: Summary " " and
            // StatusBusy "Busy" give "Busy".
            get => string.IsNullOrWhiteSpace(TwsPresence?.Summary) ? TwsPresence?.StatusBusy : TwsPresence.Summary;
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the alerter template.
        /// </summary>
        /// <value>The alerter template.</value>
        public string AlerterTemplate
        {
            get => _alerterTemplate;
            set
            {
                _alerterTemplate = value;
                RaisePropertyChanged("AlerterTemplate");
            }
        }

        /// <summary>
        /// Gets or sets the dialing plan.
        /// </summary>
        /// <value>The dialing plan.</value>
        public CDialingPlan DialingPlan
        {
            get => _dialingPlan;
            set
            {
                _dialingPlan = value;
                RaisePropertyChanged("DialingPlan");
            }
        }

        /// <summary>
        /// Gets or sets the selected profile.
        /// </summary>
        /// <value>The selected profile.</value>
        public CProfile SelectedProfile
        {
            get => _selectedProfile;
            set
            {
                // IsUsingSoftphone reads SelectedProfile.OutSet, hence the extra notification. The
                // profile's OutNumber becomes the supervised number (null for a null profile),
                // while MonitoredDevice keeps its cached device.
                _selectedProfile = value;
                RaisePropertyChanged("SelectedProfile");
                RaisePropertyChanged("IsUsingSoftphone");
                ServerInfos.SupervisedNumber = _selectedProfile?.OutNumber;
            }
        }

        public bool IsSmartAttendant
        {
            get
            {
                // True only with the TWS_SMT authorization while the Dialer application is chosen.
                // Any exception, such as LocalSettings still unset, is logged and yields false.
                try
                {
                    if (Authorizations.TWS_SMT && CurrentApplication == EApplication.Dialer)
                    {
                        return true;
                    }
                }
                catch (Exception e)
                {
                    CLogger.Error(e);
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the information about the server.
        /// </summary>
        /// <value>The information about the server.</value>
        public CServerInfos ServerInfos
        {
            get
            {
                // Created on first read, so callers see null only after null is assigned through
                // the setter.
                if (_serverInfos == null)
                {
                    _serverInfos = new CServerInfos();
                }

                return _serverInfos;
            }
            set
            {
                _serverInfos = value;
                RaisePropertyChanged("ServerInfos");
            }
        }

        /// <summary>
        /// Gets the tws URI.
        /// </summary>
        /// <value>The tws URI.</value>
        public string TWS_URI { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is using softphone.
        /// Tenir compte des profils CTI ou SRA pour se trouver en phone ou en soft
        /// </summary>
        /// <value><c>true</c> if this instance is using softphone; otherwise, <c>false</c>.</value>
        public bool IsUsingSoftphone
        {
            get
            {
                // A one-number softphone whose selected profile goes out by "CTI" counts as not
                // using the softphone. SelectedProfile must be set when the first two conditions
                // hold.
                if(IsSoftphone && IsOneNumber && SelectedProfile.OutSet == "CTI"){
                    return false;
                }
                return IsSoftphone;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is softphone.
        /// Verifie si l'utliisateur dipose d'un softphone
        /// </summary>
        /// <value><c>true</c> if this instance is softphone; otherwise, <c>false</c>.</value>
        public bool IsSoftphone => MonitoredDevice.Type == (int)EDeviceType.SoftPhone;
        /// <summary>
        /// Gets a value indicating whether this instance is one number.
        /// Verifier si le device actif est un one-number
        /// </summary>
        /// <value><c>true</c> if this instance is one number; otherwise, <c>false</c>.</value>
        public bool IsOneNumber => MonitoredDevice.IsOneNumber;
        /// <summary>
        /// Gets a value indicating whether this instance can record.
        /// </summary>
        /// <value><c>true</c> if this instance can record; otherwise, <c>false</c>.</value>
        public bool CanRecord => IsSoftphone && Authorizations.TWS_REC;

        /// <summary>
        /// Gets the local settings object default value initialize by CUserSettingsDb when logging on user
        /// </summary>
        /// <value>The local database.</value>
        public CUserSettingsDb LocalSettings { get; set; }
        public bool IsAkio
        {
            get {
                // Only the first custom value is examined, and it is parsed as JSON only when it
                // contains "{". A value with "{" that is not valid JSON makes the getter throw.
                if (Contact.Customs != null && Contact.Customs.Length > 0 && Contact.Customs[0].Value.IndexOf("{") >= 0 )
                {
                    var definition = new { userType = string.Empty, userId = string.Empty, userEmail = string.Empty };
                    var userInformation = JsonConvert.DeserializeAnonymousType(Contact.Customs[0].Value, definition);

                    // userType is compared case-sensitively.
                    if(userInformation.userType != null && userInformation.userType == "Akio"){
                        return true;
                    }
                }

                return false;
            }
        }
        /// <summary>
        /// Ons the presence changed.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void onPresenceChanged(NotificationMessage<CGenericPresence> obj)
        {
            var presence = obj.Content;
            CPresenceInfo p = null;
            // Only ST presences are applied; other types are ignored.
            switch (presence.PresenceType)
            {
                case EPresenceType.ST:
                    p = new CPresenceInfo
                        {
                            Type = EPresenceType.ST,
                            StatusBusy = presence.StatusBusy,
                            Summary = presence.Summary,
                            UserPresenceGuid = presence.UserPresenceGuid,
                            Start = presence.TimeStart
                        };

                    // The existing ST entry is updated in place, so TwsPresence keeps returning
                    // the same object and both derived properties are raised by name. Without an
                    // ST entry, presenceInfo is null and the update is logged and dropped.
                    var presenceInfo = User.Presences.FirstOrDefault(u => u.Type == p.Type);
                    try {
                    presenceInfo.StatusBusy = presence.StatusBusy;
                    presenceInfo.Summary = presence.Summary;
                    presenceInfo.UserPresenceGuid = presence.UserPresenceGuid;
                    presenceInfo.Start = presence.TimeStart;
                    RaisePropertyChanged("TwsPresence");
                    RaisePropertyChanged("DisplaySummaryPresence");
                    }
                    catch(Exception e){
                        CLogger.Error(e);
                    }
                    break;

                default: break;
            }
        }
        /// <summary>
        /// Ons the name of the current server changed.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void onServerEvent(NotificationMessage<CServerEvent> obj)
        {


            // The first non-blank number from the server fills SupervisedNumber only while none is
            // set; this handler never overrides an existing one.
            if (string.IsNullOrWhiteSpace(ServerInfos.SupervisedNumber)
                && !string.IsNullOrWhiteSpace(obj.Content.Number))
            {
                ServerInfos.SupervisedNumber = obj.Content.Number;
            }
            // Event types are matched case-sensitively; any other type only contributes its
            // number.
            if(obj.Content.EventType == "EventMessage")
            {
                ServerInfos.SetEventServiceState(obj.Content.Message);
            }
            if (obj.Content.EventType == "ServerEvent")
            {
                ServerInfos.SupervisionServerInfos = obj.Content.Message;
            }

        }

        /// <summary>
        /// Ons the supervision changed.
        /// Boule supervision.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void onSupervisionChanged(NotificationMessage<CGenericConnectionSupervision> obj)
        {
            // States are mapped by index: 2 for telecom down, 1 for telecom OK, 0 for anything
            // else, so Get must return at least three entries.
            var states = CSupervisionsStates.Get();
            // Events for devices other than the first are ignored, although every device is
            // subscribed.
            if (obj.Content.m_deviceNumber == User.Devices[0].Number)
            {// Num supervision cest le numéro de la device
                switch (obj.Content.m_currentState)
                {
                    case EConnectionState.SRV_TELECOM_DOWN:
                        CurrentSupervisionState = states[2];
                        break;

                    case EConnectionState.SRV_TELECOM_OK:
                        CurrentSupervisionState = states[1];
                        break;

                    default:
                        CurrentSupervisionState = states[0];
                        break;
                }
            }
        }
    }
}
