using System;
using System.Resources;

namespace RaldaNo {
    #region CurrentPbxOp
    /// <summary>
    /// émulation du mode de communication avec le PBX utilisé par le serveur courant
    /// </summary>
    public enum CCurrentPbxOp {
        // communiquer avec les serveurs en CSTA2p
        CSTA2p = 0,
        // communiquer avec les serveurs en ACSE
        ACSE = 1
    };
    #endregion

    #region CSTAVersion
    /// <summary>
    /// Defined CTSA version supported.
    /// </summary>
    public enum CSTAVersion {
        // Use to select the CSTA trame with phase 1.
        CSTAp1,
        // Use to select the CSTA trame with phase 2.
        CSTAp2,
        // Use to select the CSTA trame with phase 3.
        CSTAp3
    };
    #endregion

    #region CnDir
    /// <summary>
    /// cin = 0, cout = 1, na = 2.
    /// </summary>
    public enum CnDir {
        cin = 0,
        cout,
        na,
        // Written by name into the XML connection events, so they keep values (and names) of their own
        Inbound = 3,
        Outbound = 4
    }
    #endregion

    #region EActionDirection
    /// <summary>
    /// EActionDirection
    /// </summary>
    public enum EActionDirection { 
        UserToContact,
        ContactToUser
    }
    #endregion

    #region EActionEmailModel
    /// <summary>
    /// EActionEmailModel
    /// </summary>
    public enum EActionEmailModel
    {
        Text,
        HTML
    }
    #endregion

    #region EActionEmailType
    /// <summary>
    /// EActionEmailType
    /// </summary>
    public enum EActionEmailType
    {
        NoAnswer,
        NoAnswerWithoutMsg,
        NewMediaFile,
        OldMediaFile,
        /// <summary>
        /// Other has the same value as OldMediaFile, so the two compare equal and cannot be told
        /// apart once stored.
        /// </summary>
        Other = OldMediaFile
    }
    #endregion

    #region EActionPublicStatus
    /// <summary>
    /// EActionPublicStatus
    /// </summary>
    public enum EActionPublicStatus
    { 
        PRIVATE,
        VISIBLE,
        PUBLIC,
        NOTIFICATION
    }
    #endregion

    #region EActionState
    /// <summary>
    /// EActionState
    /// </summary>
    public enum EActionState
    { 
        unread,
        read,
        deleted
    }
    #endregion

    #region EActionType
    /// <summary>
    /// EActionType
    /// </summary>
    public enum EActionType 
    { 
        EMAIL0,      // 0
        SMS,         // 1
        NOTE,        // 2
        CALL,        // 3
        CHAT,        // 4
        PBXVOICEMAIL,// 5
        TWSVOICEMAIL,// 6
        RECORD,      // 7
        DIRECTORY,   // 8
        FILE,        // 9
        PICTURE,     // 10

        /// <summary>
        /// The chat values continue from 41: CHATUPDATED = 42 and CHATDELETED = 43.
        /// </summary>
        CHATSENDING = 41,
        CHATUPDATED,
        CHATDELETED,

        // search
        ALL         =1000,
        /// <summary>
        /// Values from 1000 up are search filters, not action types of a stored action.
        /// </summary>
        CALLIN      =1001,
        CALLOUT     =1002,
        CALLMISSED  =1003,
        ALLWITHOUTCALL=1004,
        CALLNOTEOPEN=1005,
        CALLCOMMENT     =1006,
        // Other spellings of the types above, as the clients and servers name them
        Note = NOTE,
        Call = CALL, CallLog = CALL, CALL_LOG = CALL, atSERVER = CALL, PT_SAY_GROUP_CALL_LOGS = CALL,
        ChatV4 = CHAT, Reply = CHAT, eNewTask = CHAT, PT_SAY_GROUP_MESSAGE = CHAT, PT_SAY_GROUP_PARTICIPANT = CHAT,
        VOICEMAIL = PBXVOICEMAIL, NEW_NOTIF_VOICE_MAIL = PBXVOICEMAIL,
        VoiceMail = TWSVOICEMAIL, Voicemail = TWSVOICEMAIL, PT_SAY_GROUP_VOICE_MAIL_MESSAGES = TWSVOICEMAIL,
        F_RECORD = RECORD,
        CONTACT_SYNC_END = DIRECTORY,
        FileSending = FILE, DOCUMENT = FILE, PT_SAY_GROUP_FILE = FILE,
        ChatSending = CHATSENDING,
        eNewEvent = CHATUPDATED,
        ALLTYPES = ALL, LIST = ALL,
        Inbound = CALLIN, CALL_RECEIVED = CALLIN,
        Outbound = CALLOUT, CALL_MADE = CALLOUT,
        NotAnswered = CALLMISSED, CALL_MISSED_MADE = CALLMISSED, DisplayMissedCall = CALLMISSED,
        ALLTYPES_EXCEPT_CALL = ALLWITHOUTCALL,
        VoiceCall = CALL, AUDIOCALL_CONTENT = CALL, CHAT_TEXTUAL = CHAT, MESSAGE = SMS, TEXT_EMAIL = EMAIL0, DOCUMENT_EDITED = CHATUPDATED,
        // Types of their own
        None = -1, // no type set yet
        NONE = None,
        GROUP_INVITE = 11, // invitation to a collaboration group
        eInvitation = GROUP_INVITE,
        SYSTEM = 12,
        DEVIATION = 13, // a forward (deviation) rule action
        CHANGEPRESENCE = 14,
        PT_SAY_GROUP_HELP_NEEDED = 15, // help asked in a collaboration group
        PT_SAY_GROUP_PARTICIPANT_HELP_ACCEPTED = 16,
        ALLTYPES_WITH_MYCALLS = 1007 // search filter: every type, the user's own calls included
    };
    #endregion

    #region EAdminAuthType
    public enum EAdminAuthType
    {
        DEFAULT,
        LDAP,
    }
    #endregion

    #region EApiKeyScope
    /// <summary>
    /// EApiKeyScope
    /// </summary>
    public enum EApiKeyScope
    {
        UNKNOWN,
        ADMIN,
        USER,
        // Other spellings of the scopes above
        Unknown = UNKNOWN,
        Admin = ADMIN, AdminLogin = ADMIN,
        NORMAL = USER, TWS = USER, Login = USER, AUTH_SERVER_SCOPE = USER,
        // 036 gets a user's token with a key of this scope: the login scope of a user.
        Agent = USER,
        // Scopes of their own
        All = 3, // every scope; the default for a key created with Unknown
        Company = 4,
        CloneUser = 5
    }
    #endregion

    #region EApiKeyType
    public enum EApiKeyType
    {
        UNKNOWN,
        STATIC,
        DYNAMIC,
        PUBLIC,
        Unknown = UNKNOWN, Static = STATIC, Server = STATIC, Dynamic = DYNAMIC, Internal = DYNAMIC, Public = PUBLIC
    }
    #endregion

    #region EApplication
    public enum EApplication 
    {
        TWS_CALLER,
        TWS_SMARTATTENDANT,
        TWS_MOBILE,
        OBBELIAADMIN,
        OTHER,
        SERVER,
        // Other spellings of the applications above, as the clients and servers name them
        OneClick = TWS_CALLER, AGENADESKTOP = TWS_CALLER, AGENADESKTOPEMBEDDED = TWS_CALLER,
        Common = TWS_SMARTATTENDANT, Dialer = TWS_SMARTATTENDANT, SmartContacts = TWS_SMARTATTENDANT, AGENABUREAU = TWS_SMARTATTENDANT,
        MOBILE = TWS_MOBILE,
        None = OTHER, Undefined = OTHER, UNKNOW = OTHER,
        Tws = SERVER, App_TelephonyServer = SERVER, Monitor = SERVER, Desktop = SERVER,
        UCSERVER = SERVER, ASSMS_SERVER = SERVER,
        // CTI modules of the event server; the event client is the caller (041's default)
        EventClient = TWS_CALLER,
        Supervision = 7,
        FlashClient = 8,
        // Own value, not TWS_CALLER's: the name is matched as text in the connection message Type
        TWS = 9
    }
    #endregion

    #region EAstContextType
    /// <summary>
    /// EAstContextType
    /// </summary>
    public enum EAstContextType 
    {
        incomming,
        outgoing,
        intern,
        service,
        other
    }
    #endregion

