/*
 * Wraps one socket event payload that can be held as legacy bytes, JSON bytes, a string or a
 * CGenericEvent object. The getters convert between these forms on demand and cache each result in
 * its field. Each constructor calls CEventAppPorts.IsV5Connection on the connection, and that flag
 * decides whether the JSON or the legacy serializer path is used. A static concurrent dictionary
 * maps a connection id to a service name; GetServiceName fills it from a token found in the
 * message text. One static serializer, created on first use, is shared by all instances.
 */
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server.SocketsEx;
using Telvirex.TWS.Server.TWS_EventServer.Helpers;
using System;
using System.Collections.Concurrent;
using System.Text;
using RaldaNo;
using TWS_Logger;

namespace Telvirex.TWS.Server.TWS_EventServer
{
    public class CEventMessage
    {
        #region Private properties
        // Serializer object to serialize and deserialize message data
        private static CGenericEventSerializer mGenericEventSerializer;
        // Map connection identity with service identity names
        private static ConcurrentDictionary<string, string> mDicConnIdServiceNames = new ConcurrentDictionary<string, string>();
        // Event message guid
        private string miGuidEventMessage;
        // Type of server dedicted for exchange the message data
        private ESocketServerType miESocketServerTypeDedicated;
        // Event action type
        private ESocketEventActionType miESocketEventActionType;
        // Event data exchange serialized in bytes
        private Byte[] mbyEventMessage;
        // Event data exchange serialized in C#
        private CGenericEvent mEventMessage;
        // Event data exchange serialized in JSON
        private Byte[] mbyEventMessageJSON;
        // TWS socket connection linked to CEventMessage
        private ISocketConnection mISocketConnection;
        // String message to send 
        private string msEventMessage;
        // Flag indicating if connection is V5 
        private bool mIsV5Connection;
        /// <summary>
        /// Set only by a constructor called with isIncoming true; otherwise it keeps the default
        /// DateTime value.
        /// </summary>
        private DateTime mDtArrivalDate;
        // Flag indicating this is Identity Event to send
        private bool mIsIdentityEvent;
        #endregion
        #region Public properties

        /// <summary>
        /// Map connection identity with service identity names
        /// </summary>
        public static ConcurrentDictionary<string, string> DicConnIdServiceNames
        {
            get { return mDicConnIdServiceNames; }
        }

        /// <summary>
        /// Message event guid
        /// </summary>
        public string GuidMessage
        {
            get { return miGuidEventMessage; }
        }

        /// <summary>
        /// Server type dedicated to exchange the message.
        /// </summary>
        public ESocketServerType ServerTypeDedicated
        {
            get { return miESocketServerTypeDedicated; }
        }

        /// <summary>
        /// Event action connection type.
        /// </summary>
        public ESocketEventActionType EventConnectionActionType
        {
            get { return miESocketEventActionType; }
        }

        /// <summary>
        /// Event message object serialized to bytes.
        /// </summary>
        public Byte[] EventMessageObject
        {
            get
            {
                // Serializes only when no bytes are cached but an object exists. If serialization
                // throws, the error is logged and null is returned, and because the field stays
                // null the next read tries again.
                if ((this.mbyEventMessage == null) && (mEventMessage != null))
                {
                    try
                    {
                        this.mbyEventMessage = GenericEventSerializer.serializeGenericEventFromObject(mEventMessage);
                    }
                    catch (Exception ex)
                    {
                        CLogger.Error(ex);
                    }
                }
                return mbyEventMessage;
            }
            set
            {
                mbyEventMessage = value;
            }
        }

        /// <summary>
        /// Event message as string type.
        /// </summary>
        public String EventMessageString
        {
            get
            {
                // Every constructor sets this field to empty, so the first read decodes it. A
                // whitespace-only string is decoded again on each read. Legacy bytes, or an object
                // serialized through EventMessageObject, are preferred over the JSON bytes.
                if (String.IsNullOrWhiteSpace(this.msEventMessage))
                {
                    try
                    {
                        if (this.EventMessageObject != null)
                        {
                            // The encoding is looked up by UTF-8's body name, so the bytes are
                            // decoded as UTF-8 text.
                            this.msEventMessage = System.Text.Encoding.GetEncoding(Encoding.UTF8.BodyName).GetString(this.EventMessageObject);
                        }
                        else if (this.EventMessageJSONBytes != null)
                        {
                            this.msEventMessage = System.Text.Encoding.GetEncoding(Encoding.UTF8.BodyName).GetString(this.EventMessageJSONBytes);
                        }
                    }
                    catch (Exception ex)
                    {
                        CLogger.Error(ex);
                    }
                }
                return msEventMessage;
            }
        }

        /// <summary>
        /// V5 Event not serialized messages will be send in JSON format
        /// </summary>
        public Byte[] EventMessageJSONBytes
        {
            get
            {
                // When JSON bytes are already held, the && stops here before EventMessageGeneric
                // is read. Because of that, EventMessageString can call this getter for an
                // incoming V5 message without calling itself again.
                if ((this.mbyEventMessageJSON == null) && (EventMessageGeneric != null))
                {
                    try
                    {
                        this.mbyEventMessageJSON = GenericEventSerializer.serializeGenericEventToJSONBytesFromObject(EventMessageGeneric);
                    }
                    catch (Exception ex)
                    {
                        CLogger.Error(ex);
                    }
                }
                return mbyEventMessageJSON;
            }
        }

