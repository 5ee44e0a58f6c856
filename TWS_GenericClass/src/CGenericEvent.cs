/*
 * Defines an envelope that wraps one payload object together with user, object and timestamp
 * metadata, plus several payload classes it can carry. A payload given to objectEvent, directly or
 * through a constructor, is tested for its runtime type and copied into the one matching typed
 * field. Serializers write those typed fields, since objectEvent itself is not a data member. The
 * constructor taking four strings and an object also derives eventType from the payload's type,
 * while the enum and string constructors take eventType from the caller.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using RaldaNo;
using DorsaLix;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Registers the payload types with the data-contract serializer so instances can be written
    /// and read where the declared member type does not name them exactly.
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(CGenericServerEvent))]
    [KnownType(typeof(CGenericConnectionSupervision))]
    [KnownType(typeof(CGenericMediaServerEvent))]
    [KnownType(typeof(CGenericCCo[]))]
    [KnownType(typeof(CGenericQueuedCCo[]))]
    [KnownType(typeof(CGenericRTPEvent))]
    [KnownType(typeof(CGenericPresence[]))]
    [KnownType(typeof(CGenericSoundEvent))]
    [KnownType(typeof(CGenericMessageEvent))]
    [KnownType(typeof(CGenericRuleEvent))]
    [KnownType(typeof(CGenericMediaServerFileEvent))]
    [KnownType(typeof(CGenericForwardEvent))]
    [KnownType(typeof(CGenericDTMFEvent))]
    [KnownType(typeof(CGenericDTMFToPlay))]
    [KnownType(typeof(CGenericNoteEvent))]
    [KnownType(typeof(CNotification))]
    [KnownType(typeof(CGenericMediaDeviceEvent))]
    [KnownType(typeof(CGenericDeviceSet))]
    [KnownType(typeof(CGenericDeviceSet))]
    [KnownType(typeof(CGenericMediaConferenceEvent))]
    [KnownType(typeof(CGenericUser))]
    [KnownType(typeof(CGenericApplicationEvent))]
    [KnownType(typeof(CSpeaker))]
    [KnownType(typeof(CGenericAuditEvent))]
    public class CGenericEvent
    {
        /// <summary>
        /// Holds the name of an EEventType member as text. It stays null when the
        /// payload-inspecting constructor matches no type and the null-payload record-state rule
        /// does not apply.
        /// </summary>
        [DataMember]
        public string eventType;
        [DataMember]
        public string userGuid;
        [DataMember]
        public string objectGuid;
        [DataMember]
        public string objectName;
        /// <summary>
        /// Local time from DateTime.Now. Each constructor and every objectEvent assignment
        /// overwrite it, so it records the last payload set rather than the first construction.
        /// </summary>
        [DataMember]
        public DateTime creationDate;

        #region Généric events class
        /// <summary>
        /// Each slot below is written only when non-null (EmitDefaultValue = false). A serialized
        /// event therefore carries only the slots that have been filled, usually just the one
        /// matching its payload.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public CGenericServerEvent genericServerEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericCCo[] genericCallEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericQueuedCCo[] genericCallQueueEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericConnectionSupervision genericCallSupervisionEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericForwardEvent genericForwardEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericAgentEvent genericAgentEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericRTPEvent genericRTPEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericSoundEvent genericSoundEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericDTMFEvent genericDTMFEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericDTMFToPlay genericDTMFToPlayEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericPresence[] genericPresenceEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericMessageEvent genericMessageEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericRuleEvent genericRuleEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericNoteEvent genericNoteEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericMediaServerFileEvent genericMediaServeFileEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericMediaServerEvent genericMediaServerEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericMediaDeviceEvent genericMediaDeviceEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericMediaConferenceEvent genericMediaConferenceEvent;
        [DataMember(EmitDefaultValue = false)]
        public CNotification genericNotificationEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericApplicationEvent genericApplicationEvent;
        [DataMember(EmitDefaultValue = false)]
        public CGenericAuditEvent genericAuditEvent;

        /// <summary>
        /// Backing store for the untyped payload. It is not a data member, so data-contract
        /// serialization drops it; after a round trip objectEvent reads null and only the typed
        /// slots hold the payload.
        /// </summary>
        private object _objectEvent;
        [XmlIgnore]
        public object objectEvent
        {
            get
            {
                return _objectEvent;
            }
            // Stores the payload, restamps creationDate and fills the first typed slot whose type
            // test passes. No slot is cleared first, so assigning a payload of a different type
            // keeps the earlier slot set as well. Null, or a type not in the chain such as a plain
            // CGenericEvent, fills no slot.
            set
            {
                _objectEvent = value;
                creationDate = DateTime.Now;
                // The is tests also match subclasses, so a derived payload lands in the slot of
                // the first listed type it inherits from.
                if (_objectEvent is CGenericServerEvent)
                    genericServerEvent = _objectEvent as CGenericServerEvent;
                else if (_objectEvent is CGenericConnectionSupervision)
                    genericCallSupervisionEvent = _objectEvent as CGenericConnectionSupervision;
                else if (_objectEvent is CGenericMediaServerEvent)
                    genericMediaServerEvent = _objectEvent as CGenericMediaServerEvent;
                else if (_objectEvent is CGenericCCo[])
                    genericCallEvent = _objectEvent as CGenericCCo[];
                else if (_objectEvent is CGenericQueuedCCo[])
                    genericCallQueueEvent = _objectEvent as CGenericQueuedCCo[];
                else if (_objectEvent is CGenericRTPEvent)
                    genericRTPEvent = _objectEvent as CGenericRTPEvent;
                else if (_objectEvent is CGenericPresence[])
                    genericPresenceEvent = _objectEvent as CGenericPresence[];
                else if (_objectEvent is CGenericSoundEvent)
                    genericSoundEvent = _objectEvent as CGenericSoundEvent;
                else if (_objectEvent is CGenericMessageEvent)
                    genericMessageEvent = _objectEvent as CGenericMessageEvent;
                else if (_objectEvent is CGenericRuleEvent)
                    genericRuleEvent = _objectEvent as CGenericRuleEvent;
                else if (_objectEvent is CGenericMediaServerFileEvent)
                    genericMediaServeFileEvent = _objectEvent as CGenericMediaServerFileEvent;
                else if (_objectEvent is CGenericForwardEvent)
                    genericForwardEvent = _objectEvent as CGenericForwardEvent;
                else if (_objectEvent is CGenericAgentEvent)
                    genericAgentEvent = _objectEvent as CGenericAgentEvent;
                else if (_objectEvent is CGenericDTMFEvent)
                    genericDTMFEvent = _objectEvent as CGenericDTMFEvent;
                else if (_objectEvent is CGenericDTMFToPlay)
                    genericDTMFToPlayEvent = _objectEvent as CGenericDTMFToPlay;
                else if (_objectEvent is CGenericNoteEvent)
                    genericNoteEvent = _objectEvent as CGenericNoteEvent;
                else if (_objectEvent is CNotification)
                    genericNotificationEvent = _objectEvent as CNotification;
                else if (_objectEvent is CGenericMediaDeviceEvent)
                    genericMediaDeviceEvent = _objectEvent as CGenericMediaDeviceEvent;
                else if (_objectEvent is CGenericMediaConferenceEvent)
                    genericMediaConferenceEvent = _objectEvent as CGenericMediaConferenceEvent;
                else if (_objectEvent is CGenericApplicationEvent)
                    genericApplicationEvent = _objectEvent as CGenericApplicationEvent;
                else if (_objectEvent is CGenericAuditEvent)
                    genericAuditEvent = _objectEvent as CGenericAuditEvent;

            }
        }

        #endregion

        /// <summary>
        /// Parameterless constructor for serializers and for callers that fill fields by hand. The
        /// data-contract serializer does not run constructors when deserializing, so creationDate
        /// then comes from the incoming data.
        /// </summary>
        public CGenericEvent()
        {
            creationDate = DateTime.Now;
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        public CGenericEvent(string _userGuid,string _objectGuid,string _objectName,object _objectEvent)
        {
            // Metadata is copied as given. Null strings are kept and, because these members keep
            // the default EmitDefaultValue, they are still written out.
            userGuid = _userGuid;
            objectGuid = _objectGuid;
            objectName = _objectName;
            // Assigns through the property setter, so the matching typed slot is filled here
            // before eventType is derived below.
            objectEvent = _objectEvent;
            creationDate = DateTime.Now;

            // Derives eventType from the payload's runtime type. CGenericMediaServerEvent derives
            // from CGenericEvent, so it must be tested first: a CGenericMediaServerEvent yields
            // MediaServerEvent, and any other CGenericEvent yields GenericEvent. A non-null
            // payload of an unlisted type leaves eventType null.
            if (_objectEvent is CGenericServerEvent)
                eventType = EEventType.ServerEvent.ToString();           
            else if (_objectEvent is CGenericConnectionSupervision)
                eventType = EEventType.ConnectionSupervision.ToString();
            else if (_objectEvent is CGenericMediaServerEvent)
                eventType = EEventType.MediaServerEvent.ToString();
            else if (_objectEvent is CGenericEvent)
                eventType = EEventType.GenericEvent.ToString();
            else if (_objectEvent is CGenericCCo[])
                eventType = EEventType.CCoEvent.ToString();
            else if (_objectEvent is CGenericQueuedCCo[])
                eventType = EEventType.QueuedCCoEvent.ToString();
            else if (_objectEvent is CGenericRTPEvent)
                eventType = EEventType.RTPEvent.ToString();
            else if (_objectEvent is CGenericPresence[])
                eventType = EEventType.PresenceEvent.ToString();
            else if (_objectEvent is CGenericSoundEvent)
                eventType = EEventType.SoundEvent.ToString();
            else if (_objectEvent is CGenericMessageEvent)
                eventType = EEventType.MessageEvent.ToString();
            else if (_objectEvent is CGenericRuleEvent)
                eventType = EEventType.RuleEvent.ToString();
            else if (_objectEvent is CGenericMediaServerFileEvent)
                eventType = EEventType.MediaServerFileEvent.ToString();
            else if (_objectEvent is CGenericMediaDeviceEvent)
                eventType = EEventType.MediaDeviceEvent.ToString();
            else if (_objectEvent is CGenericMediaConferenceEvent)
                eventType = EEventType.MediaConferenceEvent.ToString();
            else if (_objectEvent is CGenericForwardEvent)
                eventType = EEventType.ForwardEvent.ToString();
            else if (_objectEvent is CGenericAgentEvent)
                eventType = EEventType.AgentEvent.ToString();
            else if (_objectEvent is CGenericDTMFEvent)
                eventType = EEventType.DTMFEvent.ToString();
            else if (_objectEvent is CGenericDTMFToPlay)
                eventType = EEventType.DTMFToPlayEvent.ToString();
            else if (_objectEvent is CGenericNoteEvent)
                eventType = EEventType.NoteEvent.ToString();
            else if (_objectEvent is CNotification)
                eventType = EEventType.NotificationEvent.ToString();
            else if (_objectEvent is CGenericApplicationEvent)
                eventType = EEventType.ApplicationEvent.ToString();
            else if (_objectEvent is CGenericAuditEvent)
                eventType = EEventType.AuditEvent.ToString();
            else
                if (_objectEvent == null)
            {
                // With no payload, the event is tagged DeviceRecordEvent only when objectName
                // equals the enum name PauseTask, StartTask or StopTask, compared
                // case-sensitively. For example, objectName "StartTask" gives DeviceRecordEvent,
                // while "starttask" or any other name leaves eventType null.
                if (_objectName == EDeviceRecordState.PauseTask.ToString() ||
                _objectName == EDeviceRecordState.StartTask.ToString() ||
                _objectName == EDeviceRecordState.StopTask.ToString())
                    eventType = EEventType.DeviceRecordEvent.ToString();          
            }

        }

        /// <summary>
        /// Constructeur
        /// </summary>
        public CGenericEvent(EEventType _eventType, string _userGuid, string _objectGuid, string _objectName, object _objectEvent)
        {
            // eventType is taken from the caller and not checked against the payload, so the
            // stored tag and the filled slot can name different kinds.
            eventType = _eventType.ToString();
            userGuid = _userGuid;
            objectGuid = _objectGuid;
            objectName = _objectName;
            // The setter still picks the typed slot from the payload's runtime type, independently
            // of _eventType.
            objectEvent = _objectEvent;
            creationDate = DateTime.Now;
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        public CGenericEvent(string _eventType, string _userGuid, string _objectGuid, string _objectName, string _eventXML)
        {
            // Builds a metadata-only event: eventType is taken verbatim and no payload is
            // assigned, so objectEvent and every typed slot stay null.
            eventType = _eventType;
            userGuid = _userGuid;
            objectGuid = _objectGuid;
            objectName = _objectName;
            creationDate = DateTime.Now;
        }

    }


    /// <summary>
    /// Class GenericServerEvent
    /// </summary>
    [Serializable]
    [DataContract]
    public class CGenericServerEvent
    {
        [DataMember]
        public string message;

        [DataMember]
        public string reason;

        #region Init
        public CGenericServerEvent(string _message, string _reason)
        {
            message = _message;
            reason = _reason;
        }

        /// <summary>
        /// Sets reason to an empty string rather than null, so the serialized output carries an
        /// empty value instead of a nil one.
        /// </summary>
        public CGenericServerEvent(string _message)
        {
            message = _message;
            reason = "";
        }

        /// <summary>
        /// Used when a serializer or caller constructs an instance empty; both strings stay null.
        /// </summary>
        public CGenericServerEvent()
        {
            
        }
        #endregion
    }

    /// <summary>
    /// Value type: an element read from a List&lt;SRuleState&gt; is a copy, so changing it does not
    /// affect the list until it is stored back.
    /// </summary>
    [Serializable]
    [DataContract]
    public struct SRuleState
    {
        #region fields

        /// <summary>
        /// The string members are omitted when null. ActivationState has no EmitDefaultValue
        /// setting, so it is always written, including its zero value.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string RuleGuid;
        [DataMember(EmitDefaultValue = false)]
        public string Name;
        [DataMember(EmitDefaultValue = false)]
        public string ForwardNunber;
        [DataMember]
        public ERuleActivationState ActivationState;

        #endregion

        public SRuleState(string ruleGuid, string name, string forwardNunber, ERuleActivationState activationState)
        {
            RuleGuid = ruleGuid;
            Name = name;
            ForwardNunber = forwardNunber;
            ActivationState = activationState;
        }

    }

    /// <summary>
    /// Carries rule states and add/delete lists for a user. Only the DataMember properties travel;
    /// the initial rule list and the timer stay local to the process.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CGenericRuleEvent
    {
        #region field

        private string _userGuid;
        private bool _updateAll;
        private List<SRuleState> _ruleStates;
        private List<CRule> _rulesToAdd;
        private List<string> _rulesToDelete;

        #endregion

        /// <summary>
        /// Excluded from both data-contract and XML serialization, so a receiver never gets it.
        /// </summary>
        [IgnoreDataMember]
        [XmlIgnore]
        public List<CRule> InitialRules;

        /// <summary>
        /// Not serialized. Nothing in this class disposes the timer, so whoever assigns it must
        /// dispose it.
        /// </summary>
        private System.Threading.Timer _timerSendEvents;

        [IgnoreDataMember]
        [XmlIgnore]
        public System.Threading.Timer TimerSendEvents
        {
            get { return _timerSendEvents; }
            set { _timerSendEvents = value; }
        }

        #region Properties

        [DataMember]
        public string UserGuid
        {
            get { return _userGuid; }
            set { _userGuid = value; }
        }

        /// <summary>
        /// Always written, so false appears explicitly in the output.
        /// </summary>
        [DataMember]
        public bool UpdateAll
        {
            get { return _updateAll; }
            set { _updateAll = value; }
        }

        /// <summary>
        /// A null list is omitted, but an empty list is still written.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<SRuleState> RuleStates
        {
            get { return _ruleStates; }
            set { _ruleStates = value; }
        }

        [DataMember(EmitDefaultValue = false)]
        public List<CRule> RulesToAdd
        {
            get { return _rulesToAdd; }
            set { _rulesToAdd = value; }
        }


        /// <summary>
        /// The serialized name follows the property, RuleGuidsToDelete, not the backing field
        /// _rulesToDelete.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<string> RuleGuidsToDelete
        {
            get { return _rulesToDelete; }
            set { _rulesToDelete = value; }
        }

        #endregion

        public CGenericRuleEvent() { }

    }

    [Serializable]
    [DataContract]
    public class CGenericMediaServerFileEvent
    {
        [DataMember]
        public string action;

        [DataMember]
        public string mediaDeviceId;

        /// <summary>
        /// Constructor
        /// </summary>
        public CGenericMediaServerFileEvent(string _mediaDeviceId, string _action)
        {
            // The constructor takes the device id first and then the action, the reverse of the
            // field order.
            action = _action;
            mediaDeviceId = _mediaDeviceId;
        }

        /// <summary>
        /// Used when a serializer or caller constructs an instance empty; both strings stay null.
        /// </summary>
        public CGenericMediaServerFileEvent() { }
    }

    /// <summary>
    /// Plain pair of properties with only the implicit default constructor. Both are always
    /// written, as nil when unset.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CGenericForwardEvent
    {
        #region Field

        private CForwardInfo _forwardInfo;
        private string _device;

        #endregion

        [DataMember]
        public CForwardInfo ForwardInfo
        {
            get { return _forwardInfo; }
            set { _forwardInfo = value; }
        }

        [DataMember]
        public string Device
        {
            get { return _device; }
            set { _device = value; }
        }

    }

    /// <summary>
    /// All five values are free-form strings with no validation, and each is written even when
    /// null.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CGenericAgentEvent
    {
        #region field
        private string _agentID;
        private string _agentDevice;
        private string _agentGroup;
        private string _agentState;
        private string _cause;

        #endregion

        #region Properties

        [DataMember]
        public string AgentID
        {
            get { return _agentID; }
            set { _agentID = value; }
        }

        [DataMember]
        public string AgentDevice
        {
            get { return _agentDevice; }
            set { _agentDevice = value; }
        }

        [DataMember]
        public string AgentGroup
        {
            get { return _agentGroup; }
            set { _agentGroup = value; }
        }

        [DataMember]
        public string AgentState
        {
            get { return _agentState; }
            set { _agentState = value; }
        }

        [DataMember]
        public string Cause
        {
            get { return _cause; }
            set { _cause = value; }
        }

        #endregion
    }

    /// <summary>
    /// Has no data members, so it serializes as an empty element. Its only information is its type,
    /// recorded by the genericAuditEvent slot or the AuditEvent tag.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CGenericAuditEvent
    {
        public CGenericAuditEvent() { }
    }

    /// <summary>
    /// App, AppVersion, ApiKey, TokenGuid and Command are always written. EventTypes, UserGuids,
    /// Environment and Message are left out when null.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CGenericApplicationEvent
    {
        #region Field

        private EApplication _app;
        private string _appVersion;
        private string _apiKey;
        private string _tokenGuid;  
        private CAppEnvironment _environment;
        private EFilterEventCommand _command;
        /// <summary>
        /// The array properties return the stored reference, so a caller that changes an element
        /// changes this event's data.
        /// </summary>
        private EEventType[] _eventTypes;
        private string[] _userGuids;
        private string _message;

        #endregion

        [DataMember]
        public EApplication App
        {
            get { return _app; }
            set { _app = value; }
        }

        [DataMember]
        public string AppVersion
        {
            get { return _appVersion; }
            set { _appVersion = value; }
        }

        [DataMember]
        public string ApiKey
        {
            get { return _apiKey; }
            set { _apiKey = value; }
        }

        [DataMember]
        public string TokenGuid
        {
            get { return _tokenGuid; }
            set { _tokenGuid = value; }
        }

        [DataMember]
        public EFilterEventCommand Command
        {
            get { return _command; }
            set { _command = value; }
        }

        [DataMember(EmitDefaultValue = false)]
        public EEventType[] EventTypes
        {
            get { return _eventTypes; }
            set { _eventTypes = value; }
        }

        [DataMember(EmitDefaultValue = false)]
        public string[] UserGuids
        {
            get { return _userGuids; }
            set { _userGuids = value; }
        }

        [DataMember(EmitDefaultValue = false)]
        public CAppEnvironment Environment
        {
            get { return _environment; }
            set { _environment = value; }
        }

        [DataMember(EmitDefaultValue = false)]
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
    }

    [Serializable]
    [DataContract]
    public class CGenericNoteEvent
    {
        /// <summary>
        /// An int member is always written, so an unset note number appears as 0.
        /// </summary>
        private int noteNumber;

        [DataMember]
        public int NoteNumber
        {
            get { return noteNumber; }
            set { noteNumber = value; }
        }

        public CGenericNoteEvent(int _noteNumber)
        {
            noteNumber = _noteNumber;
        }

        public CGenericNoteEvent()
        { }
    }

}
