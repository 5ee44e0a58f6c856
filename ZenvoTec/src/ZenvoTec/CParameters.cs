/*
 * Keeps the application's settings in one shared object that is built lazily. Instance creates it
 * on first access under a lock and returns that same object on every later call, and the private
 * constructor means no other code can make a second one. Each setting is a CMiniParameterExt<T>
 * over bool, int, string or an enum, exposed as a property. Most setters store the value and then
 * raise PropertyChanged through MvvmLight's ViewModelBase with a literal name, so bound views and
 * listeners can re-read it. A few setters use Set instead, which skips both steps when the new
 * value equals the old one, and two collection properties create an empty collection the first
 * time they are read.
 */
using GalaSoft.MvvmLight;
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Reflection;
using RaldaNo;
using ZenvoTec.Enums;

namespace ZenvoTec
{
    /// <summary>
    /// Inherits PropertyChanged, RaisePropertyChanged and Set from MvvmLight's ViewModelBase. Every
    /// setting below is an instance member, so it is reached through the single object that
    /// Instance returns.
    /// </summary>
    public class CParameters : ViewModelBase
    {
        /// <summary>
        /// Holds the one shared object. It stays unassigned until the first read of Instance, and
        /// since it is private and assigned only inside that getter, it is never replaced or
        /// cleared afterwards.
        /// </summary>
        private static CParameters _instance;
        /// <summary>
        /// Used only to guard creation of the shared object. Being private and readonly, no outside
        /// code can lock on it and the reference cannot change while threads are waiting on it.
        /// </summary>
        private static readonly object _locker = new object();

        /// <summary>
        /// Returns the shared object and creates it on first use. Example: two threads read
        /// Instance at the same moment; they pass through the lock one after the other, the first
        /// finds null and builds the object, and the second finds it set and returns the same
        /// reference.
        /// </summary>
        public static CParameters Instance
        {
            get
            {
                // The lock is taken on every read, not only the first, so each access pays for
                // acquiring it. Testing _instance inside the lock is what guarantees exactly one
                // construction, even under a race.
                lock (_locker)
                {
                    // Only the first caller to pass through the lock finds null. Every later
                    // caller skips construction and gets the existing object.
                    if (_instance == null)
                    {
                        // The object is built while the lock is held, so it is fully constructed
                        // before any other thread can see _instance set.
                        _instance = new CParameters();
                    }
                    // Returning inside the lock still releases it, because the lock statement
                    // exits through a finally block on every path out.
                    return _instance;
                }
            }
        }

        /// <summary>
        /// Being private, this constructor leaves Instance as the only way to obtain an object of
        /// this class from outside. Except for the one field that has an initializer further down,
        /// no setting is given a value here, so each starts at its type's default.
        /// </summary>
        private CParameters()
        {
            var pr = GetType().GetProperties();
        }

        /// <summary>
        /// Raises PropertyChanged for whatever name the caller passes, without storing anything.
        /// This lets a listener re-read a setting that changed without its setter running. The name
        /// is passed through unchecked, so it must match the property name a binding listens for,
        /// for example "AlerterWidth".
        /// </summary>
        public void Raise(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }

        #region settings

        /// <summary>
        /// Backing fields for the settings properties. None of them has an initializer, so each
        /// holds the default for its type until its setter runs, and the getters hand that default
        /// back unchanged.
        /// </summary>
        private CMiniParameterExt<bool> _activateCallBack;
        private CMiniParameterExt<bool> _activateMWINotify;
        private CMiniParameterExt<bool> _activeErrorTrace;
        private CMiniParameterExt<bool> _activeTrace;
        private CMiniParameterExt<bool> _activeXmlEventTrace;
        private CMiniParameterExt<string> _addMessageInChatFileId;
        private CMiniParameterExt<string> _alerterAlerts;
        private CMiniParameterExt<string> _alerterForwardNumber;
        /// <summary>
        /// Read together with _alerterWidth by nothing in this class; each is an independent
        /// integer wrapper with its own change name.
        /// </summary>
        private CMiniParameterExt<int> _alerterHeight;
        private CMiniParameterExt<string> _alerterMode;
        private CMiniParameterExt<string> _alerterUrl;
        private CMiniParameterExt<int> _alerterWidth;
        private CMiniParameterExt<string> _alerterXml;
        private CMiniParameterExt<bool> _alerterMultiContactCard;
        private CMiniParameterExt<bool> _alerterKeepOpenDuringCall;
        private CMiniParameterExt<string> _alerts;
        /// <summary>
        /// Backs ApplicationPages. It is a different field from _applicationsPage on the next line,
        /// so a value stored through one property is not visible through the other.
        /// </summary>
        private CMiniParameterExt<string> _applicationPages;
        private CMiniParameterExt<string> _applicationsPage;
        private CMiniParameterExt<bool> _authorizeAkioUnified;
        private CMiniParameterExt<string> _akioUnifiedServer;
        private CMiniParameterExt<string> _akioUnifiedAipServer;
        private CMiniParameterExt<bool> _authorizeAppMail;
        private CMiniParameterExt<bool> _authorizeAppSharing;
        private CMiniParameterExt<bool> _authorizeChat;
        private CMiniParameterExt<bool> _authorizeEditChat;
        private CMiniParameterExt<bool> _authorizeFileSharing;
        private CMiniParameterExt<bool> _authorizeRemoteAccess;
        private CMiniParameterExt<bool> _authorizeContactFavorite;
        private CMiniParameterExt<bool> _authorizeHotKeys;
        private CMiniParameterExt<bool> _authorizeHotKeysExe;
        /// <summary>
        /// _authorizeIntegrateCallTo and _authorizeIntergrateCallTo, two lines below, are separate
        /// fields behind separate properties, and nothing here copies one into the other.
        /// </summary>
        private CMiniParameterExt<bool> _authorizeIntegrateCallTo;
        private CMiniParameterExt<bool> _authorizeInterception;
        private CMiniParameterExt<bool> _authorizeIntergrateCallTo;
        private CMiniParameterExt<bool> _authorizeMTL;
        private CMiniParameterExt<bool> _authorizeNote;
        private CMiniParameterExt<bool> _authorizeP2pAppSharing;
        private CMiniParameterExt<bool> _authorizePublicList;
        private CMiniParameterExt<bool> _authorizeRC;
        private CMiniParameterExt<string> _authorizeShareRulesGroup;
        private CMiniParameterExt<bool> _authorizeSimpleRules;
        private CMiniParameterExt<bool> _authorizeSms;
        private CMiniParameterExt<bool> _authorizeSupervision;
        private CMiniParameterExt<string> _authorizeSupervisionInformation;
        private CMiniParameterExt<bool> _authorizedAdvancedSearch;
        private CMiniParameterExt<bool> _authorizedAutoStart;
        private CMiniParameterExt<bool> _authorizedCalendarPresences;
        private CMiniParameterExt<bool> _authorizedCallControlInSidebar;
        private CMiniParameterExt<bool> _authorizedChangeAvatar;
        private CMiniParameterExt<bool> _authorizedCreateProfil;
        private CMiniParameterExt<bool> _authorizedCurrentDevice;
        private CMiniParameterExt<bool> _authorizedCustomMessagePresences;
        private CMiniParameterExt<bool> _authorizedEmailNotification;
        private CMiniParameterExt<bool> _authorizedExternalChat;
        private CMiniParameterExt<bool> _authorizedForwardOrigin;
        private CMiniParameterExt<bool> _authorizedForwardOriginAll;
        private CMiniParameterExt<bool> _authorizedForwardOriginExternal;
        private CMiniParameterExt<bool> _authorizedForwardOriginInternal;
        private CMiniParameterExt<bool> _authorizedForwardPresenceAsbsent;
        private CMiniParameterExt<bool> _authorizedForwardPresenceBusy;
        private CMiniParameterExt<bool> _authorizedForwardPresenceCalendar;
        private CMiniParameterExt<bool> _authorizedForwardPresenceOffline;
        private CMiniParameterExt<bool> _authorizedForwardPresenceOnline;
        private CMiniParameterExt<bool> _authorizedForwardTypeBusy;
        private CMiniParameterExt<bool> _authorizedForwardTypeImmediate;
        private CMiniParameterExt<bool> _authorizedForwardTypeNoAnswer;
        private CMiniParameterExt<bool> _authorizedInfocard;
        private CMiniParameterExt<bool> _authorizedMultiChat;
        private CMiniParameterExt<bool> _authorizedOnlyInterneCurrentDevice;
        private CMiniParameterExt<bool> _authorizedPhoneSupervisionPresences;
        private CMiniParameterExt<bool> _authorizedRulesDisplayNumber;
        private CMiniParameterExt<bool> _authorizedSaveChat;
        private CMiniParameterExt<bool> _autoRunWindowsStartup;
        private CMiniParameterExt<bool> _autoStart;
        /// <summary>
        /// Backs CallQueues. The related names _callingQueueFileId, _displayCallQueues,
        /// _displayExternalCallQueues and _callQueuesPosition are all stored independently.
        /// </summary>
        private CMiniParameterExt<string> _callQueues;
        private CMiniParameterExt<string> _callingQueueFileId;
        private CMiniParameterExt<bool> _canContinueMultiConnection;
        private CMiniParameterExt<bool> _canDeleteCallLog;
        private CMiniParameterExt<bool> _checkMultiConnection;
        private CMiniParameterExt<string> _collaborationInfos;
        private CMiniParameterExt<bool> _configureYealinkWithAny;
        private CMiniParameterExt<string> _contacts;
        /// <summary>
        /// One of the few enum-typed settings here; the others wrap EDisplayContact,
        /// EVoiceMailType, EScreenPosition and EScreenDisplay.
        /// </summary>
        private CMiniParameterExt<EShareType> _defaultShareType;
        private CMiniParameterExt<int> _defaultSoftphoneCCoNumber;
        private CMiniParameterExt<string> _deliveredCallColor;
        private CMiniParameterExt<string> _disconnectForwardNumber;
        private CMiniParameterExt<bool> _displayAlertToCloseTWS;
        private CMiniParameterExt<bool> _displayCallControlInSidebar;
        private CMiniParameterExt<string> _displayCallQueues;
        private CMiniParameterExt<bool> _displayCircleAvatar;
        private CMiniParameterExt<string> _displayContactInCall;
        private CMiniParameterExt<bool> _displayContactPanelOnCall;
        private CMiniParameterExt<string> _displayContactInCallQueue;
        private CMiniParameterExt<bool> _displayContactsInCompactMode;
        private CMiniParameterExt<string> _displayCustomsInfosQueues;
        private CMiniParameterExt<string> _displayExternalCallQueues;
        private CMiniParameterExt<bool> _displayItsOwnContact;
        private CMiniParameterExt<bool> _displayLists;
        private CMiniParameterExt<bool> _displayOfflineContactsInSeparateList;
        private CMiniParameterExt<bool> _displayPresenceTime;
        private CMiniParameterExt<bool> _displaySettings;
        private CMiniParameterExt<bool> _displaySimpleRules;
        private CMiniParameterExt<bool> _downloadPlugin;
        private CMiniParameterExt<bool> _enableClipboardInCallNumber;
        private CMiniParameterExt<bool> _enableDisconnectForwardNumber;
        private CMiniParameterExt<bool> _enableSaveFileInCallNumber;
        private CMiniParameterExt<bool> _enableVideoSoftphoneUseCtiMode;
        private CMiniParameterExt<bool> _enabledDoubleClick;
        private CMiniParameterExt<bool> _enabledInfocard;
        private CMiniParameterExt<bool> _enabledNotificationPresences;
        private CMiniParameterExt<bool> _enabledUserSync;
        private CMiniParameterExt<string> _establishedCallColor;
        private CMiniParameterExt<bool> _event_TCPFlexDelimiter;
        private CMiniParameterExt<int> _eventServerPort;
        private CMiniParameterExt<string> _folderSaveFileInCallNumber;
        private CMiniParameterExt<EDisplayContact> _globalContactDisplays;
        private CMiniParameterExt<string> _heldEffect;
        private CMiniParameterExt<string> _hotKeyExe;
        private CMiniParameterExt<string> _hotKeysCall;
        private CMiniParameterExt<string> _inactivity;
        private CMiniParameterExt<string> _incomingCallFileId;
        /// <summary>
        /// Backs IntegrateCallTo, whose property is declared much further down, after vmNumber,
        /// rather than in alphabetical order with the others.
        /// </summary>
        private CMiniParameterExt<bool> _integrateCallTo;
        private CMiniParameterExt<bool> _isActivateRCOnAnswerCall;
        private CMiniParameterExt<bool> _isActivateRCOnDragAndDrop;
        private CMiniParameterExt<bool> _isActivateRCOnOutgoingCall;
        private CMiniParameterExt<bool> _isActiveHotKeyExe;
        private CMiniParameterExt<bool> _isAlreadySnomConfig;
        private CMiniParameterExt<bool> _isAlreadyYealinkConfig;
        private CMiniParameterExt<bool> _isCalendarPresence;
        private CMiniParameterExt<bool> _isCallVoip;
        private CMiniParameterExt<bool> _isDisplayRCOnAnswerCall;
        private CMiniParameterExt<bool> _isDisplayRCOnDragAndDrop;
        private CMiniParameterExt<bool> _isDisplayRCOnOutgoingCall;
        private CMiniParameterExt<bool> _isLastNameFirst;
        private CMiniParameterExt<bool> _isOverrideRule;
        private CMiniParameterExt<bool> _isTWSPresence;
        private CMiniParameterExt<bool> _isTelephonyPresence;
        private CMiniParameterExt<bool> _isVoipCallVideo;
        private CMiniParameterExt<string> _levelTrace;
        private CMiniParameterExt<string> _linkAlerter;
        private CMiniParameterExt<bool> _logFileActive;
        private CMiniParameterExt<bool> _logNetworkActive;
        private CMiniParameterExt<string> _logNetworkIP;
        private CMiniParameterExt<string> _logNetworkPort;
        private CMiniParameterExt<bool> _loopCallQueueSound;
        private CMiniParameterExt<bool> _loopIncomingCallSound;
        private CMiniParameterExt<int> _loopIncomingCallWaitingBlankInMs;
        private CMiniParameterExt<int> _loopOutgoingCallWaitingBlankInMs;
        private CMiniParameterExt<int> _loopCallQueueWaitingBlankInMs;
        private CMiniParameterExt<bool> _makeCallFromMobile;
        private CMiniParameterExt<string> _mapServiceUrl;
        private CMiniParameterExt<string> _maxVideoBandwidth;
        private CMiniParameterExt<bool> _notificationNoAnsExternalOnly;
        private CMiniParameterExt<bool> _notificationNoAnswerCall;
        private CMiniParameterExt<string> _notificationPresences;
        private CMiniParameterExt<bool> _notificationVoiceMail;
        private CMiniParameterExt<bool> _openAlerterToIncomingCall;
        private CMiniParameterExt<bool> _playerControl;
        private CMiniParameterExt<int> _pluginActionCacheTimeout;
        private CMiniParameterExt<bool> _plugin_AutoAnswer;
        private CMiniParameterExt<int> _plugin_AutoAnswerDelay;
        private CMiniParameterExt<bool> _plugin_AutoAnswerEnableRing;
        private CMiniParameterExt<string> _plugin_AutoAnswerIncNumber;
        private CMiniParameterExt<string> _preferences;
        private CMiniParameterExt<string> _rulesForbiddenPrefixNumber;
        private CMiniParameterExt<bool> _saveChatAutomaticaly;
        private CMiniParameterExt<bool> _saveChatNever;
        private CMiniParameterExt<int> _scale;
        private CMiniParameterExt<int> _screenBorder;
        private CMiniParameterExt<bool> _searchUsingStartWith;
        private CMiniParameterExt<string> _selectedDirectoriesAdvancedSearch;
        private CMiniParameterExt<string> _selectedHeadset;
        private CMiniParameterExt<string> _selectedMicrophones;
        private CMiniParameterExt<string> _selectedSpeakers;
        /// <summary>
        /// _selectedWebCam and _selectedWebcam, on the next line, differ only in the case of one
        /// letter but are two fields with two properties and two change names.
        /// </summary>
        private CMiniParameterExt<string> _selectedWebCam;
        private CMiniParameterExt<string> _selectedWebcam;
        private CMiniParameterExt<bool> _shareCalendarPresence;
        private CMiniParameterExt<bool> _shareTelephonyPresence;
        private CMiniParameterExt<string> _shortCuts;
        private CMiniParameterExt<string> _showAlertSupervisionForLists;
        private CMiniParameterExt<string> _sidebarPreference;
        private CMiniParameterExt<string> _smtpServer;
        private CMiniParameterExt<string> _snomDeviceVersion;
        private CMiniParameterExt<string> _sortContactsInList;
        private CMiniParameterExt<string> _sortContactsLists;
        private CMiniParameterExt<bool> _startPlugin;
        private CMiniParameterExt<string> _tabsView;
        private CMiniParameterExt<string> _timeColorQueueSupervision1;
        private CMiniParameterExt<string> _timeColorQueueSupervision2;
        private CMiniParameterExt<bool> _useAdvancedSearch;
        private CMiniParameterExt<string> _useVideoBandwidth;
        /// <summary>
        /// Backs VOCALMAILTYPE. The field keeps the property name with a lowercase first letter,
        /// and the change name raised is the all-capitals property name.
        /// </summary>
        private CMiniParameterExt<EVoiceMailType> _vOCALMAILTYPE;
        private CMiniParameterExt<string> _videoFormatRatio;
        private CMiniParameterExt<string> _vipColor;
        private CMiniParameterExt<string> _volHeadSet;
        private CMiniParameterExt<string> _volMicrophone;
        private CMiniParameterExt<string> _volSpeaker;
        private CMiniParameterExt<int> _waitIntervalSearch;
        /// <summary>
        /// Backs the property vmNumber, which starts with a lowercase letter. Its change name
        /// "vmNumber" matches that spelling exactly.
        /// </summary>
        private CMiniParameterExt<string> _vmNumber;

