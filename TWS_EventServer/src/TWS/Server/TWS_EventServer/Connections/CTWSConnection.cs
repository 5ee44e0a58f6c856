/*
 * Represents one client socket connection of the event server. It works out which user and
 * application type sit behind the connection from the first messages, decides which event types
 * may be pushed to it, and cleans up presence and registries when it drops. Static dictionaries
 * and a presence map are shared by every connection. WhoIsIt fills User and the connection type,
 * and only a typed connection is then registered with the presence tracker and the SIP filters. On
 * V5 ports a one-shot timer disconnects a client that still has type NONE when it fires, and
 * OnDisconnectedEvent undoes the registration.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server.SocketsEx;
using Telvirex.TWS.Server.TWS_EventServer.Helpers;
using ConnectionRegistry;
using Newtonsoft.Json;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Logger;
using ObbeLia;

namespace Telvirex.TWS.Server.TWS_EventServer.Connections
{
    public class CTWSConnection
    {
        /// <summary>
        /// Backing store for DicTWSConn, shared by all connections; OnDisconnectedEvent removes
        /// entries by the id CHelper.GetId gives for the socket.
        /// </summary>
        private static ConcurrentDictionary<string, CTWSConnection> mDicTWSConn;

        public static ConcurrentDictionary<string, CTWSConnection> DicTWSConn
        {
            get
            {
                // Created lazily on first access through the property.
                if (mDicTWSConn == null)
                    mDicTWSConn = new ConcurrentDictionary<string, CTWSConnection>();

                return mDicTWSConn;
            }
        }

        /// <summary>
        /// Shared map of user Guid to connection ids; its per-user count decides whether a
        /// disconnect also sets the user offline.
        /// </summary>
        private static ConnectionMap mPresenceTracker;

        internal static ConnectionMap GetPresenceTracker()
        {
            if (mPresenceTracker == null)
                mPresenceTracker = new ConnectionMap();

            return mPresenceTracker;
        }

        /// <summary>
        /// Keyed by ConnectionId; in this class entries are only removed, on disconnect.
        /// </summary>
        private static ConcurrentDictionary<string, string> m_SipConnectedConnIds;

        public static ConcurrentDictionary<string, string> SipConnectedConnIds
        {
            get
            {
                if (m_SipConnectedConnIds == null)
                    m_SipConnectedConnIds = new ConcurrentDictionary<string, string>();

                return m_SipConnectedConnIds;
            }
        }

        // objets reseaux - TWS_Sockets
        private ISocketConnection mConn;

        // Type / info du client
        private EClientConnectionType mType;

        private string mAppVersion = "";

        /// <summary>
        /// Set by WhoIsIt to TOKEN_INVALID when the token resolves to no user, and to
        /// CONNECTION_NOT_ALLOWED whenever the type is still NONE at the end of identification,
        /// which overwrites TOKEN_INVALID.
        /// </summary>
        private EError mLogoutRaison;

        private UserInfos userInfos;

        public class UserInfos
        {
            public class ApplicationMessage
            {
                public bool PresenceInactivity { get; set; } = false;
            }

            private string token;

            public string Token
            {
                get { return this.token; }
                set { this.token = value; }
            }

            private string userGuid;

            public string Guid
            {
                get { return this.userGuid; }
                set { this.userGuid = value; }
            }

            private string domainGuid;

            public string DomainGuid
            {
                get { return this.domainGuid; }
                set { this.domainGuid = value; }
            }

            private string defaultDevice;

            public string DefaultDevice
            {
                get { return this.defaultDevice; }
                set { this.defaultDevice = value; }
            }

            private string receivedMessage;

            public string ReceivedMessage
            {
                get { return this.receivedMessage; }
                set
                {
                    // Clearing the cached parse makes the next Message read deserialize the new
                    // text.
                    this.receivedMessage = value;
                    this.message = null;
                }
            }

            private ApplicationMessage message;

            /// <summary>
            /// Parsed lazily from ReceivedMessage and cached. A null or empty text gives null, and
            /// a JSON failure is logged and also gives null, so parsing is tried again on the next
            /// read. For example, a text of {"PresenceInactivity":true} makes ClientIsInInactivity
            /// true.
            /// </summary>
            public ApplicationMessage Message
            {
                get
                {
                    try
                    {
                        if (message == null && !string.IsNullOrEmpty(ReceivedMessage))
                            message = (ApplicationMessage)JsonConvert.DeserializeObject(ReceivedMessage, typeof(ApplicationMessage));
                    }
                    catch (Exception ex)
                    {
                        this.message = null;
                        CLogger.Error(ex, "Conversion JSON, reception de :" + ReceivedMessage + " impossible");
                    }

                    return this.message;
                }
            }

            public bool ClientIsInInactivity
            {
                get
                {
                    // False when there is no parsed message.
                    return this.Message?.PresenceInactivity ?? false;
                }
            }
        }

        /// <summary>
        /// One-shot identification timer: due after m_TimerEvent ms (30000) with period -1, so it
        /// fires once unless WhoIsIt stops it first.
        /// </summary>
        private Timer m_Timer = null;
        private OnEventClientHandler pOnEventClientHandler = null;
        /// <summary>
        /// Null means no filtering, so CanBeSendToClient lets every event through; otherwise only
        /// the listed types pass.
        /// </summary>
        private EEventType[] m_AuthorizedEventType = null;
        private int m_TimerEvent = 30000;
        private DateTime m_TimerStart;

        public CTWSConnection()
        {
            mAppVersion = "";
        }

        /// <summary>
        /// Keeps the handler delegate and socket; the socket later gives ConnectionId and drives
        /// Send and disconnects.
        /// </summary>
        public CTWSConnection(OnEventClientHandler eventDelegate, ISocketConnection conn, ESocketServerType type)
        {
            this.m_TimerStart = DateTime.Now;
            this.mAppVersion = "";
            this.pOnEventClientHandler = eventDelegate;

            SetSocket(conn);
        }

        public CTWSConnection(CTWSConnection conn)
        {
            this.mAppVersion = "";

            // Reflection copy; see CopyFieldsFrom and GetField for which fields are actually
            // reached.
            CopyFieldsFrom(conn);
        }

        internal ISocketConnection GetSocket()
        {
            return this.mConn;
        }

        internal void SetSocket(ISocketConnection value)
        {
            this.mConn = value;
        }

        internal EEventType[] GetEventTypeFilter()
        {
            return this.m_AuthorizedEventType;
        }

        internal void SetEventTypeFilter(EEventType[] value)
        {
            this.m_AuthorizedEventType = value;
        }

        internal void NotifyHandler(CEventMessage c)
        {
            // No-op when no handler was given, as with the other two constructors.
            if (this.pOnEventClientHandler != null)
                this.pOnEventClientHandler(this.GetSocket(), c);
        }

        /// <summary>
        /// Has three identification paths: the PJS JSON listener message, a V5 generic application
        /// event, and a delimited legacy string. Only when a non-NONE type results is the
        /// connection added to the presence tracker and the SIP filters.
        /// </summary>
        public void WhoIsIt(CEventMessage eventMessage)
        {
            // PJS identification takes the user and device from the event and looks up the token
            // by user. It leaves the type NONE and returns early, so it does no presence or SIP
            // registration and sets no logout reason.
            if (eventMessage.ServiceName == EToken.PJS_SVC.Name && eventMessage.ServerTypeDedicated == ESocketServerType.PJS_LISTENER_JSON)
            {
                if (eventMessage?.EventType == "SysIdentificUser")
                {
                    CGenericEvent genericEvent = eventMessage.EventMessageGeneric;
                    this.User.Guid = genericEvent.userGuid;
                    this.User.DefaultDevice = genericEvent.objectName;
                    CToken token = CContext.Controllers.Tokens.GetTokenByUser(genericEvent.userGuid);
                    // Token and DomainGuid become null when no token exists for the user.
                    this.User.Token = token?.Guid;
                    this.User.DomainGuid = token?.DomainGuid;
                    this.User.ReceivedMessage = string.Empty;
                    this.AppVersion = string.Empty;
                    this.mType = EClientConnectionType.NONE;
                    return;
                }
            }

            // Token obligatoire
            if (CEventAppPorts.IsV5Connection(this.mConn))
            {
                // Start a timer for older client diconnection
                if (m_Timer == null)
                    m_Timer = new Timer(WhoIsIt_TimerCallback, null, m_TimerEvent, -1);

                if (eventMessage.EventMessageGeneric != null && eventMessage.EventMessageGeneric.genericApplicationEvent != null)
                {
                    string domainGuid = string.Empty;
                    string defaultDevice = string.Empty;

                    CGenericApplicationEvent genericAppEvent = eventMessage.EventMessageGeneric.genericApplicationEvent;

                    // Mobile / Spider connection
                    this.User.Token = genericAppEvent.TokenGuid;
                    // Resolves the user from the token and also returns its domain and default
                    // device through the out parameters.
                    this.User.Guid = CHelper.GetUserGuidByTokenId(genericAppEvent.TokenGuid, out domainGuid, out defaultDevice);
                    this.User.DomainGuid = domainGuid;
                    this.User.DefaultDevice = defaultDevice;
                    this.User.ReceivedMessage = genericAppEvent.Message;
                    this.AppVersion = genericAppEvent.AppVersion;

                    if (!string.IsNullOrWhiteSpace(this.User.Guid))
                    {
                        // The type comes from the App field; an invalid token leaves mType as it
                        // was.
                        this.mType = CHelper.GetClientConnectionTypeFromApp(genericAppEvent.App);
                    }
                    else
                        mLogoutRaison = EError.TOKEN_INVALID;

                    // Once typed, the timer is stopped and disposed so WhoIsIt_TimerCallback
                    // cannot drop the client. The same event then sets the initial event filter.
                    if (this.mType != EClientConnectionType.NONE)
                    {
                        // the expected client identify himself, the timer of the virgin client (could be close)
                        this.m_Timer.Change(-1, -1);
                        this.m_Timer.Dispose();

                        this.SetAuthorizedEventType(genericAppEvent);
                    }
                }
            }
            // Peut etre SPIDER, TACTIL, AUTOMATE, ..
            else if (CDelimiter.IsStringWaitForGenericEvent(eventMessage.EventMessageObject))
            {
                // Token and mobile guid are extracted from the delimited string in
                // EventMessageObject.
                this.User.Token = CDelimiter.GetTokenGuid(eventMessage.EventMessageObject);
                this.User.Guid = CHelper.GetUserGuidByTokenId(this.User.Token);
                string mobileGuid = CDelimiter.GetMobileGuid(eventMessage.EventMessageObject);

                if (!string.IsNullOrWhiteSpace(this.User.Guid))
                { // Spider connection
                    this.mType = EClientConnectionType.SPIDER;
                }
                else // Token invalide
                    mLogoutRaison = EError.TOKEN_INVALID;

                // A valid user whose mobile guid equals MOBILE_TOKEN is reclassified from SPIDER
                // to MOBILE.
                if (!string.IsNullOrWhiteSpace(this.User.Guid) && mobileGuid == CContext.Controllers.Tokens.MOBILE_TOKEN)
                { // Connection > DECO
                    this.mType = EClientConnectionType.MOBILE;
                }
            }

            // Invalide ?
            if (this.mType == EClientConnectionType.NONE)
            {
                mLogoutRaison = EError.CONNECTION_NOT_ALLOWED;
                return;
            }

            // Reached only with a known type, so untyped connections never count toward the user's
            // presence.
            GetPresenceTracker().AddConnection(this.User.Guid, this.ConnectionId);
            CallSIPFilter.UpdateUserConnections(this);
            CallSIPSupervisionFilter.UpdateUserConnections(this);
        }


        /// <summary>
        /// Runs on a thread-pool thread when the timer fires; a connection already typed by then is
        /// left alone.
        /// </summary>
        private void WhoIsIt_TimerCallback(object o)
        {
            if (this.Type == EClientConnectionType.NONE)
            {
                this.mConn.BeginDisconnect();
            }
        }

        /// <summary>
        /// Selects the same user's MOBILE or MANAGER entries other than genericConn. An entry
        /// counts as other when either its connection id or its local port differs, so the same id
        /// on another listener port is also disconnected. Count() and the foreach each enumerate
        /// the query separately.
        /// </summary>
        public void DisconnectCurrentMobileConnectionExcept(CTWSConnection genericConn)
        {
            var dic = CTWSConnection.DicTWSConn.Where(kv => kv.Value != null &&
                                    ((kv.Value.ConnectionId != genericConn.ConnectionId || kv.Value.mConn.LocalEndPoint.Port != genericConn.mConn.LocalEndPoint.Port) &&
                                    (kv.Value.Type == EClientConnectionType.MOBILE || kv.Value.Type == EClientConnectionType.MANAGER) &&
                                      kv.Value.User.Guid == genericConn.User.Guid)

                                  );
            CLogger.Debug(string.Format("Déconnexions {0} connexions de l'utilisateur {1} ", dic?.Count() ?? 0, genericConn.User.Guid));

            foreach (KeyValuePair<string, CTWSConnection> keyValue in dic)
            {
                keyValue.Value?.mConn.BeginDisconnect();
            }
        }

        /// <summary>
        /// Returns a non-public instance field declared on CTWSConnection, but only when classType
        /// derives from it one or two levels down. For CTWSConnection itself, or a deeper type, it
        /// returns null.
        /// </summary>
        FieldInfo GetField(Type classType, string name)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;

            if (classType != typeof(CTWSConnection))
            {
                Type baseType = classType.BaseType;

                if (baseType != typeof(CTWSConnection))
                    baseType = baseType.BaseType;

                if (baseType == typeof(CTWSConnection))
                {
                    FieldInfo field1 = baseType.GetFields(flags).SingleOrDefault(u => u.Name == name);

                    return field1;
                }
            }

            return null;
        }

        private void SetAuthorizedEventType(CGenericApplicationEvent genericAppEvent)
        {
            // FE_SET replaces the filter, and a null list removes filtering. FE_ADD takes the
            // union without duplicates, so [A,B] plus [B,C] gives [A,B,C]. Any other command
            // leaves the filter unchanged but is still logged.
            switch (genericAppEvent.Command)
            {
                case EFilterEventCommand.FE_SET:
                    {
                        this.m_AuthorizedEventType = genericAppEvent.EventTypes;
                    }
                    break;

                case EFilterEventCommand.FE_ADD:
                    {
                        if (this.m_AuthorizedEventType != null)
                        {
                            List<EEventType> list = this.m_AuthorizedEventType.ToList();
                            list.AddRange(genericAppEvent.EventTypes);

                            this.m_AuthorizedEventType = list.Distinct().ToArray();
                        }
                        else
                            this.m_AuthorizedEventType = genericAppEvent.EventTypes;
                    }
                    break;

                case EFilterEventCommand.FE_DEL:
                    {
                        // A null filter means everything is allowed, so before removing types it
                        // is expanded to every EEventType value. Removing [B] from all of {A,B,C}
                        // then leaves [A,C].
                        if (this.m_AuthorizedEventType == null && genericAppEvent.EventTypes != null && genericAppEvent.EventTypes.Length > 0)
                            this.m_AuthorizedEventType = ((IEnumerable<EEventType>)Enum.GetValues(typeof(EEventType))).Cast<EEventType>().ToArray();

                        // An empty or null removal list leaves the filter untouched.
                        if (this.m_AuthorizedEventType != null && genericAppEvent.EventTypes != null && genericAppEvent.EventTypes.Length > 0)
                        {
                            List<EEventType> list = this.m_AuthorizedEventType.ToList();
                            this.m_AuthorizedEventType = list.Except(genericAppEvent.EventTypes).ToArray();
                        }
                    }
                    break;
            }

            CLogger.Debug(
                "TCP filtre evenement : " +
                    "socket: " + this.mConn.RemoteEndPoint.ToString() +
                    " socketGuid: " + this.mConn.ConnectionId.ToString() +
                    " eventTypeFilter: " + GetEventTypeFilterInString(this.m_AuthorizedEventType) +
                    " app version: " + genericAppEvent?.AppVersion +
                    " INFO.Message: " + genericAppEvent?.Message
                );
        }

        private string GetEventTypeFilterInString(EEventType[] l)
        {
            string event_string = "";

            // Filtrage type events
            if (this.m_AuthorizedEventType != null && this.m_AuthorizedEventType.Length > 0)
            {
                // Names are concatenated with no separator; the result is empty when the filter
                // field is null or empty.
                foreach (EEventType type in l)
                {
                    event_string += type.ToString();
                }
            }

            return (event_string);
        }

        private bool CanBeSendToClient(CEventMessage c)
        {
            // With a filter, the message's EventType string must parse to an EEventType listed in
            // it. Enum.Parse throws for a name that is not in the enum, and a null message is
            // rejected.
            return (this.GetEventTypeFilter() == null || (c != null && this.GetEventTypeFilter().Contains((EEventType)Enum.Parse(typeof(EEventType), c.EventType))));
        }

        public string Send(CEventMessage evtMsg)
        {
            string result = string.Empty;

            // Filtrage type events
            if (CanBeSendToClient(evtMsg))
            {
                // Envoi binaire du message JSON
                byte[] evtMessage = (IsChangedToReloadIdentificationMethods() ? evtMsg.EventMessageJSONBytes : evtMsg.EventMessageObject);
                // Sockets on either JSON listener port get the JSON byte form of the message;
                // others get EventMessageObject.
                this.GetSocket().BeginSend(evtMessage);
            }
            else
            {
                CLogger.Debug(
                    "TCP filtre evenement : " +
                        "socket: " + this.mConn.RemoteEndPoint.ToString() +
                        " socketGuid: " + this.mConn.ConnectionId.ToString() +
                        " event: " + (evtMsg?.EventType) + " not send"
                    );
            }

            // result is never assigned, so callers always get an empty string.
            return (result);
        }

        public virtual void OnConnectedEvent()
        {
            // Log file
            CLogger.Info("Connexion client TCP " + this.mConn.RemoteEndPoint.ToString() + " - " + this.mConn.ConnectionId.ToString());

            // Starting the timer at connect drops a V5 client that sends no identification within
            // 30 s. WhoIsIt's null check keeps it from creating a second timer.
            if (CEventAppPorts.IsV5Connection(this.mConn))
            {
                // Start a timer for older client diconnection
                if (m_Timer == null)
                    m_Timer = new System.Threading.Timer(WhoIsIt_TimerCallback, null, m_TimerEvent, -1);
            }
        }

        public virtual void OnIdentifiedEvent()
        {
            // Log file
            CLogger.Info("Client " + this.Type.ToString() + " identifie comme " + this.mConn.RemoteEndPoint.ToString() + " - " + this.User.Guid + " - " + this.mConn.ConnectionId.ToString());

            // Records an online entry in the presence history, with the application derived from
            // the connection type.
            CStatsManager.SetStatsPresenceHistory(User.Guid, true, CHelper.GetApplicationFromType(Type), AppVersion);

            if (CEventAppPorts.IsV5Connection(this.mConn))
            {
                // The inactivity flag comes from the JSON message sent at identification.
                CContext.Controllers.Contacts.SetUserClientConnectedPresence(User.Guid, true, User.ClientIsInInactivity);
            }
        }

        /// <summary>
        /// Filter changes are applied only when the event's token resolves to the user already
        /// identified on this connection. Other events are logged and otherwise ignored.
        /// </summary>
        public virtual void OnReceivedEvent(CEventMessage eventMessage)
        {
            CLogger.Info("Client " + this.Type.ToString() + " identifie comme " + this.mConn.RemoteEndPoint.ToString() + " - " + this.User.Guid + " - " + this.mConn.ConnectionId.ToString());

            if (eventMessage.EventMessageGeneric != null && eventMessage.EventMessageGeneric.genericApplicationEvent != null)
            {
                CGenericApplicationEvent genericApplicationEvent = eventMessage.EventMessageGeneric.genericApplicationEvent;

                // Identification du client
                string connUserGuid = CHelper.GetUserGuidByTokenId(genericApplicationEvent.TokenGuid);

                // On check pas le device, car on le gère dans le CEventAddDevice (car un device peut etre changé)
                bool checkGUID = this.User.Guid == connUserGuid;

                if (checkGUID)
                {
                    this.SetAuthorizedEventType(genericApplicationEvent);
                }
            }
        }

        /// <summary>
        /// Recomputed from the socket on every read.
        /// </summary>
        public string ConnectionId
        {
            get { return CHelper.GetId(this.GetSocket()); }
        }

        public EClientConnectionType Type
        {
            get { return this.mType; }
        }

        public UserInfos User
        {
            // Created lazily, so User is never null even before identification.
            get
            {
                if ( userInfos == null )
                    userInfos = new UserInfos();

                return userInfos;
            }
        }

        public string AppVersion
        {
            get { return this.mAppVersion; }
            set { this.mAppVersion = value; }
        }

        private bool IsChangedToReloadIdentificationMethods()
        {
            // True only when the local port equals the plain or SSL JSON listener port; false when
            // there is no socket or endpoint.
            return (this.mConn != null && this.mConn.LocalEndPoint != null && (this.mConn.LocalEndPoint.Port == CEventAppPorts.TcpListenerPortJSON || this.mConn.LocalEndPoint.Port == CEventAppPorts.TcpListenerPortJSONSSL));
        }

        public virtual void OnDisconnectedEvent()
        {
            var ret = false;
            var connId = CHelper.GetId(this.mConn);

            // Supprimer l'enregistrement du userguid - numero de connection
            GetPresenceTracker().RemoveConnection(this.User.Guid, this.ConnectionId);

            this.SetUserIsDisconnectedIfNeeded();

            // The SIP filters are refreshed after the tracker change, mirroring the registration
            // done in WhoIsIt.
            CallSIPFilter.UpdateUserConnections(this);
            CallSIPSupervisionFilter.UpdateUserConnections(this);

            if (SipConnectedConnIds.ContainsKey(this.ConnectionId))
            {
                string removedConnId;
                SipConnectedConnIds.TryRemove(this.ConnectionId, out removedConnId);
            }

            // Supprimer la connexion
            if (DicTWSConn.ContainsKey(connId))
            {
                CTWSConnection cTWSConn;
                // ret is true only if this call removed the entry, and it is reported in the log
                // below.
                ret = DicTWSConn.TryRemove(connId, out cTWSConn);
            }

            // Records an offline entry in the presence history, even for connections that were
            // never typed.
            CStatsManager.SetStatsPresenceHistory(User.Guid, false, CHelper.GetApplicationFromType(Type), AppVersion);
            CLogger.Info("Deconnexion client " + ret.ToString() + " - Client " + this.Type.ToString() + " identifie comme " + this.mConn.RemoteEndPoint.ToString() + " - " + this.User.Guid + " socketGuid: " + connId);
        }

        private void SetUserIsDisconnectedIfNeeded()
        {
            var count = GetPresenceTracker().GetConnectionCount(this.User.Guid);

            // Only the user's last connection triggers the offline presence, and never while the
            // service is stopping.
            if (count == 0 && !CServiceStatus.IsServiceStopping)
            {
                try
                {
                    // Presence is set to DECONNECTE with the EVT_UTILNONVU busy state, starting
                    // now.
                    CPresenceInfo c = new CPresenceInfo
                    {
                        Type = RaldaNo.EPresenceType.DECONNECTE,
                        StatusBusy = RaldaNo.ETWSState.EVT_UTILNONVU.ToString(),
                        Start = DateTime.Now
                    };

                    var pres = CContext.Controllers.Contacts.SetPresence(this.User.Guid, c, true, null);

                    CLogger.Info("DisconnectCurrentConnectionAndSetDisconnectedState user {0} SetPresence => {1}", User.Guid,
                        pres.Ok ? "ok" : pres.ErrorMessage);
                }
                catch(Exception e)
                {
                    // Failures are logged at Info and not rethrown, so disconnect cleanup still
                    // finishes.
                    CLogger.Info("DisconnectCurrentConnectionAndSetDisconnectedState user {0} SetPresence => {1}", User.Guid, e.Message);
                }
            }
        }

        /// <summary>
        /// A null source is ignored. Each non-public instance field of the source's runtime type is
        /// matched by name through GetField, so values are only written when this instance is a
        /// subclass one or two levels below CTWSConnection.
        /// </summary>
        internal void CopyFieldsFrom(CTWSConnection c)
        {
            try
            {
                if (c == null)
                    return;

                FieldInfo[] fields = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic);

                for (int i = 0; i < fields.Length; i++)
                {
                    FieldInfo field = fields[i];

                    object value = field.GetValue(c);
                    FieldInfo field1 = GetField(GetType(), field.Name);
                    if (field1 != null)
                    {
                        try
                        {
                            // A failing assignment is skipped and the remaining fields are still
                            // copied; other errors end the copy and are logged.
                            field1.SetValue(this, value);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }
}
