/*
 * Holds the live state of one telephony connection: identifiers, state, direction, timing, and the
 * users taking part. It is serialized through its DataMember members. Setting m_currentState also
 * stamps the start, connect and end times. Participants sit in two-slot arrays that are guarded by
 * locking the array itself, plus single slots for the called, forwarded and last redirected user
 * that are replaced when the number changes. A second set of call-log slots keeps the first number
 * seen, except the alerting and answering slots. Static helpers turn a CGenericUser into a
 * CSpeaker record and back, and build a display name from name and company fields.
 */
#region

using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using RaldaNo;
using DorsaLix;
using TWS_Logger;

#endregion

namespace Telvirex.TWS.GenericClass {
    [DataContract]
    [KnownType(typeof(CGenericUser))]
    [Serializable]
    public partial class CGenericConnection : INotifyPropertyChanged {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Members marked EmitDefaultValue = false are left out of data-contract output while they
        /// hold null or their default.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public string m_ccoId;
        [DataMember] public string m_connectionId;
        [DataMember] public string m_cstaId;
        [DataMember] public string m_correlatorId;

        [DataMember] public string m_eventTimeStamp;

        /// <summary>
        /// These private backing fields are excluded from XML output and reach the data contract
        /// through the matching m_ properties below.
        /// </summary>
        [XmlIgnore] private string _queueGuid;

        [XmlIgnore] private string _userGuid;

        [XmlIgnore] private EConnectionState _currentState;

        [DataMember] public EConnectionState m_currentSubState;

        [DataMember] public EStateReason m_currentReason;

        [DataMember] public EEventReason m_eventReason;

        [DataMember] public EMediaType m_mediaType;

        /// <summary>
        /// This field has no DataMember and is XmlIgnore'd, so neither serializer writes it.
        /// </summary>
        [XmlIgnore] public EConnectionState m_lastState;

        private EConnectionDirection _connectionDirection;
        private string _deviceNumber;
        [DataMember] public string m_domainGuid;
        [DataMember(EmitDefaultValue = false)] public string m_domainName;
        [DataMember] public string m_callLogId;
        [DataMember(EmitDefaultValue = false)] public string m_callLogIdRoot2;

        /// <summary>
        /// The m_currentState setter fills these. m_timeStart is set at the first Initiated,
        /// m_timeStart1 at connect, and m_timeEnd at connect and disconnect. DateTime.MinValue
        /// means a time has not been stamped yet.
        /// </summary>
        [DataMember] public DateTime m_timeStart;
        [DataMember] public DateTime m_timeStart1;
        [DataMember] public DateTime m_timeEnd;

        public CGenericUser m_QueueUsers;

        /// <summary>
        /// Every constructor starts this as an empty list, and getSpeakerFromContact(List, …) reads
        /// lists of this element type.
        /// </summary>
        [XmlIgnore] public List<CSpeaker> m_speakers;

        /// <summary>
        /// This array always has two slots, indexes 0 and 1. The array instance is the lock used by
        /// getSpeakersLength, updateGenericUser, hasSpearkerToUpdate, setSpeaker, setSpeakerNull
        /// and removeSpeaker.
        /// </summary>
        [XmlIgnore] private CGenericUser[] p_genericSpeakers;

        /// <summary>
        /// setSpeaker mirrors this array at the same index as p_genericSpeakers. setSpeakerNull and
        /// removeSpeaker do not touch it.
        /// </summary>
        [XmlIgnore] private CGenericUser[] p_genericQueueSpeakers;

        /// <summary>
        /// The called, last redirected and forwarded slots are cleared by a null number and rebuilt
        /// whenever a different number arrives.
        /// </summary>
        [XmlIgnore] private CGenericUser p_genericCalledSpeaker;

        [XmlIgnore] private CGenericUser p_genericLastRedirectedSpeaker;

        [XmlIgnore] private CGenericUser p_genericForwardedSpeaker;