        /// <summary>
        /// The common setting pattern: the getter returns the stored wrapper, and the setter stores
        /// and then notifies with no equality check. Assigning the current value again therefore
        /// still fires PropertyChanged.
        /// </summary>
        public CMiniParameterExt<bool> ActivateCallBack
        {
            get { return _activateCallBack; }
            set
            {
                // Storing before notifying matters, because listeners that react to
                // PropertyChanged read the getter. Swapping these two lines would hand them the
                // previous value.
                _activateCallBack = value;
                // The literal must equal the property name exactly, including case. Listeners
                // match on this string, so renaming the property without changing the literal
                // leaves them without updates.
                RaisePropertyChanged("ActivateCallBack");
            }
        }

        /// <summary>
        /// Same store-then-notify pattern. There is no validation, so any wrapper, including one
        /// holding its type's default, is accepted and announced.
        /// </summary>
        public CMiniParameterExt<bool> ActivateMWINotify
        {
            get { return _activateMWINotify; }
            set
            {
                _activateMWINotify = value;
                RaisePropertyChanged("ActivateMWINotify");
            }
        }

        /// <summary>
        /// Stored independently of ActiveTrace, ActiveXmlEventTrace and LevelTrace. Nothing in this
        /// class keeps these in step, and the event raised carries only the name ActiveErrorTrace.
        /// </summary>
        public CMiniParameterExt<bool> ActiveErrorTrace
        {
            get { return _activeErrorTrace; }
            set
            {
                _activeErrorTrace = value;
                RaisePropertyChanged("ActiveErrorTrace");
            }
        }

        /// <summary>
        /// Turning this on or off does nothing to the other trace settings here. Each one is a
        /// separate field.
        /// </summary>
        public CMiniParameterExt<bool> ActiveTrace
        {
            get { return _activeTrace; }
            set
            {
                _activeTrace = value;
                RaisePropertyChanged("ActiveTrace");
            }
        }

        /// <summary>
        /// A bool wrapper like its trace neighbours, with the same unconditional notification on
        /// every assignment.
        /// </summary>
        public CMiniParameterExt<bool> ActiveXmlEventTrace
        {
            get { return _activeXmlEventTrace; }
            set
            {
                _activeXmlEventTrace = value;
                RaisePropertyChanged("ActiveXmlEventTrace");
            }
        }

        /// <summary>
        /// String-typed wrapper. Whatever format the identifier is expected to have is not checked
        /// here, so an empty or malformed value is stored and announced like any other.
        /// </summary>
        public CMiniParameterExt<string> AddMessageInChatFileId
        {
            get { return _addMessageInChatFileId; }
            set
            {
                _addMessageInChatFileId = value;
                RaisePropertyChanged("AddMessageInChatFileId");
            }
        }

        /// <summary>
        /// Distinct from the Alerts property further down. The two have separate fields and
        /// separate change names, so updating one raises nothing for the other.
        /// </summary>
        public CMiniParameterExt<string> AlerterAlerts
        {
            get { return _alerterAlerts; }
            set
            {
                _alerterAlerts = value;
                RaisePropertyChanged("AlerterAlerts");
            }
        }

        /// <summary>
        /// Holds the number as text, not as an int, so leading zeros or symbols such as a plus sign
        /// survive unchanged; nothing here normalises them.
        /// </summary>
        public CMiniParameterExt<string> AlerterForwardNumber
        {
            get { return _alerterForwardNumber; }
            set
            {
                _alerterForwardNumber = value;
                RaisePropertyChanged("AlerterForwardNumber");
            }
        }

        /// <summary>
        /// Integer wrapper with no range check, so zero or negative numbers are stored and notified
        /// like any other value.
        /// </summary>
        public CMiniParameterExt<int> AlerterHeight
        {
            get { return _alerterHeight; }
            set
            {
                _alerterHeight = value;
                RaisePropertyChanged("AlerterHeight");
            }
        }

        /// <summary>
        /// A mode held as a string rather than an enum. No list of accepted values is enforced
        /// here, so a mistyped mode is stored as given.
        /// </summary>
        public CMiniParameterExt<string> AlerterMode
        {
            get { return _alerterMode; }
            set
            {
                _alerterMode = value;
                RaisePropertyChanged("AlerterMode");
            }
        }

        /// <summary>
        /// URL kept as plain text and not parsed or validated when set.
        /// </summary>
        public CMiniParameterExt<string> AlerterUrl
        {
            get { return _alerterUrl; }
            set
            {
                _alerterUrl = value;
                RaisePropertyChanged("AlerterUrl");
            }
        }

        /// <summary>
        /// Set separately from AlerterHeight. A caller resizing both raises two PropertyChanged
        /// events, one per name, in the order the assignments happen.
        /// </summary>
        public CMiniParameterExt<int> AlerterWidth
        {
            get { return _alerterWidth; }
            set
            {
                _alerterWidth = value;
                RaisePropertyChanged("AlerterWidth");
            }
        }

        /// <summary>
        /// Text content stored as given. It is not parsed when assigned, so malformed markup only
        /// shows up when some reader parses it.
        /// </summary>
        public CMiniParameterExt<string> AlerterXml
        {
            get { return _alerterXml; }
            set
            {
                _alerterXml = value;
                RaisePropertyChanged("AlerterXml");
            }
        }

        /// <summary>
        /// Independent bool wrapper. Nothing ties it to AlerterKeepOpenDuringCall or to the other
        /// alerter settings.
        /// </summary>
        public CMiniParameterExt<bool> AlerterMultiContactCard
        {
            get { return _alerterMultiContactCard; }
            set
            {
                _alerterMultiContactCard = value;
                RaisePropertyChanged("AlerterMultiContactCard");
            }
        }

        /// <summary>
        /// Changing this raises only "AlerterKeepOpenDuringCall". Listeners of the other alerter
        /// properties are not notified.
        /// </summary>
        public CMiniParameterExt<bool> AlerterKeepOpenDuringCall
        {
            get { return _alerterKeepOpenDuringCall; }
            set
            {
                _alerterKeepOpenDuringCall = value;
                RaisePropertyChanged("AlerterKeepOpenDuringCall");
            }
        }