    #region EAstOutcallLabelType
    /// <summary>
    /// EAstOutcallLabelType
    /// </summary>
    public enum EAstOutcallLabelType {
        stansard,
        custum,
        anonymous
    }
    #endregion

    #region EAudioDeviceType
    /// <summary>
    /// EAudioDeviceType s'inspire de l'API Android
    /// </summary>
    public enum EAudioDeviceType
    {
        /// <summary>
        /// Values 1 to 4 are kept fixed so they line up with the Android device kinds.
        /// </summary>
        None = 0,
        // Devices avec Android
        Speaker = 1,
        WiredHeadset = 2,
        Bluetooth = 3,
        Default = 4
    }
    #endregion

    #region ECcoState
    /// <summary>
    /// ECcoState
    /// </summary>
    public enum ECCoState
    {
        free,           // 0
        active,         // 1
        held,           // 2
        delivered,      // 3
        predelivered,   // 4
        undef,          // 5
        nochange,       // 6
        wrapup, // 7
        // Other spellings of the states above, as the connectors and clients name them
        None = free, NONE = free, CCO_NONE = free, CCO_NULL = free, CCO_eNull = free, ECCoState_Null = free, IDLE = free, zc_Idle = free, eCCoStateFree = free,
        Terminal = free, twsCCO_ENDED = free, State_Ended = free, CCO_ST_DISCONNECTED = free, ccsRELEASED = free, zc_Released = free, zc_Releasing = free, InactiveByAgent = free,
        Active = active, ACTIVE = active, eCCoStateActive = active, ECCoState_Active = active, twsCCO_ACTIVE = active, MONO_ACTIVE = active, Established = active, established = active, STABLE_CCO = active,
        Conversation = active, Talking = active, Accepted = active, CURRENT = active, C_STATE_ONCALL = active, E_CALL_CONNECTED = active, zc_Normal = active, Destination = active,
        HELD = held, Held = held, C_STATE_HELD = held, twsCCO_HELD = held, E_CALL_HELD = held, HOLDING = held, Local = held,
        RINGING = delivered, Ringing = delivered, ccsRINGING = delivered, E_CALL_ALERTING = delivered, E_CALL_INCOMMING = delivered, Offering = delivered, ECCoState_Notify = delivered, CCOSTATE_PROGRESS = delivered,
        Supervision = delivered, twsCCO_INBOUND = delivered, Passive = delivered, Queued = delivered, CCO_ST_QUEUED = delivered, RequestSentToExternalModuleByAgent = delivered, CCO_STATE_ORIGINAL = delivered,
        Initiated = predelivered, Dialling = predelivered, E_CALL_ORIGINATING = predelivered, init = predelivered, internalProceeding = predelivered, CCO_STATE_EXPERTISE = predelivered,
        CCO_STATE_TEMP = undef
    }
    #endregion

    #region ECcoType
    /// <summary>
    /// ECcoType
    /// </summary>
    public enum ECCoType
    {
        free,           // 0
        simplecall,     // 1
        doublecall,     // 2
        conference, // 3
        // Other spellings of the types above, as the connectors and clients name them
        None = free, none = free, CCO_NONE = free, Terminal = free, twsCALL_DISC = free,
        Active = simplecall, call = simplecall, ccoCall = simplecall, ECCoType_Call = simplecall, twsCALL = simplecall, C_NORMAL = simplecall, PURE = simplecall, Local = simplecall, Voice = simplecall, Trunk = simplecall,
        E_CALL_NORMAL = simplecall, E_CALL_ORIGINATING_INTER = simplecall, E_CALL_INTERCOMMING = simplecall, E_CALL_OT = simplecall, INCOMING_CCO = simplecall, OUTGOING_CCO = simplecall,
        ctINBOUND = simplecall, ctOUTBOUND = simplecall, CCOTYPE_CALL_ARRIVAL = simplecall, ESPO_CCO = simplecall,
        consult = doublecall, Consult = doublecall, DBL_CONSULT = doublecall, C_CONSULT_INTERNAL = doublecall, ESPO_CALLINFO = doublecall, Conversation = doublecall, twsTRANSFERT = doublecall,
        CONFERENCE = conference, Type_Conference = conference, C_CONFERENCE = conference, ESPO_CONFERENCE = conference, twsCONFERENCE = conference, Join = conference, Merger = conference, ConferenceTransfert = conference,
        // Types of their own
        multiple = 4, // several calls on one line (multiline)
        ESPO_MULTILINE = multiple, C_CONSULT_EXTERNAL = multiple, User_Principal = multiple,
        factel = 5 // call object of a factel (feature key) dialog
    }
    #endregion

    #region ECalendarEventState
    /// <summary>
    /// ECalendarEventState
    /// </summary>
    public enum ECalendarEventState
    {
        NONE,
        DELETED
    }
    #endregion

    #region ECalendarState
    /// <summary>
    /// ECalendarState
    /// </summary>
    public enum ECalendarState
    {
        FREE,
        TENTATIVE,
        BUSY,
        OOF,
        WORKING_ELSEWHERE,
        NONE,
        // Other spellings of the states above, as the presence readers name them
        Free = FREE, EFree = FREE, Available = FREE, Online = FREE,
        Tentative = TENTATIVE,
        Busy = BUSY, EBooked = BUSY, InMeeting = BUSY,
        Oof = OOF, OutOfOffice = OOF, Away = OOF, Out = OOF,
        WorkingElsewhere = WORKING_ELSEWHERE,
        All = 6 // any calendar state, in rule conditions
    }
    #endregion

    #region ECallAction
    /// <summary>
    /// ECallAction
    /// </summary>
    public enum ECallAction
    {
        Release,
        Answer,
        Hold,
        UnHold,
        Recover,
        Transfer,
        Swaphold,
        Conference,
        Callback
    }
    #endregion

    #region ECallDirectionType
    /// <summary>
    /// ECallDirectionType
    /// </summary>
    public enum ECallDirectionType {
        IN,
        OUT,
        BOTH,
        Both = BOTH,
        Unknow = 3 // direction not known: only BOTH rules match it
    }
    #endregion

    #region ECallLogType
    /// <summary>
    /// ECallLogType
    /// </summary>
    public enum ECallLogType
    {
        NONE,
        ALL,
        INCOMING,
        OUTGOING,
        MISSED
    }
    #endregion

    #region ECallType
    /// <summary>
    /// ECallType
    /// </summary>
    public enum ECallType
    {
        UNKNOWN,
        SIMPLE,
        CONFERENCE
    }
    #endregion

    #region ECallbackNumberType
    /// <summary>
    /// ECallbackNumberType
    /// </summary>
    public enum ECallbackNumberType
    {
        IN,
        OUT        
    }
    #endregion

    #region EClientConnectionType
    /// <summary>
    /// EClientConnectionType
    /// </summary>
    public enum EClientConnectionType
    {
        None,
        V4,
        MobileV4,
        CallerV5,
        MobileV5,
        SMTV5,
        // Other spellings of the types above, as the event server names them
        NONE = None, Undefined = None,
        Caller = V4, Phone = MobileV4,
        CallerOriginant = CallerV5, SPIDER = CallerV5, web = CallerV5,
        MobileOriginant = MobileV5, MOBILE = MobileV5,
        ListenerOriginant = SMTV5,
        // CTI modules (see CHelper.GetApplicationFromType): the event clients are the callers of
        // the V4 and V5 ports; other kinds of their own
        EventClient_V3 = Caller,
        EventClientWeb_V3 = CallerOriginant,
        SupervisionClient_V3 = 8,
        SupervisionClientWeb_V3 = 9,
        FlashClient_V4 = 10,
        Supervisor = SupervisionClient_V3,
        MANAGER = 11
    }
    #endregion

    #region EClientType
    /// <summary>
    /// EClientType
    /// </summary>
    public enum EClientType {
        caller,
        alerter,
        recorder,
        phone,
        voicephone,
        supervisor,
        toolkit,
        sip,
        msr,
        phonequeue,
        // Web clients, named by their application (VMWEB, CLWEB, CONTACT, ...)
        Voice = voicephone,
        Voicemail = 10,
        CallLog = 11,
        Contact = 12,
        Corporate = 13,
        Presence = 14,
        Fax = 15,
        CISCO_AXL = 16,
        TMGateway = 17,
        Meeting = 18,
        VMUsage = 19,
        // Voice-capable web clients
        VoiceText = 20,
        MasterVoice = 21,
        MasterVoiceText = 22
    }
    #endregion