        /// <summary>
        /// The call-log slots keep the first non-empty number they receive. The exceptions are the
        /// alerting slot, which rotates, and the answering slot, which is overwritten each time.
        /// </summary>
        [XmlIgnore] private CGenericUser p_genericCalledSpeakerCallLog;

        [XmlIgnore] private CGenericUser p_genericCallingSpeakerCallLog;

        [XmlIgnore] private CGenericUser p_genericLastRedirectedSpeakerCallLog;

        [XmlIgnore] private CGenericUser p_genericForwardedSpeakerCallLog;

        [XmlIgnore] private CGenericUser p_genericAlertingSpeakerCallLog;

        [XmlIgnore] private CGenericUser p_genericAnsweringSpeakerCallLog;

        [XmlIgnore] public string m_NextActionCall;

        [XmlIgnore] public bool m_needSpeakerUpdate;

        [XmlIgnore] public bool m_needQueueSpeakerUpdate;

        [DataMember] public CCallAction m_callAction;

        [XmlIgnore] public bool m_IsSaved;

        [XmlIgnore] public byte[] m_DynamicId;

        [XmlIgnore] public string connectionRoot;
        [XmlIgnore] public string connectionChild;

        /// <summary>
        ///     haschset connectionID converti en int
        /// </summary>
        [XmlIgnore] public Hashtable sameConnectionIds;

        /// <summary>
        /// updateGenericUser sets display prefixes only when this equals 129 on an outgoing
        /// connection.
        /// </summary>
        [XmlIgnore] public int m_monitorSet;

        /// <summary>
        /// This is the history record for the call. The click-to-call constructor fills it, and the
        /// copy constructor takes the source's m_doc instead of creating one.
        /// </summary>
        [XmlIgnore] public CDocument m_doc;

        /*
  * We keep in memory the list of all queues in each domain 
  * 
  */
        [XmlIgnore] private static ConcurrentDictionary<string, CPhoneQueue> m_allQueues;

        private static Dictionary<string, List<string>> _domainVirtualDevicesNumberDic;

        /// <summary>
        /// This is the data-contract face of _userGuid. The click-to-call constructor also copies
        /// it into the document owner and ACL.
        /// </summary>
        [DataMember]
        public string m_userGuid {
            get => _userGuid;
            set => _userGuid = value;
        }

        [DataMember(EmitDefaultValue = false)]
        public string m_queueGuid {
            get => _queueGuid;
            set => _queueGuid = value;
        }

        /// <summary>
        /// The setter derives timestamps from the new state. Example: Initiated at 10:00 sets all
        /// three times to 10:00. Connected at 10:05 finds start equal to start1, so start1 and end
        /// become 10:05. Disconnected at 10:12 sets end to 10:12 and leaves start1 alone. A call
        /// that never connects ends with start1 equal to end. Other states stamp nothing.
        /// </summary>
        [DataMember]
        public EConnectionState m_currentState {
            get => _currentState;
            set {
                _currentState = value;
                
                if (_currentState == EConnectionState.Initiated) {
                    // The MinValue guard makes only the first Initiated set the start, so a
                    // repeated Initiated keeps the original time.
                    if (m_timeStart == DateTime.MinValue) m_timeStart = m_timeStart1 = m_timeEnd = DateTime.Now;
                }
                else if (_currentState == EConnectionState.Connected)
                {
                    // start and start1 are still equal only while the connect has not been
                    // stamped, so a second Connected keeps the first connect time.
                    if (m_timeStart == m_timeStart1) m_timeStart1 = m_timeEnd = DateTime.Now;
                    // When Connected arrives with no prior Initiated, start is set one tick before
                    // start1 so that start stays strictly earlier than the connect time.
                    if (m_timeStart == DateTime.MinValue) m_timeStart = m_timeStart1 - new TimeSpan(1);
                }
                else if (_currentState == EConnectionState.Disconnected)
                {
                    m_timeEnd = DateTime.Now;
                    // With no connect recorded, the talk start collapses onto the end time, giving
                    // a zero talk duration.
                    if (m_timeStart == m_timeStart1) m_timeStart1 = m_timeEnd;
                }
            }
        }