        /// <summary>
        /// Unrelated in storage to AlerterAlerts above, even though the names overlap.
        /// </summary>
        public CMiniParameterExt<string> Alerts
        {
            get { return _alerts; }
            set
            {
                _alerts = value;
                RaisePropertyChanged("Alerts");
            }
        }

        /// <summary>
        /// Not the same setting as ApplicationsPage below. The names differ only in where the s
        /// falls, and each property raises its own name.
        /// </summary>
        public CMiniParameterExt<string> ApplicationPages
        {
            get { return _applicationPages; }
            set
            {
                _applicationPages = value;
                RaisePropertyChanged("ApplicationPages");
            }
        }

        /// <summary>
        /// Has its own field, _applicationsPage. A binding to this name does not see changes made
        /// through ApplicationPages.
        /// </summary>
        public CMiniParameterExt<string> ApplicationsPage
        {
            get { return _applicationsPage; }
            set
            {
                _applicationsPage = value;
                RaisePropertyChanged("ApplicationsPage");
            }
        }

        /// <summary>
        /// Server address kept as text. Although the property is declared before
        /// AuthorizeAkioUnified, the order of declarations has no effect on storage or
        /// notification.
        /// </summary>
        public CMiniParameterExt<string> AkioUnifiedServer
        {
            get { return _akioUnifiedServer; }
            set
            {
                _akioUnifiedServer = value;
                RaisePropertyChanged("AkioUnifiedServer");
            }
        }

        /// <summary>
        /// A second address, separate from AkioUnifiedServer. Setting one leaves the other
        /// untouched.
        /// </summary>
        public CMiniParameterExt<string> AkioUnifiedAipServer
        {
            get { return _akioUnifiedAipServer; }
            set
            {
                _akioUnifiedAipServer = value;
                RaisePropertyChanged("AkioUnifiedAipServer");
            }
        }

        /// <summary>
        /// Like every Authorize flag here, this is only a stored bool wrapper. This class enforces
        /// nothing with it; any effect comes from code that reads the value.
        /// </summary>
        public CMiniParameterExt<bool> AuthorizeAkioUnified
        {
            get { return _authorizeAkioUnified; }
            set
            {
                _authorizeAkioUnified = value;
                RaisePropertyChanged("AuthorizeAkioUnified");
            }
        }

        public CMiniParameterExt<bool> AuthorizeAppMail
        {
            get { return _authorizeAppMail; }
            set
            {
                _authorizeAppMail = value;
                RaisePropertyChanged("AuthorizeAppMail");
            }
        }

        /// <summary>
        /// Separate from AuthorizeP2pAppSharing further down. Each flag has its own field and
        /// change name.
        /// </summary>
        public CMiniParameterExt<bool> AuthorizeAppSharing
        {
            get { return _authorizeAppSharing; }
            set
            {
                _authorizeAppSharing = value;
                RaisePropertyChanged("AuthorizeAppSharing");
            }
        }

        /// <summary>
        /// Independent of AuthorizeEditChat, AuthorizedExternalChat, AuthorizedMultiChat and
        /// AuthorizedSaveChat. Nothing here turns the others off when this one is false.
        /// </summary>
        public CMiniParameterExt<bool> AuthorizeChat
        {
            get { return _authorizeChat; }
            set
            {
                _authorizeChat = value;
                RaisePropertyChanged("AuthorizeChat");
            }
        }

        public CMiniParameterExt<bool> AuthorizeEditChat
        {
            get { return _authorizeEditChat; }
            set
            {
                _authorizeEditChat = value;
                RaisePropertyChanged("AuthorizeEditChat");
            }
        }

        /// <summary>
        /// Stored and announced alone; it does not affect DefaultShareType.
        /// </summary>
        public CMiniParameterExt<bool> AuthorizeFileSharing
        {
            get { return _authorizeFileSharing; }
            set
            {
                _authorizeFileSharing = value;
                RaisePropertyChanged("AuthorizeFileSharing");
            }
        }

        public CMiniParameterExt<bool> AuthorizeRemoteAccess
        {
            get { return _authorizeRemoteAccess; }
            set
            {
                _authorizeRemoteAccess = value;
                RaisePropertyChanged("AuthorizeRemoteAccess");
            }
        }

        public CMiniParameterExt<bool> AuthorizeContactFavorite
        {
            get { return _authorizeContactFavorite; }
            set
            {
                _authorizeContactFavorite = value;
                RaisePropertyChanged("AuthorizeContactFavorite");
            }
        }

        /// <summary>
        /// Not linked to AuthorizeHotKeysExe, HotKeyExe or IsActiveHotKeyExe. Each is a separate
        /// field with its own notification.
        /// </summary>
        public CMiniParameterExt<bool> AuthorizeHotKeys
        {
            get { return _authorizeHotKeys; }
            set
            {
                _authorizeHotKeys = value;
                RaisePropertyChanged("AuthorizeHotKeys");
            }
        }

        public CMiniParameterExt<bool> AuthorizeHotKeysExe
        {
            get { return _authorizeHotKeysExe; }
            set
            {
                _authorizeHotKeysExe = value;
                RaisePropertyChanged("AuthorizeHotKeysExe");
            }
        }

        /// <summary>
        /// This property and AuthorizeIntergrateCallTo, two properties down, are separate settings.
        /// Code that sets one and reads the other gets the other field's value.
        /// </summary>
        public CMiniParameterExt<bool> AuthorizeIntegrateCallTo
        {
            get { return _authorizeIntegrateCallTo; }
            set
            {
                _authorizeIntegrateCallTo = value;
                RaisePropertyChanged("AuthorizeIntegrateCallTo");
            }
        }

        public CMiniParameterExt<bool> AuthorizeInterception
        {
            get { return _authorizeInterception; }
            set
            {
                _authorizeInterception = value;
                RaisePropertyChanged("AuthorizeInterception");
            }
        }

        /// <summary>
        /// Raises "AuthorizeIntergrateCallTo", spelled as written. A binding path must use this
        /// exact spelling to receive its changes.
        /// </summary>
        public CMiniParameterExt<bool> AuthorizeIntergrateCallTo
        {
            get { return _authorizeIntergrateCallTo; }
            set
            {
                _authorizeIntergrateCallTo = value;
                RaisePropertyChanged("AuthorizeIntergrateCallTo");
            }
        }

        public CMiniParameterExt<bool> AuthorizeMTL
        {
            get { return _authorizeMTL; }
            set
            {
                _authorizeMTL = value;
                RaisePropertyChanged("AuthorizeMTL");
            }
        }

        public CMiniParameterExt<bool> AuthorizeNote
        {
            get { return _authorizeNote; }
            set
            {
                _authorizeNote = value;
                RaisePropertyChanged("AuthorizeNote");
            }
        }

        public CMiniParameterExt<bool> AuthorizeP2pAppSharing
        {
            get { return _authorizeP2pAppSharing; }
            set
            {
                _authorizeP2pAppSharing = value;
                RaisePropertyChanged("AuthorizeP2pAppSharing");
            }
        }

        public CMiniParameterExt<bool> AuthorizePublicList
        {
            get { return _authorizePublicList; }
            set
            {
                _authorizePublicList = value;
                RaisePropertyChanged("AuthorizePublicList");
            }
        }

        /// <summary>
        /// Stored independently of the IsActivateRC and IsDisplayRC flags below. Nothing here
        /// clears those when this is false.
        /// </summary>
        public CMiniParameterExt<bool> AuthorizeRC
        {
            get { return _authorizeRC; }
            set
            {
                _authorizeRC = value;
                RaisePropertyChanged("AuthorizeRC");
            }
        }

        /// <summary>
        /// Unlike the neighbouring Authorize flags, this wraps a string rather than a bool, so it
        /// cannot be read as a simple on/off switch.
        /// </summary>
        public CMiniParameterExt<string> AuthorizeShareRulesGroup
        {
            get { return _authorizeShareRulesGroup; }
            set
            {
                _authorizeShareRulesGroup = value;
                RaisePropertyChanged("AuthorizeShareRulesGroup");
            }
        }

        public CMiniParameterExt<bool> AuthorizeSimpleRules
        {
            get { return _authorizeSimpleRules; }
            set
            {
                _authorizeSimpleRules = value;
                RaisePropertyChanged("AuthorizeSimpleRules");
            }
        }

        public CMiniParameterExt<bool> AuthorizeSms
        {
            get { return _authorizeSms; }
            set
            {
                _authorizeSms = value;
                RaisePropertyChanged("AuthorizeSms");
            }
        }

        /// <summary>
        /// Stored apart from AuthorizeSupervisionInformation, which is string-typed.
        /// </summary>
        public CMiniParameterExt<bool> AuthorizeSupervision
        {
            get { return _authorizeSupervision; }
            set
            {
                _authorizeSupervision = value;
                RaisePropertyChanged("AuthorizeSupervision");
            }
        }

        /// <summary>
        /// A string wrapper despite its Authorize prefix. Its content is stored unparsed.
        /// </summary>
        public CMiniParameterExt<string> AuthorizeSupervisionInformation
        {
            get { return _authorizeSupervisionInformation; }
            set
            {
                _authorizeSupervisionInformation = value;
                RaisePropertyChanged("AuthorizeSupervisionInformation");
            }
        }

        /// <summary>
        /// Separate from UseAdvancedSearch and SelectedDirectoriesAdvancedSearch further down; each
        /// is stored and notified on its own.
        /// </summary>
        public CMiniParameterExt<bool> AuthorizedAdvancedSearch
        {
            get { return _authorizedAdvancedSearch; }
            set
            {
                _authorizedAdvancedSearch = value;
                RaisePropertyChanged("AuthorizedAdvancedSearch");
            }
        }

        /// <summary>
        /// Independent of AutoStart and AutoRunWindowsStartup. Changing it leaves both untouched.
        /// </summary>
        public CMiniParameterExt<bool> AuthorizedAutoStart
        {
            get { return _authorizedAutoStart; }
            set
            {
                _authorizedAutoStart = value;
                RaisePropertyChanged("AuthorizedAutoStart");
            }
        }

        /// <summary>
        /// Separate from IsCalendarPresence, ShareCalendarPresence and
        /// AuthorizedForwardPresenceCalendar. No value here is derived from another.
        /// </summary>
        public CMiniParameterExt<bool> AuthorizedCalendarPresences
        {
            get { return _authorizedCalendarPresences; }
            set
            {
                _authorizedCalendarPresences = value;
                RaisePropertyChanged("AuthorizedCalendarPresences");
            }
        }

        public CMiniParameterExt<bool> AuthorizedCallControlInSidebar
        {
            get { return _authorizedCallControlInSidebar; }
            set
            {
                _authorizedCallControlInSidebar = value;
                RaisePropertyChanged("AuthorizedCallControlInSidebar");
            }
        }

        public CMiniParameterExt<bool> AuthorizedChangeAvatar
        {
            get { return _authorizedChangeAvatar; }
            set
            {
                _authorizedChangeAvatar = value;
                RaisePropertyChanged("AuthorizedChangeAvatar");
            }
        }

        public CMiniParameterExt<bool> AuthorizedCreateProfil
        {
            get { return _authorizedCreateProfil; }
            set
            {
                _authorizedCreateProfil = value;
                RaisePropertyChanged("AuthorizedCreateProfil");
            }
        }

        public CMiniParameterExt<bool> AuthorizedCurrentDevice
        {
            get { return _authorizedCurrentDevice; }
            set
            {
                _authorizedCurrentDevice = value;
                RaisePropertyChanged("AuthorizedCurrentDevice");
            }
        }

        public CMiniParameterExt<bool> AuthorizedCustomMessagePresences
        {
            get { return _authorizedCustomMessagePresences; }
            set
            {
                _authorizedCustomMessagePresences = value;
                RaisePropertyChanged("AuthorizedCustomMessagePresences");
            }
        }