    #region ECloudState
    /// <summary>
    /// ECloudState
    /// </summary>
    public enum ECloudState
    {
        WORKING,
        DEFAULT_PAYMENT,
        TERMINATE,
        FREE,
        OTHER,
        GIFT
    }
    #endregion

    #region ECloudTrackingAction
    /// <summary>
    /// ECloudTrackingAction
    /// </summary>
    public enum ECloudTrackingAction
    {
        FIRST_ALERT_TO_DELETE_CONTAINER,
        LAST_ALERT_TO_DELETE_CONTAINER,
        ALERT_DELETED_CONTAINER,
        CONTAINER_DELETED
    }
    #endregion

    /// <summary>
    /// ECodec
    /// </summary>
    public enum ECodec
    {
        /// <summary>
        /// NU1 at 0 marks no codec; the real codecs start at 1.
        /// </summary>
        NU1,                     // 0
        G711Mu,                  // 1
        G711A,                   // 2
        G729,                    // 3
        pcmu = G711Mu, pcma = G711A, g729 = G729, G729Trans = G729
    }
    /// <summary>
    /// EConnectionDirection
    /// </summary>
    public enum EConnectionDirection {
        incoming,
        outgoing,
        // Other spellings of the directions above, as the connectors and clients name them
        Incoming = incoming, Incomming = incoming, IN = incoming, In = incoming, d_In = incoming, dirIn = incoming, Input = incoming, Received = incoming, CD_Received = incoming,
        inbound = incoming, Inbound = incoming, INBOUND = incoming, cdINBOUND = incoming, EOCD_INBOUND = incoming, CONNECTIONDIRECTION_INBOUND = incoming,
        twsCD_INCOMING = incoming, DIR_INCOMING = incoming, EConnectionDirection_Incoming = incoming, USER = incoming,
        Outgoing = outgoing, OUTGOING_CONNECTION = outgoing, Out = outgoing, d_Out = outgoing, Sortant = outgoing, Emission = outgoing, CD_Emitted = outgoing,
        outbound = outgoing, Outbound = outgoing, OUTBOUND = outgoing, twsCD_OUTGOING = outgoing, EXTERNAL = outgoing, THIRDPARTY = outgoing
    }
    /// <summary>
    /// EConnectionState
    /// </summary>
    public enum EConnectionState {
        idle,           // No call is in process.
        initiated,	    // Outgoing call. DoPlace : La composition du poste est terminée; la communication est est prise en compte par le PBX.
        originated,	    // Outgoing call. M2Phone:O_PROGRESS. L’appel est en cours.
        delivered,	    // Outgoing or Incoming call. Le destinataire a décroché, ou Le demandeur a fini de composer son numéro. la communication peut être établie
        established,    // Outgoing or Incoming call. La communication est établie : dans un appel entrant, le destinataire a décroché; dans  un appel sortant, le correspondant a décroché, ou, sur le PBX, la composition du correspondant est terminée
        cleared,	    // A call has been dropped.
        held,		    // Call was established and is being held.
        conferenced,    // Party called is a conference bridge for a three-way call, if the device returns to the caller the connectionid to use for additional call activities like Transfer and Conference
        transfered,	    // Call was transfered.
        diverted,	    // Call was diverted.
        queued,		    // Call is queued by a CTI ressource (it may use by hunt group)
        retrieved,	    // Call was retrieved.
        blocked,
        predelivered,   // Incoming call. La composition du numéro est en cours de réception; peut-être
        disconnected,   // TWS : Call has failed. TWS lance une action lowLevelError avec lowerLevelDescription nativeCause si disponible
        notified,
        failed,
        confHeld,
        /// <summary>
        /// The value 'all' is used only inside TWS and is never sent by the monitor.
        /// </summary>
        all, // TWS, jamais passé sur le monitor
        wrapup,
        // Other spellings of the states above, as the connectors and clients name them
        none = idle, Idle = idle, CS_eNull = idle, CO_STATE_IDLE = idle, E_CC_IDLE = idle, EConnectionState_Null = idle, er_IdleCall = idle, cnxNull = idle, eConnectionStateInvalid = idle,
        INITIATED = initiated, Initiated = initiated, CO_STATE_INITIATED = initiated, EConnectionState_Initiated = initiated, twsTS_INITIATED = initiated, CNX_STATE_INITIATED = initiated, CNX_STATE_DIALING = initiated, Dialing = initiated, Dialling = initiated,
        Orginiatedd = originated, twsTS_TRANSFERRING = originated, NetworkAlerting = originated, E_CC_NETWORK_REACHED = originated,
        Delivered = delivered, DELIVERED = delivered, eDelivered = delivered, CO_STATE_DELIVERED = delivered, twsTS_DELIVERED = delivered, cnxDelivered = delivered, alerting = delivered, Alerting = delivered, E_CC_ALERTING = delivered, EConnectionState_Alerting = delivered, CNX_STATE_ALERTING = delivered, twsTS_CONNECTION_PENDING = delivered,
        RINGING = delivered, Ringing = delivered, RING = delivered, EOCS_RINGING = delivered, CNX_STATE_RINGING = delivered, David_Ringing = delivered, CST_Terminating = delivered, IC_D = delivered, Connection_Offered = delivered, CONNECTIONSTATE_INCOMING = delivered, er_MustBeAnswered = delivered, eConnectionStateOfferingConsultation = delivered, Opening = delivered,
        Established = established, ESTABLISHED = established, CO_STATE_ESTABLISHED = established, ESTABLISHED_CONNECTION = established, ESTABLISHED_nbx = established, cnxEstablished = established, CONNECTED = established, Connected = established, connected = established, CNX_STATE_CONNECTED = established, er_Connected = established, er_Conversation = established,
        twsTS_ACTIVE = established, Answered = established, cnxPickedUp = established, CST_Accepted = established, Opened = established, IC_CS = established, CONNECTIONSTATE_PROCESS = established, eConnectionStateInAction = established,
        Cleared = cleared, twsTS_NORMAL_CLEARING = cleared, Connection_Ended = cleared, Closed = cleared, cnxClosed = cleared, E_CONNECT_RELEASE = cleared, CONNECTIONSTATE_CFD = cleared,
        Held = held, HELD = held, CO_STATE_HELD = held, E_CC_HELD = held, twsTS_HELD = held, OnHold = held, ECS_Held = held, cnxHeld = held, CONNECTIONSTATE_HOLD = held, CNX_STATE_HELD = held, eConnectionStateWaitingPlaceOnHold = held, E_CC_WAITING_RECONNECT = held, E_CC_WAITING_TRANSFER = held,
        Multisited = conferenced, twsTS_CONFERENCED = conferenced,
        Transferred = transfered, E_CC_TRANSFERRED = transfered,
        Redirected = diverted,
        Queued = queued, QUEUED = queued, CNX_STATE_QUEUED = queued, twsTS_TALKING = queued,
        DELIVERING = predelivered, Offering = predelivered, offering = predelivered, // offered, not yet alerting
        Disconnected = disconnected, CST_Disconnected = disconnected, E_CC_DISCONNECTED = disconnected, twsTS_REMOTE_CLEARING = disconnected, er_WarningClear = disconnected,
        FAILED = failed, Failed = failed, CO_STATE_FAIL = failed, CONNECTIONSTATE_FAILED = failed, TransmissionFailed = failed, connBusy = failed, CST_Busy = failed,
        WRAPUP = wrapup, WrapUp = wrapup,
        OFFER = delivered, Calling = initiated,
        csCONNECTED = delivered, csTERMINATED = idle, // the SIP connector's phone queues: a ringing call is delivered (MyAccount's CONNECTIONSTATE_INCOMING), an ended one Null
        // States of their own
        STARTING_RING = 20, // first ring of a supervised call: clears the RING and LOUD_RINGTONE keys of the filters
        LOUD_RINGTONE = 21,
        UPDATE = 22, // the call's data changed, not its state
        Unknown = 23,
        unknown = Unknown,
        SRV_TELECOM_OK = 24, // supervision of the telecom server link
        SRV_TELECOM_DOWN = 25,
        IC_DA = 26,
        er_NotWanted = 27,
        ANSWERED = 28, // answered, told apart from CONNECTED by the multiline switches
        Messaging = 29, // the call went to the voice mail
        CONN_IDLE = 30 // a device with no call, as written in the web clients' <CNST>; own value, as the name is sent as text
    };
    #region EContatInfoType
    /// <summary>
    /// EContatInfoType
    /// </summary>
    public enum EContactInfoType {
        INFO,
        PHONE,
        MOBILE,
        TWS,
        EMAIL,
        URL,
        ADDRESS,
        HIDDEN,
        // Other spellings of the types above, as the directory readers and clients name them
        None = INFO, Custom = INFO, eString = INFO,
        Phone = PHONE, phone = PHONE, Tel = PHONE, eNumber = PHONE, eWork = PHONE, EWork = PHONE, workphone = PHONE, Professionnel = PHONE, HOME = PHONE, SipEntry = PHONE,
        Mobile = MOBILE, eMobile = MOBILE, mobilePhone = MOBILE, PHONE_MOBILE = MOBILE, Gsm = MOBILE, SMS = MOBILE, PhonePerso = MOBILE,
        EPhone = TWS, EXTENSION = TWS, PhoneOffice = TWS, IM = TWS, Jabber = TWS,
        Email = EMAIL, email = EMAIL, EMail = EMAIL, eEmail = EMAIL, Mail = EMAIL, Immediat = EMAIL,
        Url = URL, WEB_PAGE = URL, ContactWeb = URL, vcard = URL, ePersonal = URL, Video = URL,
        Address = ADDRESS, eAddress = ADDRESS, postal = ADDRESS, Document = ADDRESS,
        ePassword = HIDDEN, Profil = HIDDEN, Social = HIDDEN,
        // Types of their own
        FAX = 8,
        Fax = FAX, Fax2 = FAX, Telefax = FAX
    }
    #endregion