        [DataMember]
        public EConnectionDirection m_connectionDirection {
            get => _connectionDirection;
            set => _connectionDirection = value;
        }

        [DataMember]
        public string m_deviceNumber {
            get => _deviceNumber;
            set => _deviceNumber = value;
        }

        /// <summary>
        /// The getter and setter work on the same array instance the speaker methods lock on. It is
        /// omitted from output while null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public CGenericUser[] m_Users {
            get => p_genericSpeakers;
            set => p_genericSpeakers = value;
        }

        [DataMember(EmitDefaultValue = false)]
        public CGenericUser genericLastRedirectedUser {
            get => p_genericLastRedirectedSpeaker;
            set => p_genericLastRedirectedSpeaker = value;
        }

        [DataMember(EmitDefaultValue = false)]
        public CGenericUser genericForwardedUser {
            get => p_genericForwardedSpeaker;
            set => p_genericForwardedSpeaker = value;
        }

        [DataMember(EmitDefaultValue = false)]
        public CGenericUser genericCalledUser {
            get => p_genericCalledSpeaker;
            set => p_genericCalledSpeaker = value;
        }

        /// <summary>
        /// Read-only. Only setCallingSpeakerCallLog fills the field behind it.
        /// </summary>
        [XmlIgnore]
        public CGenericUser m_genericCallingSpeakerCallLog => p_genericCallingSpeakerCallLog;


        [XmlIgnore]
        public static ConcurrentDictionary<string, CPhoneQueue> AllQueues => m_allQueues;

        /*
         * Constructor Empty 
         * 
         * 
         */

        public CGenericConnection() {
            // Both speaker arrays must exist before any lock on p_genericSpeakers or any index
            // access by the speaker methods.
            p_genericSpeakers = new CGenericUser[2];
            p_genericQueueSpeakers = new CGenericUser[2];
            m_NextActionCall = TextResources.GetText("EmptyString");
            ClTrace.WriteLine(TextResources.GetText("TraceConnectionCreatedEmpty"));
            // Every connection gets a fresh call-log id, even before the telephony identifiers are
            // known.
            m_callLogId = Guid.NewGuid().ToString();
            m_eventReason = EEventReason.Unknown;
            // Setting Unknown goes through the setter but stamps no time, so all three times stay
            // at DateTime.MinValue.
            m_currentState = EConnectionState.Unknown;
            m_speakers = new List<CSpeaker>();
            m_doc = new CDocument();
            m_IsSaved = false;
        }

        /*
         * Constructor usually used when a monitor-start-ok is given
         * @param GenericConnection genericConnection An existing GenericConnection nearly initied
         * 
         */

        public CGenericConnection(ref CGenericConnection genericConnection) {
            p_genericSpeakers = new CGenericUser[2];
            p_genericQueueSpeakers = new CGenericUser[2];
            m_NextActionCall = TextResources.GetText("EmptyString");
            // Only identifiers, state, reason and device are taken from the source. Times,
            // direction, domain and users start empty.
            m_connectionId = genericConnection.m_connectionId;
            m_callLogId = genericConnection.m_callLogId;
            // This goes through the setter. Since no times are copied, a source state of
            // Initiated, Connected or Disconnected stamps this instance with the current clock.
            m_currentState = genericConnection.m_currentState;
            m_currentReason = genericConnection.m_currentReason;
            m_deviceNumber = genericConnection.m_deviceNumber;
            m_eventReason = EEventReason.Unknown;
            m_speakers = new List<CSpeaker>();
            m_doc = genericConnection.m_doc;
            m_IsSaved = false;
        }