        public CMiniParameterExt<bool> AuthorizedEmailNotification
        {
            get { return _authorizedEmailNotification; }
            set
            {
                _authorizedEmailNotification = value;
                RaisePropertyChanged("AuthorizedEmailNotification");
            }
        }

        public CMiniParameterExt<bool> AuthorizedExternalChat
        {
            get { return _authorizedExternalChat; }
            set
            {
                _authorizedExternalChat = value;
                RaisePropertyChanged("AuthorizedExternalChat");
            }
        }

        /// <summary>
        /// One of four forward-origin flags. This one, All, External and Internal are independent,
        /// and nothing here derives All from the other two or resets them when it changes.
        /// </summary>
        public CMiniParameterExt<bool> AuthorizedForwardOrigin
        {
            get { return _authorizedForwardOrigin; }
            set
            {
                _authorizedForwardOrigin = value;
                RaisePropertyChanged("AuthorizedForwardOrigin");
            }
        }

        /// <summary>
        /// Setting this to true does not set AuthorizedForwardOriginExternal or
        /// AuthorizedForwardOriginInternal. Each needs its own assignment.
        /// </summary>
        public CMiniParameterExt<bool> AuthorizedForwardOriginAll
        {
            get { return _authorizedForwardOriginAll; }
            set
            {
                _authorizedForwardOriginAll = value;
                RaisePropertyChanged("AuthorizedForwardOriginAll");
            }
        }

        public CMiniParameterExt<bool> AuthorizedForwardOriginExternal
        {
            get { return _authorizedForwardOriginExternal; }
            set
            {
                _authorizedForwardOriginExternal = value;
                RaisePropertyChanged("AuthorizedForwardOriginExternal");
            }
        }

        public CMiniParameterExt<bool> AuthorizedForwardOriginInternal
        {
            get { return _authorizedForwardOriginInternal; }
            set
            {
                _authorizedForwardOriginInternal = value;
                RaisePropertyChanged("AuthorizedForwardOriginInternal");
            }
        }

        /// <summary>
        /// The change name repeats the property's spelling exactly, "Asbsent" included, so a
        /// binding must use that same spelling.
        /// </summary>
        public CMiniParameterExt<bool> AuthorizedForwardPresenceAsbsent
        {
            get { return _authorizedForwardPresenceAsbsent; }
            set
            {
                _authorizedForwardPresenceAsbsent = value;
                RaisePropertyChanged("AuthorizedForwardPresenceAsbsent");
            }
        }

        /// <summary>
        /// The forward-presence flags (Absent, Busy, Calendar, Offline, Online) are five unrelated
        /// fields. Any combination of true and false can be stored.
        /// </summary>
        public CMiniParameterExt<bool> AuthorizedForwardPresenceBusy
        {
            get { return _authorizedForwardPresenceBusy; }
            set
            {
                _authorizedForwardPresenceBusy = value;
                RaisePropertyChanged("AuthorizedForwardPresenceBusy");
            }
        }

        public CMiniParameterExt<bool> AuthorizedForwardPresenceCalendar
        {
            get { return _authorizedForwardPresenceCalendar; }
            set
            {
                _authorizedForwardPresenceCalendar = value;
                RaisePropertyChanged("AuthorizedForwardPresenceCalendar");
            }
        }

        public CMiniParameterExt<bool> AuthorizedForwardPresenceOffline
        {
            get { return _authorizedForwardPresenceOffline; }
            set
            {
                _authorizedForwardPresenceOffline = value;
                RaisePropertyChanged("AuthorizedForwardPresenceOffline");
            }
        }

        public CMiniParameterExt<bool> AuthorizedForwardPresenceOnline
        {
            get { return _authorizedForwardPresenceOnline; }
            set
            {
                _authorizedForwardPresenceOnline = value;
                RaisePropertyChanged("AuthorizedForwardPresenceOnline");
            }
        }

        /// <summary>
        /// Like AuthorizedForwardTypeImmediate and AuthorizedForwardTypeNoAnswer, this is a
        /// separate flag; all three can be true at once.
        /// </summary>
        public CMiniParameterExt<bool> AuthorizedForwardTypeBusy
        {
            get { return _authorizedForwardTypeBusy; }
            set
            {
                _authorizedForwardTypeBusy = value;
                RaisePropertyChanged("AuthorizedForwardTypeBusy");
            }
        }

        public CMiniParameterExt<bool> AuthorizedForwardTypeImmediate
        {
            get { return _authorizedForwardTypeImmediate; }
            set
            {
                _authorizedForwardTypeImmediate = value;
                RaisePropertyChanged("AuthorizedForwardTypeImmediate");
            }
        }

        public CMiniParameterExt<bool> AuthorizedForwardTypeNoAnswer
        {
            get { return _authorizedForwardTypeNoAnswer; }
            set
            {
                _authorizedForwardTypeNoAnswer = value;
                RaisePropertyChanged("AuthorizedForwardTypeNoAnswer");
            }
        }

        public CMiniParameterExt<bool> AuthorizedInfocard
        {
            get { return _authorizedInfocard; }
            set
            {
                _authorizedInfocard = value;
                RaisePropertyChanged("AuthorizedInfocard");
            }
        }

        public CMiniParameterExt<bool> AuthorizedMultiChat
        {
            get { return _authorizedMultiChat; }
            set
            {
                _authorizedMultiChat = value;
                RaisePropertyChanged("AuthorizedMultiChat");
            }
        }

        /// <summary>
        /// Stored apart from AuthorizedCurrentDevice. Nothing here requires that flag to be true
        /// when this one is.
        /// </summary>
        public CMiniParameterExt<bool> AuthorizedOnlyInterneCurrentDevice
        {
            get { return _authorizedOnlyInterneCurrentDevice; }
            set
            {
                _authorizedOnlyInterneCurrentDevice = value;
                RaisePropertyChanged("AuthorizedOnlyInterneCurrentDevice");
            }
        }

        public CMiniParameterExt<bool> AuthorizedPhoneSupervisionPresences
        {
            get { return _authorizedPhoneSupervisionPresences; }
            set
            {
                _authorizedPhoneSupervisionPresences = value;
                RaisePropertyChanged("AuthorizedPhoneSupervisionPresences");
            }
        }

        public CMiniParameterExt<bool> AuthorizedRulesDisplayNumber
        {
            get { return _authorizedRulesDisplayNumber; }
            set
            {
                _authorizedRulesDisplayNumber = value;
                RaisePropertyChanged("AuthorizedRulesDisplayNumber");
            }
        }

        public CMiniParameterExt<bool> AuthorizedSaveChat
        {
            get { return _authorizedSaveChat; }
            set
            {
                _authorizedSaveChat = value;
                RaisePropertyChanged("AuthorizedSaveChat");
            }
        }

        /// <summary>
        /// Only records the preference; nothing in this class registers or removes anything at
        /// startup.
        /// </summary>
        public CMiniParameterExt<bool> AutoRunWindowsStartup
        {
            get { return _autoRunWindowsStartup; }
            set
            {
                _autoRunWindowsStartup = value;
                RaisePropertyChanged("AutoRunWindowsStartup");
            }
        }

        /// <summary>
        /// Distinct from AuthorizedAutoStart, so storing true here does not check that flag.
        /// </summary>
        public CMiniParameterExt<bool> AutoStart
        {
            get { return _autoStart; }
            set
            {
                _autoStart = value;
                RaisePropertyChanged("AutoStart");
            }
        }

        /// <summary>
        /// A string wrapper; any list structure inside the text is left for readers to parse.
        /// </summary>
        public CMiniParameterExt<string> CallQueues
        {
            get { return _callQueues; }
            set
            {
                _callQueues = value;
                RaisePropertyChanged("CallQueues");
            }
        }

        /// <summary>
        /// Another file identifier stored as text, like IncomingCallFileId, AddMessageInChatFileId
        /// and NotificationFileId.
        /// </summary>
        public CMiniParameterExt<string> CallingQueueFileId
        {
            get { return _callingQueueFileId; }
            set
            {
                _callingQueueFileId = value;
                RaisePropertyChanged("CallingQueueFileId");
            }
        }

        /// <summary>
        /// Independent of CheckMultiConnection. Each has its own field and raises its own name.
        /// </summary>
        public CMiniParameterExt<bool> CanContinueMultiConnection
        {
            get { return _canContinueMultiConnection; }
            set
            {
                _canContinueMultiConnection = value;
                RaisePropertyChanged("CanContinueMultiConnection");
            }
        }

        public CMiniParameterExt<bool> CanDeleteCallLog
        {
            get { return _canDeleteCallLog; }
            set
            {
                _canDeleteCallLog = value;
                RaisePropertyChanged("CanDeleteCallLog");
            }
        }

        /// <summary>
        /// Setting this does not reset CanContinueMultiConnection.
        /// </summary>
        public CMiniParameterExt<bool> CheckMultiConnection
        {
            get { return _checkMultiConnection; }
            set
            {
                _checkMultiConnection = value;
                RaisePropertyChanged("CheckMultiConnection");
            }
        }

        public CMiniParameterExt<string> CollaborationInfos
        {
            get { return _collaborationInfos; }
            set
            {
                _collaborationInfos = value;
                RaisePropertyChanged("CollaborationInfos");
            }
        }

        public CMiniParameterExt<bool> ConfigureYealinkWithAny
        {
            get { return _configureYealinkWithAny; }
            set
            {
                _configureYealinkWithAny = value;
                RaisePropertyChanged("ConfigureYealinkWithAny");
            }
        }

        /// <summary>
        /// Despite the plural name this is a single string wrapper, not a collection, so item-level
        /// changes cannot be observed here.
        /// </summary>
        public CMiniParameterExt<string> Contacts
        {
            get { return _contacts; }
            set
            {
                _contacts = value;
                RaisePropertyChanged("Contacts");
            }
        }

        /// <summary>
        /// Enum-typed wrapper. The setter does not inspect the wrapped EShareType value, so
        /// whatever value it carries is stored.
        /// </summary>
        public CMiniParameterExt<EShareType> DefaultShareType
        {
            get { return _defaultShareType; }
            set
            {
                _defaultShareType = value;
                RaisePropertyChanged("DefaultShareType");
            }
        }

        /// <summary>
        /// Integer wrapper with no bounds applied. A zero or negative count is accepted.
        /// </summary>
        public CMiniParameterExt<int> DefaultSoftphoneCCoNumber
        {
            get { return _defaultSoftphoneCCoNumber; }
            set
            {
                _defaultSoftphoneCCoNumber = value;
                RaisePropertyChanged("DefaultSoftphoneCCoNumber");
            }
        }

        /// <summary>
        /// Colours are held as strings here, like EstablishedCallColor and VipColor. Nothing parses
        /// them on assignment, so an invalid colour text only fails where it is converted.
        /// </summary>
        public CMiniParameterExt<string> DeliveredCallColor
        {
            get { return _deliveredCallColor; }
            set
            {
                _deliveredCallColor = value;
                RaisePropertyChanged("DeliveredCallColor");
            }
        }

        /// <summary>
        /// Separate from EnableDisconnectForwardNumber, so storing a number here does not switch
        /// that flag on.
        /// </summary>
        public CMiniParameterExt<string> DisconnectForwardNumber
        {
            get { return _disconnectForwardNumber; }
            set
            {
                _disconnectForwardNumber = value;
                RaisePropertyChanged("DisconnectForwardNumber");
            }
        }

        /// <summary>
        /// A bool wrapper announced under its exact name, including the capitals at the end.
        /// </summary>
        public CMiniParameterExt<bool> DisplayAlertToCloseTWS
        {
            get { return _displayAlertToCloseTWS; }
            set
            {
                _displayAlertToCloseTWS = value;
                RaisePropertyChanged("DisplayAlertToCloseTWS");
            }
        }