    #region EContactType
    /// <summary>
    /// EContactType
    /// </summary>
    public enum EContactType {
        CONTACT,
        USER,
        GROUP,
        DUO,
        // Other spellings of the types above, as the clients and readers name them
        Contact = CONTACT, PersonalContact = CONTACT, SharedContact = CONTACT, NotSet = CONTACT, Personal = CONTACT, MyPerson = CONTACT,
        Group = GROUP, GroupCollab = GROUP, Conferenced = GROUP, PERSONAL = GROUP, eRoomGUID = GROUP, Mailingslist = GROUP,
        Duo = DUO, Collab = DUO, PrivateWall = DUO, eUserGUID = DUO,
        Groups = GROUP,
        // Types of their own
        Mailbox = 4 // contact read from a mailboxes directory
    }
    #endregion

    #region ECoordinator
    /// <summary>
    /// ECoordinator
    /// </summary>
    public enum ECoordinator {
        AND,
        OR
    }
    #endregion

    #region EDefaultObjectNamespace
    /// <summary>
    /// EDefaultObjectNamespace
    /// </summary>
    public enum EDefaultObjectNamespace
    {
        DIRECTORY,
        DATABASE
    }
    #endregion

    #region EDeviceAction
    /// <summary>
    /// Action on device
    /// </summary>
    public enum EDeviceAction {
        none,
        alternateCall,
        answerCall,
        clearConnection,
        conferenceCall,
        consultationCall,
        divertCall,
        holdCall,
        makeCall,
        makePredictiveCall,
        parkCall,
        queryDevice,
        reconnectCall,
        retrieveCall,
        setFeature,
        singleStepConf,
        singleStepTrans,
        transferCall,
        resetMonitor,
        providerChange,
        conferenceBridge,
        opensipsession,
        setPersonnalNumber,
        getPersonnalNumber,
        divertCallFromQueue,
        interceptCall,
        make2CallTransfer,
        // Other spellings of the actions above, as the connectors name them
        NULL_ACTION = none, ACTION_NONE = none, da_none = none, UNDEFINED = none, E_UNKNOWN_ACTION = none, eRMEventNone = none,
        Alternate = alternateCall, Answer = answerCall, Clear = clearConnection, Conference = conferenceCall,
        DA_ConsultationCall = consultationCall, DA_DivertCall = divertCall, DA_HoldCall = holdCall, DA_MakeCall = makeCall, da_dial = makeCall,
        DA_ReconnectCall = reconnectCall, DA_RetrieveCall = retrieveCall, da_mute = setFeature, DA_SingleStepTransfer = singleStepTrans,
        eActionResetMonitor = resetMonitor,
        ACTION_SWITCH_PROVIDER = providerChange, ACTION_REFRESH_PROVIDER = providerChange, ACTION_COMPLETE = providerChange, eActionResetProvider = providerChange, ServerDisableSwitchOver = providerChange, close = providerChange,
        DA_DivertCallFromQueue = divertCallFromQueue, DA_CallInterceptor = interceptCall, hijack = interceptCall,
        // Actions of their own: a device opened only for the forward or the DNA service API
        ServiceApi_OnlyForward = 27,
        ServiceApi_OnlyDna = 28
    }
    #endregion

    #region EDeviceRecordState
    /// <summary>
    /// EDeviceRecordState
    /// </summary>
    public enum EDeviceRecordState
    {
        NotRecording,
        Recording,
        ReadyToRecord,
        // Record task names, compared by name with the object name of an event
        StartTask = 3,
        StopTask = 4,
        PauseTask = 5
    }
    #endregion

    #region EDeviceType
    /// <summary>
    /// EDeviceType
    /// </summary>
    public enum EDeviceType
    {
        NOTYPE,          // 0
        SIPVIDEO,        // 1
        CTI,             // 2
        VOIP_VTIXML,     // 3
        VOIP_CISCO, // 4
        UNDEFINED = NOTYPE,
        SIP = SIPVIDEO, SoftPhone = SIPVIDEO, softphone = SIPVIDEO, PBX = SIPVIDEO,
        DeskPhone = CTI, phone = CTI, CtiLink = CTI,
        MOBILE = 5
    }
    #endregion

    #region EDeviceWorkType
    /// <summary>
    /// EDeviceWorkType
    /// </summary>
    public enum EDeviceWorkType
    {
        Idle,
        Playing,
        Recording,
		VideoCalling,
        DeviceIdle = Idle, Free = Idle, DEVICEFREE = Idle
    }
    #endregion

    #region EDialingPlanRuleDirection
    /// <summary>
    /// EDialingPlanRuleDirection
    /// </summary>
    public enum EDialingPlanRuleDirection {
        IN,
        OUT,
        In = IN, Out = OUT, OUTGOING = OUT, DP_RULE_OUTBOUND = OUT
    }
    #endregion

    #region EDialingPlanRuleType
    /// <summary>
    /// EDialingPlanRuleType
    /// </summary>
    public enum EDialingPlanRuleType
    {
        CALLER,          // 0
        OCS, // 1
        Call = CALLER, DP_TYPE_VOICE = CALLER, NORMALIZATION = CALLER
    }
    #endregion

    #region EDirectoryPhoneType
    /// <summary>
    /// EDirectoryPhoneType
    /// </summary>
    public enum EDirectoryPhoneType {
        ASSISTANT,
        STANDARD,
        PROFESSIONAL,
        GSM,
        PERSONAL,
        ALL,
        DN_TYPE_ALLOT = STANDARD,
        unknown = 6
    }
    #endregion

    #region EDirectoryServerType
    /// <summary>
    /// EDirectoryServerType
    /// </summary>
    public enum EDirectoryServerType {
        EXCHANGE,
        LDAP,
        ODBC,
        OLEDB,
        SQL,
        TWS,
        EXCHANGE2010,
        NEXSPAN_INT,
        NEXSPAN_EXT,
        LOTUS,
        FAVORITE,
        ASCOTEL,
        A5000_INT,
        A5000_EXT,
        ERICSSON,
        AD,
        CISCO,
        TWIXTEL,
        DASTELEFONBUCH,
        MDE,
        SALESFORCE,
        UC500,
        MXONECMG,
        MXONEMP,
        A800,
        GOOGLEAPPS,
        XMPP,
        OUTLOOK,
        ZIMBRA,
        CARDDAV,
        ADMIN,
        GENERIC,
        // Other spellings of the server types above, as the directory readers and the installers name them
        exchange = EXCHANGE2010, Exchange2010 = EXCHANGE2010, Exchange = EXCHANGE,
        Sql = SQL, SqlServer = SQL, coltellodas = ODBC,
        SELDAREX = TWS, eContacts = TWS, SmartWcs = TWS, AGENTS = TWS,
        Lotus = LOTUS, ActiveDirectory = AD,
        A5000 = A5000_INT, A5000At = A5000_INT, A5000Ext = A5000_EXT, A5000Ct = A5000_EXT,
        DasTelefonBuch = DASTELEFONBUCH, LOCALSQL = DASTELEFONBUCH, Salesforce = SALESFORCE, GoogleApps = GOOGLEAPPS,
        OdataV4 = OUTLOOK, OutlookContacts = OUTLOOK, eOutlook = OUTLOOK, outlook_cache = OUTLOOK,
        MicrosoftGraph = ZIMBRA, Zimbra = ZIMBRA, eZimbra = ZIMBRA, CardDav = CARDDAV, Generic = GENERIC,
        // Server types of their own
        INTELLIGATE = 32,
        asterisk_mysql = 33,
        asterisk_sqlite = 34,
        outlook_live = 35,
        xivo_phonebook = 36,
        MANUAL = 37,
        LOCAL = 38, Local = LOCAL, eLocal = LOCAL, Deprecated = LOCAL
    }
    #endregion