        /* 
        * Constructor used to create a new connection (Simple Click to Call)
        * @param DomainGuid Domain of the user
        * @param UserGuid User du user à l'origine de la création
        * @param ConnId new guid of the connection to create
        * 
        */

        public CGenericConnection(string szDomain, string userGuid, string szConnId) {
            p_genericSpeakers = new CGenericUser[2];
            p_genericQueueSpeakers = new CGenericUser[2];
            m_NextActionCall = TextResources.GetText("EmptyString");
            ClTrace.WriteLine(TextResources.GetText("TraceClick2CallConnectionCreation"));
            m_speakers = new List<CSpeaker>();
            // This id also becomes the history document's Guid below, which ties the history
            // record to the call log.
            m_callLogId = Guid.NewGuid().ToString();
            m_userGuid = userGuid;
            m_domainGuid = szDomain;
            // Click-to-call connections are always created as outgoing.
            m_connectionDirection = EConnectionDirection.Sortant;
            m_IsSaved = false;

            //Historisation
            m_doc = new CDocument();
            m_doc.Guid = m_callLogId;
            m_doc.OwnerGuid = m_userGuid;
            m_doc.CreateOn = DateTime.Now;
            m_doc.ActionType = EActionType.Call;
            m_doc.Subject = "";

            // The creating user is the only entry in the document's access list.
            m_doc.Acls = new List<string>();
            m_doc.Acls.Add(m_userGuid);
        }

        /// <summary>
        /// Writes the failure to the trace with the device number and message. It also writes it to
        /// the event log at Error level, adding the exception source and stack trace.
        /// </summary>
        public void writeException(Exception ex, string source) {
            ClTrace.WriteLine(TextResources.GetText("TraceExceptionInA") + source + TextResources.GetText("TraceExceptionIn"), m_deviceNumber,
                ex.Message);
            ClTraceEvt.WriteEvt(TextResources.GetText("TraceExceptionInA") + source + TextResources.GetText("TraceExceptionInEvt"), EventLogEntryType.Error, m_deviceNumber, ex.Message,
                ex.Source, ex.StackTrace);
        }

        /// <summary>
        /// Accepts index 0 or 1 only, with no lock. getSpeaker below returns the same slot.
        /// </summary>
        public CGenericUser getGenericSpeaker(int number) {
            return p_genericSpeakers[number];
        }

        /// <summary>
        /// This only writes a trace line and changes no state.
        /// </summary>
        public void setCurrentState() {
            ClTrace.WriteLine(TextResources.GetText("TraceInConnection"));
        }

        public CGenericUser getSpeaker(int number) {
            return p_genericSpeakers[number];
        }

        /*!
         * \brief 
         * Check the number of users presents in the connection.
         * \param none
         */

        public int getSpeakersLength() {
            var length = 0;
            lock (p_genericSpeakers) {
                try {
                    if (p_genericSpeakers != null)
                        for (var i = 0; i < p_genericSpeakers.Length; ++i)
                            if (p_genericSpeakers[i] != null)
                                ++length;
                }
                catch (Exception ex) {
                    writeException(ex, TextResources.GetText("TraceInConnectionGetSpeakerLength"));
                }
            }

            return length;
        }