        /// <summary>
        /// Paired in name with AuthorizedCallControlInSidebar, but stored apart. This class does
        /// not force it to false when that flag is false.
        /// </summary>
        public CMiniParameterExt<bool> DisplayCallControlInSidebar
        {
            get { return _displayCallControlInSidebar; }
            set
            {
                _displayCallControlInSidebar = value;
                RaisePropertyChanged("DisplayCallControlInSidebar");
            }
        }

        /// <summary>
        /// String-typed, unlike the bool Display flags around it, so its content needs parsing by
        /// whoever reads it.
        /// </summary>
        public CMiniParameterExt<string> DisplayCallQueues
        {
            get { return _displayCallQueues; }
            set
            {
                _displayCallQueues = value;
                RaisePropertyChanged("DisplayCallQueues");
            }
        }

        public CMiniParameterExt<bool> DisplayCircleAvatar
        {
            get { return _displayCircleAvatar; }
            set
            {
                _displayCircleAvatar = value;
                RaisePropertyChanged("DisplayCircleAvatar");
            }
        }

        /// <summary>
        /// A string wrapper, while DisplayContactPanelOnCall just below is a bool. Don't treat the
        /// two as the same kind of setting.
        /// </summary>
        public CMiniParameterExt<string> DisplayContactInCall
        {
            get { return _displayContactInCall; }
            set
            {
                _displayContactInCall = value;
                RaisePropertyChanged("DisplayContactInCall");
            }
        }

        public CMiniParameterExt<bool> DisplayContactPanelOnCall
        {
            get { return _displayContactPanelOnCall; }
            set
            {
                _displayContactPanelOnCall = value;
                RaisePropertyChanged("DisplayContactPanelOnCall");
            }
        }

        /// <summary>
        /// Kept separately from DisplayContactInCall. The event name ends in "Queue", which
        /// listeners must match.
        /// </summary>
        public CMiniParameterExt<string> DisplayContactInCallQueue
        {
            get { return _displayContactInCallQueue; }
            set
            {
                _displayContactInCallQueue = value;
                RaisePropertyChanged("DisplayContactInCallQueue");
            }
        }

        public CMiniParameterExt<bool> DisplayContactsInCompactMode
        {
            get { return _displayContactsInCompactMode; }
            set
            {
                _displayContactsInCompactMode = value;
                RaisePropertyChanged("DisplayContactsInCompactMode");
            }
        }

        /// <summary>
        /// Text stored without interpretation. Changes raise only "DisplayCustomsInfosQueues".
        /// </summary>
        public CMiniParameterExt<string> DisplayCustomsInfosQueues
        {
            get { return _displayCustomsInfosQueues; }
            set
            {
                _displayCustomsInfosQueues = value;
                RaisePropertyChanged("DisplayCustomsInfosQueues");
            }
        }

        public CMiniParameterExt<string> DisplayExternalCallQueues
        {
            get { return _displayExternalCallQueues; }
            set
            {
                _displayExternalCallQueues = value;
                RaisePropertyChanged("DisplayExternalCallQueues");
            }
        }

        /// <summary>
        /// Independent bool wrapper with the usual unconditional notification.
        /// </summary>
        public CMiniParameterExt<bool> DisplayItsOwnContact
        {
            get { return _displayItsOwnContact; }
            set
            {
                _displayItsOwnContact = value;
                RaisePropertyChanged("DisplayItsOwnContact");
            }
        }

        public CMiniParameterExt<bool> DisplayLists
        {
            get { return _displayLists; }
            set
            {
                _displayLists = value;
                RaisePropertyChanged("DisplayLists");
            }
        }

        /// <summary>
        /// Stored apart from DisplayLists and from the sort settings further down.
        /// </summary>
        public CMiniParameterExt<bool> DisplayOfflineContactsInSeparateList
        {
            get { return _displayOfflineContactsInSeparateList; }
            set
            {
                _displayOfflineContactsInSeparateList = value;
                RaisePropertyChanged("DisplayOfflineContactsInSeparateList");
            }
        }

        public CMiniParameterExt<bool> DisplayPresenceTime
        {
            get { return _displayPresenceTime; }
            set
            {
                _displayPresenceTime = value;
                RaisePropertyChanged("DisplayPresenceTime");
            }
        }

        public CMiniParameterExt<bool> DisplaySettings
        {
            get { return _displaySettings; }
            set
            {
                _displaySettings = value;
                RaisePropertyChanged("DisplaySettings");
            }
        }

        public CMiniParameterExt<bool> DisplaySimpleRules
        {
            get { return _displaySimpleRules; }
            set
            {
                _displaySimpleRules = value;
                RaisePropertyChanged("DisplaySimpleRules");
            }
        }

        /// <summary>
        /// Does not affect StartPlugin or any Plugin_ setting. Each is its own field.
        /// </summary>
        public CMiniParameterExt<bool> DownloadPlugin
        {
            get { return _downloadPlugin; }
            set
            {
                _downloadPlugin = value;
                RaisePropertyChanged("DownloadPlugin");
            }
        }

        public CMiniParameterExt<bool> EnableClipboardInCallNumber
        {
            get { return _enableClipboardInCallNumber; }
            set
            {
                _enableClipboardInCallNumber = value;
                RaisePropertyChanged("EnableClipboardInCallNumber");
            }
        }

        /// <summary>
        /// Enabling this does not fill DisconnectForwardNumber, which has to be assigned
        /// separately.
        /// </summary>
        public CMiniParameterExt<bool> EnableDisconnectForwardNumber
        {
            get { return _enableDisconnectForwardNumber; }
            set
            {
                _enableDisconnectForwardNumber = value;
                RaisePropertyChanged("EnableDisconnectForwardNumber");
            }
        }

        /// <summary>
        /// Separate from FolderSaveFileInCallNumber. Nothing here checks that a folder is set when
        /// this flag is true.
        /// </summary>
        public CMiniParameterExt<bool> EnableSaveFileInCallNumber
        {
            get { return _enableSaveFileInCallNumber; }
            set
            {
                _enableSaveFileInCallNumber = value;
                RaisePropertyChanged("EnableSaveFileInCallNumber");
            }
        }

        public CMiniParameterExt<bool> EnableVideoSoftphoneUseCtiMode
        {
            get { return _enableVideoSoftphoneUseCtiMode; }
            set
            {
                _enableVideoSoftphoneUseCtiMode = value;
                RaisePropertyChanged("EnableVideoSoftphoneUseCtiMode");
            }
        }

        public CMiniParameterExt<bool> EnabledDoubleClick
        {
            get { return _enabledDoubleClick; }
            set
            {
                _enabledDoubleClick = value;
                RaisePropertyChanged("EnabledDoubleClick");
            }
        }

        /// <summary>
        /// Independent of AuthorizedInfocard. Both can hold any combination of values.
        /// </summary>
        public CMiniParameterExt<bool> EnabledInfocard
        {
            get { return _enabledInfocard; }
            set
            {
                _enabledInfocard = value;
                RaisePropertyChanged("EnabledInfocard");
            }
        }

        /// <summary>
        /// Unrelated in storage to NotificationPresences, the string setting further down.
        /// </summary>
        public CMiniParameterExt<bool> EnabledNotificationPresences
        {
            get { return _enabledNotificationPresences; }
            set
            {
                _enabledNotificationPresences = value;
                RaisePropertyChanged("EnabledNotificationPresences");
            }
        }

        public CMiniParameterExt<bool> EnabledUserSync
        {
            get { return _enabledUserSync; }
            set
            {
                _enabledUserSync = value;
                RaisePropertyChanged("EnabledUserSync");
            }
        }

        public CMiniParameterExt<string> EstablishedCallColor
        {
            get { return _establishedCallColor; }
            set
            {
                _establishedCallColor = value;
                RaisePropertyChanged("EstablishedCallColor");
            }
        }

        /// <summary>
        /// The underscore in the name also appears in the change name, so a binding must include
        /// it.
        /// </summary>
        public CMiniParameterExt<bool> Event_TCPFlexDelimiter
        {
            get { return _event_TCPFlexDelimiter; }
            set
            {
                _event_TCPFlexDelimiter = value;
                RaisePropertyChanged("Event_TCPFlexDelimiter");
            }
        }

        /// <summary>
        /// An integer port with no range check. For example, 70000, which lies outside the 0 to
        /// 65535 TCP port range, is stored and announced without complaint.
        /// </summary>
        public CMiniParameterExt<int> EventServerPort
        {
            get { return _eventServerPort; }
            set
            {
                _eventServerPort = value;
                RaisePropertyChanged("EventServerPort");
            }
        }

        /// <summary>
        /// Folder path kept as text, with no check that the folder exists.
        /// </summary>
        public CMiniParameterExt<string> FolderSaveFileInCallNumber
        {
            get { return _folderSaveFileInCallNumber; }
            set
            {
                _folderSaveFileInCallNumber = value;
                RaisePropertyChanged("FolderSaveFileInCallNumber");
            }
        }

        /// <summary>
        /// Wraps an EDisplayContact value. Note the plural name when binding: the event carries
        /// "GlobalContactDisplays".
        /// </summary>
        public CMiniParameterExt<EDisplayContact> GlobalContactDisplays
        {
            get { return _globalContactDisplays; }
            set
            {
                _globalContactDisplays = value;
                RaisePropertyChanged("GlobalContactDisplays");
            }
        }

        public CMiniParameterExt<string> HeldEffect
        {
            get { return _heldEffect; }
            set
            {
                _heldEffect = value;
                RaisePropertyChanged("HeldEffect");
            }
        }

        /// <summary>
        /// Stored apart from IsActiveHotKeyExe and AuthorizeHotKeysExe. Setting a value here does
        /// not activate either flag.
        /// </summary>
        public CMiniParameterExt<string> HotKeyExe
        {
            get { return _hotKeyExe; }
            set
            {
                _hotKeyExe = value;
                RaisePropertyChanged("HotKeyExe");
            }
        }

        /// <summary>
        /// Not linked to ShortCuts or ShortcutKeys further down. The three are separate settings.
        /// </summary>
        public CMiniParameterExt<string> HotKeysCall
        {
            get { return _hotKeysCall; }
            set
            {
                _hotKeysCall = value;
                RaisePropertyChanged("HotKeysCall");
            }
        }

        /// <summary>
        /// A string wrapper. Whatever duration or format it carries is not converted here.
        /// </summary>
        public CMiniParameterExt<string> Inactivity
        {
            get { return _inactivity; }
            set
            {
                _inactivity = value;
                RaisePropertyChanged("Inactivity");
            }
        }

        public CMiniParameterExt<string> IncomingCallFileId
        {
            get { return _incomingCallFileId; }
            set
            {
                _incomingCallFileId = value;
                RaisePropertyChanged("IncomingCallFileId");
            }
        }

        /// <summary>
        /// The IsActivateRC flags and the IsDisplayRC flags that follow are six independent bools.
        /// None is derived from another.
        /// </summary>
        public CMiniParameterExt<bool> IsActivateRCOnAnswerCall
        {
            get { return _isActivateRCOnAnswerCall; }
            set
            {
                _isActivateRCOnAnswerCall = value;
                RaisePropertyChanged("IsActivateRCOnAnswerCall");
            }
        }

        public CMiniParameterExt<bool> IsActivateRCOnDragAndDrop
        {
            get { return _isActivateRCOnDragAndDrop; }
            set
            {
                _isActivateRCOnDragAndDrop = value;
                RaisePropertyChanged("IsActivateRCOnDragAndDrop");
            }
        }

        public CMiniParameterExt<bool> IsActivateRCOnOutgoingCall
        {
            get { return _isActivateRCOnOutgoingCall; }
            set
            {
                _isActivateRCOnOutgoingCall = value;
                RaisePropertyChanged("IsActivateRCOnOutgoingCall");
            }
        }

        /// <summary>
        /// Only a flag. The command it refers to is held separately in HotKeyExe.
        /// </summary>
        public CMiniParameterExt<bool> IsActiveHotKeyExe
        {
            get { return _isActiveHotKeyExe; }
            set
            {
                _isActiveHotKeyExe = value;
                RaisePropertyChanged("IsActiveHotKeyExe");
            }
        }