    #region EDirectoryType
    /// <summary>
    /// EDirectoryType
    /// </summary>
    public enum EDirectoryType {
        SAMPLE,
        TWS,
        PRIVATE,
        PUBLIC,
        IMPORT,
        // Other spellings of the types above, as the directory readers and clients name them
        INTERNAL = TWS, Users = TWS, Mailboxes = TWS,
        Private = PRIVATE, ePrivate = PRIVATE, LocalPrivate = PRIVATE, user = PRIVATE, LOCAL = PRIVATE, Builtin = PRIVATE, GoogleApps = PRIVATE, CardDav = PRIVATE, FavoriteContact = PRIVATE, uaconfgiuration = PRIVATE,
        Public = PUBLIC, ePublic = PUBLIC, Company = PUBLIC, LocalShared = PUBLIC, team = PUBLIC, directory = PUBLIC, ONLINE = PUBLIC, Ldap = PUBLIC, Apps = PUBLIC, Admin = PUBLIC, EXTERNAL = PUBLIC, crm = PUBLIC,
        Sage = IMPORT,
        // Types of their own
        COLLABORATION = 5,
        Collaboration_ = COLLABORATION
    }
    #endregion

    #region EDirectoryUpdateStatus
    /// <summary>
    /// EDirectoryUpdateStatus
    /// </summary>
    public enum EDirectoryUpdateStatus
    { 
        NONE,
        ERROR_EXCEPTION,
        ERROR_SERVER,
        WAITING,
        INITIALISING,
        UPDATING,
        FINISHED,
        FINISHING,
        LOADING,
        LOADING_CONTACTS,
        // Other spellings of the states above, as the contacts sync names them
        Idle = NONE, Error = ERROR_EXCEPTION, FAILED = ERROR_EXCEPTION, PENDING = WAITING, Connecting = INITIALISING, Updating = UPDATING,
        Success = FINISHED, COMPLETED = FINISHED, Cleaning = FINISHING, Downloading = LOADING
    }
    #endregion

    #region EDisplayContact
    /// <summary>
    /// Description specifies how to display a conntaced user (far end number).
    /// </summary>
    public enum EDisplayContact
    {
        // -      : 'lib name     :  name    forename  tier'
        Classic,
        // small  : 'lib n°'
        Small,
        Large,
        // Free   : '....'
        Free,
        LastName = Classic, Minimal = Small, both = Large, None = Free,
        Automatic = 4, // the client chooses
        MyCompanies = 5
    }
    #endregion

    #region EDtmfMethod
    /// <summary>
    /// EDtmfMethod
    /// </summary>
    public enum EDtmfMethod
    {
        // optimum method based on media
        Auto,
        // INFO (SIP specific)
        SIPINFO,
        // RFC 2833 from signaling path rule
        RTP,
        None = Auto, Info = SIPINFO, Rfc2833 = RTP
    }
    #endregion

    /// <summary>
    /// Error of some TWS operation, or an ISDN error.
    /// </summary>
    public enum EError {
        // Error from file type conversion
        fileConversionException = -2010,
        // Error on voice media
        voiceMediaException = -2000,
        /// <summary>
        /// Errors are negative and ok is 0. A value's sign shows whether an operation failed.
        /// </summary>
        callDisconnectedCauseOfMediaDeviceDialog = -1001,
        callDisconnected = -1000,
        ruleActivationFailed = -501,
        invalidParameter = -251,
        nullException = -250,
        fileNotFound = -200,
        smsMessageTooLong = -152,
        smsSentFromServerFailed = -151,
        smsConnectionToServerFailed = -150,
        methodNotImplemented = -100,
        tokenNotFound = -44,
        personalContactNotFound = -41,
        contactNotFound = -40,
        sendEmailException = -30,
        actionFailed = -29,
        timeout = -28,
        actionAlreadyDone = -27,
        actionAlreadyStarted = -26,
        unauthorizedAction = -25,
        providerResponseTimeout = -24,
        webServiceException = -23,
        deviceForbidden = -22,
        cantStartMonitorDuringStarting = -21,
        twstlkLicenceLimitOverflow = -20,
        twsvisLicenceLimitOverflow = -19,
        twsrecLicenceLimitOverflow = -18,
        twsmalLicenceLimitOverflow = -17,
        twsvipLicenceLimitOverflow = -16,
        twsphpLicenceLimitOverflow = -15,
        twsaltLicenceLimitOverflow = -14,
        twscalLicenceLimitOverflow = -13,
        twssrvLicenceLimitOverflow = -12,
        licenceLimitOverflow = -11,
        voiceMailNumberNotFound = -10,
        pretelComNotFound = -9,
        telComNotFound = -8,
        applicationNotFound = -7,
        providerNotFound = -6,
        actionNotFound = -5,
        deviceNotFound = -4,
        connectionNotFound = -3,
        serverNotRunning = -2,
        // Exception in TWServer
        serverException = -1,
        // No error
        ok = 0,
        /// <summary>
        /// This is the only positive value, so a check like "result &lt; 0" does not treat it as an
        /// error.
        /// </summary>
        makeCallMobile = 20,
        // Other spellings of the values above, as the connectors, controllers and web services name them
        NoError = ok, NO_ERROR = ok, NOERROR = ok, _NoError = ok, ENoError = ok, twsNO_ERROR = ok, ERR_NONE = ok, e_error_none = ok, NONE = ok, None = ok,
        OK = ok, Ok = ok, eOK = ok, ResultOk = ok, Success = ok, SUCCESS = ok, success = ok, ecSuccess = ok, SUCCEEDED = ok,
        EException = serverException, EXCEPTION = serverException, EXCEPT = serverException, errInternal = serverException, @internal = serverException, INTERNAL_BACKEND_ERROR = serverException, WBS_ERROR = serverException, CustomError = serverException, ERR_UNKNOWN_CLIENT = serverException,
        UNKNOWN = serverException, Unknown = serverException, ERR_UNKNOWN = serverException, Undefined = serverException, UnspecifiedError = serverException, UnexpectedError = serverException,
        E_FAIL = actionFailed, FAIL = actionFailed, Failed = actionFailed, Error = actionFailed, ERROR = actionFailed, twsERROR = actionFailed, ErrorStandard = actionFailed, ecVTIfailed = actionFailed, twsPJSIP_DEVICE_DIVERT = actionFailed,
        ECTINoSuchDevice = deviceNotFound, ERROR_DEVICE_NOT_FOUND = deviceNotFound, InvalidDeviceError = deviceNotFound, WBS_NO_DEVICE = deviceNotFound,
        eINVALID_ACCESS = deviceForbidden, EtwsNotSupported = deviceForbidden, CTI_WARN_DEVICENOTHANDLED = deviceForbidden, ERR_CLIENT_NOT_SUPERVISED = deviceForbidden,
        eINVALID_TOKEN = tokenNotFound, EtwsInvalidToken = tokenNotFound, InvalidTokenError = tokenNotFound, ERR_INVALID_TOKEN = tokenNotFound, TOKEN_INVALID = tokenNotFound, CTI_ERROR_TOOLKITFAIL = tokenNotFound,
        eINVALID_PARAMETER = invalidParameter, INVALID_PARAMETER = invalidParameter, EInvalidParameter = invalidParameter, EtwsParameterError = invalidParameter, CTI_ERROR_BADPARAMETER = invalidParameter, ecBadParameter = invalidParameter, errBadParameter = invalidParameter,
        _InvalidArgument = invalidParameter, IlligalArqument = invalidParameter, twsINVALID_PARAM = invalidParameter, DefaultDeviceNotSet = invalidParameter, CallNumberIsNotValid = invalidParameter, InvalidOutNumber = invalidParameter, MissingMandatoryFields = invalidParameter,
        ecNullPointer = nullException, errBadObject = nullException,
        NoPermission = unauthorizedAction, EOperationForbidden = unauthorizedAction, Wrong_Command = unauthorizedAction, CONNECTION_NOT_ALLOWED = unauthorizedAction, ActionNotAvailable = unauthorizedAction,
        ENotImplemented = methodNotImplemented, NotImplemented = methodNotImplemented, FeatureNotSupported = methodNotImplemented, ActionNotSupported = methodNotImplemented,
        EMonitorNoProviderName = providerNotFound, ERROR_PROVIDER_ID_UNVALABLE = providerNotFound, WBS_NO_MONITOR = providerNotFound,
        ConnectionNotFound = connectionNotFound, ConnectionUnknown = connectionNotFound, UnknownConnection = connectionNotFound,
        TIMEOUT = timeout, device_timeout = timeout, UserNotAnswered = timeout,
        WBS_NO_USER = contactNotFound, e_error_user_get = contactNotFound,
        e_error_email_any = sendEmailException,
        NoPresenceChange = actionAlreadyDone, RuleAlreadyActive = actionAlreadyDone,
        // Rule activation errors: the number in an ERR_nnn name is its value, negated
        ERR_025_DBGUID_NO_OPERATOR_OR_AGENT = unauthorizedAction, ERR_027_RULE_ALREADY_IN_THIS_STATE = actionAlreadyDone, ERR_029_RULE_SAMEACTIVATIONSTATE = actionFailed,
        ERR_250_RULE_NOT_FOUND = nullException, ActivateRuleNotFound = ERR_250_RULE_NOT_FOUND,
        ERR_501_ATTEMPT_TO_ESTABLISH_THE_RULE_FAILED = ruleActivationFailed, PBXActivationFailed = ruleActivationFailed,
        PBXNotReachable = providerResponseTimeout,
        // Errors of their own
        EInvalidState = -31,
        EInvalidOperation = EInvalidState, BadCondition = EInvalidState,
        ERROR_CANNOT_SWITCH_PROVIDER = -32, // an action asked again less than 2 seconds after the previous one
        DoubleClickTime = ERROR_CANNOT_SWITCH_PROVIDER,
        ObjectNotExist = -33,
        GuidNotFound = ObjectNotExist,
        EE_AlreadyExist = -34,
        EError_RuleAlreadyExists = -35,
        RuleOutNumberAlreadyExist = EError_RuleAlreadyExists,
        RuleConflict = -36,
        RuleInvalid = -37,
        BAD_RULES = RuleInvalid, IsLoop = RuleInvalid,
        RuleNotFound = -38,
        RULE_NOT_FOUND = RuleNotFound, ErrRuleNotFound = RuleNotFound, ERROR_NO_RULE_FOUND = RuleNotFound, NoRule = RuleNotFound,
        TOOLKIT_ERROR_FWDINFO = -39, // the forward info read back differs from what was sent
        ValuesDoesntMatch = TOOLKIT_ERROR_FWDINFO
    };