        /*!
         * \brief
         * Rebuild generic user item
         * \param
         */
        public void updateGenericUser() {
            lock (p_genericSpeakers)
                try {
                    ClTrace.WriteLine(TextResources.GetText("TraceInConnectionUpdateGenericUser"), m_deviceNumber);

                    if (p_genericSpeakers[0] == null || p_genericSpeakers[1] == null) {
                        if (p_genericSpeakers[0] != null) {
                            if (m_connectionDirection == EConnectionDirection.Sortant && m_monitorSet == 129)
                                switch (m_currentState) {
                                    case EConnectionState.NetworkAlerting:
                                        p_genericSpeakers[0].m_displayPrefix = TextResources.GetText("Wisper");
                                        break;
                                    case EConnectionState.Initiated:
                                        // Reasons not listed here leave the existing prefix
                                        // unchanged, because this inner switch has no default.
                                        switch (m_currentReason) {
                                            case EStateReason.Confer:
                                                p_genericSpeakers[0].m_displayPrefix = TextResources.GetText("Wisper");
                                                break;
                                            case EStateReason.FwdBusy:
                                                p_genericSpeakers[0].m_displayPrefix = TextResources.GetText("Bridge");
                                                break;
                                            case EStateReason.PickedUp:
                                                p_genericSpeakers[0].m_displayPrefix = TextResources.GetText("Barge");
                                                break;
                                            case EStateReason.Unknown:
                                                p_genericSpeakers[0].m_displayPrefix = TextResources.GetText("Listen");
                                                break;
                                        }

                                        break;
                                    case EConnectionState.Transferred:
                                        p_genericSpeakers[0].m_displayPrefix = TextResources.GetText("Listen");
                                        break;
                                    case EConnectionState.Delivered:
                                        p_genericSpeakers[0].m_displayPrefix = TextResources.GetText("Barge");
                                        break;
                                    // Any state not listed clears the prefix to an empty string.
                                    default:
                                        p_genericSpeakers[0].m_displayPrefix = "";
                                        break;
                                }
                        }
                        else
                            ClTrace.WriteLine(TextResources.GetText("TraceInConnectionUpdateGenericUserNullDevice"), m_deviceNumber);
                    }

                    ClTrace.WriteLine(TextResources.GetText("TraceInConnectionUpdateGenericUserEnd"), m_deviceNumber);
                }
                catch (Exception ex) {
                    writeException(ex, TextResources.GetText("TraceInConnectionUpdateGenericUserExeption"));
                }
        }

        /*!
         * \brief Check if one Speaker(in this connection) needUpdate is true
         * \param
         * 
         */
        public bool hasSpearkerToUpdate() {
            var hasSpeakerToUpdate = false;
            if (p_genericSpeakers != null)
                lock (p_genericSpeakers) {
                    foreach (var speaker in p_genericSpeakers)
                        if (speaker != null && speaker.m_needUpdate)
                            hasSpeakerToUpdate = true;
                    if (genericForwardedUser != null && genericForwardedUser.m_needUpdate) hasSpeakerToUpdate = true;
                }

            return hasSpeakerToUpdate;
        }

        #region setters

        /*!
         * \brief setSpeaker
         * Set a Speaker in our connection.
         * 
         * \param number Location in the array.
         */

        public CGenericUser setSpeaker(int number, string domainGuid, EConnectionDirection connectionDirection, string user) {
            ClTrace.WriteLine(TextResources.GetText("TraceInConnectionSetSpeaker"));
            lock (p_genericSpeakers)
                try {
                    if (p_genericSpeakers[number] == null)
                        p_genericSpeakers[number] = new CGenericUser(domainGuid, connectionDirection, user);
                    else
                        p_genericSpeakers[number].m_rawUserNumber = user;

                    if (p_genericQueueSpeakers[number] == null)
                        p_genericQueueSpeakers[number] = new CGenericUser(domainGuid, connectionDirection, user);
                    else
                        p_genericQueueSpeakers[number].m_rawUserNumber = user;
                }
                catch (Exception ex) {
                    writeException(ex, TextResources.GetText("TraceInConnectionSetSpeakerException"));
                }

            // The red-list flag is cleared on every call, whether the slot was created or reused.
            p_genericSpeakers[number].m_IsRedList = false;
            return p_genericSpeakers[number];
        }

        /// <summary>
        /// A null user clears the slot. The same number returns the existing object with its
        /// resolved data. A different number builds a new user and drops the old one.
        /// </summary>
        public CGenericUser setLastRedirectedSpeaker(string domainGuid, EConnectionDirection connectionDirection, string user) {
            if (user == null)
                p_genericLastRedirectedSpeaker = null;
            else if (p_genericLastRedirectedSpeaker == null)
                p_genericLastRedirectedSpeaker = new CGenericUser(domainGuid, connectionDirection, user);
            else if (p_genericLastRedirectedSpeaker.m_rawUserNumber != user)
                p_genericLastRedirectedSpeaker = new CGenericUser(domainGuid, connectionDirection, user);

            return p_genericLastRedirectedSpeaker;
        }

