/*
 * Serializes CGenericEvent objects and sends them over one current socket connection, and
 * deserializes incoming buffers and hands them to a delegate. The BaseSocketService overrides
 * drive the connection life cycle. OnConnected stores the connection, sends an optional handshake
 * buffer, starts the polling timer and signals MConnectedEvent. OnSent signals MSendingEvent,
 * while OnDisconnected clears the connection, stops polling and, for client connections,
 * reconnects after a quadratic back-off counted per connection id. sendData and sendGenericEvent
 * share one lock and can wait up to 3 s on those two events. Before serializing, CleanGenericEvent
 * strips user and device details in place and turns empty collections into null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Telvirex.TWS.Server.SocketsEx;
using RaldaNo;
using TWS_Logger;
using System.Linq;
using TWS_Context;
using System.ServiceModel.Channels;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Class to easy send GenericEvents
    /// </summary>
    public class CGenericEventProvider : BaseSocketService, IGenericEventProvider
    {
        /// <summary>
        /// Public multicast delegate. It receives the string "Connected" on each connect, each
        /// event deserialized in OnReceived, and each event passed to sendGenericEvent after
        /// cleaning, whether or not it was actually sent.
        /// </summary>
        public OnEventDelegate FOnEventDelegate;
        /// <summary>
        /// The current connection. OnConnected sets it and OnDisconnected sets it to null, and the
        /// polling timer and both send methods read it. The send methods copy it to a local first,
        /// so a disconnect during a send does not swap the connection they use.
        /// </summary>
        public ISocketConnection m_connection;
        /// <summary>
        /// UTF-8 handshake built from the identity token by GetOnConnectedResponse. It is sent
        /// first on every connect and stays null when no token was given.
        /// </summary>
        private byte[] BytesOnConnectedResponse;
        /// <summary>
        /// When non-null, a polling timer exists and this buffer is sent every 30 s while
        /// connected. The third constructor fills it with CDelimiter.AUDITBUFFER, which OnReceived
        /// skips instead of deserializing.
        /// </summary>
        private byte[] PollingEmptyBuffer;
        private CGenericEventSerializer m_serializer;
        /// <summary>
        /// Created only when PollingEmptyBuffer is set, and with the single-argument Timer
        /// constructor, which has an infinite due time, so it never fires until OnConnected calls
        /// Change.
        /// </summary>
        private Timer TPolling;
        // true if the current instance is customer
        private bool m_isClient = false;
        /// <summary>
        /// Retry counter per connection id. OnConnected resets it to 0, OnDisconnected uses it to
        /// compute the reconnect delay and then increments it, and it is removed when the
        /// disconnected connection is not a client connection.
        /// </summary>
        private Dictionary<Int64, int> m_reconnectedGuidIdDictionnary;
        /// <summary>
        /// AutoResetEvent: each Set releases one waiter. With no waiter it stays signaled, so the
        /// next WaitOne returns at once even if that signal came from an earlier connect.
        /// </summary>
        private AutoResetEvent m_connectedEvent;
        /// <summary>
        /// Same auto-reset behaviour as the connected event: an OnSent that finds no waiter leaves
        /// the event signaled, and the next send wait returns immediately.
        /// </summary>
        private AutoResetEvent m_sendingEvent;
        /// <summary>
        /// True from OnConnected until OnDisconnected. An exception alone does not clear it until
        /// the resulting disconnect arrives.
        /// </summary>
        private bool m_isConnected;
        /// <summary>
        /// These four flags come from parameters in the constructors. They only choose which sent
        /// events are written as XML to the log, and Doma is also passed to the supervision send
        /// check.
        /// </summary>
        private bool m_IsTraceEnable;
        private bool m_IsPartialEvents;
        private bool m_Doma;
        private bool m_IsAgentEvents;
        /// <summary>
        /// Null until CheckCallSupervisionResolver is first read. After that it holds the parameter
        /// value, so later parameter changes are not seen by this instance.
        /// </summary>
        private bool? CheckCallSupervisionResolverCache;

        /// <summary>
        /// Created lazily on first use, in the non-signaled state.
        /// </summary>
        private AutoResetEvent MConnectedEvent
        {
            get
            {
                if (this.m_connectedEvent == null)
                    this.m_connectedEvent = new AutoResetEvent(false);
                return this.m_connectedEvent;
            }
        }

        /// <summary>
        /// Created lazily on first use, in the non-signaled state.
        /// </summary>
        private AutoResetEvent MSendingEvent
        {
            get
            {
                if (this.m_sendingEvent == null)
                    this.m_sendingEvent = new AutoResetEvent(false);
                return this.m_sendingEvent;
            }
        }

        /// <summary>
        /// Gets a boolean to know if the provider is connected
        /// </summary>
        public bool IsConnected
        {
            get { return m_isConnected; }
        }

        private bool IsTraceEnable
        {
            get { return m_IsTraceEnable; }
        }

        private bool Doma
        {
            get { return m_Doma; }
        }

        private bool IsPartialEvents
        {
            get { return m_IsPartialEvents; }
        }

        private bool IsAgentEvents
        {
            get { return m_IsAgentEvents; }
        }

        /// <summary>
        /// When true, the users of a call supervision event are cleaned and kept by
        /// CleanGenericEvent; when false, they are dropped (set to null).
        /// </summary>
        private bool CheckCallSupervisionResolver {
            get
            {
                if (!CheckCallSupervisionResolverCache.HasValue)
                {
                    CheckCallSupervisionResolverCache = CContext.Controllers.Parameters.GetValue<bool>("CheckCallSupervisionResolver", false);
                }
                return CheckCallSupervisionResolverCache.Value;
            }
        }


        /// <summary>
        /// Builds a provider with no handshake, no polling timer and m_isClient left false. Unlike
        /// the optional-parameter constructor, a failure while reading the parameters here is not
        /// caught and propagates to the caller.
        /// </summary>
        public CGenericEventProvider()
        {
            // Do not delete that line, it's for Cosmos
            if (this.GetType().Name != "CGenericEventProvider")
                CosmosLoader.LoadCosmosClass(this.GetType().Name);
            
            FOnEventDelegate = null;
            BytesOnConnectedResponse = null;
            PollingEmptyBuffer = null;
            m_serializer = new CGenericEventSerializer();


            // Same four parameters as the other constructors. The defaults of false apply when a
            // parameter is absent.
            m_IsTraceEnable = CContext.Controllers.Parameters.GetValue<bool>("SSO_WCF_Client_EnableTrace", false);
            m_Doma = CContext.Controllers.Parameters.GetValue<bool>("SSO_WCF_Client_Doma", false);
            m_IsPartialEvents = CContext.Controllers.Parameters.GetValue<bool>("SSO_WCF_Client_PartialEvents", false);
            m_IsAgentEvents = CContext.Controllers.Parameters.GetValue<bool>("SSO_WCF_Client_AgentEvents", false);

            // Every constructor creates this dictionary, because OnConnected and OnDisconnected
            // use it without a null check.
            m_reconnectedGuidIdDictionnary = new Dictionary<long, int>();
        }

        /// <summary>
        /// Constructs a socket to send serialize events without check connection state
        /// </summary>
        public CGenericEventProvider(string identityServiceToken = "", OnEventDelegate eventDelegate = null, byte[] polling = null, bool isClient = false, bool noTrace = false)
        {
            // Do not delete that line, it's for Cosmos
            if (this.GetType().Name != "CGenericEventProvider")
                CosmosLoader.LoadCosmosClass(this.GetType().Name);
            
            this.m_serializer = new CGenericEventSerializer();
            // Must be set before GetOnConnectedResponse runs below, because that method appends
            // the delimiter only when m_isClient is true.
            this.m_isClient = isClient;

            // With noTrace the parameters are not read and all four flags stay false. A read
            // failure is logged, and the flags read before the failure keep their values.
            if (!noTrace) {
                try
                {
                    this.m_IsTraceEnable = CContext.Controllers.Parameters.GetValue<bool>("SSO_WCF_Client_EnableTrace", false);
                    this.m_Doma = CContext.Controllers.Parameters.GetValue<bool>("SSO_WCF_Client_Doma", false);
                    this.m_IsPartialEvents = CContext.Controllers.Parameters.GetValue<bool>("SSO_WCF_Client_PartialEvents", false);
                    this.m_IsAgentEvents = CContext.Controllers.Parameters.GetValue<bool>("SSO_WCF_Client_AgentEvents", false);
                }
                catch(Exception ex)
                {
                    CLogger.Error(ex);
                }
            }

            // The instance is new, so += simply makes eventDelegate the only handler.
            if (eventDelegate != null)
                this.FOnEventDelegate += eventDelegate;

            // An empty or whitespace token means no handshake is sent on connect.
            if (!String.IsNullOrWhiteSpace(identityServiceToken))
            {
                BytesOnConnectedResponse = this.GetOnConnectedResponse(identityServiceToken);
            }

            // The caller supplies the polling content here; null leaves polling off.
            if (polling != null)
            {
                PollingEmptyBuffer = polling;
            }

            // The timer is created only when there is something to poll with, and it stays idle
            // until a connection is made.
            if (PollingEmptyBuffer != null)
                TPolling = new Timer(new TimerCallback(TPolling_Elapsed));

            m_reconnectedGuidIdDictionnary = new Dictionary<long, int>();
        }

        /// <summary>
        /// Constructs a socket to send serialize events without check connection state
        /// </summary>
        public CGenericEventProvider(string identityServiceToken, OnEventDelegate eventDelegate, bool doPolling, bool isClient = false)
        {
            // Do not delete that line, it's for Cosmos
            if (this.GetType().Name != "CGenericEventProvider")
                CosmosLoader.LoadCosmosClass(this.GetType().Name);
            
            this.m_serializer = new CGenericEventSerializer();
            // Set before the handshake is built below, for the same delimiter reason as in the
            // other constructor.
            this.m_isClient = isClient;

            {
                // Unlike the noTrace branch of the other constructor, these reads are not guarded,
                // so an exception propagates out of the constructor.
                this.m_IsTraceEnable = CContext.Controllers.Parameters.GetValue<bool>("SSO_WCF_Client_EnableTrace", false);
                this.m_Doma = CContext.Controllers.Parameters.GetValue<bool>("SSO_WCF_Client_Doma", false);
                this.m_IsPartialEvents = CContext.Controllers.Parameters.GetValue<bool>("SSO_WCF_Client_PartialEvents", false);
                this.m_IsAgentEvents = CContext.Controllers.Parameters.GetValue<bool>("SSO_WCF_Client_AgentEvents", false);
            }

            if (eventDelegate != null)
                this.FOnEventDelegate += eventDelegate;

            if (!String.IsNullOrWhiteSpace(identityServiceToken))
            {
                BytesOnConnectedResponse = this.GetOnConnectedResponse(identityServiceToken);
            }

            // Polling here uses the audit buffer returned by GetPolling, the same content
            // OnReceived ignores on the receiving side.
            if (doPolling)
            {
                PollingEmptyBuffer = this.GetPolling();
            }

            if (PollingEmptyBuffer != null)
                TPolling = new Timer(new TimerCallback(TPolling_Elapsed));

            m_reconnectedGuidIdDictionnary = new Dictionary<long, int>();
        }

        /// <summary>
        /// Method to send Polling Buffer
        /// </summary>
        /// <param name="obj"></param>
        private void TPolling_Elapsed(object obj)
        {
            // Runs on a thread-pool thread every 30 s. It sends only while a connection is stored,
            // so ticks between a disconnect and the timer stop do nothing.
            if (PollingEmptyBuffer != null && m_connection != null)
                m_connection.BeginSend(PollingEmptyBuffer);
        }

        /// <summary>
        /// Delegate event us, safe.
        /// </summary>
        /// <param name="data"></param>
        private void events_us(object data)
        {
            // Checks for null so that calls are harmless when no handler was registered.
            if (FOnEventDelegate != null)
                FOnEventDelegate(data);
        }

        /// <summary>
        /// Manage TS_Connected event
        /// </summary>
        /// <param name="e"></param>
        public override void OnConnected(ConnectionEventArgs e)
        {
            try
            {
                // A null argument or connection is only logged; no state changes and nothing is
                // signaled.
                if (e != null && e.Connection != null)
                {
                    this.m_isConnected = true;

                    if (e.Connection.LocalEndPoint != null && e.Connection.RemoteEndPoint != null)
                    {
                        CLogger.Info("OnConnected {0}| From {1}:{2} to {3}:{4}", e.Connection.ConnectionId, e.Connection.LocalEndPoint.Address.ToString(), e.Connection.LocalEndPoint.Port.ToString(), e.Connection.RemoteEndPoint.Address.ToString(), e.Connection.RemoteEndPoint.Port.ToString());
                    }
                    else
                    {
                        CLogger.Info("{0}", e.Connection.ConnectionId);
                    }

                    // Stored before the handshake and the connected signal, so a sender released
                    // by MConnectedEvent already finds the connection.
                    this.m_connection = e.Connection;

                    // The handshake is queued before any waiting sender is released, so it goes
                    // out ahead of their data.
                    if (BytesOnConnectedResponse != null)
                        e.Connection.BeginSend(BytesOnConnectedResponse);

                    // First tick after 30 000 ms, then every 30 000 ms, until OnDisconnected stops
                    // it with -1.
                    if (PollingEmptyBuffer != null)
                        TPolling.Change(30000, 30000);

                    // Set the next connected handle to wake sleeping threads.
                    this.MConnectedEvent.Set();
                    // Handlers receive the plain string "Connected", not a CGenericEvent, so they
                    // must check the type of the data.
                    this.events_us("Connected");
                    // Starts the receive loop; each OnReceived starts the next receive.
                    e.Connection.BeginReceive();
                    // Resetting the counter to 0 makes the next reconnect immediate (0 * 0 * 5000
                    // = 0 ms).
                    if (!this.m_reconnectedGuidIdDictionnary.ContainsKey(e.Connection.ConnectionId))
                        this.m_reconnectedGuidIdDictionnary.Add(e.Connection.ConnectionId, 0);
                    else
                        this.m_reconnectedGuidIdDictionnary[e.Connection.ConnectionId] = 0;
                }
                else
                    CLogger.Info("OnConnected connection=null");
            }
            catch (Exception val)
            {
                // Any exception is logged and swallowed. Steps after the failing one, such as
                // BeginReceive, are then skipped.
                CLogger.Error(val);
            }

        }

        /// <summary>
        /// Manage TS_Sent event
        /// </summary>
        /// <param name="e"></param>
        public override void OnSent(MessageEventArgs e)
        {
            // Set the next sendEvent handle to wake sleeping threads.
            this.MSendingEvent.Set();
        }

        /// <summary>
        /// Manage TS_Received event
        /// </summary>
        /// <param name="e"></param>
        public override void OnReceived(MessageEventArgs e)
        {
            // Declared outside the try, so the catch can tell whether deserialization produced an
            // event before the failure.
            CGenericEvent genericEvent = null;
            try
            {
                // Empty buffers and the audit buffers, with or without a delimiter, are compared
                // by content through StructuralEqualityComparer, not by reference. Such buffers
                // are not deserialized and only re-arm the receive.
                if (e.Buffer != null && e.Buffer.Length > 0 && 
                    !((IStructuralEquatable)e.Buffer).Equals(CDelimiter.AUDITBUFFER, StructuralComparisons.StructuralEqualityComparer) &&
                    !((IStructuralEquatable)e.Buffer).Equals(CDelimiter.AUDITANDDELIMITERBUFFER, StructuralComparisons.StructuralEqualityComparer))
                {
                    // we deserialize from received buffer
                    genericEvent = m_serializer.deserializeByteToGenericEvent(e.Buffer, Encoding.UTF8.BodyName);

                    // A null result from deserialization is dropped without any log.
                    if (genericEvent != null)
                        events_us(genericEvent);
                }
                // Trying to receive the next event
                e.Connection.BeginReceive();
            }
            catch (Exception ex)
            {
                // Reached when deserialization, a handler or BeginReceive throws.
                CLogger.Error(ex);

                // Keep receiving after a failed event so the connection stays usable.
                try
                {
                    // Re-arms the receive, because the BeginReceive in the try is skipped when an
                    // earlier step threw. Its own failure is only logged.
                    if (e != null && e.Connection != null)
                        e.Connection.BeginReceive();
                }
                catch (Exception exReceive)
                {
                    CLogger.Error(exReceive);
                }

                // The raw text is logged only when no event was produced. If a handler threw on a
                // valid event, the buffer is not logged.
                if (genericEvent == null)
                {
                    string strReceived = CDelimiter.GetString(e.Buffer);
                    if (strReceived != null)
                    {
                        CLogger.Info("OnReceived strReceived={0}", strReceived);
                    }
                    else
                    {
                        CLogger.Info("OnReceived strReceived=null");
                    }
                }
            }
        }

        /// <summary>
        /// Manage TS_Exception event
        /// </summary>
        /// <param name="e"></param>
        public override void OnException(ExceptionEventArgs e)
        {
            try
            {
                // The message is only logged. The connection is then disconnected unless the error
                // is a MessageLengthException or a BadDelimiterException; those two leave it open
                // so receiving can go on.
                if (e != null && e.Exception != null)
                {
                    CLogger.Info("{0}", e.Exception.Message);
                }
                // we must disconnect to end process and reconnect
                if (e != null && e.Connection != null && !(e.Exception is MessageLengthException) &&
                    !(e.Exception is BadDelimiterException))
                    e.Connection.BeginDisconnect();
            }
            catch (Exception ex)
            {
                // Failures while handling the exception are logged and swallowed.
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Manage TS_Disconnected event
        /// </summary>
        /// <param name="e"></param>
        public override void OnDisconnected(ConnectionEventArgs e)
        {
            try
            {
                // Cleared first, so IsConnected is false even if the rest of this handler throws.
                this.m_isConnected = false;

                if (e != null && e.Connection != null)
                    CLogger.Info("OnDisconnected,,CompletelyDisconnected=" + e.Connection.CompletelyDisconnected.ToString(),
                        e.Connection.Host.SocketId.ToString(), e.Connection.LocalEndPoint.Address.ToString(),
                        e.Connection.LocalEndPoint.Port.ToString());

                // -1 (Timeout.Infinite) for both values stops the timer until the next connect.
                if (PollingEmptyBuffer != null)
                    TPolling.Change(-1, -1);

                // then we reconnect as client
                if (e != null && e.Connection != null)
                {
                    // Clearing the connection makes senders that pass waitEventsSync wait on
                    // MConnectedEvent instead of sending to a dead socket.
                    this.m_connection = null;

                    // A null result means the connection is not a client connection. It is then
                    // not reconnected, and its counter entry is dropped.
                    var clientConnection = e.Connection.AsClientConnection();
                    if (clientConnection != null)
                    {
                        // Quadratic back-off: tries 0, 1, 2 and 3 sleep 0, 5 000, 20 000 and 45
                        // 000 ms. The sleep blocks the thread running this handler, and the log is
                        // written after the delay has already passed.
                        if (m_reconnectedGuidIdDictionnary.ContainsKey(e.Connection.ConnectionId))
                        {
                            var tryNbr = m_reconnectedGuidIdDictionnary[e.Connection.ConnectionId];

                            Thread.Sleep(tryNbr * tryNbr * 5000);
                            m_reconnectedGuidIdDictionnary[e.Connection.ConnectionId] = tryNbr + 1;
                            CLogger.Info("Try to reconnect {0} on {1}:{2} in {3} ms", e.Connection.ConnectionId, e.Connection.LocalEndPoint.Address.ToString(),
                                                    e.Connection.LocalEndPoint.Port.ToString(), tryNbr * tryNbr * 5000);
                        }
                        // With no counter entry, the reconnect is started immediately and no entry
                        // is added.
                        clientConnection.BeginReconnect();
                    }
                    else
                    {
                        if (m_reconnectedGuidIdDictionnary.ContainsKey(e.Connection.ConnectionId))
                            m_reconnectedGuidIdDictionnary.Remove(e.Connection.ConnectionId);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Method to send byte[]
        /// </summary>
        /// <param name="bytes"></param>
        public void sendData(byte[] bytes, bool waitEventsSync = true)
        {
            // Locks on the instance, so sendData and sendGenericEvent never run at the same time.
            // A wait inside one method holds the lock and delays the other.
            lock (this)
            {
                // Waits at most 3 s for a connect. On timeout it continues, and when no connection
                // appears nothing is sent.
                if (waitEventsSync)
                {
                    if (m_connection == null || m_connection.CompletelyDisconnected)
                    {
                        CLogger.Info("Begin wait reconnected");
                        this.MConnectedEvent.WaitOne(3000);
                        CLogger.Info("End wait reconnected");
                    }
                }

                // Local copy, so the connection checked is the same one used to send.
                var connection = m_connection;
                // A null connection or null bytes make the send a silent no-op.
                if (connection != null && bytes != null)
                    connection.BeginSend(bytes);

                // Waits at most 3 s for OnSent. If nothing was sent, it waits the full timeout
                // unless a leftover signal releases it early.
                if (waitEventsSync)
                {
                    if (connection != null)
                        CLogger.Info("Begin wait sending {0} ...{1}, Port:{2} ", connection.ConnectionId, connection.LocalEndPoint.Address.ToString(),
                            connection.LocalEndPoint.Port.ToString());
                    this.MSendingEvent.WaitOne(3000);
                    CLogger.Info("End wait sending");
                }
            }
        }

        /// <summary>
        /// Clean a GenericUser for internal use
        /// </summary>
        /// <param name="genericUser"></param>
        /// <returns></returns>
        private CGenericUser CleanGenericUser(CGenericUser genericUser)
        {
            // Stays true until the PersonalInfos check, so it has no effect on the DirectoryInfos
            // test above that.
            var bCleaned = true;

            // The cast is an identity. The user is modified in place, and the same instance, or
            // null, is returned.
            CGenericUser _genericUser = genericUser as CGenericUser;

            if (_genericUser != null)
            {
                // Each empty collection is turned into null.
                if (_genericUser.Addresses != null && _genericUser.Addresses.Count == 0)
                    _genericUser.Addresses = null;

                if (_genericUser.Customs != null && _genericUser.Customs.Count == 0)
                    _genericUser.Customs = null;

                if (_genericUser.Devices != null && _genericUser.Devices.Count == 0)
                    _genericUser.Devices = null;

                // Clears the connection and admin details of every device in place. Each check
                // before an assignment only skips writing a value that is already the default.
                if (_genericUser.Devices != null && _genericUser.Devices.Count > 0)
                {
                    foreach (var _device in _genericUser.Devices)
                    {
                        if (_device.AdminPassword != null)
                            _device.AdminPassword = null;

                        if (_device.AdminUsername != null)
                            _device.AdminUsername = null;

                        if (_device.AutoStart == true)
                            _device.AutoStart = false;

                        if (_device.Cco > 0)
                            _device.Cco = 0;

                        if (_device.DomainGuid != null)
                            _device.DomainGuid = null;

                        if (_device.Ip != null)
                            _device.Ip = null;

                        if (_device.IsOneNumber == true)
                            _device.IsOneNumber = false;

                        if (_device.MediaProtocole != EMediaProtocol.UNDEFINED)
                            _device.MediaProtocole = EMediaProtocol.UNDEFINED;

                        if (_device.Parent != EGuidType.UNDEFINED)
                            _device.Parent = EGuidType.UNDEFINED;

                        if (_device.Pass != null)
                            _device.Pass = null;

                        if (_device.PbxDomain != null)
                            _device.PbxDomain = null;

                        if (_device.PbxLinkGuid != null)
                            _device.PbxLinkGuid = null;

                        if (_device.Protocole != EProtocol.UNDEFINED)
                            _device.Protocole = EProtocol.UNDEFINED;

                        if (_device.SipConfiguration != null)
                            _device.SipConfiguration = null;

                        // Type is stored as an int and compared as EDeviceType.
                        if ((EDeviceType)_device.Type != EDeviceType.UNDEFINED)
                            _device.Type = (int)EDeviceType.UNDEFINED;
                    }
                }

                // DirectoryInfos is removed entirely only when its GUIDs and external key are
                // empty, Priority is 0 and InternalKeys, Reverses and Searches are all null or
                // empty. Otherwise only its empty lists are nulled.
                if (_genericUser.DirectoryInfos != null)
                {
                    var bDirectoryCleaned = bCleaned && String.IsNullOrEmpty(_genericUser.DirectoryInfos.DirectoryGuid) &&
                                            String.IsNullOrEmpty(_genericUser.DirectoryInfos.ExternalKey) &&
                                            String.IsNullOrEmpty(_genericUser.DirectoryInfos.OwnerGuid) &&
                                            _genericUser.DirectoryInfos.Priority == 0;

                    if (_genericUser.DirectoryInfos.InternalKeys != null && _genericUser.DirectoryInfos.InternalKeys.Count == 0)
                        _genericUser.DirectoryInfos.InternalKeys = null;

                    bDirectoryCleaned = bDirectoryCleaned && _genericUser.DirectoryInfos.InternalKeys == null;

                    if (_genericUser.DirectoryInfos.Reverses != null && _genericUser.DirectoryInfos.Reverses.Count == 0)
                        _genericUser.DirectoryInfos.Reverses = null;

                    bDirectoryCleaned = bDirectoryCleaned && _genericUser.DirectoryInfos.Reverses == null;

                    if (_genericUser.DirectoryInfos.Searches != null && _genericUser.DirectoryInfos.Searches.Count == 0)
                        _genericUser.DirectoryInfos.Searches = null;

                    if (bDirectoryCleaned && _genericUser.DirectoryInfos.Searches == null)
                        _genericUser.DirectoryInfos = null;
                }

                if (_genericUser.Emails != null && _genericUser.Emails.Count == 0)
                    _genericUser.Emails = null;

                if (_genericUser.ExternalUserInfos != null && _genericUser.ExternalUserInfos.Count == 0)
                    _genericUser.ExternalUserInfos = null;

                // MergedInfos is removed only when it is not deleted, has priority 0 and all four
                // lists are null or empty; otherwise its empty lists are nulled.
                if (_genericUser.MergedInfos != null)
                {
                    var tempBool = (_genericUser.MergedInfos.IsDeleted == false) &&
                                          (_genericUser.MergedInfos.Priority == 0);

                    if (_genericUser.MergedInfos.ContactsGuids != null && _genericUser.MergedInfos.ContactsGuids.Count == 0)
                        _genericUser.MergedInfos.ContactsGuids = null;

                    tempBool = tempBool && (_genericUser.MergedInfos.ContactsGuids == null);

                    if (_genericUser.MergedInfos.DirectoriesGuids != null && _genericUser.MergedInfos.DirectoriesGuids.Count == 0)
                        _genericUser.MergedInfos.DirectoriesGuids = null;

                    tempBool = tempBool && (_genericUser.MergedInfos.DirectoriesGuids == null);

                    if (_genericUser.MergedInfos.DirectoriesNames != null && _genericUser.MergedInfos.DirectoriesNames.Count == 0)
                        _genericUser.MergedInfos.DirectoriesNames = null;

                    tempBool = tempBool && (_genericUser.MergedInfos.DirectoriesNames == null);

                    if (_genericUser.MergedInfos.InternalKeys != null && _genericUser.MergedInfos.InternalKeys.Count == 0)
                        _genericUser.MergedInfos.InternalKeys = null;

                    tempBool = tempBool && (_genericUser.MergedInfos.InternalKeys == null);

                    if (tempBool == true)
                        _genericUser.MergedInfos = null;
                }

                // PersonalInfos is removed when DefaultPhone and DisplayName are empty and
                // ContactsListsGuids is null or empty. No other of its fields is checked.
                if (_genericUser.PersonalInfos != null)
                {
                    bCleaned = bCleaned && String.IsNullOrEmpty(_genericUser.PersonalInfos.DefaultPhone) &&
                                            String.IsNullOrEmpty(_genericUser.PersonalInfos.DisplayName);

                    if (_genericUser.PersonalInfos.ContactsListsGuids != null && _genericUser.PersonalInfos.ContactsListsGuids.Count == 0)
                        _genericUser.PersonalInfos.ContactsListsGuids = null;

                    if (bCleaned && _genericUser.PersonalInfos.ContactsListsGuids == null)
                        _genericUser.PersonalInfos = null;
                }

                if (_genericUser.Phones != null && _genericUser.Phones.Count == 0)
                    _genericUser.Phones = null;

                if (_genericUser.Presences != null && _genericUser.Presences.Count == 0)
                    _genericUser.Presences = null;

                // The last-presence fields are cleared on every presence, and the presences
                // themselves are kept.
                if (_genericUser.Presences != null)
                {
                    foreach (var _presence in _genericUser.Presences)
                    {
                        _presence.LastStatusBusy = null;
                        _presence.LastSummary = null;
                        _presence.LastUserPresenceGuid = null;
                    }
                }

                if (_genericUser.Urls != null && _genericUser.Urls.Count == 0)
                    _genericUser.Urls = null;

                // These user details are cleared, but UserInfos itself is kept even when nothing
                // else remains in it.
                if (_genericUser.UserInfos != null)
                {
                    _genericUser.UserInfos.ActiveProfileGuid = null;
                    _genericUser.UserInfos.CloudInfo = null;
                    _genericUser.UserInfos.Culture = null;
                    _genericUser.UserInfos.Ip = null;
                    _genericUser.UserInfos.Password = null;
                    _genericUser.UserInfos.VoiceMailPassword = null;
                }
            }

            // Null in gives null out; otherwise this is the same instance that was passed in.
            return _genericUser;
        }


        /// <summary>
        /// Clean a GenericEvent for internal use
        /// </summary>
        /// <param name="genericEvent"></param>
        /// <returns></returns>
        private CGenericEvent CleanGenericEvent(CGenericEvent genericEvent)
        {
            var ge = genericEvent as CGenericEvent;

            // Any exception is logged, and the partly cleaned event is still returned and sent.
            try
            {
                if (ge != null)
                {
                    // Enters only for non-empty call or queue event arrays, or for a present
                    // supervision event.
                    if ((ge.genericCallEvent != null && ge.genericCallEvent.Length > 0) ||
                        (ge.genericCallQueueEvent != null && ge.genericCallQueueEvent.Length > 0) ||
                        ge.genericCallSupervisionEvent != null)
                    {
                        // CallEvent
                        if (ge.genericCallEvent != null && ge.genericCallEvent.Length > 0)
                        {
                            // For each call connection, the called, forwarded and last-redirected
                            // users and every entry of m_Users are cleaned. Empty user or
                            // connection arrays become null.
                            foreach (var _genericCallEvent in ge.genericCallEvent)
                            {
                                if ((object)_genericCallEvent != null)
                                {
                                    if (_genericCallEvent.m_Connections != null && _genericCallEvent.m_Connections.Length > 0)
                                    {
                                        foreach (var _callEvent in _genericCallEvent.m_Connections)
                                        {
                                            _callEvent.genericCalledUser = CleanGenericUser(_callEvent.genericCalledUser);
                                            _callEvent.genericForwardedUser = CleanGenericUser(_callEvent.genericForwardedUser);
                                            _callEvent.genericLastRedirectedUser = CleanGenericUser(_callEvent.genericLastRedirectedUser);

                                            if (_callEvent.m_Users != null && _callEvent.m_Users.Length > 0)
                                            {
                                                for (int i = 0; i < _callEvent.m_Users.Length; i++)
                                                {
                                                    _callEvent.m_Users[i] = CleanGenericUser(_callEvent.m_Users[i]);
                                                }
                                            }
                                            else
                                                _callEvent.m_Users = null;
                                        }
                                    }
                                    else
                                        _genericCallEvent.m_Connections = null;
                                }
                            }
                        }

                        // CallQueueEvent
                        if (ge.genericCallQueueEvent != null && ge.genericCallQueueEvent.Length > 0)
                        {
                            // Here m_QueueConnections is a single object, and its m_Users is a
                            // single user rather than an array.
                            foreach (var _genericQueuedCCo in ge.genericCallQueueEvent)
                            {
                                if ((object)_genericQueuedCCo != null && _genericQueuedCCo.m_QueueConnections != null)
                                {
                                    _genericQueuedCCo.m_QueueConnections.genericForwardedUser = CleanGenericUser(_genericQueuedCCo.m_QueueConnections.genericForwardedUser);
                                    _genericQueuedCCo.m_QueueConnections.genericLastRedirectedUser = CleanGenericUser(_genericQueuedCCo.m_QueueConnections.genericLastRedirectedUser);
                                    _genericQueuedCCo.m_QueueConnections.m_Users = CleanGenericUser(_genericQueuedCCo.m_QueueConnections.m_Users);

                                    // Uses the == operator of CGenericUser. When both users
                                    // compare equal, the last-redirected one is dropped and the
                                    // forwarded one kept. Two null users also compare equal, which
                                    // leaves nothing to change.
                                    if (_genericQueuedCCo.m_QueueConnections.genericForwardedUser == _genericQueuedCCo.m_QueueConnections.genericLastRedirectedUser)
                                        _genericQueuedCCo.m_QueueConnections.genericLastRedirectedUser = null;
                                }
                            }
                        }

                        // CallSupervisionEvent
                        if (ge.genericCallSupervisionEvent != null)
                        {
                            // With CheckCallSupervisionResolver off, or when the array is empty,
                            // m_Users is set to null. With it on, each user is cleaned and kept.
                            if (CheckCallSupervisionResolver && ge.genericCallSupervisionEvent.m_Users != null && ge.genericCallSupervisionEvent.m_Users.Length > 0)
                            {
                                for (int i = 0; i < ge.genericCallSupervisionEvent.m_Users.Length; i++)
                                {
                                    ge.genericCallSupervisionEvent.m_Users[i] = CleanGenericUser(ge.genericCallSupervisionEvent.m_Users[i]);
                                }
                            }
                            else
                                ge.genericCallSupervisionEvent.m_Users = null;
                        }
                    }
                }

                // Cleaning Group for Edge
                if (ge != null && ge.genericAgentEvent != null && ge.genericAgentEvent.AgentGroup == "1099")
                    ge.genericAgentEvent.AgentGroup = "";
            }
            catch (Exception ex)
            {
                // Logged and swallowed so that a cleaning failure never blocks sending.
                CLogger.Error(ex);
            }

            return ge;
        }


        /// <summary>
        /// Method to send GenericEvent
        /// </summary>
        /// <param name="genericEvent">CGenericEvent encapsulate event an send to client</param>
        public void sendGenericEvent(CGenericEvent genericEvent, bool waitEventsSync = false)
        {
            // Serialized size, used only in the log lines.
            var length = 0;

            // A null event is ignored entirely: no send, no delegate call and no wait.
            if (genericEvent != null)
            {
                lock (this)
                {
                    // Defaults to true, so only a supervision event can suppress serialization. It
                    // also controls the final wait for OnSent.
                    bool bruleEventSupervisionResolver = true;

                    #region waitconnected
                    // Waits at most 3 s for a connect, then continues either way.
                    if (waitEventsSync)
                    {
                        if (m_connection == null || m_connection.CompletelyDisconnected)
                        {
                            CLogger.Info("Begin wait reconnected");
                            this.MConnectedEvent.WaitOne(3000);
                            CLogger.Info("End wait reconnected");
                        }
                    }
                    #endregion

                    // Local snapshot of the connection. When it is null, the event is neither
                    // cleaned nor sent, but the delegate still gets it below.
                    var connection = m_connection;
                    if (connection != null)
                    {
                        Byte[] bytes = null;

                        var nowBeforeClean = DateTime.Now;

                        // Cleaning mutates the caller's event in place. The caller and the
                        // delegate both see the stripped data afterwards.
                        genericEvent = CleanGenericEvent(genericEvent);

                        // Cleaning time is logged only when at least one of the four logging flags
                        // is on.
                        if (IsTraceEnable || IsPartialEvents || IsAgentEvents || Doma)
                            CLogger.Info("sendGenericEvent CleanGenericEvent time=" + (DateTime.Now - nowBeforeClean).TotalMilliseconds.ToString() + "ms [SKF-9949]");

                        // The supervision event goes out only if CanISendCallSupervisionEventTo
                        // accepts the target. The target is userGuid, or objectGuid when userGuid
                        // is null or empty. A refusal leaves bytes null, so nothing is sent.
                        if (genericEvent.genericCallSupervisionEvent != null)
                        {
                            // maybe I don't want to send it to customer
                            string guid = (string.IsNullOrEmpty(genericEvent.userGuid) ? genericEvent.objectGuid : genericEvent.userGuid);

                            bruleEventSupervisionResolver = genericEvent.genericCallSupervisionEvent.CanISendCallSupervisionEventTo(guid, Doma);
                        }

                        if (bruleEventSupervisionResolver)
                            bytes = m_serializer.serializeGenericEventFromObject(genericEvent);

                        // With tracing on, every event is logged as XML, including one suppressed
                        // by the supervision check. Without it, only the kinds enabled by their
                        // flags are logged, and agent events always are.
                        if (IsTraceEnable)
                        {
                            CLogger.Info("sendGenericEvent GenericEvent has been sent:");
                            string oXmlDebug = m_serializer.serializeGenericEventToXmlFromObject(genericEvent);
                            CLogger.Info("{0}", oXmlDebug);
                            CLogger.Info("sendGenericEvent GenericEvent has been sent:");
                        }
                        else
                        {
                            if (genericEvent.genericCallEvent != null && IsPartialEvents)
                            {
                                CLogger.Info("sendGenericEvent GenericCallEvent sent");
                                string oXmlDebug = m_serializer.serializeGenericEventToXmlFromObject(genericEvent);
                                CLogger.Info("{0}", oXmlDebug);
                                CLogger.Info("sendGenericEvent GenericCallEvent sent");
                            }

                            if (genericEvent.genericCallQueueEvent != null && IsAgentEvents)
                            {
                                CLogger.Info("sendGenericEvent GenericCallQueueEvent sent");
                                string oXmlDebug = m_serializer.serializeGenericEventToXmlFromObject(genericEvent);
                                CLogger.Info("{0}", oXmlDebug);
                                CLogger.Info("sendGenericEvent GenericCallQueueEvent sent");
                            }

                            if (genericEvent.genericCallSupervisionEvent != null && Doma)
                            {
                                CLogger.Info("sendGenericEvent GenericCallSupervisionEvent sent");
                                string oXmlDebug = m_serializer.serializeGenericEventToXmlFromObject(genericEvent);
                                CLogger.Info("{0}", oXmlDebug);
                                CLogger.Info("sendGenericEvent GenericCallSupervisionEvent sent");
                            }

                            if (genericEvent.genericAgentEvent != null)
                            {
                                CLogger.Info("sendGenericEvent GenericAgentEvent sent");
                                string oXmlDebug = m_serializer.serializeGenericEventToXmlFromObject(genericEvent);
                                CLogger.Info("{0}", oXmlDebug);
                                CLogger.Info("sendGenericEvent GenericAgentEvent sent");
                            }
                        }

                        // bytes is non-null only when a connection exists and the supervision
                        // check allowed the event.
                        if (bytes != null)
                        {
                            length = bytes.Length;

                            CLogger.Debug("OnSendGenericEvent{0}  EP={1}:{2} Size={3} ",
                                            connection.ConnectionId,
                                            connection.LocalEndPoint.Address.ToString(),
                                            connection.LocalEndPoint.Port.ToString(),
                                            length);

                            connection.BeginSend(bytes);
                        }
                    }

                    // Called even when nothing was sent, because there was no connection or the
                    // event was suppressed. It still runs under the lock.
                    if (FOnEventDelegate != null)
                        FOnEventDelegate(genericEvent);

                    // Waits at most 3 s for OnSent. If the connection was null, it waits the full
                    // timeout unless a leftover signal releases it.
                    if (waitEventsSync && bruleEventSupervisionResolver)
                    {
                        if (connection != null)
                            CLogger.Info("Begin wait sending {0} ...{1}, Port:{2} Size={3}",
                                        connection.ConnectionId, connection.LocalEndPoint.Address.ToString(),
                                        connection.LocalEndPoint.Port.ToString(), length);

                        this.MSendingEvent.WaitOne(3000);
                        CLogger.Info("End wait sending");

                    }
                }
            }
        }

        /// <summary>
        /// Method to generate on connection response buffer
        /// </summary>
        /// <param name="identitySToken"></param>
        /// <returns></returns>
        public byte[] GetOnConnectedResponse(String identitySToken)
        {
            // Allocate the memory for the Response ONConnect command in input
            MemoryStream ms = new MemoryStream();
            // The MemoryStream's internal buffer can be larger than the data, so only Position
            // bytes are copied into this array.
            byte[] buffer;

            // The command template contains the literal placeholder SECURITY_TOKEN, which is
            // replaced by the token.
            string onConnectedResponse = RaldaNo.CCommands.CMD_RESPONSE_EVENT_CONNECTION_READY;
            onConnectedResponse = onConnectedResponse.Replace("SECURITY_TOKEN", identitySToken);

            // Only client instances append the delimiter, which is why the constructors set
            // m_isClient before calling this.
            if (m_isClient)
                // we add a CDelimiter
                onConnectedResponse += CDelimiter.DELIMITER;

            // Counts UTF-8 bytes, not characters. For example, "é" is one character but two bytes.
            int iOnConnectedResponse = Encoding.UTF8.GetBytes(onConnectedResponse).Length;
            ms.Write(Encoding.UTF8.GetBytes(onConnectedResponse), 0, iOnConnectedResponse);

            buffer = new Byte[ms.Position];
            // Trims the result to the bytes actually written.
            Array.Copy(ms.GetBuffer(), buffer, ms.Position);

            return buffer;
        }

        /// <summary>
        /// Method to generate polling buffer
        /// </summary>
        /// <returns></returns>
        public byte[] GetPolling()
        {
            byte[] buffer;
            // Returns the array referenced by CDelimiter.AUDITBUFFER itself, not a copy.
            buffer = RaldaNo.CDelimiter.AUDITBUFFER;

            return buffer;
        }
    }
}