    #region EEventReason
    /// <summary>
    /// EEventReason
    /// </summary>
    public enum EEventReason
    {
        Normal,             // 0 - Event is a standard call status change. Use this event to update connection state.
        NameResolved,       // 1 - Event contains detail calling /called device.
        Initialize,         // 2 - Event is issue from the start of the Monitor.
        ToBeCleared, // 3 - Event occurs before the current call is cleared by the network.
        Default = Normal, NormalEvent = Normal, Unknown = Normal, c_On_telcom_progress = Normal, termCallOn = Normal, twsER_USER_EXIT = Normal,
        InitialEvent = Initialize,
        WebGeneric = 4, // update sent for a web client
        MaskingCTIEvent = 5 // call progress sent to mask the CTI event
    }
    #endregion

    #region EEventType
    /// <summary>
    /// EEventType
    /// </summary>
    public enum EEventType
    {
        CallEvent,
        CallSupervisionEvent,
        CallQueueEvent,
        UserEvent,
        ApplicationEvent,
        MessageEvent,
        ServerEvent,
        GenericEvent,
        RTPEvent,
        PresenceEvent,
        SoundEvent,
        VoiceMailEvent,
        MediaServerConnectionEvent,
        RuleActivationEvent,
        CGenericMediaServerEvent,
        CGenericMediaServerFileEvent,
        CGenericForwardEvent,
        RecorderEvent,
        DTMFEvent,
        DTMFToPlay,
        NoteEvent,
        NotificationEvent,
        CGenericMediaDeviceEvent,
        CGenericMediaConferenceEvent,
        CGenericAgentEvent,
        AuditEvent,
        // Types named as the servers and clients name them. Each has its own value, not that of a
        // type above: the name goes on the wire as text (CGenericEvent.eventType = x.ToString()),
        // and a value shared by two names prints as either of them under Mono and .NET Framework.
        CCoEvent, COM_STATE_MODIFIED,
        ConnectionSupervision, COM_SUP_STATE_MODIFIED,
        QueuedCCoEvent,
        VoiceMailMessage, EVENT_VM_COUNT,
        RuleEvent, ChangedRuleStates,
        MediaServerEvent, MediaServerFileEvent, ForwardEvent,
        DeviceRecordEvent, DTMFToPlayEvent,
        MediaDeviceEvent, MediaConferenceEvent, AgentEvent,
        // Mobile connection events (the event type filter of the mobile connections), not call events
        DISCONNECT, AUTHENTICATION, SLEEP
    }
    #endregion

    #region EFilterEventCommand
    /// <summary>
    /// EFilterEventCommand
    /// </summary>
    public enum EFilterEventCommand
    {
        Init,
        Add,
        Remove,
        Done,
        FE_SET = Init, FE_ADD = Add, FE_DEL = Remove
    }
    #endregion

    #region EForwardPBXType
    /// <summary>
    /// EForwardPBXType
    /// </summary>
    public enum EForwardPBXType {
        /// <summary>
        /// The same names carry different numbers than in EForwardType (for example BUSY_ALL is 2
        /// here and 6 there), so converting between the two must go by name, not by cast.
        /// </summary>
        IMMEDIATE_ALL = 0,
        BUSY_ALL = 2,
        NOANSWER_ALL = 4,
        BUSY_INTERNAL = 6,
        BUSY_EXTERNAL = 8,
        NOANSWER_INTERNAL = 10,
        NOANSWER_EXTERNAL=12,
        IMMEDIATE_INTERNAL=14 ,
        IMMEDIATE_EXTERNAL=16,
        PERSONAL_NUMBER = 18,
        // Other spellings, named as in EForwardType (conversions between the two go by name)
        Imm = IMMEDIATE_ALL, ImmInt = IMMEDIATE_INTERNAL, ImmExt = IMMEDIATE_EXTERNAL, Busy = BUSY_ALL, BusyInt = BUSY_INTERNAL, BusyExt = BUSY_EXTERNAL,
        NoAns = NOANSWER_ALL, NoAnsInt = NOANSWER_INTERNAL, NoAnsExt = NOANSWER_EXTERNAL, PersonnalNumber = PERSONAL_NUMBER,
        eNone = IMMEDIATE_ALL, eTelecom = IMMEDIATE_INTERNAL, eDomain = IMMEDIATE_EXTERNAL, eDiFa = BUSY_ALL, eDataService = BUSY_INTERNAL, eSoftPBX = BUSY_EXTERNAL,
        eNoReply = NOANSWER_ALL, eSimuRing = NOANSWER_INTERNAL, eBranchOffice = NOANSWER_EXTERNAL, eFwdGateway = PERSONAL_NUMBER
    }
    #endregion