        public CMiniParameterExt<bool> IsAlreadySnomConfig
        {
            get { return _isAlreadySnomConfig; }
            set
            {
                _isAlreadySnomConfig = value;
                RaisePropertyChanged("IsAlreadySnomConfig");
            }
        }

        public CMiniParameterExt<bool> IsAlreadyYealinkConfig
        {
            get { return _isAlreadyYealinkConfig; }
            set
            {
                _isAlreadyYealinkConfig = value;
                RaisePropertyChanged("IsAlreadyYealinkConfig");
            }
        }

        /// <summary>
        /// Separate from ShareCalendarPresence and AuthorizedCalendarPresences.
        /// </summary>
        public CMiniParameterExt<bool> IsCalendarPresence
        {
            get { return _isCalendarPresence; }
            set
            {
                _isCalendarPresence = value;
                RaisePropertyChanged("IsCalendarPresence");
            }
        }

        /// <summary>
        /// Independent of IsVoipCallVideo. Storing false here does not clear that flag.
        /// </summary>
        public CMiniParameterExt<bool> IsCallVoip
        {
            get { return _isCallVoip; }
            set
            {
                _isCallVoip = value;
                RaisePropertyChanged("IsCallVoip");
            }
        }

        public CMiniParameterExt<bool> IsDisplayRCOnAnswerCall
        {
            get { return _isDisplayRCOnAnswerCall; }
            set
            {
                _isDisplayRCOnAnswerCall = value;
                RaisePropertyChanged("IsDisplayRCOnAnswerCall");
            }
        }

        public CMiniParameterExt<bool> IsDisplayRCOnDragAndDrop
        {
            get { return _isDisplayRCOnDragAndDrop; }
            set
            {
                _isDisplayRCOnDragAndDrop = value;
                RaisePropertyChanged("IsDisplayRCOnDragAndDrop");
            }
        }

        public CMiniParameterExt<bool> IsDisplayRCOnOutgoingCall
        {
            get { return _isDisplayRCOnOutgoingCall; }
            set
            {
                _isDisplayRCOnOutgoingCall = value;
                RaisePropertyChanged("IsDisplayRCOnOutgoingCall");
            }
        }

        /// <summary>
        /// A plain bool wrapper. The name order it describes is not applied anywhere in this class.
        /// </summary>
        public CMiniParameterExt<bool> IsLastNameFirst
        {
            get { return _isLastNameFirst; }
            set
            {
                _isLastNameFirst = value;
                RaisePropertyChanged("IsLastNameFirst");
            }
        }

        public CMiniParameterExt<bool> IsOverrideRule
        {
            get { return _isOverrideRule; }
            set
            {
                _isOverrideRule = value;
                RaisePropertyChanged("IsOverrideRule");
            }
        }

        public CMiniParameterExt<bool> IsTWSPresence
        {
            get { return _isTWSPresence; }
            set
            {
                _isTWSPresence = value;
                RaisePropertyChanged("IsTWSPresence");
            }
        }

        /// <summary>
        /// Separate from ShareTelephonyPresence further down.
        /// </summary>
        public CMiniParameterExt<bool> IsTelephonyPresence
        {
            get { return _isTelephonyPresence; }
            set
            {
                _isTelephonyPresence = value;
                RaisePropertyChanged("IsTelephonyPresence");
            }
        }

        public CMiniParameterExt<bool> IsVoipCallVideo
        {
            get { return _isVoipCallVideo; }
            set
            {
                _isVoipCallVideo = value;
                RaisePropertyChanged("IsVoipCallVideo");
            }
        }

        /// <summary>
        /// The level is held as text, not as an enum, so no set of allowed levels is enforced on
        /// assignment.
        /// </summary>
        public CMiniParameterExt<string> LevelTrace
        {
            get { return _levelTrace; }
            set
            {
                _levelTrace = value;
                RaisePropertyChanged("LevelTrace");
            }
        }

        public CMiniParameterExt<string> LinkAlerter
        {
            get { return _linkAlerter; }
            set
            {
                _linkAlerter = value;
                RaisePropertyChanged("LinkAlerter");
            }
        }

        /// <summary>
        /// Independent of LogNetworkActive. Both can be true at the same time.
        /// </summary>
        public CMiniParameterExt<bool> LogFileActive
        {
            get { return _logFileActive; }
            set
            {
                _logFileActive = value;
                RaisePropertyChanged("LogFileActive");
            }
        }

        public CMiniParameterExt<bool> LogNetworkActive
        {
            get { return _logNetworkActive; }
            set
            {
                _logNetworkActive = value;
                RaisePropertyChanged("LogNetworkActive");
            }
        }

        /// <summary>
        /// Address kept as a string and not parsed or resolved when set.
        /// </summary>
        public CMiniParameterExt<string> LogNetworkIP
        {
            get { return _logNetworkIP; }
            set
            {
                _logNetworkIP = value;
                RaisePropertyChanged("LogNetworkIP");
            }
        }

        /// <summary>
        /// Text here, whereas EventServerPort is an int. Readers of this value have to convert it
        /// and deal with non-numeric content.
        /// </summary>
        public CMiniParameterExt<string> LogNetworkPort
        {
            get { return _logNetworkPort; }
            set
            {
                _logNetworkPort = value;
                RaisePropertyChanged("LogNetworkPort");
            }
        }

        /// <summary>
        /// Stored apart from LoopCallQueueWaitingBlankInMs, so turning looping off leaves that
        /// interval as it was.
        /// </summary>
        public CMiniParameterExt<bool> LoopCallQueueSound
        {
            get { return _loopCallQueueSound; }
            set
            {
                _loopCallQueueSound = value;
                RaisePropertyChanged("LoopCallQueueSound");
            }
        }

        public CMiniParameterExt<bool> LoopIncomingCallSound
        {
            get { return _loopIncomingCallSound; }
            set
            {
                _loopIncomingCallSound = value;
                RaisePropertyChanged("LoopIncomingCallSound");
            }
        }

        /// <summary>
        /// A plain int that nothing here converts or bounds. Zero or negative values are accepted.
        /// </summary>
        public CMiniParameterExt<int> LoopIncomingCallWaitingBlankInMs
        {
            get { return _loopIncomingCallWaitingBlankInMs; }
            set
            {
                _loopIncomingCallWaitingBlankInMs = value;
                RaisePropertyChanged("LoopIncomingCallWaitingBlankInMs");
            }
        }

        /// <summary>
        /// Stored apart from LoopIncomingCallWaitingBlankInMs. There is no outgoing-sound flag in
        /// this class alongside it.
        /// </summary>
        public CMiniParameterExt<int> LoopOutgoingCallWaitingBlankInMs
        {
            get { return _loopOutgoingCallWaitingBlankInMs; }
            set
            {
                _loopOutgoingCallWaitingBlankInMs = value;
                RaisePropertyChanged("LoopOutgoingCallWaitingBlankInMs");
            }
        }

        /// <summary>
        /// Third of the waiting intervals. All three are independent ints with their own change
        /// names.
        /// </summary>
        public CMiniParameterExt<int> LoopCallQueueWaitingBlankInMs
        {
            get { return _loopCallQueueWaitingBlankInMs; }
            set
            {
                _loopCallQueueWaitingBlankInMs = value;
                RaisePropertyChanged("LoopCallQueueWaitingBlankInMs");
            }
        }

        public CMiniParameterExt<bool> MakeCallFromMobile
        {
            get { return _makeCallFromMobile; }
            set
            {
                _makeCallFromMobile = value;
                RaisePropertyChanged("MakeCallFromMobile");
            }
        }

        /// <summary>
        /// Service address as text, not validated on assignment.
        /// </summary>
        public CMiniParameterExt<string> MapServiceUrl
        {
            get { return _mapServiceUrl; }
            set
            {
                _mapServiceUrl = value;
                RaisePropertyChanged("MapServiceUrl");
            }
        }

        /// <summary>
        /// A string wrapper rather than an int, so comparing it with UseVideoBandwidth means
        /// parsing both first.
        /// </summary>
        public CMiniParameterExt<string> MaxVideoBandwidth
        {
            get { return _maxVideoBandwidth; }
            set
            {
                _maxVideoBandwidth = value;
                RaisePropertyChanged("MaxVideoBandwidth");
            }
        }

        /// <summary>
        /// Independent of NotificationNoAnswerCall. Setting this to true does not turn that one on.
        /// </summary>
        public CMiniParameterExt<bool> NotificationNoAnsExternalOnly
        {
            get { return _notificationNoAnsExternalOnly; }
            set
            {
                _notificationNoAnsExternalOnly = value;
                RaisePropertyChanged("NotificationNoAnsExternalOnly");
            }
        }

        public CMiniParameterExt<bool> NotificationNoAnswerCall
        {
            get { return _notificationNoAnswerCall; }
            set
            {
                _notificationNoAnswerCall = value;
                RaisePropertyChanged("NotificationNoAnswerCall");
            }
        }

        /// <summary>
        /// String-typed, unlike the bool EnabledNotificationPresences. The two are stored
        /// separately.
        /// </summary>
        public CMiniParameterExt<string> NotificationPresences
        {
            get { return _notificationPresences; }
            set
            {
                _notificationPresences = value;
                RaisePropertyChanged("NotificationPresences");
            }
        }

        public CMiniParameterExt<bool> NotificationVoiceMail
        {
            get { return _notificationVoiceMail; }
            set
            {
                _notificationVoiceMail = value;
                RaisePropertyChanged("NotificationVoiceMail");
            }
        }

        /// <summary>
        /// Separate from DisplayAlerter and the other alerter display flags near the end.
        /// </summary>
        public CMiniParameterExt<bool> OpenAlerterToIncomingCall
        {
            get { return _openAlerterToIncomingCall; }
            set
            {
                _openAlerterToIncomingCall = value;
                RaisePropertyChanged("OpenAlerterToIncomingCall");
            }
        }

        public CMiniParameterExt<bool> PlayerControl
        {
            get { return _playerControl; }
            set
            {
                _playerControl = value;
                RaisePropertyChanged("PlayerControl");
            }
        }

        /// <summary>
        /// Integer wrapper with no unit conversion or lower bound applied here.
        /// </summary>
        public CMiniParameterExt<int> PluginActionCacheTimeout
        {
            get { return _pluginActionCacheTimeout; }
            set
            {
                _pluginActionCacheTimeout = value;
                RaisePropertyChanged("PluginActionCacheTimeout");
            }
        }

        /// <summary>
        /// The Plugin_ settings are four independent fields; this flag does not gate the others
        /// within this class.
        /// </summary>
        public CMiniParameterExt<bool> Plugin_AutoAnswer
        {
            get { return _plugin_AutoAnswer; }
            set
            {
                _plugin_AutoAnswer = value;
                RaisePropertyChanged("Plugin_AutoAnswer");
            }
        }

        /// <summary>
        /// An int delay stored as given. Zero or negative values are not rejected.
        /// </summary>
        public CMiniParameterExt<int> Plugin_AutoAnswerDelay
        {
            get { return _plugin_AutoAnswerDelay; }
            set
            {
                _plugin_AutoAnswerDelay = value;
                RaisePropertyChanged("Plugin_AutoAnswerDelay");
            }
        }

        public CMiniParameterExt<bool> Plugin_AutoAnswerEnableRing
        {
            get { return _plugin_AutoAnswerEnableRing; }
            set
            {
                _plugin_AutoAnswerEnableRing = value;
                RaisePropertyChanged("Plugin_AutoAnswerEnableRing");
            }
        }

        /// <summary>
        /// Unlike its neighbours, this setter goes through Set, so assigning a value equal to the
        /// current one stores nothing and raises no event.
        /// </summary>
        public CMiniParameterExt<string> Plugin_AutoAnswerIncNumber
        {
            get { return _plugin_AutoAnswerIncNumber; }
            set
            {
                // MvvmLight's Set compares old and new with the default equality comparer for the
                // type. Only when they differ does it assign the field and raise PropertyChanged,
                // taking the name from the calling property.
                Set(ref _plugin_AutoAnswerIncNumber, value);
            }
        }