        /// <summary>
        /// Follows the same replace-on-change rule as setLastRedirectedSpeaker, for the forwarded
        /// slot that hasSpearkerToUpdate also checks.
        /// </summary>
        public CGenericUser setForwardedSpeaker(string domainGuid, EConnectionDirection connectionDirection, string user) {
            if (user == null)
                p_genericForwardedSpeaker = null;
            else if (p_genericForwardedSpeaker == null)
                p_genericForwardedSpeaker = new CGenericUser(domainGuid, connectionDirection, user);
            else if (p_genericForwardedSpeaker.m_rawUserNumber != user)
                p_genericForwardedSpeaker = new CGenericUser(domainGuid, connectionDirection, user);
            return p_genericForwardedSpeaker;
        }

        public CGenericUser setCalledSpeaker(string domainGuid, EConnectionDirection connectionDirection, string user) {
            if (user == null)
                p_genericCalledSpeaker = null;
            else if (p_genericCalledSpeaker == null)
                p_genericCalledSpeaker = new CGenericUser(domainGuid, connectionDirection, user);
            else if (p_genericCalledSpeaker.m_rawUserNumber != user)
                p_genericCalledSpeaker = new CGenericUser(domainGuid, connectionDirection, user);
            return p_genericCalledSpeaker;
        }

        /// <summary>
        /// The first non-empty number wins. Later calls return the stored user even when they pass
        /// a different number.
        /// </summary>
        public CGenericUser setCalledSpeakerCallLog(string domainGuid, EConnectionDirection connectionDirection, string user) {
            if (p_genericCalledSpeakerCallLog == null && !string.IsNullOrEmpty(user)) {
                p_genericCalledSpeakerCallLog = new CGenericUser(domainGuid, connectionDirection, user);
            }

            return p_genericCalledSpeakerCallLog;
        }

        public CGenericUser setCallingSpeakerCallLog(string domainGuid, EConnectionDirection connectionDirection, string user) {
            if (p_genericCallingSpeakerCallLog == null && !string.IsNullOrEmpty(user)) {
                p_genericCallingSpeakerCallLog = new CGenericUser(domainGuid, connectionDirection, user);
            }

            return p_genericCallingSpeakerCallLog;
        }

        public CGenericUser setForwardedSpeakerCallLog(string domainGuid, EConnectionDirection connectionDirection, string user) {
            if (p_genericForwardedSpeakerCallLog == null && !string.IsNullOrEmpty(user)) {
                p_genericForwardedSpeakerCallLog = new CGenericUser(domainGuid, connectionDirection, user);
            }

            return p_genericForwardedSpeakerCallLog;
        }

        /// <summary>
        /// Null is normalized to an empty string, so the first call always creates the slot, even
        /// with no number. Example: alerting A, then B, puts A in both redirected slots and B here.
        /// A later C moves B into the last redirected slot, but the call-log redirected slot keeps
        /// A, since that slot is set once. An empty number keeps the current user.
        /// </summary>
        public CGenericUser setAltertingSpeakerCallLog(string domainGuid, EConnectionDirection connectionDirection, string user) {
            if (string.IsNullOrEmpty(user)) user = string.Empty;

            if (p_genericAlertingSpeakerCallLog == null) {
                p_genericAlertingSpeakerCallLog = new CGenericUser(domainGuid, connectionDirection, user);
            }
            else if (p_genericAlertingSpeakerCallLog.m_rawUserNumber != user && !string.IsNullOrEmpty(user)) {
                setLastRedirectedSpeaker(domainGuid, connectionDirection, p_genericAlertingSpeakerCallLog.m_rawUserNumber);

                setLastRedirectedSpeakerCallLog(domainGuid, connectionDirection, p_genericAlertingSpeakerCallLog.m_rawUserNumber);

                p_genericAlertingSpeakerCallLog = new CGenericUser(domainGuid, connectionDirection, user);
            }

            return p_genericAlertingSpeakerCallLog;
        }