        /// <summary>
        /// Event serialized data exchange.
        /// </summary>
        public CGenericEvent EventMessageGeneric
        {
            get
            {
                try
                {
                    if (mEventMessage == null)
                    {
                        // Parsing needs a byte form and non-empty text. The text must also contain
                        // the message delimiter, or contain neither the argument nor the map
                        // separator. Text that has a separator but no message delimiter stays
                        // unparsed, and the getter returns null. A message built from a string has
                        // no byte form, so it is never parsed here.
                        if (((this.mbyEventMessage != null) || (this.mbyEventMessageJSON != null))
                            && !String.IsNullOrEmpty(this.EventMessageString)
                            && ((this.EventMessageString.IndexOf(CDelimiter.DELIMITER_MSG) >= 0)
                            || ((this.EventMessageString.IndexOf(CDelimiter.ARG_SEPARATOR) < 0)
                            && (this.EventMessageString.IndexOf(CDelimiter.MAP_SEPARATOR) < 0))))
                        {
                            // The V5 flag chosen at construction picks the source: JSON bytes for
                            // V5, legacy bytes decoded with the UTF-8 name otherwise.
                            if (mIsV5Connection)
                            {
                                mEventMessage = GenericEventSerializer.deserializeByteJSONToGenericEvent(this.mbyEventMessageJSON);
                            }
                            else
                            {
                                mEventMessage = GenericEventSerializer.deserializeByteToGenericEvent(this.mbyEventMessage, Encoding.UTF8.BodyName);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failed parse is logged and null is returned. The field stays null, so the
                    // next read tries to parse again.
                    CLogger.Error(ex);
                }
                return mEventMessage;
            }
            set
            {
                mEventMessage = value;
            }
        }

        public String UserGuid
        {
            get
            {
                // Returns empty when no CGenericEvent can be obtained; otherwise returns the
                // event's value as it is.
                String uguid = String.Empty;
                if (EventMessageGeneric != null)
                {
                    uguid = EventMessageGeneric.userGuid;
                }
                return uguid;
            }
        }

        public String ObjectGuid
        {
            get
            {
                String oguid = String.Empty;
                if (EventMessageGeneric != null)
                {
                    oguid = EventMessageGeneric.objectGuid;
                }
                return oguid;
            }
        }

        public String EventType
        {
            get
            {
                String et = String.Empty;
                if (EventMessageGeneric != null)
                {
                    et = EventMessageGeneric.eventType;
                }
                return et;
            }
        }

        /// <summary>
        /// Serializer instance, created on first use
        /// </summary>
        private CGenericEventSerializer GenericEventSerializer
        {
            get
            {
                // The static field makes this one serializer shared by every CEventMessage after
                // the first access.
                if (mGenericEventSerializer == null)
                {
                    mGenericEventSerializer = new CGenericEventSerializer();
                }
                return mGenericEventSerializer;
            }
        }

        public String ServiceName
        {
            // Every read runs the full lookup in GetServiceName, which can write to the shared
            // dictionary and set IsIdentityEvent.
            get { return GetServiceName(); }
        }

        public Boolean IsIdentityEvent
        {
            get { return mIsIdentityEvent; }
            set { mIsIdentityEvent = value; }
        }

        public DateTime ArrivalDate
        {
            get { return mDtArrivalDate; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor using event data and his serialized bytes
        /// </summary>
        /// <param name="eventMessage">Event message serialized data exchange.</param>
        /// <param name="isIncoming">Flag indicating this is an income</param>
        public CEventMessage(Byte[] eventMessage, ESocketServerType serverType, ESocketEventActionType eventActionType, ISocketConnection conn, Boolean isIncoming = false)
        {
            this.msEventMessage = String.Empty;
            this.miGuidEventMessage = Guid.NewGuid().ToString();
            this.miESocketServerTypeDedicated = serverType;
            this.miESocketEventActionType = eventActionType;
            this.mISocketConnection = conn;
            // This flag decides which byte field receives the payload below and which serializer
            // the getters use later.
            this.mIsV5Connection = CEventAppPorts.IsV5Connection(this.mISocketConnection);
            if (this.mIsV5Connection) // if V5 connectio
            {
                // For a V5 connection the raw payload is treated as JSON, so mbyEventMessage stays
                // null until EventMessageObject serializes the parsed object.
                this.mbyEventMessageJSON = eventMessage;
            }
            else
            {
                this.mbyEventMessage = eventMessage;
            }
            if (isIncoming) mDtArrivalDate = DateTime.Now;
        }

        /// <summary>
        /// Constructor using string data
        /// </summary>
        /// <param name="eventMessage">String message data exchange.</param>
        /// <param name="isIncoming">Flag indicating this is an income</param>
        public CEventMessage(String eventMessage, ESocketServerType serverType, ESocketEventActionType eventActionType, ISocketConnection conn, Boolean isIncoming = false)
        {
            this.msEventMessage = String.Empty;
            this.miGuidEventMessage = Guid.NewGuid().ToString();
            this.miESocketServerTypeDedicated = serverType;
            this.miESocketEventActionType = eventActionType;
            // The text is stored directly, so the byte fields stay null. EventMessageString
            // returns this text as long as it is not blank.
            this.msEventMessage = eventMessage;
            this.mISocketConnection = conn;
            this.mIsV5Connection = CEventAppPorts.IsV5Connection(this.mISocketConnection);
            if (isIncoming) mDtArrivalDate = DateTime.Now;
        }

        /// <summary>
        /// Constructor using CGenericEvent as message data exchange.
        /// </summary>
        /// <param name="eventMessage">Event object to serialize.</param>
        public CEventMessage(CGenericEvent eventMessage, ESocketServerType serverType, ESocketEventActionType eventActionType, ISocketConnection conn, Boolean isIncoming = false)
        {
            this.msEventMessage = String.Empty;
            this.miGuidEventMessage = Guid.NewGuid().ToString();
            this.miESocketServerTypeDedicated = serverType;
            this.miESocketEventActionType = eventActionType;
            // Only the object is stored; byte and string forms are produced from it on first read
            // of the matching getter.
            this.mEventMessage = eventMessage;
            this.mISocketConnection = conn;
            this.mIsV5Connection = CEventAppPorts.IsV5Connection(this.mISocketConnection);
            if (isIncoming) mDtArrivalDate = DateTime.Now;
        }
        #endregion

        /// <summary>
        /// Serialize event data message to bytes to be send by socket
        /// </summary>
        public void SerializeGenericEventToEventObject()
        {
            try
            {
                // mEventMessage must be set before this call. The byte form for the other protocol
                // is cleared so that only one byte field holds the payload. The string is rebuilt
                // from the new bytes so that EventMessageString matches what is sent.
                if (mIsV5Connection)
                {
                    this.mbyEventMessageJSON = GenericEventSerializer.serializeGenericEventToJSONBytesFromObject(mEventMessage);
                    this.msEventMessage = System.Text.Encoding.GetEncoding(Encoding.UTF8.BodyName).GetString(this.mbyEventMessageJSON);
                    this.mbyEventMessage = null;
                }
                else
                {
                    this.mbyEventMessage = GenericEventSerializer.serializeGenericEventFromObject(mEventMessage);
                    this.msEventMessage = System.Text.Encoding.GetEncoding(Encoding.UTF8.BodyName).GetString(this.mbyEventMessage);
                    this.mbyEventMessageJSON = null;
                }
            }
            catch (Exception ex)
            {
                // On failure, the fields set before the exception keep their new values and the
                // rest keep their old ones.
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Text of the socket event log and greeting lines, by number in the library's string
        /// table. No number has a text here: the result is always empty.
        /// </summary>
        public static String GetSocketEventName(int id)
        {
            return String.Empty;
        }

        public String GetServiceName(String message)
        {
            String sServiceName = String.Empty;
            // The token is taken from the message text. When there is no token, the name stays
            // empty and no lookup is made.
            String tk = CDelimiter.GetTokenGuid(message);
            if (!String.IsNullOrWhiteSpace(tk))
            {
                // The token is resolved to a service name through the EToken singleton.
                sServiceName = EToken.Instance.GetServiceNameByToken(tk);
            }
            return sServiceName;
        }

        public String GetServiceName()
        {
            String sServiceName = String.Empty;
            // Without a connection there is no key for the cache, so the result is empty.
            if (mISocketConnection != null)
            {
                // Get connection identifier
                String connId = CHelper.GetId(this.mISocketConnection);
                // The dictionary is checked first, so one connection resolves its name from the
                // message text only until a name has been stored.
                if (DicConnIdServiceNames.ContainsKey(connId))
                {
                    sServiceName = DicConnIdServiceNames[connId];
                }

                // An empty or whitespace cached name counts as missing, and the name is then
                // looked up from this message's text.
                if (String.IsNullOrWhiteSpace(sServiceName))
                {
                    sServiceName = GetServiceName(this.EventMessageString);
                    if (!String.IsNullOrWhiteSpace(sServiceName))
                    {
                        // The name is added when the key is new, or overwritten when the cached
                        // entry was blank.
                        if (!DicConnIdServiceNames.ContainsKey(connId))
                        {
                            DicConnIdServiceNames.TryAdd(connId, sServiceName);
                        }
                        else
                        {
                            DicConnIdServiceNames[connId] = sServiceName;
                        }                        
                        // The flag is set only when the name came from this message's token.
                        // Example: the first message on connection "A" carries a token, so its
                        // name is cached and this message is marked as an identity event. A later
                        // message on "A" finds the name in the dictionary and leaves its own flag
                        // unchanged.
                        IsIdentityEvent = true;
                    }
                }
            }
            // Empty when there is no connection, no cached name and no token that resolves to a
            // name.
            return sServiceName;
        }
    }
}