        public CMiniParameterExt<string> Preferences
        {
            get { return _preferences; }
            set
            {
                _preferences = value;
                RaisePropertyChanged("Preferences");
            }
        }

        /// <summary>
        /// Prefixes are held as one string. Splitting or matching them is left to readers.
        /// </summary>
        public CMiniParameterExt<string> RulesForbiddenPrefixNumber
        {
            get { return _rulesForbiddenPrefixNumber; }
            set
            {
                _rulesForbiddenPrefixNumber = value;
                RaisePropertyChanged("RulesForbiddenPrefixNumber");
            }
        }

        /// <summary>
        /// SaveChatAutomaticaly and SaveChatNever are separate flags, so nothing here stops both
        /// from being true at once.
        /// </summary>
        public CMiniParameterExt<bool> SaveChatAutomaticaly
        {
            get { return _saveChatAutomaticaly; }
            set
            {
                _saveChatAutomaticaly = value;
                RaisePropertyChanged("SaveChatAutomaticaly");
            }
        }

        public CMiniParameterExt<bool> SaveChatNever
        {
            get { return _saveChatNever; }
            set
            {
                _saveChatNever = value;
                RaisePropertyChanged("SaveChatNever");
            }
        }

        /// <summary>
        /// Marked obsolete, so any reference to Scale is flagged when building, with the message
        /// shown. The property still stores and notifies like the others.
        /// </summary>
        [Obsolete("Use 'DaldaLia.ViewModelLocator.UserLocalSettings.ApplicationScale'")]
        public CMiniParameterExt<int> Scale
        {
            get { return _scale; }
            set
            {
                _scale = value;
                RaisePropertyChanged("Scale");
            }
        }

        /// <summary>
        /// Integer wrapper stored without bounds.
        /// </summary>
        public CMiniParameterExt<int> ScreenBorder
        {
            get { return _screenBorder; }
            set
            {
                _screenBorder = value;
                RaisePropertyChanged("ScreenBorder");
            }
        }

        /// <summary>
        /// A plain flag. The search code that reads it is elsewhere.
        /// </summary>
        public CMiniParameterExt<bool> SearchUsingStartWith
        {
            get { return _searchUsingStartWith; }
            set
            {
                _searchUsingStartWith = value;
                RaisePropertyChanged("SearchUsingStartWith");
            }
        }

        /// <summary>
        /// Directories held as a single string, so a list has to be encoded into and parsed out of
        /// the text.
        /// </summary>
        public CMiniParameterExt<string> SelectedDirectoriesAdvancedSearch
        {
            get { return _selectedDirectoriesAdvancedSearch; }
            set
            {
                _selectedDirectoriesAdvancedSearch = value;
                RaisePropertyChanged("SelectedDirectoriesAdvancedSearch");
            }
        }

        /// <summary>
        /// The device selections (headset, microphones, speakers, webcam) are each stored as text.
        /// Nothing here checks that the device is present.
        /// </summary>
        public CMiniParameterExt<string> SelectedHeadset
        {
            get { return _selectedHeadset; }
            set
            {
                _selectedHeadset = value;
                RaisePropertyChanged("SelectedHeadset");
            }
        }

        public CMiniParameterExt<string> SelectedMicrophones
        {
            get { return _selectedMicrophones; }
            set
            {
                _selectedMicrophones = value;
                RaisePropertyChanged("SelectedMicrophones");
            }
        }

        public CMiniParameterExt<string> SelectedSpeakers
        {
            get { return _selectedSpeakers; }
            set
            {
                _selectedSpeakers = value;
                RaisePropertyChanged("SelectedSpeakers");
            }
        }

        /// <summary>
        /// Different from SelectedWebcam on the next property. The two names differ only in the
        /// case of one letter, each raises its own name, and a value set through one is not visible
        /// through the other.
        /// </summary>
        public CMiniParameterExt<string> SelectedWebCam
        {
            get { return _selectedWebCam; }
            set
            {
                _selectedWebCam = value;
                RaisePropertyChanged("SelectedWebCam");
            }
        }

        /// <summary>
        /// Raises "SelectedWebcam" with a lowercase c. Bindings to "SelectedWebCam" do not receive
        /// this event.
        /// </summary>
        public CMiniParameterExt<string> SelectedWebcam
        {
            get { return _selectedWebcam; }
            set
            {
                _selectedWebcam = value;
                RaisePropertyChanged("SelectedWebcam");
            }
        }

        /// <summary>
        /// Stored apart from IsCalendarPresence.
        /// </summary>
        public CMiniParameterExt<bool> ShareCalendarPresence
        {
            get { return _shareCalendarPresence; }
            set
            {
                _shareCalendarPresence = value;
                RaisePropertyChanged("ShareCalendarPresence");
            }
        }

        public CMiniParameterExt<bool> ShareTelephonyPresence
        {
            get { return _shareTelephonyPresence; }
            set
            {
                _shareTelephonyPresence = value;
                RaisePropertyChanged("ShareTelephonyPresence");
            }
        }

        /// <summary>
        /// Distinct from ShortcutKeys, which uses Set and so skips unchanged values; this one
        /// notifies on every assignment.
        /// </summary>
        public CMiniParameterExt<string> ShortCuts
        {
            get { return _shortCuts; }
            set
            {
                _shortCuts = value;
                RaisePropertyChanged("ShortCuts");
            }
        }

        /// <summary>
        /// A string wrapper despite the Show prefix, so it is not a simple on/off flag.
        /// </summary>
        public CMiniParameterExt<string> ShowAlertSupervisionForLists
        {
            get { return _showAlertSupervisionForLists; }
            set
            {
                _showAlertSupervisionForLists = value;
                RaisePropertyChanged("ShowAlertSupervisionForLists");
            }
        }

        public CMiniParameterExt<string> SidebarPreference
        {
            get { return _sidebarPreference; }
            set
            {
                _sidebarPreference = value;
                RaisePropertyChanged("SidebarPreference");
            }
        }

        public CMiniParameterExt<string> SmtpServer
        {
            get { return _smtpServer; }
            set
            {
                _smtpServer = value;
                RaisePropertyChanged("SmtpServer");
            }
        }

        /// <summary>
        /// Version held as text, so comparing versions means parsing it first.
        /// </summary>
        public CMiniParameterExt<string> SnomDeviceVersion
        {
            get { return _snomDeviceVersion; }
            set
            {
                _snomDeviceVersion = value;
                RaisePropertyChanged("SnomDeviceVersion");
            }
        }

        /// <summary>
        /// SortContactsInList and SortContactsLists are two settings with two change names. Code
        /// that sets one and reads the other gets a different value.
        /// </summary>
        public CMiniParameterExt<string> SortContactsInList
        {
            get { return _sortContactsInList; }
            set
            {
                _sortContactsInList = value;
                RaisePropertyChanged("SortContactsInList");
            }
        }

        public CMiniParameterExt<string> SortContactsLists
        {
            get { return _sortContactsLists; }
            set
            {
                _sortContactsLists = value;
                RaisePropertyChanged("SortContactsLists");
            }
        }

        /// <summary>
        /// Independent of DownloadPlugin and the Plugin_ settings.
        /// </summary>
        public CMiniParameterExt<bool> StartPlugin
        {
            get { return _startPlugin; }
            set
            {
                _startPlugin = value;
                RaisePropertyChanged("StartPlugin");
            }
        }

        public CMiniParameterExt<string> TabsView
        {
            get { return _tabsView; }
            set
            {
                _tabsView = value;
                RaisePropertyChanged("TabsView");
            }
        }

        /// <summary>
        /// First of two time/colour settings. Both are strings and are stored independently, so
        /// nothing here keeps them ordered relative to each other.
        /// </summary>
        public CMiniParameterExt<string> TimeColorQueueSupervision1
        {
            get { return _timeColorQueueSupervision1; }
            set
            {
                _timeColorQueueSupervision1 = value;
                RaisePropertyChanged("TimeColorQueueSupervision1");
            }
        }

        public CMiniParameterExt<string> TimeColorQueueSupervision2
        {
            get { return _timeColorQueueSupervision2; }
            set
            {
                _timeColorQueueSupervision2 = value;
                RaisePropertyChanged("TimeColorQueueSupervision2");
            }
        }

        /// <summary>
        /// Separate from AuthorizedAdvancedSearch, and not forced to false when that is false.
        /// </summary>
        public CMiniParameterExt<bool> UseAdvancedSearch
        {
            get { return _useAdvancedSearch; }
            set
            {
                _useAdvancedSearch = value;
                RaisePropertyChanged("UseAdvancedSearch");
            }
        }

        /// <summary>
        /// Text rather than a number. See MaxVideoBandwidth, which is stored the same way.
        /// </summary>
        public CMiniParameterExt<string> UseVideoBandwidth
        {
            get { return _useVideoBandwidth; }
            set
            {
                _useVideoBandwidth = value;
                RaisePropertyChanged("UseVideoBandwidth");
            }
        }

        public CMiniParameterExt<string> VideoFormatRatio
        {
            get { return _videoFormatRatio; }
            set
            {
                _videoFormatRatio = value;
                RaisePropertyChanged("VideoFormatRatio");
            }
        }

        public CMiniParameterExt<string> VipColor
        {
            get { return _vipColor; }
            set
            {
                _vipColor = value;
                RaisePropertyChanged("VipColor");
            }
        }

        /// <summary>
        /// Volumes are kept as strings, so a reader must convert them before doing arithmetic. No
        /// range is enforced here.
        /// </summary>
        public CMiniParameterExt<string> VolHeadSet
        {
            get { return _volHeadSet; }
            set
            {
                _volHeadSet = value;
                RaisePropertyChanged("VolHeadSet");
            }
        }

        public CMiniParameterExt<string> VolMicrophone
        {
            get { return _volMicrophone; }
            set
            {
                _volMicrophone = value;
                RaisePropertyChanged("VolMicrophone");
            }
        }

        public CMiniParameterExt<string> VolSpeaker
        {
            get { return _volSpeaker; }
            set
            {
                _volSpeaker = value;
                RaisePropertyChanged("VolSpeaker");
            }
        }

        /// <summary>
        /// Integer wrapper stored as given, zero included.
        /// </summary>
        public CMiniParameterExt<int> WaitIntervalSearch
        {
            get { return _waitIntervalSearch; }
            set
            {
                _waitIntervalSearch = value;
                RaisePropertyChanged("WaitIntervalSearch");
            }
        }

        /// <summary>
        /// Wraps an EVoiceMailType value. The change name is the all-capitals property name.
        /// </summary>
        public CMiniParameterExt<EVoiceMailType> VOCALMAILTYPE
        {
            get { return _vOCALMAILTYPE; }
            set
            {
                _vOCALMAILTYPE = value;
                RaisePropertyChanged("VOCALMAILTYPE");
            }
        }

        /// <summary>
        /// Lowercase property name. Bindings must use "vmNumber" exactly, as raised below.
        /// </summary>
        public CMiniParameterExt<string> vmNumber
        {
            get { return _vmNumber; }
            set
            {
                _vmNumber = value;
                RaisePropertyChanged("vmNumber");
            }
        }

        /// <summary>
        /// Declared next to its property rather than with the other fields. Like them, it starts at
        /// its type's default.
        /// </summary>
        private CMiniParameterExt<string> _BYPASSFORWARDCODE;

        public CMiniParameterExt<string> BYPASSFORWARDCODE
        {
            get { return _BYPASSFORWARDCODE; }
            set
            {
                _BYPASSFORWARDCODE = value;
                RaisePropertyChanged("BYPASSFORWARDCODE");
            }
        }

        /// <summary>
        /// Separate from AuthorizeIntegrateCallTo and AuthorizeIntergrateCallTo. Each of the three
        /// has its own field.
        /// </summary>
        public CMiniParameterExt<bool> IntegrateCallTo
        {
            get { return _integrateCallTo; }
            set
            {
                _integrateCallTo = value;
                RaisePropertyChanged("IntegrateCallTo");
            }
        }