        /// <summary>
        /// Unlike the other call-log slots, every non-empty number overwrites this one, so the last
        /// answering party is the one kept.
        /// </summary>
        public CGenericUser setAnsweringSpeakerCallLog(string domainGuid, EConnectionDirection connectionDirection, string user) {
            if (!string.IsNullOrEmpty(user)) {
                p_genericAnsweringSpeakerCallLog = new CGenericUser(domainGuid, connectionDirection, user);
            }

            return p_genericAnsweringSpeakerCallLog;
        }

        public CGenericUser setLastRedirectedSpeakerCallLog(string domainGuid, EConnectionDirection connectionDirection, string user) {
            if (p_genericLastRedirectedSpeakerCallLog == null && !string.IsNullOrEmpty(user)) {
                p_genericLastRedirectedSpeakerCallLog = new CGenericUser(domainGuid, connectionDirection, user);
            }

            return p_genericLastRedirectedSpeakerCallLog;
        }

        /*!
         * \brief setSpeakerNull
         * Clear a speaker in our connection.
         * 
         * \param number Location in the array.
         */

        public void setSpeakerNull(int number) {
            lock (p_genericSpeakers) {
                if (p_genericSpeakers.Length > number && p_genericSpeakers[number] != null)
                    p_genericSpeakers[number] = null;
            }
        }

        /*!
         * \brief removeSpeaker
         * Remove a speaker in our connection.
         * 
         * 
         * \param remoteUser Number of the speaker to remove.
         */

        public void removeSpeaker(string remoteUser) {
            lock (p_genericSpeakers)
                try {
                    if (p_genericSpeakers[0] != null && p_genericSpeakers[0].m_rawUserNumber == remoteUser) {
                        p_genericSpeakers[0] = null;

                        if (p_genericSpeakers[1] != null) {
                            p_genericSpeakers[0] = p_genericSpeakers[1];
                            p_genericSpeakers[1] = null;
                        }
                    }

                    if (p_genericSpeakers[1] != null && p_genericSpeakers[1].m_rawUserNumber == remoteUser) p_genericSpeakers[1] = null;
                }
                catch (Exception ex) {
                    writeException(ex, TextResources.GetText("TraceInConnectionRemoveSpeakerException"));
                }
        }

        #endregion

        #region class Private Functions

        #region CallLog

        /// <summary>
        /// This only writes a trace line and records nothing.
        /// </summary>
        public static void updateSpeakerCallLog(CGenericConnection genericConnexion, CGenericUser source) {
            ClTrace.WriteLine(TextResources.GetText("TraceInConnectionUpdateSpeakerCallLog"));
        }

        #endregion

        #region getInfo

        /// <summary>
        /// Picks the first available pair in this order: first and last name, last name and
        /// company, then first name and company. These are joined by the SimpleSpace resource text.
        /// Failing a pair, it uses a single last name, first name or company. Example: an empty
        /// first name with last name X and company Y gives "X" SimpleSpace "Y". If all three are
        /// empty, it returns an empty string.
        /// </summary>
        public static string getUserInfoName(CGenericUser gs) {
            /*
             * Calcul de son nom à afficher
             * 
             */

            string userName = null;

            if (!string.IsNullOrEmpty(gs.Firstname) && !string.IsNullOrEmpty(gs.Lastname))
                userName = gs.Firstname + TextResources.GetText("SimpleSpace") + gs.Lastname;

            else if (!string.IsNullOrEmpty(gs.Lastname) && !string.IsNullOrEmpty(gs.Company))
                userName = gs.Lastname + TextResources.GetText("SimpleSpace") + gs.Company;

            else if (!string.IsNullOrEmpty(gs.Firstname) && !string.IsNullOrEmpty(gs.Company))
                userName = gs.Firstname + TextResources.GetText("SimpleSpace") + gs.Company;

            else if (!string.IsNullOrEmpty(gs.Lastname))
                userName = gs.Lastname;

            else if (!string.IsNullOrEmpty(gs.Firstname))
                userName = gs.Firstname;

            else if (!string.IsNullOrEmpty(gs.Company)) userName = gs.Company;

            return userName == null ? string.Empty : userName;
        }