    #region EForwardType
    /// <summary>
    /// EForwardType
    /// </summary>
    public enum EForwardType {
        /// <summary>
        /// The values step by 2. Enum.GetValues also returns the other spellings below, so a
        /// position in it is not value / 2.
        /// </summary>
        IMMEDIATE_ALL = 0,
        IMMEDIATE_INTERNAL = 2,
        IMMEDIATE_EXTERNAL = 4,
        BUSY_ALL = 6,
        BUSY_INTERNAL = 8,
        BUSY_EXTERNAL = 10,
        NOANSWER_ALL = 12,
        NOANSWER_INTERNAL = 14,
        NOANSWER_EXTERNAL = 16,
        PERSONAL_NUMBER = 18,
        // Other spellings of the types above. Where a part lists three names in one case group,
        // they are taken in the order ALL, INTERNAL, EXTERNAL.
        ImmediateBoth = IMMEDIATE_ALL, ImmediateInt = IMMEDIATE_INTERNAL, ImmediateExt = IMMEDIATE_EXTERNAL, CFU = IMMEDIATE_ALL,
        BusyBoth = BUSY_ALL, BusyInt = BUSY_INTERNAL, BusyExt = BUSY_EXTERNAL,
        NoAnswerBoth = NOANSWER_ALL, NoAnswerInt = NOANSWER_INTERNAL, NoAnswerExt = NOANSWER_EXTERNAL, CallerNoAns = NOANSWER_ALL,
        Personal = PERSONAL_NUMBER,
        eNone = IMMEDIATE_ALL, eTelecom = IMMEDIATE_INTERNAL, eDomain = IMMEDIATE_EXTERNAL, eDiFa = BUSY_ALL, eDataService = BUSY_INTERNAL, eSoftPBX = BUSY_EXTERNAL,
        eNoReply = NOANSWER_ALL, eSimuRing = NOANSWER_INTERNAL, eBranchOffice = NOANSWER_EXTERNAL, eFwdGateway = PERSONAL_NUMBER,
        INCONDITIONNAL = IMMEDIATE_ALL, WEEKLY = IMMEDIATE_INTERNAL, EX_CALENDAR = IMMEDIATE_EXTERNAL,
        BUSY = BUSY_ALL, WEEKLY_BUSY = BUSY_INTERNAL, EX_CALENDAR_BUSY = BUSY_EXTERNAL,
        NOANSWER = NOANSWER_ALL, WEEKLY_NOANSWER = NOANSWER_INTERNAL, EX_CALENDAR_NOANSWER = NOANSWER_EXTERNAL,
        FWD_IMPLICIT = IMMEDIATE_ALL, FWD_IMMEDIATE = IMMEDIATE_INTERNAL, FWD_INTERNALE = IMMEDIATE_EXTERNAL,
        FWD_AUTO_SS4 = BUSY_ALL, FWD_AUTO_SS4_2 = BUSY_INTERNAL, FWD_AUTO_SS4_3 = BUSY_EXTERNAL,
        FWD_BUSY = NOANSWER_ALL, FWD_ABS = NOANSWER_INTERNAL, FWD_ELSE = NOANSWER_EXTERNAL,
        Old = IMMEDIATE_ALL, OldTriplePC = IMMEDIATE_INTERNAL, OldTripleVM = IMMEDIATE_EXTERNAL,
        BusyOld = BUSY_ALL, BusyOldTriplePC = BUSY_INTERNAL, BusyOldTripleVM = BUSY_EXTERNAL,
        NAOld = NOANSWER_ALL, NAOldTriplePC = NOANSWER_INTERNAL, NAOldTripleVM = NOANSWER_EXTERNAL,
        FaxToMail = IMMEDIATE_ALL, FaxAudio = IMMEDIATE_INTERNAL, FaxVideo = IMMEDIATE_EXTERNAL,
        Messaging = BUSY_ALL, VmAudio = BUSY_INTERNAL, VmVideo = BUSY_EXTERNAL,
        FaxPull = NOANSWER_ALL, FaxPullAudio = NOANSWER_INTERNAL, FaxPullVideo = NOANSWER_EXTERNAL,
        // The Pstn and Mobile variants go with the INT and EXT number types of ENumMapNumberType
        Eternal = IMMEDIATE_ALL, EternalPstn = IMMEDIATE_INTERNAL, EternalMobile = IMMEDIATE_EXTERNAL,
        StatusUndefined = BUSY_ALL, StatusUndefinedPstn = BUSY_INTERNAL, StatusUndefinedMobile = BUSY_EXTERNAL,
        RingingTimeout = NOANSWER_ALL, RingingTimeoutPstn = NOANSWER_INTERNAL, RingingTimeoutMobile = NOANSWER_EXTERNAL,
        StatusBusyOrRingingOrWarping = PERSONAL_NUMBER,
        // Types of their own
        QUEUE_FORWARD = 20, // forward of a phone queue
        QueueInvite = QUEUE_FORWARD,
        Caller = 0x100 // flag added to a type, masked out before comparing types
    }
    #endregion

    #region EForwardTypeOrigin
    /// <summary>
    /// EForwardTypeOrigin
    /// </summary>
    public enum EForwardTypeOrigin {
        ALL,
        INTERNAL,
        EXTERNAL,
        All = ALL, eDirect = ALL,
        Internal = INTERNAL, ePersonal = INTERNAL,
        External = EXTERNAL, eMobile = EXTERNAL,
        Caller = 3 // rule built for the caller (voicemail direct access)
    }
    #endregion

    #region EForwardTypeShort
    /// <summary>
    /// EForwardTypeShort
    /// </summary>
    public enum EForwardTypeShort {
        IMMEDIATE,
        BUSY,
        NOANSWER,
        PERSONAL_NUMBER,
        Immediat = IMMEDIATE, ePhone = IMMEDIATE,
        Busy = BUSY, eMobile = BUSY,
        NoAnswer = NOANSWER, eText = NOANSWER,
        eFwdGate = PERSONAL_NUMBER,
        FT_PARK = 4 // the call is parked in a phone queue
    }
    #endregion

    #region EGenericConferenceEvent
    public enum EGenericConferenceEvent
    {
        nil,
        conferenceStarted,
        confereeAdded,
        confereeVideoAdded,
        confereeLeaved,
        confereeVideoLeaved,
        conferenceDeleted,
        conferenceActiveTalker,
        /// <summary>
        /// The value 'all' sits last, after every specific event.
        /// </summary>
        all,
        ADD_PARTY = confereeAdded, TALKER = conferenceActiveTalker
    }
    #endregion

    #region EGenericMediaDeviceEventType
    public enum EGenericMediaDeviceEventType
    {
        nil,            // 0
        callEvent,      // 1  the device is reachable or unreachable
        voiceEvent,     // 2  the device wav/mp2 is recording or playing
        dtmfEvent,       // 3  the device dtmf is dial
        clearEvent,       // 4  soft registration removed
        conferenceEvent, // 5  conference list modified
        countEvent, // 6 count of simple or double call
        CCO_NULL = nil,
        LINE_EVENT = callEvent, DEVICE_IN_SERVICE = callEvent, EGenericMediaDeviceEventType_CallcontrolTp = callEvent, EGenericMediaDeviceEventType_Music = callEvent,
        VOICE_EVENT = voiceEvent, EGenericMediaDeviceEventType_Timer = voiceEvent,
        DTMF = dtmfEvent, DEVICE_CONFERENCE_EVENT = conferenceEvent
    }
    #endregion

    #region EGenericVoiceEvent
    public enum EGenericVoiceEvent
    {
        nil,
        startPlay,
        stopPlay,
        startRecord,
        stopRecord,
        all,
        /// <summary>
        /// startPlayErr comes after 'all', so a range check against 'all' leaves it out.
        /// </summary>
        startPlayErr,
        NULL = nil, ERROR = startPlayErr
    }
    #endregion

    #region EGroupType
    public enum EGroupType
    {
        UNKNOWN,
        SYSTEM,
        BOUND,
        CUSTOM
    }
    #endregion