        /// <summary>
        /// The only setting field with an initializer, so CallQueuesPosition returns a fresh
        /// wrapper, not a default, before any assignment. Field initializers run as part of
        /// construction, before the constructor body.
        /// </summary>
        private CMiniParameterExt<string> _callQueuesPosition = new CMiniParameterExt<string>();

        /// <summary>
        /// Replacing the wrapper notifies as usual. The initial wrapper created by the field
        /// initializer is never announced.
        /// </summary>
        public CMiniParameterExt<string> CallQueuesPosition
        {
            get { return _callQueuesPosition; }
            set
            {
                _callQueuesPosition = value;
                RaisePropertyChanged("CallQueuesPosition");
            }
        }

        /// <summary>
        /// Created on first read rather than at construction, and outside the Instance lock.
        /// </summary>
        private ItemsChangeObservableCollection<CMiniParameterExt<string>> _queueForwardNumbers;
        public ItemsChangeObservableCollection<CMiniParameterExt<string>> QueueForwardNumbers
        {
            // The lazily created collection is not announced with PropertyChanged. If the setter
            // was given null, the next read quietly puts a new empty collection in its place.
            get { if (_queueForwardNumbers == null) { _queueForwardNumbers = new ItemsChangeObservableCollection<CMiniParameterExt<string>>(); } return _queueForwardNumbers; }
            // Only replacing the whole collection passes through here. Adding or removing items
            // goes through the collection itself and raises nothing from this setter.
            set { _queueForwardNumbers = value; RaisePropertyChanged("QueueForwardNumbers"); }
        }

        private ItemsChangeObservableCollection<CMiniParameterExt<string>> _queueOptions;
        public ItemsChangeObservableCollection<CMiniParameterExt<string>> QueueOptions
        {
            // Same lazy creation as QueueForwardNumbers. A read never returns null, even right
            // after null has been assigned.
            get { if (_queueOptions == null) { _queueOptions = new ItemsChangeObservableCollection<CMiniParameterExt<string>>(); } return _queueOptions; }
            // Assigning a new collection notifies under "QueueOptions". Any handlers attached to
            // the old collection stay on the old object.
            set { _queueOptions = value; RaisePropertyChanged("QueueOptions"); }
        }

        //set dynamiquement par l'application
        private CMiniParameterExt<EScreenPosition> _screenPosition;
        /// <summary>
        /// Companion to _screenPosition above. Both are enum-typed wrappers that start at their
        /// default.
        /// </summary>
        private CMiniParameterExt<EScreenDisplay> _screenDisplay;

        /// <summary>
        /// Single-line store-then-notify setter, with no equality check.
        /// </summary>
        public CMiniParameterExt<EScreenPosition> ScreenPosition
        {
            get { return _screenPosition; }
            set { _screenPosition = value; RaisePropertyChanged("ScreenPosition"); }

        }

        /// <summary>
        /// Wraps an EScreenDisplay value and announces "ScreenDisplay" on every assignment.
        /// </summary>
        public CMiniParameterExt<EScreenDisplay> ScreenDisplay
        {
            get { return _screenDisplay; }
            set { _screenDisplay = value; RaisePropertyChanged("ScreenDisplay"); }

        }

        /// <summary>
        /// Backs DisplayAlerter. The field's spelling differs from the property, but the change
        /// name raised is the property name.
        /// </summary>
        private CMiniParameterExt<bool> _dislpayAlerter;
        /// <summary>
        /// Separate from _displayAlerterInCallQueueInactiveWindow on the next line, so each flag
        /// can be set on its own.
        /// </summary>
        private CMiniParameterExt<bool> _displayAlerterInCallQueue;
        private CMiniParameterExt<bool> _displayAlerterInCallQueueInactiveWindow;


        /// <summary>
        /// Raises "DisplayAlerter", matching the property and not the field name, so bindings
        /// follow the property.
        /// </summary>
        public CMiniParameterExt<bool> DisplayAlerter
        {
            get { return _dislpayAlerter; }
            set
            {
                _dislpayAlerter = value;
                RaisePropertyChanged("DisplayAlerter");
            }
        }

        /// <summary>
        /// Setting this does not change DisplayAlerter or the inactive-window variant below.
        /// </summary>
        public CMiniParameterExt<bool> DisplayAlerterInCallQueue
        {
            get { return _displayAlerterInCallQueue; }
            set
            {
                _displayAlerterInCallQueue = value;
                RaisePropertyChanged("DisplayAlerterInCallQueue");
            }
        }
        /// <summary>
        /// The third alerter display flag. Its change name is the full property name.
        /// </summary>
        public CMiniParameterExt<bool> DisplayAlerterInCallQueueInactiveWindow
        {
            get { return _displayAlerterInCallQueueInactiveWindow; }
            set
            {
                _displayAlerterInCallQueueInactiveWindow = value;
                RaisePropertyChanged("DisplayAlerterInCallQueueInactiveWindow");
            }
        }

        /// <summary>
        /// Parameters held as one string, so any structure inside is for readers to parse.
        /// </summary>
        private CMiniParameterExt<string> _statsParameters;
        public CMiniParameterExt<string> StatsParameters
        {
            get { return _statsParameters; }
            set
            {
                _statsParameters = value;
                RaisePropertyChanged("StatsParameters");
            }
        }


        /// <summary>
        /// A method stored as an int, not an enum, so no set of allowed values is enforced.
        /// </summary>
        private CMiniParameterExt<int> _divertMethod;
        public CMiniParameterExt<int> DivertMethod
        {
            get { return _divertMethod; }
            set
            {
                _divertMethod = value;
                RaisePropertyChanged("DivertMethod");
            }
        }

        /// <summary>
        /// Url connexion au TSE
        /// </summary>
        private CMiniParameterExt<string> _remoteServerURL;
        /// <summary>
        /// Address held as text and not parsed or checked when assigned.
        /// </summary>
        public CMiniParameterExt<string> RemoteServerURL
        {
            get { return _remoteServerURL; }
            set
            {
                _remoteServerURL = value;
                RaisePropertyChanged("RemoteServerURL");
            }
        }

        /// <summary>
        /// Separate from RemoteServerURL. Setting one leaves the other untouched.
        /// </summary>
        private CMiniParameterExt<string> _conferenceServerURL;
        public CMiniParameterExt<string> ConferenceServerURL
        {
            get { return _conferenceServerURL; }
            set
            {
                _conferenceServerURL = value;
                RaisePropertyChanged("ConferenceServerURL");
            }
        }

        /// <summary>
        /// Independent bool wrapper with the usual unconditional notification.
        /// </summary>
        private CMiniParameterExt<bool> _usersDirectoryVisible;
        public CMiniParameterExt<bool> UsersDirectoryVisible
        {
            get { return _usersDirectoryVisible; }
            set
            {
                _usersDirectoryVisible = value;
                RaisePropertyChanged("UsersDirectoryVisible");
            }
        }

        /// <summary>
        /// Stored as a plain flag. This class does nothing else when it changes.
        /// </summary>
        private CMiniParameterExt<bool> _canUseSupervisedSoftphone;
        public CMiniParameterExt<bool> CanUseSupervisedSoftphone
        {
            get { return _canUseSupervisedSoftphone; }
            set
            {
                _canUseSupervisedSoftphone = value;
                RaisePropertyChanged("CanUseSupervisedSoftphone");
            }
        }

        /// <summary>
        /// Another string file identifier, stored like IncomingCallFileId and CallingQueueFileId.
        /// </summary>
        private CMiniParameterExt<string> _notificationFileId;

        public CMiniParameterExt<string> NotificationFileId
        {
            get { return _notificationFileId; }
            set
            {
                _notificationFileId = value;
                RaisePropertyChanged("NotificationFileId");
            }
        }

        #endregion

        #region controller settings

        /// <summary>
        /// A method named by string rather than enum. Whatever spelling is assigned is stored
        /// unchecked.
        /// </summary>
        private CMiniParameterExt<string> _defaultDTMFMethod;
        public CMiniParameterExt<string> DefaultDTMFMethod
        {
            get { return _defaultDTMFMethod; }
            set
            {
                _defaultDTMFMethod = value;
                RaisePropertyChanged("DefaultDTMFMethod");
            }
        }

        /// <summary>
        /// Despite the Enable prefix this wraps a string, not a bool, so treat it as text to be
        /// parsed.
        /// </summary>
        private CMiniParameterExt<string> _enableSoftphoneParams;
        public CMiniParameterExt<string> EnableSoftphoneParams
        {
            get { return _enableSoftphoneParams; }
            set
            {
                _enableSoftphoneParams = value;
                RaisePropertyChanged("EnableSoftphoneParams");
            }
        }

        /// <summary>
        /// Separate from IsVoipCallVideo and EnableVideoSoftphoneUseCtiMode. None is derived from
        /// another.
        /// </summary>
        private CMiniParameterExt<bool> _authorizeVideo;
        public CMiniParameterExt<bool> AuthorizeVideo
        {
            get { return _authorizeVideo; }
            set
            {
                _authorizeVideo = value;
                RaisePropertyChanged("AuthorizeVideo");
            }
        }

        private CMiniParameterExt<string> _serverUpdateUrl;
        /// <summary>
        /// Renvoi Url où le logiciel va rechercher ses mises à jour
        /// Pour affecter l'url renvoyé par le controller, il faut d'abord récupérer le login et l'url du TSE en cache
        /// </summary>
        public CMiniParameterExt<string> ServerUpdateUrl
        {
            // Neither accessor checks that the prerequisites described above were obtained first.
            // That order has to be kept by the code that assigns the value.
            get { return _serverUpdateUrl; }
            set
            {
                _serverUpdateUrl = value;
                RaisePropertyChanged("ServerUpdateUrl");
            }
        }




        /// <summary>
        /// Held as text although the name carries a unit. A reader must parse it, and nothing here
        /// ensures it is numeric.
        /// </summary>
        private CMiniParameterExt<string> _videoConferenceLinkValidityTimeInMin;
        public CMiniParameterExt<string> VideoConferenceLinkValidityTimeInMin
        {
            get { return _videoConferenceLinkValidityTimeInMin; }
            set
            {
                _videoConferenceLinkValidityTimeInMin = value;
                RaisePropertyChanged("VideoConferenceLinkValidityTimeInMin");
            }
        }



        private CMiniParameterExt<bool> _searchOrderByPriority;

        public CMiniParameterExt<bool> SearchOrderByPriority
        {
            get { return _searchOrderByPriority; }
            // Uses Set, so assigning a value equal to the current one neither stores nor raises
            // "SearchOrderByPriority".
            set { Set(ref _searchOrderByPriority, value); }
        }

        private CMiniParameterExt<string> _shortcutKeys;

        public CMiniParameterExt<string> ShortcutKeys
        {
            get { return _shortcutKeys; }
            set
            {
                // Set-based, unlike ShortCuts, so repeated assignment of an equal value does not
                // notify.
                Set(ref _shortcutKeys, value);
            }
        }

        private CMiniParameterExt<bool> _shortcutKeysExternal;
        public CMiniParameterExt<bool> ShortcutKeysExternal
        {
            get { return _shortcutKeysExternal; }
            set
            {
                // Set-based as well. Only an actual change raises "ShortcutKeysExternal".
                Set(ref _shortcutKeysExternal, value);
            }
        }


        private CMiniParameterExt<int> _supervisionPopupOpenDelay;
        public CMiniParameterExt<int> SupervisionPopupOpenDelay
        {
            get { return _supervisionPopupOpenDelay; }
            set
            {
                // Integer delay through Set. An equal value is ignored, and any other value,
                // negative included, is stored and announced.
                Set(ref _supervisionPopupOpenDelay, value);
            }
        }


        private CMiniParameterExt<bool> _muteSipSession;
        public CMiniParameterExt<bool> MuteSipSession
        {
            get { return _muteSipSession; }
            // Set-based. A changed value raises "MuteSipSession", taken from this property's name.
            set { Set(ref _muteSipSession, value); }
        }
        #endregion
    }
}
