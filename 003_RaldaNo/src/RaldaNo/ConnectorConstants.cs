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
        na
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
        CALLCOMMENT     =1006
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
        USER
    }
    #endregion

    #region EApiKeyType
    public enum EApiKeyType
    {
        UNKNOWN,
        STATIC,
        DYNAMIC,
        PUBLIC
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
        SERVER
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
        wrapup          // 7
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
        conference      // 3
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
        NONE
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
        BOTH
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
        SMTV5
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
        phonequeue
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
    }
    /// <summary>
    /// EConnectionDirection
    /// </summary>
    public enum EConnectionDirection {
        incoming,
        outgoing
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
        none = idle, Idle = idle, CS_eNull = idle, CO_STATE_IDLE = idle, E_CC_IDLE = idle, CONN_IDLE = idle, EConnectionState_Null = idle, er_IdleCall = idle, cnxNull = idle, eConnectionStateInvalid = idle,
        INITIATED = initiated, Initiated = initiated, CO_STATE_INITIATED = initiated, EConnectionState_Initiated = initiated, twsTS_INITIATED = initiated, CNX_STATE_INITIATED = initiated, CNX_STATE_DIALING = initiated, Dialing = initiated, Dialling = initiated,
        Orginiatedd = originated, twsTS_TRANSFERRING = originated, NetworkAlerting = originated, E_CC_NETWORK_REACHED = originated,
        Delivered = delivered, DELIVERED = delivered, eDelivered = delivered, CO_STATE_DELIVERED = delivered, twsTS_DELIVERED = delivered, cnxDelivered = delivered, alerting = delivered, Alerting = delivered, E_CC_ALERTING = delivered, EConnectionState_Alerting = delivered, CNX_STATE_ALERTING = delivered, twsTS_CONNECTION_PENDING = delivered,
        RINGING = delivered, Ringing = delivered, RING = delivered, EOCS_RINGING = delivered, CNX_STATE_RINGING = delivered, David_Ringing = delivered, CST_Terminating = delivered, IC_D = delivered, Offering = delivered, offering = delivered, Connection_Offered = delivered, CONNECTIONSTATE_INCOMING = delivered, er_MustBeAnswered = delivered, eConnectionStateOfferingConsultation = delivered, Opening = delivered,
        Established = established, ESTABLISHED = established, CO_STATE_ESTABLISHED = established, ESTABLISHED_CONNECTION = established, ESTABLISHED_nbx = established, cnxEstablished = established, CONNECTED = established, Connected = established, connected = established, CNX_STATE_CONNECTED = established, er_Connected = established, er_Conversation = established,
        twsTS_ACTIVE = established, ANSWERED = established, Answered = established, cnxPickedUp = established, CST_Accepted = established, Opened = established, IC_CS = established, CONNECTIONSTATE_PROCESS = established, eConnectionStateInAction = established,
        Cleared = cleared, twsTS_NORMAL_CLEARING = cleared, Connection_Ended = cleared, Closed = cleared, cnxClosed = cleared, E_CONNECT_RELEASE = cleared, CONNECTIONSTATE_CFD = cleared,
        Held = held, HELD = held, CO_STATE_HELD = held, E_CC_HELD = held, twsTS_HELD = held, OnHold = held, ECS_Held = held, cnxHeld = held, CONNECTIONSTATE_HOLD = held, CNX_STATE_HELD = held, eConnectionStateWaitingPlaceOnHold = held, E_CC_WAITING_RECONNECT = held, E_CC_WAITING_TRANSFER = held,
        Multisited = conferenced, twsTS_CONFERENCED = conferenced,
        Transferred = transfered, E_CC_TRANSFERRED = transfered,
        Redirected = diverted,
        Queued = queued, QUEUED = queued, CNX_STATE_QUEUED = queued, twsTS_TALKING = queued,
        DELIVERING = predelivered,
        Disconnected = disconnected, CST_Disconnected = disconnected, E_CC_DISCONNECTED = disconnected, twsTS_REMOTE_CLEARING = disconnected, er_WarningClear = disconnected,
        FAILED = failed, Failed = failed, CO_STATE_FAIL = failed, CONNECTIONSTATE_FAILED = failed, TransmissionFailed = failed, connBusy = failed, CST_Busy = failed,
        WRAPUP = wrapup, WrapUp = wrapup,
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
        HIDDEN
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
        DUO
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
        make2CallTransfer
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
        ReadyToRecord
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
        VOIP_CISCO       // 4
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
		VideoCalling
    }
    #endregion

    #region EDialingPlanRuleDirection
    /// <summary>
    /// EDialingPlanRuleDirection
    /// </summary>
    public enum EDialingPlanRuleDirection {
        IN,
        OUT
    }
    #endregion

    #region EDialingPlanRuleType
    /// <summary>
    /// EDialingPlanRuleType
    /// </summary>
    public enum EDialingPlanRuleType
    {
        CALLER,          // 0
        OCS              // 1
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
        ALL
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
        GENERIC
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
        IMPORT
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
        LOADING_CONTACTS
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
        Free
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
        RTP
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
        ToBeCleared         // 3 - Event occurs before the current call is cleared by the network.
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
        Done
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
        PERSONAL_NUMBER = 18
    }
    #endregion

    #region EForwardType
    /// <summary>
    /// EForwardType
    /// </summary>
    public enum EForwardType {
        /// <summary>
        /// The values step by 2, so the position in Enum.GetValues is value / 2, which is how
        /// CRuleForwardPBXLimit indexes its columns.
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
        PERSONAL_NUMBER = 18
    }
    #endregion

    #region EForwardTypeOrigin
    /// <summary>
    /// EForwardTypeOrigin
    /// </summary>
    public enum EForwardTypeOrigin {
        ALL,
        INTERNAL,
        EXTERNAL 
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
        PERSONAL_NUMBER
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
        all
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
        countEvent // 6 count of simple or double call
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
        startPlayErr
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
        CONTAINER
    }
    #endregion

    #region EInstallType
    public enum EInstallType
    {
        CLASSIC,
        CLOUD,
        ALL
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
        deleted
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
        FLV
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
        FLASH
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
        ANNOUNCEMENT_PRESET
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
        CONNECTED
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
        TWS_SIP             // client SIP monitoring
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
        RECORDER
    }
    #endregion

    #region ENumMapNumberType
    /// <summary>
    /// ENumNapNumberType
    /// </summary>
    public enum ENumMapNumberType { INT, EXT }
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
        VISIBLE
    }
    #endregion
}
