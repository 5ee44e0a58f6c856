/*
 * Defines serializable data objects for a conference: a chat message, a participant with identity,
 * permission, activity and media fields, and a room that holds participants, messages and
 * application sharing. Each class derives from CConferenceBase, and most property setters store
 * the value and then call RaisePropertyChanged with the property's name as a string. Members
 * marked DataMember take part in data contract serialization. The computed properties
 * DisplayDateTime, CanInvite and CanCall are marked XmlIgnore and are recomputed on each read.
 * Several getters create their object on first read, so the room's collections and sharing object
 * and the participant's connection are never returned as null.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Telvirex.TWS.GenericClass;
using DorsaLix;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Chat message shown in a conference room. Every setter raises a change notification under the
    /// property's own name, so bound views refresh on each assignment.
    /// </summary>
    [DataContract]
    [Serializable]
    public class CConferenceMessage : CConferenceBase
    {
        /// <summary>
        /// These backing fields are written only by the matching setters below, so each assignment
        /// made through a property is followed by its notification. Writing a field directly inside
        /// the class would skip that notification.
        /// </summary>
        private string _userGuid;
        private string _displayName;
        private string _lastname;
        private string _firstname;
        private string _picture;
        private string _message;
        private DateTime _dateTime;
        private string _type;

        /// <summary>
        /// DataMember has no Name here, so the contract member name is the property name. Renaming
        /// UserGuid, or any other DataMember property, changes the serialized form that the other
        /// side reads.
        /// </summary>
        [DataMember]
        public string UserGuid
        {
            get
            {
                return _userGuid;
            }
            set
            {
                _userGuid = value;
                // Notifications are matched by name text, so the string must equal the property
                // name exactly. Any other text would not refresh a view bound to UserGuid.
                RaisePropertyChanged("UserGuid");
            }
        }

        [DataMember]
        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                _displayName = value;
                RaisePropertyChanged("DisplayName");
            }
        }


        [DataMember]
        public string Lastname
        {
            get
            {
                return _lastname;
            }
            set
            {
                _lastname = value;
                RaisePropertyChanged("Lastname");
            }
        }

        [DataMember]
        public string Firstname
        {
            get
            {
                return _firstname;
            }
            set
            {
                _firstname = value;
                RaisePropertyChanged("Firstname");
            }
        }

        [DataMember]
        public string Picture
        {
            get
            {
                return _picture;
            }
            set
            {
                _picture = value;
                RaisePropertyChanged("Picture");
            }
        }

        /// <summary>
        /// The message text is stored exactly as given. Nothing here limits its length or rejects
        /// null or empty text.
        /// </summary>
        [DataMember]
        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
                RaisePropertyChanged("Message");
            }
        }


        /// <summary>
        /// The property shares its name with the System.DateTime type, and C# resolves each use by
        /// context. In DisplayDateTime, "DateTime temp = DateTime" declares a System.DateTime and
        /// reads this property.
        /// </summary>
        [DataMember]
        public DateTime DateTime 
        { 
            get
            {
                return _dateTime;
            }
            set
            {
                _dateTime = value;
                RaisePropertyChanged("DateTime");
            }
        }

        /// <summary>
        /// Derived text, recomputed on each read; it raises no notification of its own, so views
        /// bound to it refresh only when "DateTime" changes.
        /// </summary>
        [XmlIgnore]
        public string DisplayDateTime
        {
            get
            {
                // DateTime is converted with ToLocalTime and formatted with the current thread's
                // culture, so two readers in different cultures or zones can get different text
                // for one message.
                DateTime temp = DateTime;
                // ToLocalTime treats a value whose Kind is Unspecified as UTC and returns a Local
                // value unchanged. For example, a Utc value of 12:00 read on a machine at UTC+2
                // becomes 14:00. A message whose DateTime was never assigned still passes its
                // default value through this conversion.
                temp = temp.ToLocalTime();
                // Passing a culture as the format provider selects the general "G" pattern, which
                // is that culture's short date followed by its long time.
                return temp.ToString(System.Threading.Thread.CurrentThread.CurrentCulture);
            }
        }

        /// <summary>
        /// Type is free text, and nothing in this class restricts which values it may hold.
        /// </summary>
        [DataMember]
        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                RaisePropertyChanged("Type");
            }
        }



        #region constructor/operator/destructor

        /// <summary>
        /// XmlSerializer requires a public parameterless constructor, which this provides. Every
        /// field starts at its default: strings are null and _dateTime holds the default DateTime.
        /// </summary>
        public CConferenceMessage()
        {
        }

        #endregion
    }


    /// <summary>
    /// One person in a conference: identity, role flags (what they may do), activity flags (what
    /// they are doing), and media connection data.
    /// </summary>
    [DataContract]
    [Serializable]
    public class CConferenceParticipant : CConferenceBase
    {
        /// <summary>
        /// Identity values such as Guid, DomainGuid, PersonGuid and ChannelSessionId are plain
        /// strings. Nothing in this class checks their format or whether they are unique.
        /// </summary>
        private string _Guid;
        private string _domainGuid;
        private string _channelSessionId;
        private string _personGuid;
        private string _lastname;
        private string _firstname;
        private string _company;
        private string _picture;
        private string _phoneNumber;
        /// <summary>
        /// PhoneNumbers has no default and can be null after construction; PhoneNumber is a
        /// separate single value.
        /// </summary>
        private ObservableCollection<string> _phoneNumbers;
        /// <summary>
        /// Holds the presence object that CanInvite reads. It stays null until assigned, and while
        /// null CanInvite is false.
        /// </summary>
        private CPresenceInfo _presenceTWS;

        /// <summary>
        /// Stays null until the Connection getter first runs or a value is assigned; the getter
        /// creates the object.
        /// </summary>
        private CConferenceConnection _connection;

        /// <summary>
        /// Unlike the room's field of the same name, nothing here creates this object, so the
        /// participant's ApplicationSharing getter can return null.
        /// </summary>
        private CApplicationSharing _applicationSharing;

        //Role
        private bool _isUser;
        /// <summary>
        /// The role flags start false and are independent of one another. Setting one never changes
        /// another, so IsChat can be true while IsAuthorizedChat is false.
        /// </summary>
        private bool _isMaster;
        private bool _isAuthorizedChat;
        private bool _isAuthorizedVideo;
        private bool _isAuthorizedAudio;
        private bool _isAuthorizedApplicationSharing;

        //Activity
        private bool _isChat;
        private bool _isVideo;
        private bool _isMute;
        private bool _isConnected;

        //Media talk
        private int _rtmpConnectionId;
        private bool _isMyself;
        private string _genericConnectionId;

        private string _automateNumber;
        private string _ip;
        private string _displayName;

        /// <summary>
        /// Marks the participant as deleted without removing it from anything; see IsDeleted.
        /// </summary>
        private bool _isDeleted;

        [DataMember]
        public string Guid
        {
            get
            {
                return _Guid;
            }
            set
            {
                _Guid = value;
                RaisePropertyChanged("Guid");
            }
        }

        [DataMember]
        public string DomainGuid
        {
            get
            {
                return _domainGuid;
            }
            set
            {
                _domainGuid = value;
                RaisePropertyChanged("DomainGuid");
            }
        }

        [DataMember]
        public string ChannelSessionId
        {
            get
            {
                return _channelSessionId;
            }
            set
            {
                _channelSessionId = value;
                RaisePropertyChanged("ChannelSessionId");
            }
        }

        [DataMember]
        public string PersonGuid
        {
            get
            {
                return _personGuid;
            }
            set
            {
                _personGuid = value;
                RaisePropertyChanged("PersonGuid");
            }
        }


        [DataMember]
        public string Lastname
        {
            get
            {
                return _lastname;
            }
            set
            {
                _lastname = value;
                RaisePropertyChanged("Lastname");
            }
        }

        [DataMember]
        public string Firstname
        {
            get
            {
                return _firstname;
            }
            set
            {
                _firstname = value;
                RaisePropertyChanged("Firstname");
            }
        }

        [DataMember]
        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                _displayName = value;
                RaisePropertyChanged("DisplayName");
            }
        }

        [DataMember]
        public string Company
        {
            get
            {
                return _company;
            }
            set
            {
                _company = value;
                RaisePropertyChanged("Company");
            }
        }

        [DataMember]
        public string Picture
        {
            get
            {
                return _picture;
            }
            set
            {
                _picture = value;
                RaisePropertyChanged("Picture");
            }
        }

        [DataMember]
        public string PhoneNumber
        {
            get
            {
                return _phoneNumber;
            }
            set
            {
                _phoneNumber = value;
                RaisePropertyChanged("PhoneNumber");
            }
        }

        /// <summary>
        /// Assigning a new collection raises PhoneNumbers. Adding or removing a number inside the
        /// existing collection is reported only by the ObservableCollection's own CollectionChanged
        /// event, not by this class.
        /// </summary>
        [DataMember]
        public ObservableCollection<string> PhoneNumbers
        {
            get
            {
                return _phoneNumbers;
            }
            set
            {
                _phoneNumbers = value;
                RaisePropertyChanged("PhoneNumbers");
            }
        }

        /// <summary>
        /// Only replacing the whole object raises PresenceTWS, CanInvite and CanCall. A change made
        /// inside the existing CPresenceInfo, such as a new StatusBusy, reaches none of them
        /// through this class.
        /// </summary>
        [DataMember]
        public CPresenceInfo PresenceTWS
        {
            get
            {
                return _presenceTWS;
            }
            // CanInvite and CanCall read PresenceTWS, so their notifications are raised here as
            // well.
            set
            {
                _presenceTWS = value;
                RaisePropertyChanged("PresenceTWS");
                RaisePropertyChanged("CanInvite");
                RaisePropertyChanged("CanCall");
            }
        }

        /// <summary>
        /// Assigning null is undone on the next read, which stores a fresh CConferenceConnection
        /// without raising a notification. Serialization reads this getter too, so a serialized
        /// participant always carries a connection object.
        /// </summary>
        [DataMember]
        public CConferenceConnection Connection
        {
            // Created on first read, so readers such as CanCall never see a null Connection unless
            // a null is explicitly assigned.
            get
            {
                if (_connection == null) _connection = new CConferenceConnection();
                return _connection;
            }
            set
            {
                _connection = value;
                RaisePropertyChanged("Connection");
            }
        }

        [DataMember]
        public CApplicationSharing ApplicationSharing
        {
            get
            {
                return _applicationSharing;
            }
            set
            {
                _applicationSharing = value;
                RaisePropertyChanged("ApplicationSharing");
            }
        }



        /// <summary>
        /// CanInvite reads IsUser, but this setter raises only IsUser. Views bound to CanInvite or
        /// CanCall therefore refresh on a later PresenceTWS or IsConnected assignment.
        /// </summary>
        [DataMember]
        public bool IsUser
        {
            get
            {
                return _isUser;
            }
            set
            {
                _isUser = value;
                RaisePropertyChanged("IsUser");
            }
        }

        [DataMember]
        public bool IsMaster
        {
            get
            {
                return _isMaster;
            }
            set
            {
                _isMaster = value;
                RaisePropertyChanged("IsMaster");
            }
        }

        [DataMember]
        public bool IsAuthorizedChat
        {
            get
            {
                return _isAuthorizedChat;
            }
            set
            {
                _isAuthorizedChat = value;
                RaisePropertyChanged("IsAuthorizedChat");
            }
        }

        [DataMember]
        public bool IsAuthorizedVideo
        {
            get
            {
                return _isAuthorizedVideo;
            }
            set
            {
                _isAuthorizedVideo = value;
                RaisePropertyChanged("IsAuthorizedVideo");
            }
        }

        [DataMember]
        public bool IsAuthorizedAudio 
        { 
            get
            {
                return _isAuthorizedAudio;
            } 
            set
            {
                _isAuthorizedAudio = value;
                RaisePropertyChanged("IsAuthorizedAudio");
            }
        }

        [DataMember]
        public bool IsAuthorizedApplicationSharing 
        {
            get
            {
                return _isAuthorizedApplicationSharing;
            }
            set
            {
                _isAuthorizedApplicationSharing = value;
                RaisePropertyChanged("IsAuthorizedApplicationSharing");
            }
        }

        [DataMember]
        public bool IsChat
        {
            get
            {
                return _isChat;
            }
            set
            {
                _isChat = value;
                RaisePropertyChanged("IsChat");
            }
        }

        [DataMember]
        public bool IsVideo 
        {
            get
            {
                return _isVideo;
            }
            set
            {
                _isVideo = value;
                RaisePropertyChanged("IsVideo");
            }
        }

        [DataMember]
        public bool IsMute
        {
            get
            {
                return _isMute;
            }
            set
            {
                _isMute = value;
                RaisePropertyChanged("IsMute");
            }
        }

        [DataMember]
        public bool IsConnected 
        {
            get
            {
                return _isConnected;
            }
            // CanCall and CanInvite read IsConnected, so they are notified here.
            set
            {
                _isConnected = value;
                RaisePropertyChanged("IsConnected");
                RaisePropertyChanged("CanInvite");
                RaisePropertyChanged("CanCall");
            }
        }

        /// <summary>
        /// Starts at -1 from the constructor and otherwise holds whatever int the caller or
        /// serializer sets. No code in this class reads the value.
        /// </summary>
        [DataMember]
        public int RtmpConnectionId
        {
            get
            {
                return _rtmpConnectionId;
            }
            set
            {
                _rtmpConnectionId = value;
                RaisePropertyChanged("RtmpConnectionId");
            }
        }

        [DataMember]
        public string GenericConnectionId
        {
            get
            {
                return _genericConnectionId;
            }
            // This is the only setter in the class that raises no change notification, so bound
            // views will not see updates to this value.
            set
            {
                _genericConnectionId = value;
            }
        }

        [DataMember]
        public string AutomateNumber
        {
            get
            {
                return _automateNumber;
            }
            set
            {
                _automateNumber = value;
                RaisePropertyChanged("AutomateNumber");
            }
        }

        /// <summary>
        /// The address is stored as plain text; nothing here parses or validates it.
        /// </summary>
        [DataMember]
        public string Ip
        {
            get
            {
                return _ip;
            }
            set
            {
                _ip = value;
                RaisePropertyChanged("Ip");
            }
        }

        /// <summary>
        /// True only for a user with known presence whose StatusBusy is not "2" and who is not yet
        /// connected. A null PresenceTWS always gives false.
        /// </summary>
        [XmlIgnore]
        public bool CanInvite
        {
            get
            {
                // StatusBusy is compared as text with ordinal string equality, so a null value or
                // any text other than "2" passes. Example: IsUser true, StatusBusy "1" and
                // IsConnected false give true. The same inputs with IsConnected true give false.
                if (IsUser && (PresenceTWS != null) && (PresenceTWS.StatusBusy != "2") && (!IsConnected)) return true;
                return false;
            }
        }

        /// <summary>
        /// Allowed when the participant is connected or cannot be invited, and the connection is
        /// not already communicating. Example: IsConnected false, CanInvite true gives false.
        /// </summary>
        [XmlIgnore]
        public bool CanCall
        {
            get
            {
                // Because of short-circuit evaluation, CanInvite is not computed when IsConnected
                // is true. Example: IsConnected false and IsUser false make CanInvite false, so
                // the branch is entered and the result depends on Connection. Reading Connection
                // here creates one if none exists, and a true IsCommunicating gives false.
                if (IsConnected || CanInvite == false)
                {
                    if (Connection.IsCommunicating == false) return true;
                }
                return false;

            }
        }

        /// <summary>
        /// Setting this only updates the flag and notifies. The participant stays in any collection
        /// that holds it, such as a room's AllParticipants.
        /// </summary>
        [DataMember]
        public bool IsDeleted
        {
            get
            {
                return _isDeleted;
            }
            set
            {
                _isDeleted = value;
                RaisePropertyChanged("IsDeleted");
            }
        }

        #region constructor/operator/destructor

        public CConferenceParticipant()
        {
            // -1 is the starting value of RtmpConnectionId; the field is otherwise left as set by
            // the serializer or caller.
            _rtmpConnectionId = -1;
        }

        #endregion

    }

    /// <summary>
    /// Conference room with its participants, chat history and application sharing. The counters
    /// and identifiers are auto-properties that raise no change notifications.
    /// </summary>
    [DataContract]
    [Serializable]
    public class CConferenceRoom : CConferenceBase
    {
        /// <summary>
        /// Backing fields for the room's lazily created members. Each stays null until its getter
        /// first runs or a value is assigned.
        /// </summary>
        private ObservableCollection<CConferenceParticipant> _allParticipants;

        private ObservableCollection<CConferenceMessage> _messages;

        private CApplicationSharing _applicationSharing;

        private string _mediaIP;

        [DataMember]
        public string ConferenceId { get; set; }

        [DataMember]
        public string DomainGuid { get; set; }

        [DataMember]
        public string Uri { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// The three channel counts are separate ints that all start at zero. Nothing here keeps
        /// NumberOfChannelsReserved or NumberOfChannelsAsked within NumberOfAllChannelsAvailable.
        /// </summary>
        [DataMember]
        public int NumberOfAllChannelsAvailable { get; set; }

        [DataMember]
        public int NumberOfChannelsReserved { get; set; }

        [DataMember]
        public int NumberOfChannelsAsked { get; set; }

        /// <summary>
        /// Assigning a whole collection raises AllParticipants. Adding or removing a single
        /// participant is reported only by the ObservableCollection's own CollectionChanged event.
        /// </summary>
        [DataMember]
        public ObservableCollection<CConferenceParticipant> AllParticipants
        {
            // Lazily created so callers can add to the collection without a null check; assigning
            // null makes the next read create a new empty collection.
            get
            {
                if(_allParticipants == null)
                {
                    _allParticipants = new ObservableCollection<CConferenceParticipant>();
                } 

                return _allParticipants;
            }
            set
            {
                _allParticipants = value;
                RaisePropertyChanged("AllParticipants");
            }
        }

        /// <summary>
        /// Like AllParticipants, this getter creates an empty collection when none exists.
        /// Serializing a room that never held a message therefore writes an empty Messages
        /// collection, and that collection stays stored in the field afterwards.
        /// </summary>
        [DataMember]
        public ObservableCollection<CConferenceMessage> Messages
        {
            get
            {
                if (_messages == null)
                {
                    _messages = new ObservableCollection<CConferenceMessage>();
                }

                return _messages;
            }
            set
            {
                _messages = value;
                RaisePropertyChanged("Messages");
            }
        }

        /// <summary>
        /// Any read creates the sharing object if it is missing, including the read made while
        /// serializing the room. The new instance is stored in the field without a notification.
        /// </summary>
        [DataMember]
        public CApplicationSharing ApplicationSharing
        {
            // Created on first read, unlike the participant's ApplicationSharing, which stays null
            // until assigned.
            get
            {
                if (_applicationSharing == null)
                {
                    _applicationSharing = new CApplicationSharing();
                } 

                return _applicationSharing;
            }
            set
            {
                _applicationSharing = value;
                RaisePropertyChanged("ApplicationSharing");
            }
        }


        /// <summary>
        /// The media address is stored as plain text, and its setter notifies like the other
        /// non-auto properties.
        /// </summary>
        [DataMember]
        public string MediaIP
        {
            get
            {
                return _mediaIP;
            }
            set
            {
                _mediaIP = value;
                RaisePropertyChanged("MediaIP");
            }
        }



        #region constructor/operator/destructor

        /// <summary>
        /// No member is initialized here: the collections and the sharing object come from their
        /// getters on first read, and the auto-properties start at null or zero.
        /// </summary>
        public CConferenceRoom()
        {

        }

        #endregion

    }


}