    #region EGuidType
    /// <summary>
    /// EGuidType
    /// </summary>
    public enum EGuidType
    {
        USER,
        GROUP,
        APPLICATION,
        DIRECTORY,
        DEVICE,
        INTERCOMGROUP,
        PHONEQUEUE,
        COLLABORATION,
        DOMAIN,
        SCRIPT,
        TWSRULE,
        CALLLOG,
        RECORDS,
        STATS,
        RULEADMIN,
        CALENDAR,
        BOTSGROUP,
        CALLBACKGROUP,
        COMPANY,
        SUBSCRIBERS,
        CONTACTSLIST,
        NONE,
        PARAMETERGROUP,
        CONTAINER,
        // Other spellings of the types above, as the controllers and clients name them
        User = USER, E_User = USER, EGUID_USER = USER, ugtUser = USER, eAccount = USER, PHONE_USER = USER, Client = USER, tContact = USER, Contact = USER, contact = USER,
        MonitoredUser = USER, UtilisateurSurveille = USER, NumeroSupervise = USER, MessageSonore = USER,
        Group = GROUP, EGUID_GROUP = GROUP, FUNCTIONGROUP = GROUP,
        Application = APPLICATION, application = APPLICATION, App = APPLICATION, Apps = APPLICATION, APP_GUID = APPLICATION,
        Directory = DIRECTORY, directory = DIRECTORY, PeopleDirectory = DIRECTORY, SYSTEM = DIRECTORY,
        FOOTSTEP_DEVICE = DEVICE,
        IntercomGroup = INTERCOMGROUP, tIntercomGroup = INTERCOMGROUP, Intercom = INTERCOMGROUP, INTERCOM = INTERCOMGROUP, Something = INTERCOMGROUP,
        PhoneQueue = PHONEQUEUE, tPhoneQueue = PHONEQUEUE, Queue = PHONEQUEUE, QUEUE = PHONEQUEUE, E_CallQueue = PHONEQUEUE, NumeroDeRoutage = PHONEQUEUE, Function = PHONEQUEUE,
        Domain = DOMAIN, EGUID_DOMAIN = DOMAIN,
        RULE = TWSRULE, EGUID_RULE = TWSRULE,
        Right = RULEADMIN,
        BotsGroup = BOTSGROUP, tBotsGroup = BOTSGROUP,
        CallbackGroup = CALLBACKGROUP, tCallbackGroup = CALLBACKGROUP,
        Company = COMPANY, Customer = COMPANY,
        None = NONE, UNDEFINED = NONE,
        GlobalConfigApp = PARAMETERGROUP,
        INTERCOM_GROUP = INTERCOMGROUP,
        // Types of their own
        CONTACT = 24, // a contact that is not a user
        SIP_DEVICE = 25,
        DOMAIN_GROUP = 26, // groups of the sibling domains
        ALL_USERS = 27, // device lookup in phone queues, intercom groups, then users
        CDevice = ALL_USERS, Station = ALL_USERS,
        Profile = 28
    }
    #endregion

    #region EInstallType
    public enum EInstallType
    {
        CLASSIC,
        CLOUD,
        ALL,
        Installation = CLASSIC,
        NONE = 3
    }
    #endregion
    /// <summary>
    /// Define the ILogger Level
    /// </summary>
    public enum ELogger
    {
        none,
        trace,
        debug,
        info,
        warn,
        error,
        fatal
    }

    #region EMailMessageState
    /// <summary>
    /// EMailMessageState
    /// </summary>
    public enum EMailMessageState
    {
        recent,
        read,
        deleted,
        // Mail states stored by name
        Completed = 3,
        SENT = 4
    }
    #endregion

    #region EMediaFileType
    /// <summary>
    /// EMediaFileType
    /// </summary>
    public enum EMediaFileType
    {
        NONE,
        WAV,
        MP3,
        SPX,
        FLV,
        MFT_WAV = WAV,
        VM = 5, // voicemail messages
        // Text formats, used by name as file extensions
        CSV = 6,
        HTML = 7,
        TEXT = 8
    }
    #endregion

    #region EMediaProtocol
    /// <summary>
    /// EMediaProtocol
    /// </summary>
    public enum EMediaProtocol 
    {
        // no return code
        NONE,
        // signification code:TWS
        // 4 first caracters   : protocol (linedev, RTP, ...)
        // 12 next characters  : IP address
        // the 3 next charactes: port
        TWS, // 'TWS:RTP_02.10.01.094:000202'
        // return a HMP protocol based string for enable communication with browser
        HMP, // 'HMP:RTP_10.235.2.5:010002' RTP type for audio; FRT, SRT, WDT...
        // return a FLASH string for enable communication with browser
        FLASH,
        UNDEFINED = NONE, MEDIA_NO = NONE,
        TIM = TWS, TWSMediaVMI = TWS, MEDIAPROTOCOL_TCPIP = TWS,
        RTP = HMP, IFSOFTPHONE = HMP
    }
    #endregion

    #region EMediaTWSType
    /// <summary>
    /// EMediaTWSType
    /// </summary>
    public enum EMediaTWSType
    {
        // no declared element, ie unknown
        NONE,
        // a simple declared element
        ANNOUNCEMENT,
        // a complex element, compose of declared and undeclared undeclared elements
        // created by telvirex algorithm
        ANNOUNCEMENT_TELVIREX,
        // an undeclared element, ie messaging voice type
        MEDIA,
        // a simple declared element, defined by user, stored in workgroup directory
        ANNOUNCEMENT_SIMPLE,
        // a complex declared element, defined with presets
        ANNOUNCEMENT_PRESET,
        File = ANNOUNCEMENT, CALL_WAITING = ANNOUNCEMENT, ASR_TTS = ANNOUNCEMENT_TELVIREX, Recording = MEDIA, MediaPlayerQueue = ANNOUNCEMENT_PRESET
    }
    #endregion

    #region EMediaTransport
    /// <summary>
    /// EMediaTransport
    /// </summary>
    public enum EMediaTransport
    {
        Auto,
        RTP,
        SRTP
    }
    #endregion

    #region EMediaType
    /// <summary>
    /// EMediaType
    /// </summary>
    public enum EMediaType
    {
        /// <summary>
        /// These are bit flags: AudioVideo (0x03) is Audio | Video, so a test like (type &amp;
        /// Audio) != 0 holds for both.
        /// </summary>
        None = 0x00,
        Audio = 0x01,
        Video = 0x02,
        AudioVideo = 0x03
    }
    #endregion

    #region EMobileState
    /// <summary>
    /// EMobileState
    /// </summary>
    public enum EMobileState
    {
        DISCONNECTED,
        CONNECTED,
        Disconnected = DISCONNECTED, OFFLINE = DISCONNECTED, Connected = CONNECTED, ONLINE = CONNECTED
    }
    #endregion

    #region EMonitorType
    /// <summary>
    /// EMonitorType
    /// </summary>
    public enum EMonitorType
    {
        /// <summary>
        /// The order sets the stored numbers (0 to 4), so insert new monitor types only at the end.
        /// </summary>
        TWS_VTIXML,         // vtiXML monitor
        TWS_MSR,            // MSR commande processor
        TWS_CSTA,           // CSTA monitor
        TWS_ATPC3,          // ATPC3 commande processor
        TWS_SIP, // client SIP monitoring
        TWS = TWS_VTIXML, PHOENIX = TWS_CSTA, HiPath = TWS_SIP, MONITOR_IP = TWS_SIP,
        MONITOR_MIXED = 5 // VTI monitor over both links
    };
    #endregion

    #region ENotificationType
    /// <summary>
    /// ENotificationType
    /// </summary>
    public enum ENotificationType
    {
        UNKNOWN,
        MISSED_CALL,
        NOTE,
        VOICEMAIL,
        RECORDER,
        CALLBACK = MISSED_CALL,
        Supervision = 5,
        // The pop-up kind of the client's generic notifications (ZenvoTec CNotificationGeneric's default).
        GENERIC = 6,
        // The pop-up kinds of the client's information and error notifications (DaldaLia MainViewModel).
        Info = 7,
        Error = 8,
        // The pop-up kind of the client's loading notifications (015 ContactsManagerLoader).
        Loading = 9
    }
    #endregion

    #region ENumMapNumberType
    /// <summary>
    /// ENumNapNumberType
    /// </summary>
    public enum ENumMapNumberType { INT, EXT,
        INTERNAL = INT, NMT_INTERNAL = INT, Ex_Dialable = INT, PstnNum = INT, eTelecom = INT,
        EXTERNAL = EXT, NMT_EXTERNAL = EXT, Ex_NonDialable = EXT, MobileNum = EXT, eDid = EXT, NMNT_PHONENUMBER = EXT
    }
    #endregion

    #region EOffer
    /// <summary>
    /// EOffer
    /// </summary>
    public enum EOffer
    {
        ONPREMISE,
        CLOUDGO,
        CLOUDPRO
    }
    #endregion

    #region EOperator
    /// <summary>
    /// EOperator
    /// </summary>
    public enum EOperator {
        EQUAL,
        DIFFERENT,
        BEGIN,
        FINISH,
        CONTAINS
    }
    #endregion

    #region EParameterType
    /// <summary>
    /// EParameterType
    /// </summary>
    public enum EParameterType {
        BASE,
        EDITABLE,
        VISIBLE,
        REGULAR = BASE, ReadAndUse = BASE,
        Secret = EDITABLE, ADDITIONAL_DINO_PORT = EDITABLE,
        Secret2 = VISIBLE, ADDITIONAL_DINO_CHANNEL = VISIBLE
    }
    #endregion
}