        #endregion

        #endregion


        #region Call Log Function

        /// <summary>
        /// Returns null unless the user has a PersonGuid. UserGuid is copied only for real users.
        /// The cause comes from the connection state, and states not listed, or a null connection,
        /// leave it at its default.
        /// </summary>
        public static CSpeaker getSpeakerFromContact(CGenericUser gu, CGenericConnection gc) {
            CSpeaker s = null;
            if (gu?.PersonGuid != null) {
                s = new CSpeaker();
                s.UserGuid = gu.IsUser ? gu.Guid : null;
                s.PersonGuid = gu.PersonGuid;
                s.Firstname = gu.Firstname;
                s.Lastname = gu.Lastname;
                s.Phone = gu.m_publicUserNumber;
                s.Company = gu.Company;
                s.Picture = gu.Picture;
                if (gc != null)
                    switch (gc.m_currentState) {
                        case EConnectionState.Initiated:
                            s.Cause = ESpeakerCause.Transferred;
                            break;
                        case EConnectionState.Connected:
                            s.Cause = ESpeakerCause.Conference;
                            break;
                        case EConnectionState.Queued:
                            s.Cause = ESpeakerCause.Queue;
                            break;
                        case EConnectionState.Redirected:
                            s.Cause = ESpeakerCause.Redirected;
                            break;
                        case EConnectionState.Disconnected:
                            s.Cause = ESpeakerCause.Normal;
                            break;
                    }

                s.Type = ESpeakerType.Unknown;
                s.On = DateTime.Now;
            }

            return s;
        }

        /// <summary>
        /// Chooses the speaker in this order: a user that was not redirected, any user, any speaker
        /// that was not redirected, any contact with a PersonGuid, then the first entry. Example:
        /// [redirected user X, plain contact Y] gives X, because user identity outranks the
        /// redirect rule. genericConnexion must be non-null whenever a speaker is found.
        /// </summary>
        public static CGenericUser getSpeakerFromContact(List<CSpeaker> sps, CGenericConnection genericConnexion) {
            CGenericUser gu = null;
            if (sps != null) {
                CSpeaker sp = sps.FirstOrDefault(s => s.UserGuid != null && s.Cause != ESpeakerCause.Redirected);
                sp = sp ?? sps.FirstOrDefault(s => s.UserGuid != null);
                sp = sp ?? sps.FirstOrDefault(s => s.Cause != ESpeakerCause.Redirected);
                sp = sp ?? sps.FirstOrDefault(s => s.PersonGuid != null);
                sp = sp ?? sps.FirstOrDefault();
                if (sp != null) {
                    gu = new CGenericUser(sp.DomainGuid, genericConnexion.m_connectionDirection, sp.Phone);
                    // A speaker without a user guid produces an empty-string Guid rather than
                    // null.
                    gu.Guid = string.IsNullOrEmpty(sp.UserGuid) ? "" : sp.UserGuid;
                    gu.PersonGuid = sp.PersonGuid;
                    gu.Firstname = sp.Firstname;
                    gu.Lastname = sp.Lastname;
                    gu.m_publicUserNumber = sp.Phone;
                    gu.Company = sp.Company;
                    gu.Picture = sp.Picture;
                }
            }

            return gu;
        }

        #endregion
    }
}
