/*
 * Runs the event server's socket endpoints and routes events between them. The first construction
 * in the process reads parameters and uses a configured address list to decide whether this
 * instance forwards to peer servers, receives from them, or both. It then builds the static socket
 * servers, services, connection tables and task queues. Start opens the listeners and Shutdown
 * stops them. Every socket service reports to OnEvent, which dispatches on server type and action:
 * connects and disconnects maintain the evtAll, PO, script and remote connection tables, and
 * received messages go to OnEvtAllMessage, OnSupMessage or OnRmtClientMessage. Supervision-feed
 * messages are queued to ForwardEvent, which resolves recipients and sends through the client
 * connection manager and the PO connections, filtered per connection by user and event-type lists.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using Telvirex.TWS.GenericClass;
using System.Configuration;
using Telvirex.TWS.Server.TWS_EventServer.Helpers;

using System.Threading;
using System.Threading.Tasks;

using Telvirex.TWS.Server.TWS_EventServer.Connections;
using Telvirex.TWS.Server.SocketsEx;
using RaldaNo;
using TWS_Logger;
using TWS_Context.Tasks;
using Telvirex.TWS.Server.WebSockets;
using TWS_Security;
using TWS_Context;
using DorsaLix;
using ObbeLia;
using System.Net.Sockets;

using TWS_Interfaces;

namespace Telvirex.TWS.Server.TWS_EventServer
{


    using Multicast;
    using ClientEventService;
    using Greeting;


    /// <summary>
    /// All servers, services and tables are static, so every instance shares one set. Only the
    /// first constructed instance builds them, and the socket services stay bound to that
    /// instance's OnEvent. MarshalByRefObject lets callers in another application domain use an
    /// instance by reference.
    /// </summary>
    public class CEventAppPool2 : MarshalByRefObject
    {




        #region Variables


        /// <summary>
        /// Cleared only as the last step of a setup that did not throw. If setup fails midway, the
        /// flag stays true and the next constructor retries the whole setup.
        /// </summary>
        static bool firstSetup = true; // setup of the framework -> debut

        static bool isRemoteSender = false;  // enable or not the another instance of the server forwarding received events to concerned users not connected to this one
        /// <summary>
        /// Set by LoadRemoteAddresses when peer addresses remain after the local one is removed. It
        /// gates building one SocketClient per remaining address, connecting them in
        /// StartEvtAllServer and stopping them in Shutdown.
        /// </summary>
        static bool isRemoteReceiver = false;


        /// <summary>
        /// Client event server. Its service tags messages SocketsEvtServeur, which OnEvent hands to
        /// CTWSClientConnectionManager. StartEvtServer gives it three listeners.
        /// </summary>
        static SocketServer evtServer;


        /// <summary>
        /// Its connections enter evtAllConnections on connect and receive the supervision-feed
        /// fan-out. Messages they send go to OnEvtAllMessage, where they may register filters or
        /// identify as PO or script clients.
        /// </summary>
        static SocketServer evtAllServer;
        /// <summary>
        /// Built and started only when isRemoteSender is set. Its connections land in
        /// rmtAllConnections and receive every non-string supervision-feed message without
        /// filtering.
        /// </summary>
        static SocketServer evtRmtAllServer;

        /// <summary>
        /// Index-paired with rmtClientServices and rmtAddresses. StartEvtAllServer pairs client i
        /// with address i only when the counts match.
        /// </summary>
        static List<SocketClient> rmtClients = null;

        /// <summary>
        /// Supervision-feed server. Its MulticastSocketsEvtServeur messages go to OnSupMessage, and
        /// StartMulticastMode joins its service to a multicast group.
        /// </summary>
        static SocketServer supServer;

        /// <summary>
        /// Served by a GreetingService rather than OnEvent, with explicit-size framing and fixed
        /// 2048/8192 sizes.
        /// </summary>
        static SocketServer flashSecurityServer;



        /// <summary>
        /// Every MulticastService wraps the same OnEvent handler with a server type. OnEvent tells
        /// the servers apart only by the ServerTypeDedicated carried on each message.
        /// </summary>
        static MulticastService evtService;

        static MulticastService evtSenderService;


        static MulticastService evtAllService;
        static MulticastService evtRmtAllService;


        /// <summary>
        /// One service per remote address, each given its own copy of the audit buffer from
        /// GetAuditBuffer.
        /// </summary>
        static List<EventClientService> rmtClientServices = null;

        static MulticastService supService;

        /// <summary>
        /// Started in the constructor rather than in Start, so it is listening as soon as the first
        /// setup completes.
        /// </summary>
        static CWebSocketsServer webSocketsServer;


        static GreetingService flashSecurityService;

        /// <summary>
        /// PO clients keyed by connection id. An entry is moved in from evtAllConnections on a
        /// resolved PO login and removed on evtAll disconnect. Writers lock the dictionary itself,
        /// and PoConnectionsCopy snapshots it.
        /// </summary>
        static Dictionary<long, ISocketConnection> poConnections;
        /// <summary>
        /// evtAll connections that sent the script token. OnSupMessage forwards the script event
        /// types to each of them under this dictionary's lock.
        /// </summary>
        static Dictionary<long, ISocketConnection> scriptConnections;
        /// <summary>
        /// Holds each evtAll connection from connect until it identifies as a PO or script client,
        /// when it is moved to the other table. Only connections still here get the filtered
        /// supervision fan-out and peer messages.
        /// </summary>
        static Dictionary<long, ISocketConnection> evtAllConnections;
        /// <summary>
        /// Connections from peer servers on evtRmtAllServer. They get every non-string
        /// supervision-feed message.
        /// </summary>
        static Dictionary<long, ISocketConnection> rmtAllConnections;

        /// <summary>
        /// Keyed "serverType/connectionId" by SetConnectionOwner, with the user as value.
        /// </summary>
        static Dictionary<string, string> connectionOwners;



        /// <summary>
        /// User guids per connection id. A missing, null or empty list counts as no filter in
        /// MatchesUserFilter. For PO connections, SendToPoConnections treats the first entry as the
        /// connection's user, and GetTargetConnectionIds matches recipients or domains against the
        /// entries.
        /// </summary>
        static Dictionary<long, List<string>> connectionUserFilters;
        /// <summary>
        /// Event type names per connection id. A missing, null or empty list lets every event type
        /// through MatchesEventFilter.
        /// </summary>
        static Dictionary<long, List<string>> connectionEventFilters;


        /// <summary>
        /// Domain check results keyed by supervised guid, filled in ResolveSupervision. Entries are
        /// only added in this class, so the first result for a guid is reused afterwards.
        /// </summary>
        static Dictionary<string, bool> domainCheckCache;

        /// <summary>
        /// Parsed from the semicolon list in LoadRemoteAddresses. After the local address is
        /// matched and removed, it holds only peer addresses. It stays null when the parameter is
        /// blank.
        /// </summary>
        static List<System.Net.IPAddress> rmtAddresses;



        static CGenericEventSerializer serializer;
        /// <summary>
        /// Items are supervised guid, original user guid, recipients, message, tracing flag, send
        /// delegate and resolve timestamp. They are queued by ResolveSupervision for
        /// CallSupervisionResolver.ResolveCallSupervision2.
        /// </summary>
        static CSmartMultiTasks<Tuple<string, string, string[], CEventMessage, bool, CallMethodDelegate2, DateTime>> supervisionTasks = null;
        /// <summary>
        /// Items are message, recipients, non-string flag and enqueue time. They are queued by
        /// OnSupMessage and handled by ForwardEvent.
        /// </summary>
        static CSmartMultiTasks<Tuple<CEventMessage, string[], bool, DateTime>> forwardTasks = null;


        private bool enableCookies; // Enable Server-side User Tracking Cookies
        private bool secureServer; // Start secure the websocket server

        /// <summary>
        /// Read from parameters only on the first setup. Later instances keep the constructor
        /// defaults, or zero for the two timeouts.
        /// </summary>
        private int clientTcpIdleTimeout;
        private int clientNetTimeout;
        private int clientBufferSize;
        private int clientPacketMaxSize;

        /// <summary>
        /// Maps a concerned user guid to the guids authorized to see its supervision. It is loaded
        /// once during setup, and ResolveSupervision intersects recipients with it.
        /// </summary>
        static Dictionary<string, string[]> supervisionAuthorizations;

        /// <summary>
        /// Serializes SendToPoConnection. Being an instance field, it only serializes sends made
        /// through the same instance.
        /// </summary>
        private object sendLock;





        #endregion

        #region Constructor
        /// <summary>
        /// Defaults are set first so that even non-first instances have usable sizes. Exceptions
        /// during setup are logged and not rethrown, so construction always completes and leaves
        /// firstSetup true if setup failed.
        /// </summary>
        public CEventAppPool2()
        {
            this.enableCookies = true;
            this.secureServer = true;
            this.clientBufferSize = 16384;
            this.clientPacketMaxSize = 16384;
            this.sendLock = new object();
            CLogger.Info(""
                , new object[0]);
            CLogger.Info("CEventAppPool2 constructor ", new object[0]);
            CLogger.Info(""
                , new object[0]);
            CLogger.Info("", new object[0]);
            try
            {
                // Only the first successful construction builds the shared servers and tables.
                // Later ones log and skip, though each still subscribes its own
                // unhandled-exception handler below.
                if (Telvirex.TWS.Server.TWS_EventServer.CEventAppPool2.firstSetup)
                {
                    this.LoadRemoteAddresses();
                    // Each lookup falls back to the default passed in when the parameter is
                    // absent.
                    this.enableCookies = CContext.Controllers.Parameters.GetValue<bool>("EvtServeur.EnableCookies", true, "", "_SYSTEM_", false);
                    this.secureServer = CContext.Controllers.Parameters.GetValue<bool>("EvtServeur.SecureServer", true, null, null, false);
                    CEventAppPorts.GetAllPorts();
                    this.clientTcpIdleTimeout = 60000;
                    // A configured value of 100 or less is replaced: for example, 50 becomes
                    // 60000.
                    this.clientTcpIdleTimeout = CContext.Controllers.Parameters.GetValue<int>("EvtServeur.ClientTCPIdleTimeout", this.clientTcpIdleTimeout, null, null, false);
                    if (this.clientTcpIdleTimeout <= 100)
                    {
                        this.clientTcpIdleTimeout = 60000;
                    }
                    this.clientNetTimeout = 120000;
                    // The configured value is reduced by 100. The default 120000 gives 119900,
                    // 5000 gives 4900, and any value up to 100 yields zero or less and falls back
                    // to 119900.
                    this.clientNetTimeout = CContext.Controllers.Parameters.GetValue<int>("EvtServeur.ClientNETTimeout", this.clientNetTimeout, null, null, false) - 100;
                    if (this.clientNetTimeout <= 0)
                    {
                        this.clientNetTimeout = 119900;
                    }
                    this.clientBufferSize = CContext.Controllers.Parameters.GetValue<int>("EvtServeur.ClientBufferSize", this.clientBufferSize, null, null, false);
                    this.clientPacketMaxSize = CContext.Controllers.Parameters.GetValue<int>("EvtServeur.ClientPacketMaxSize", this.clientPacketMaxSize, null, null, false);
                    // One parameter, default 2000, sets the timer interval of both supervision
                    // filters.
                    CallSupervisionSendToFilter.TIMERINTERVALL = (CallSupervisionFilter.TIMERINTERVALL = CContext.Controllers.Parameters.GetValue<int>("EvtServeur.ConcernedUserTimerIntervall", 2000, null, null, false));




                    // Setup order matters: services, then servers, then connection tables, then
                    // authorizations and queues. No listener is opened here, so OnEvent cannot run
                    // against the tables before Start.
                    CEventAppPool2.evtService = new MulticastService(new OnEventServerHandler(this.OnEvent), ESocketServerType.SocketsEvtServeur);
                    // With cookies on, client messages are framed by an explicit size. Otherwise
                    // they are framed by the message tail delimiter.
                    DelimiterType dt = this.enableCookies ? DelimiterType.ExplicitMessageSize : DelimiterType.MessageTail;
                    CEventAppPool2.evtServer = new SocketServer(CEventAppPool2.evtService, dt, CDelimiter.STATICDELIMITER, CDelimiter.AUDITBUFFER, this.clientPacketMaxSize, 65536, this.clientTcpIdleTimeout, this.clientNetTimeout);
                    CLogger.Info("cTcpSocketEvtServeur.Start : TCP Message delimiter type [{0}] Static Delimiter [{1}] Client Buffer Size [{2}] Client Packet Max Size [{3}] Client TCP Idle Timeout [{4}] Client NET Timeout [{5}]", new object[]
                    {
                        DelimiterType.ExplicitMessageSize.ToString(),
                        CDelimiter.STATICDELIMITER.ToString(),
                        this.clientPacketMaxSize,
                        65536,
                        this.clientTcpIdleTimeout,
                        this.clientNetTimeout
                    });

                    CEventAppPool2.evtAllService = new MulticastService(new OnEventServerHandler(this.OnEvent), ESocketServerType.SocketsEvtAllServeur);
                    // Fixed 1200000 and -1 are passed where evtServer gets the configured idle and
                    // net timeouts.
                    CEventAppPool2.evtAllServer = new SocketServer(CEventAppPool2.evtAllService, DelimiterType.MessageTail, CDelimiter.STATICDELIMITER, this.clientPacketMaxSize, 65536, 1200000, -1);
                    CLogger.Info("cTcpSocketEvtSender.StartAnyRmt : TCP Message delimiter type [{0}] Static Delimiter [{1}] Client Packet Max Size [{2}] Client Buffer Size [{3}] Client TCP Idle Timeout [{4}] Client NET Timeout [{5}]", new object[]
                    {
                        DelimiterType.MessageTail.ToString(),
                        CDelimiter.STATICDELIMITER.ToString(),
                        this.clientPacketMaxSize,
                        65536,
                        1200000,
                        -1
                    });
                    // Only an instance whose own address appears in the configured list accepts
                    // peer connections.
                    if (CEventAppPool2.isRemoteSender)
                    {
                        CEventAppPool2.evtRmtAllService = new MulticastService(new OnEventServerHandler(this.OnEvent), ESocketServerType.SocketMessageOnlySvrAnyRmt);
                        CEventAppPool2.evtRmtAllServer = new SocketServer(CEventAppPool2.evtRmtAllService, DelimiterType.MessageTail, CDelimiter.STATICDELIMITER, this.clientPacketMaxSize, 65536, 1200000, -1);
                        CLogger.Info("cTcpSocketEvtSender.StartAnyRmt : TCP Message delimiter type [{0}] Static Delimiter [{1}] Client Packet Max Size [{2}] Client Buffer Size [{3}] Client TCP Idle Timeout [{4}] Client NET Timeout [{5}]", new object[]
                        {
                            DelimiterType.MessageTail.ToString(),
                            CDelimiter.STATICDELIMITER.ToString(),
                            this.clientPacketMaxSize,
                            65536,
                            1200000,
                            -1
                        });
                    }
                    // rmtAddresses is non-null here, because isRemoteReceiver is set only after
                    // the list was built.
                    if (CEventAppPool2.isRemoteReceiver)
                    {
                        CEventAppPool2.rmtClientServices = new List<EventClientService>();
                        CEventAppPool2.rmtClients = new List<SocketClient>();
                        // Client i and service i are made for address i, and StartEvtAllServer
                        // later relies on that index pairing.
                        for (int i = 0; i < CEventAppPool2.rmtAddresses.Count; i++)
                        {
                            CEventAppPool2.rmtClientServices.Add(new EventClientService(new OnEventClientHandler(this.OnEvent), ESocketServerType.SocketEvtAllRmtClientConnection, null, this.GetAuditBuffer()));
                            CEventAppPool2.rmtClients.Add(new SocketClient(CEventAppPool2.rmtClientServices[i], DelimiterType.MessageTail, CDelimiter.STATICDELIMITER, this.clientPacketMaxSize, 65536, 1200000, -1));
                        }
                        CLogger.Info("cTcpSocketMessageOnlyAnyRmt.StartRmtClient : TCP Message delimiter type [{0}] Static Delimiter [{1}] Client Packet Max Size [{2}] Client Buffer Size [{3}] Client TCP Idle Timeout [{4}] Client NET Timeout [{5}] rmt client count [{6}]", new object[]
                        {
                            DelimiterType.MessageTail.ToString(),
                            CDelimiter.STATICDELIMITER.ToString(),
                            this.clientPacketMaxSize,
                            65536,
                            1200000,
                            -1,
                            CEventAppPool2.rmtAddresses.Count
                        });
                    }

                    CEventAppPool2.supService = new MulticastService(new OnEventServerHandler(this.OnEvent), ESocketServerType.MulticastSocketsEvtServeur);
                    // Passes clientBufferSize in the argument where the other servers pass
                    // clientPacketMaxSize.
                    CEventAppPool2.supServer = new SocketServer(CEventAppPool2.supService, DelimiterType.MessageTail, CDelimiter.STATICDELIMITER, this.clientBufferSize, 65536, 1200000, -1);
                    CLogger.Info("cTcpMultiCastSocketEvtServeur.Start : TCP Message delimiter type [{0}] Static Delimiter [{1}] Client Buffer Size [{2}] Client Packet Max Size [{3}] Client TCP Idle Timeout [{4}] Client NET Timeout [{5}]", new object[]
                    {
                        DelimiterType.MessageTail.ToString(),
                        CDelimiter.STATICDELIMITER.ToString(),
                        this.clientBufferSize,
                        65536,
                        1200000,
                        -1
                    });
                    // With secureServer the SSL port is passed. Otherwise 0 is passed for it, and
                    // the same flag is given to Start.
                    if (this.secureServer)
                    {
                        CEventAppPool2.webSocketsServer = new CWebSocketsServer(CEventAppPorts.TcpWebSockectListenerPort, CEventAppPorts.TcpWebSockectListenerPortSSL);
                    }
                    else
                    {
                        CEventAppPool2.webSocketsServer = new CWebSocketsServer(CEventAppPorts.TcpWebSockectListenerPort, 0);
                    }
                    CEventAppPool2.webSocketsServer.Start(this.secureServer);
                    CLogger.Info("cTcpCallSupervisionClient.Start : TCP CallSupervisionClient", new object[0]);
                    CEventAppPool2.flashSecurityService = new GreetingService();
                    CEventAppPool2.flashSecurityServer = new SocketServer(CEventAppPool2.flashSecurityService, DelimiterType.ExplicitMessageSize, CDelimiter.STATICDELIMITER, 2048, 8192, 1200000, -1);
                    CLogger.Info("cTcpSocketFlashSecurity.Start : TCP Message delimiter type [{0}] Static Delimiter [{1}] Client Packet Max Size [{2}] Client Buffer Size [{3}] Client TCP Idle Timeout [{4}] Client NET Timeout [{5}]", new object[]
                    {
                        DelimiterType.ExplicitMessageSize.ToString(),
                        CDelimiter.STATICDELIMITER.ToString(),
                        2048,
                        8192,
                        1200000,
                        -1
                    });
                    // The routing tables are created after the servers exist. Every OnEvent branch
                    // reads them, so Start must follow a completed constructor setup.
                    CEventAppPool2.serializer = new CGenericEventSerializer();
                    CEventAppPool2.scriptConnections = new Dictionary<long, ISocketConnection>();
                    CEventAppPool2.poConnections = new Dictionary<long, ISocketConnection>();
                    CEventAppPool2.evtAllConnections = new Dictionary<long, ISocketConnection>();
                    CEventAppPool2.rmtAllConnections = new Dictionary<long, ISocketConnection>();
                    CEventAppPool2.connectionOwners = new Dictionary<string, string>();
                    CEventAppPool2.connectionUserFilters = new Dictionary<long, List<string>>();
                    CEventAppPool2.connectionEventFilters = new Dictionary<long, List<string>>();
                    CEventAppPool2.domainCheckCache = new Dictionary<string, bool>();
                    // Supervision authorizations are loaded once here, and ResolveSupervision
                    // reads this snapshot.
                    CEventAppPool2.supervisionAuthorizations = CallSupervisionResolver.GetAuthorizationsForSupervisionInformation();
                    CallSupervisionAuthorization.Instance.FillForAll();
                    // The null checks keep any queues already built if an earlier setup threw
                    // after creating them and this one retries.
                    if (CEventAppPool2.supervisionTasks == null)
                    {
                        CEventAppPool2.supervisionTasks = new CSmartMultiTasks<Tuple<string, string, string[], CEventMessage, bool, CallMethodDelegate2, DateTime>>("");
                    }
                    if (CEventAppPool2.forwardTasks == null)
                    {
                        CEventAppPool2.forwardTasks = new CSmartMultiTasks<Tuple<CEventMessage, string[], bool, DateTime>>("");
                    }
                    CTWSConnectionCaller.FillQueueForwardConcernedUserStatusList("", null);


                    // Set last, so any exception above leaves the next constructor free to retry
                    // setup.
                    CEventAppPool2.firstSetup = false;
                    // setup of the framework -> end
                }
                else
                {
                    CLogger.Info("Framework: OnStart. Has already been called.", new object[0]);
                }
                // Registered on every construction, so each instance adds another handler to the
                // process-wide event.
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(this.OnUnhandledException);
            }
            catch (Exception value)
            {
                CLogger.Error(value, true);
            }
        }

        /// <summary>
        /// The as cast gives null for thrown objects that are not Exception, and that null is what
        /// gets logged.
        /// </summary>
        private void OnUnhandledException(object o, UnhandledExceptionEventArgs e)
        {
            if (e.ExceptionObject != null)
            {
                CLogger.Error(e.ExceptionObject as Exception, true);
            }
        }

        /// <summary>
        /// Returns a new array with the same bytes as CDelimiter.AUDITBUFFER, so each remote client
        /// service has its own buffer. Only Position bytes are copied, because GetBuffer can return
        /// a larger internal array.
        /// </summary>
        private byte[] GetAuditBuffer()
        {
            MemoryStream memoryStream = new MemoryStream();
            memoryStream.Write(CDelimiter.AUDITBUFFER, 0, CDelimiter.AUDITBUFFER.Length);
            byte[] auditBuffer = new byte[memoryStream.Position];
            Array.Copy(memoryStream.GetBuffer(), auditBuffer, memoryStream.Position);
            return auditBuffer;
        }



        private void LoadRemoteAddresses()
        {
            IPHostEntry iPHostEntry = null;
            try
            {
                string addressList = CContext.Controllers.Parameters.GetValue<string>("EvtServeur.List_TcpListenerAllRmt.IPAddress", "", null, null, false);
                // A blank parameter leaves rmtAddresses null and both flags false.
                if (!string.IsNullOrWhiteSpace(addressList))
                {
                    CEventAppPool2.rmtAddresses = new List<System.Net.IPAddress>();
                    string[] addressTexts = addressList.Split(';');
                    for (int i = 0; i < addressTexts.Length; i++)
                    {
                        IPAddress address = null;
                        // Empty entries and text that does not parse as an IP address are skipped
                        // silently.
                        if (!string.IsNullOrWhiteSpace(addressTexts[i]) && IPAddress.TryParse(addressTexts[i], out address) && address != null)
                        {
                            CEventAppPool2.rmtAddresses.Add(address);
                        }
                    }
                    if (CEventAppPool2.rmtAddresses.Count > 0)
                    {
                        iPHostEntry = Dns.GetHostEntry(Dns.GetHostName());
                        // The loop runs from the end so that RemoveAt(j) does not shift entries
                        // still to be checked. The outer break after the first match means at most
                        // one local address is removed.
                        for (int j = CEventAppPool2.rmtAddresses.Count - 1; j >= 0; j--)
                        {
                            foreach (IPAddress localAddress in iPHostEntry.AddressList)
                            {
                                CLogger.Info("Local IP {0} CanReceiveMessage Remote Address {1}", new object[]
                                {
                                    localAddress.ToString(),
                                    CEventAppPool2.rmtAddresses[0].ToString()
                                });
                                // Only IPv4 addresses that do not start with 127.0.0. can match,
                                // and the comparison is on the textual form of both addresses.
                                if (localAddress.AddressFamily.ToString() == ProtocolFamily.InterNetwork.ToString() && localAddress.ToString().IndexOf("127.0.0.") != 0 && localAddress.ToString() == CEventAppPool2.rmtAddresses[j].ToString())
                                {
                                    CEventAppPool2.isRemoteSender = true;
                                    CEventAppPool2.rmtAddresses.RemoveAt(j);
                                    CLogger.Info("IP matching >> Local Server Can NOT Receive Message From Remote Server", new object[0]);
                                    break;
                                }
                            }
                            if (CEventAppPool2.isRemoteSender)
                            {
                                break;
                            }
                        }
                        // Receiving is enabled whether or not a local match was found, as long as
                        // any peer address remains.
                        if (CEventAppPool2.rmtAddresses.Count > 0)
                        {
                            CEventAppPool2.isRemoteReceiver = true;
                            CLogger.Info("Local Server CanReceiveMessage From Remote Server", new object[0]);
                        }
                    }
                }
            }
            catch (Exception value2)
            {
                CLogger.Info("[{0}]", new object[]
                {
                    value2.Message
                });
                // Any exception, for example from DNS resolution, turns off both roles, though
                // rmtAddresses may already be filled.
                CEventAppPool2.isRemoteSender = false;
                CEventAppPool2.isRemoteReceiver = false;
            }
        }

        /// <summary>
        /// The contact reset runs first and blocks until done. If it throws, the catch skips all
        /// the listeners below. Each Start method catches its own exceptions, so one listener that
        /// fails to open does not stop the following ones.
        /// </summary>
        public void Start()
        {
            try
            {
                // Wait rethrows a failed database task as an exception. An error returned in the
                // CResult is only logged, and startup continues.
                Task<CResult> task = CContext.Database.SetAllContactsOffline();
                task.Wait();
                CLogger.Info("Reset of ADM_ContactsTable is requested at StartUp result : {0}" + task.Result.ErrorMessage, new object[0]);
                CStatsManager.ResetStatsPresenceHistory();
                this.StartEvtServer();
                this.StartEvtAllServer();
                this.StartSupEvtClient();
                this.StartFlashSecurityServer();
            }
            catch (Exception value)
            {
                CLogger.Error(value, true);
            }
        }

        /// <summary>
        /// supService exists only after a first-setup construction has completed.
        /// </summary>
        public void StartMulticastMode(string multicast, int port)
        {
            CEventAppPool2.supService.JoinGroup(multicast, port);
        }

        public void StartEvtServer()
        {
            try
            {
                // A configuration value of "1" binds all three listeners to loopback only. Any
                // other value, or no value, binds them to all interfaces.
                IPAddress address = (ConfigurationManager.AppSettings.Get("191xzyHForIFOhc") == "1") ? IPAddress.Parse("127.0.0.1") : IPAddress.Any;
                CEventAppPool2.evtServer.AddListener("SocketsEvtServ", new IPEndPoint(address, CEventAppPorts.TcpListenerPort));
                CEventAppPool2.evtServer.AddListener("qaEvtServer", new IPEndPoint(address, CEventAppPorts.TcpListenerPortJSON));
                // The JSON SSL listener shares evtServer with the other two, so its messages also
                // reach OnEvent as SocketsEvtServeur. Only this listener encrypts, through
                // CSimpleCryptService.
                CEventAppPool2.evtServer.AddListener("qaEvtServerSecure", new IPEndPoint(address, CEventAppPorts.TcpListenerPortJSONSSL), EncryptType.CryptServiceNoCompression, CompressionType.NoCompression, new CSimpleCryptService());
                CEventAppPool2.evtServer.Start();
                CLogger.Info("qaEvtServer JSON Listening On Port {0}", new object[]
                {
                    CEventAppPorts.TcpListenerPort
                });
            }
            catch (Exception value)
            {
                CLogger.Error(value, true);
            }
        }

        /// <summary>
        /// The local evtAll listener always opens. Then the peer listener opens if this host is a
        /// sender, and the outgoing peer connectors start if it is a receiver.
        /// </summary>
        public void StartEvtAllServer()
        {
            try
            {
                CEventAppPool2.evtAllServer.AddListener("SocketsEvtAllServ", new IPEndPoint(IPAddress.Any, CEventAppPorts.TcpListenerAllPort));
                CEventAppPool2.evtAllServer.Start();
                CLogger.Info("cTcpEvtServAllListener Listening On Port {0}", new object[]
                {
                    CEventAppPorts.TcpListenerAllPort
                });
                if (CEventAppPool2.isRemoteSender)
                {
                    CEventAppPool2.evtRmtAllServer.AddListener("SocketsEvtRmtAllServ", new IPEndPoint(IPAddress.Any, CEventAppPorts.TcpListenerAllRmtPort));
                    CEventAppPool2.evtRmtAllServer.Start();
                    CLogger.Info("cTcpEvtSenderAllListener Listening On Port {0}", new object[]
                    {
                        CEventAppPorts.TcpListenerAllRmtPort
                    });
                }
                if (CEventAppPool2.isRemoteReceiver)
                {
                    // Every peer is reached on the same port, default 9005.
                    int remotePort = CContext.Controllers.Parameters.GetValue<int>("EvtServeur.List_TcpListenerAllRmt.Port", 9005, null, null, false);
                    // If the client and address counts differ, no connector is added and the peers
                    // are not contacted, without a log entry.
                    if (CEventAppPool2.rmtClients != null && CEventAppPool2.rmtClients.Count == CEventAppPool2.rmtAddresses.Count)
                    {
                        for (int i = 0; i < CEventAppPool2.rmtClients.Count; i++)
                        {
                            CEventAppPool2.rmtClients[i].AddConnector("SocketEvtAllRmtClientConnection", new IPEndPoint(CEventAppPool2.rmtAddresses[i], remotePort), EncryptType.NoEncryptionNoCompression, CompressionType.NoCompression, null, 65000, 30000);
                            CEventAppPool2.rmtClients[i].Start();
                            CLogger.Info("cTcpEvtSenderAllClient Connecting On [{0}] [{1}]", new object[]
                            {
                                CEventAppPool2.rmtAddresses[i].ToString(),
                                remotePort
                            });
                        }
                    }
                }
            }
            catch (Exception value2)
            {
                CLogger.Error(value2, true);
            }
        }

        /// <summary>
        /// Opens the supervision-feed listener whose messages OnSupMessage handles.
        /// </summary>
        public void StartSupEvtClient()
        {
            try
            {
                CEventAppPool2.supServer.AddListener("SocketSupServer", new IPEndPoint(IPAddress.Any, CEventAppPorts.TcpSupListenerPort));
                CEventAppPool2.supServer.Start();
                CLogger.Info("TcpSupListenerServer Listening On Port {0}", new object[]
                {
                    CEventAppPorts.TcpSupListenerPort
                });
            }
            catch (Exception value)
            {
                CLogger.Error(value, true);
            }
        }

        /// <summary>
        /// Opens the greeting listener served by flashSecurityService.
        /// </summary>
        public void StartFlashSecurityServer()
        {
            try
            {
                CEventAppPool2.flashSecurityServer.AddListener("TcpFlashSecurityListener", new IPEndPoint(IPAddress.Any, CEventAppPorts.TcpFlashSecurityListenerPort));
                CEventAppPool2.flashSecurityServer.Start();
                CLogger.Info("cTcpSocketFlashSecurity Listening On Port {0}", new object[]
                {
                    CEventAppPorts.TcpFlashSecurityListenerPort
                });
            }
            catch (Exception value)
            {
                CLogger.Error(value, true);
            }
        }

        /// <summary>
        /// Stops in the same groups as startup. Peer clients and the peer listener are stopped only
        /// for the roles this instance took.
        /// </summary>
        public void Shutdown()
        {
            try
            {
                // Raised before any server stops, so code that checks the flag sees the shutdown
                // first.
                CServiceStatus.IsServiceStopping = true;
                CEventAppPool2.evtServer.Stop();
                CEventAppPool2.evtAllServer.Stop();
                if (CEventAppPool2.isRemoteReceiver)
                {
                    foreach (SocketClient current in CEventAppPool2.rmtClients)
                    {
                        current.Stop();
                    }
                }
                if (CEventAppPool2.isRemoteSender)
                {
                    CEventAppPool2.evtRmtAllServer.Stop();
                }
                CEventAppPool2.supServer.Stop();
                CEventAppPool2.flashSecurityServer.Stop();
            }
            catch (Exception value)
            {
                CLogger.Error(value, true);
            }
        }

        #endregion


        #region events receivers


        /// <summary>
        /// Handles messages from evtAll connections. Plain string payloads are ignored. A
        /// token-less CLintercomMessageEvent from application TWS edits this connection's filters.
        /// Otherwise a script token moves the connection to scriptConnections, and a PO connection
        /// message moves it to poConnections and gets an InitConnection reply.
        /// </summary>
        private void OnEvtAllMessage(ISocketConnection tSocketConnection, CEventMessage tCEventMessage)
        {
            string token = string.Empty;
            string userGuid = string.Empty;
            string text3 = string.Empty;
            // text3 is only used for its type, so the check passes for any payload that is not a
            // string.
            if (tCEventMessage != null && tCEventMessage.EventMessageObject.GetType() != text3.GetType())
            {
                token = CDelimiter.GetTokenGuid(tCEventMessage.EventMessageObject);
                // Filter commands are recognised only when no token was extracted.
                if (string.IsNullOrEmpty(token) && tCEventMessage.EventMessageGeneric != null && tCEventMessage.EventMessageGeneric.eventType == "CLintercomMessageEvent")
                {
                    CGenericMessageEvent genericMessageEvent = tCEventMessage.EventMessageGeneric.genericMessageEvent;
                    if (genericMessageEvent.Application == "TWS" && genericMessageEvent.Class.IndexOf("Nonv") < 0)
                    {
                        string[] userGuids = null;
                        if (!string.IsNullOrEmpty(genericMessageEvent.Message))
                        {
                            // The message text is a semicolon list, so "g1;g2" gives ["g1","g2"].
                            // An empty message leaves the values null, which the filter methods
                            // treat as no values.
                            userGuids = genericMessageEvent.Message.Split(new char[]
                            {
                                ';'
                            });
                        }
                        // Without "Nonv", the class edits user filters. PO adds guids, ENGINE
                        // removes them and POConection replaces the whole list, so replacing with
                        // an empty message clears filtering.
                        if (genericMessageEvent.Class == "PO")
                        {
                            this.AddFilterValues(CEventAppPool2.connectionUserFilters, tSocketConnection.ConnectionId, userGuids);
                            return;
                        }
                        if (genericMessageEvent.Class == "ENGINE")
                        {
                            this.RemoveFilterValues(CEventAppPool2.connectionUserFilters, tSocketConnection.ConnectionId, userGuids);
                            return;
                        }
                        if (genericMessageEvent.Class == "POConection")
                        {
                            this.SetFilterValues(CEventAppPool2.connectionUserFilters, tSocketConnection.ConnectionId, userGuids);
                            return;
                        }
                    }
                    else if (genericMessageEvent.Application == "TWS" && genericMessageEvent.Class.IndexOf("Nonv") >= 0)
                    {
                        string[] eventTypes = null;
                        if (!string.IsNullOrEmpty(genericMessageEvent.Message))
                        {
                            eventTypes = genericMessageEvent.Message.Split(new char[]
                            {
                                ';'
                            });
                        }
                        // Classes containing "Nonv" edit the event type filters with the same add,
                        // remove and replace meaning as above.
                        if (genericMessageEvent.Class == "NonvPO")
                        {
                            this.AddFilterValues(CEventAppPool2.connectionEventFilters, tSocketConnection.ConnectionId, eventTypes);
                            return;
                        }
                        if (genericMessageEvent.Class == "NonvENGINE")
                        {
                            this.RemoveFilterValues(CEventAppPool2.connectionEventFilters, tSocketConnection.ConnectionId, eventTypes);
                            return;
                        }
                        if (genericMessageEvent.Class == "NonvPOConection")
                        {
                            this.SetFilterValues(CEventAppPool2.connectionEventFilters, tSocketConnection.ConnectionId, eventTypes);
                            return;
                        }
                    }
                }
                else
                {
                    // A script client is moved out of evtAllConnections, so it stops getting the
                    // filtered fan-out and gets script events instead.
                    if (token == EToken.SCR_TOKEN)
                    {
                        lock (CEventAppPool2.scriptConnections)
                        {
                            if (!CEventAppPool2.scriptConnections.ContainsKey(tSocketConnection.ConnectionId))
                            {
                                CEventAppPool2.scriptConnections.Add(tSocketConnection.ConnectionId, tSocketConnection);
                            }
                            CEventAppPool2.scriptConnections[tSocketConnection.ConnectionId] = tSocketConnection;
                        }
                        lock (CEventAppPool2.evtAllConnections)
                        {
                            if (CEventAppPool2.evtAllConnections.ContainsKey(tSocketConnection.ConnectionId))
                            {
                                CEventAppPool2.evtAllConnections.Remove(tSocketConnection.ConnectionId);
                            }
                            return;
                        }
                    }
                    // A non-empty token only counts as a login when the payload is a
                    // POConection/PO message, or the NonvPOConection/TWS fallback tried by
                    // IsConnectionMessage.
                    if (!string.IsNullOrEmpty(token) && this.IsConnectionMessage(tCEventMessage.EventMessageObject, "POConection", "PO"))
                    {
                        userGuid = this.GetUserGuidByToken(token);
                        // An unknown token gives an empty guid, so the connection stays in
                        // evtAllConnections with no user filter added.
                        if (!string.IsNullOrEmpty(userGuid) && tSocketConnection != null)
                        {
                            lock (CEventAppPool2.poConnections)
                            {
                                if (!CEventAppPool2.poConnections.ContainsKey(tSocketConnection.ConnectionId))
                                {
                                    CEventAppPool2.poConnections.Add(tSocketConnection.ConnectionId, tSocketConnection);
                                }
                                CEventAppPool2.poConnections[tSocketConnection.ConnectionId] = tSocketConnection;
                            }
                            lock (CEventAppPool2.evtAllConnections)
                            {
                                if (CEventAppPool2.evtAllConnections.ContainsKey(tSocketConnection.ConnectionId))
                                {
                                    CEventAppPool2.evtAllConnections.Remove(tSocketConnection.ConnectionId);
                                }
                            }
                            // The user's guid is appended to the connection's user filter, and
                            // SendToPoConnections later reads the first entry as the connection's
                            // user.
                            this.AddFilterValues(CEventAppPool2.connectionUserFilters, tSocketConnection.ConnectionId, new string[]
                            {
                                userGuid
                            });
                            if (!string.IsNullOrEmpty(token) || !string.IsNullOrEmpty(userGuid))
                            {
                                // The token value itself is masked in the log.
                                CLogger.Info("ClientPO Usr = [" + tSocketConnection.RemoteEndPoint.ToString() + "] Token Value: [***] get PO for device [" + userGuid + "] [" + tSocketConnection.ConnectionId.ToString(), new object[0]);
                            }
                            else
                            {
                                CLogger.Info("ClientPO Usr = [" + tSocketConnection.RemoteEndPoint.ToString() + "] [" + tSocketConnection.ConnectionId.ToString(), new object[0]);
                            }
                        }
                        // The InitConnection reply goes out whether or not the token resolved. It
                        // carries the client's remote IP, and the user guid, which is empty for an
                        // unknown token.
                        CGenericMessageEvent initConnectionMessage = new CGenericMessageEvent("POConection", "InitConnection", tSocketConnection.RemoteEndPoint.Address.ToString());
                        CGenericEvent data = new CGenericEvent(userGuid, string.Empty, string.Empty, initConnectionMessage);
                        tSocketConnection.Send(CEventAppPool2.serializer.serializeGenericEventFromObject(data));
                        CEventLog.LogEvent(false, userGuid, tCEventMessage.EventType, tCEventMessage.EventMessageString);
                    }
                }
            }
        }

        /// <summary>
        /// The PO connections, copied under their lock, so that callers can go through them while
        /// connections come and go, without holding the lock over sends or database reads.
        /// </summary>
        static ISocketConnection[] PoConnectionsCopy()
        {
            lock (CEventAppPool2.poConnections)
            {
                return CEventAppPool2.poConnections.Values.ToArray();
            }
        }

        /// <summary>
        /// Sends to PO clients only when there are recipients, at least one PO connection, and an
        /// event type accepted by IsPoEvent. GetTargetConnectionIds chooses the connections, where
        /// null means none and [0] means all. With onlyConnexionTrue, a targeted connection must
        /// also have a user that is in tUsers, unless tUsers contains "SYSTEM".
        /// </summary>
        private void SendToPoConnections(string tOriginalUserGuid, string[] tUsers, CEventMessage tCEventMessage, bool bTracing, bool onlyConnexionTrue = true)
        {
            try
            {
                bool hasPoConnections = CEventAppPool2.poConnections.Count > 0;
                // Exceptions from any step, including a connection without a user filter entry,
                // are logged here and end the send loop.
                if (tUsers != null && tUsers.Length != 0 && hasPoConnections && this.IsPoEvent(tCEventMessage))
                {
                    long[] targetConnectionIds = this.GetTargetConnectionIds(tCEventMessage);
                    if (targetConnectionIds != null && targetConnectionIds.Length >= 0)
                    {
                            foreach (ISocketConnection connection in CEventAppPool2.PoConnectionsCopy())
                            {
                                // Example: targets [0] reach every PO connection, and targets
                                // [7,9] reach only connections 7 and 9. The FirstOrDefault test
                                // relies on connection ids being positive.
                                if (targetConnectionIds.Length == 1 && targetConnectionIds[0] == 0L || targetConnectionIds.FirstOrDefault<long>((long id) => id == connection.ConnectionId) > 0L)
                                {
                                    if (onlyConnexionTrue)
                                    {
                                        // Example: tUsers ["A","B"] reaches a connection whose
                                        // first filter entry is "B". tUsers ["SYSTEM"] reaches
                                        // every targeted connection that has any filter entry.
                                        if (CEventAppPool2.connectionUserFilters[connection.ConnectionId] != null && CEventAppPool2.connectionUserFilters[connection.ConnectionId].Count > 0)
                                        {
                                            string connectionUserGuid = CEventAppPool2.connectionUserFilters[connection.ConnectionId][0];
                                            if (tUsers.Any(g => !string.IsNullOrEmpty(g) && (g == "SYSTEM" || g == connectionUserGuid)))
                                            {
                                                this.SendToPoConnection(tOriginalUserGuid, connectionUserGuid, tCEventMessage, bTracing, connection);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // ForwardEvent uses this branch, which skips the user
                                        // check and passes an empty connection user.
                                        this.SendToPoConnection(tOriginalUserGuid, "", tCEventMessage, bTracing, connection);
                                    }
                                }
                            }
                            return;
                    }
                }
            }
            catch (Exception value)
            {
                CLogger.Error(value, false);
            }
        }

        /// <summary>
        /// Supervision events get an extra gate per connection. They are sent if
        /// CallSupervisionFilter allows the key "PO" plus the id, for example "PO42", or if the
        /// connection has a user and the call state is IC_DA or IC_CS. Otherwise they are only
        /// logged as unauthorized.
        /// </summary>
        private void SendToPoConnection(string tOriginalUserGuid, string connectionUserGuid, CEventMessage tCEventMessage, bool bTracing, ISocketConnection connection)
        {
            if (connection != null)
            {
                lock (sendLock)
                { 
                    // Every other event type is sent and logged without further checks.
                    if (tCEventMessage.EventType != "CGSupervisionEvent")
                    {
                        connection.BeginSend(tCEventMessage.EventMessageObject);
                        CEventLog.LogEvent(false, connectionUserGuid, tCEventMessage.EventType, tCEventMessage.EventMessageString);
                    }
                    else if (CallSupervisionFilter.Instance.CanISendCallSupervisionEventTo("PO" + connection.ConnectionId.ToString(), tCEventMessage.EventMessageGeneric) || (!string.IsNullOrEmpty(connectionUserGuid) && (tCEventMessage.EventMessageGeneric.genericCallSupervisionEvent.m_currentState == EConnectionState.IC_DA || tCEventMessage.EventMessageGeneric.genericCallSupervisionEvent.m_currentState == EConnectionState.IC_CS)))
                    {
                        if (tCEventMessage.EventMessageGeneric != null)
                        {
                            CLogger.Info("Sending CGSupervisionEvent TO [" + connection.RemoteEndPoint.ToString() + "] [" + connection.ConnectionId.ToString() + "] FOR USER TO SUPERVISE [" + connectionUserGuid + "]" + this.DescribeSupervision(tOriginalUserGuid, tCEventMessage.EventMessageGeneric.genericCallSupervisionEvent), new object[0]);
                        }
                        connection.BeginSend(tCEventMessage.EventMessageObject);
                        CEventLog.LogEvent(false, connectionUserGuid, tCEventMessage.EventType, tCEventMessage.EventMessageString);
                    }
                    else
                    {
                        CLogger.Info("Unauthorized CGSupervisionEvent TO [" + connection.RemoteEndPoint.ToString() + "] [" + connection.ConnectionId.ToString() + "] FOR USER TO SUPERVISE [" + connectionUserGuid + "]" + this.DescribeSupervision(tOriginalUserGuid, tCEventMessage.EventMessageGeneric.genericCallSupervisionEvent), new object[0]);
                    }
                }
            }
        }

        /// <summary>
        /// Sends through two separate channels: the client connection manager first, then the PO
        /// socket connections.
        /// </summary>
        private void SendEvents(string tOriginalUserGuid, string[] tUsers, CEventMessage tCEventMessage, bool bTracing, bool onlyConnexionTrue)
        {
            CTWSClientConnectionManager.SendEvents(tOriginalUserGuid, tUsers, tCEventMessage, bTracing);
            this.SendToPoConnections(tOriginalUserGuid, tUsers, tCEventMessage, bTracing, onlyConnexionTrue);
        }

        /// <summary>
        /// Matches the CallMethodDelegate2 shape that ResolveSupervision queues, and always applies
        /// the PO user check.
        /// </summary>
        private void SendEventsToConnected(string tOriginalUserGuid, string[] tUsers, CEventMessage tCEventMessage, bool bTracing)
        {
            this.SendEvents(tOriginalUserGuid, tUsers, tCEventMessage, bTracing, true);
        }




        /// <summary>
        /// Produces "original||connectionId||state||device||label", where the label comes from the
        /// first supervised user. For example, number 100, first name Ann and last name Lee give
        /// "100|Ann|Lee", and missing parts are left out with their bar. A null supervision object
        /// gives an empty string.
        /// </summary>
        private string DescribeSupervision(string tOriginalUserGuid, CGenericConnectionSupervision gcs)
        {
            string result = "";
            if (gcs != null)
            {
                string userLabel = (gcs.m_Users != null && gcs.m_Users.Length > 0 && gcs.m_Users[0] != null && !string.IsNullOrEmpty(gcs.m_Users[0].m_publicUserNumber)) ? gcs.m_Users[0].m_publicUserNumber : "";
                userLabel += ((gcs.m_Users != null && gcs.m_Users.Length > 0 && gcs.m_Users[0] != null && !string.IsNullOrEmpty(gcs.m_Users[0].Firstname)) ? ("|" + gcs.m_Users[0].Firstname) : "");
                userLabel += ((gcs.m_Users != null && gcs.m_Users.Length > 0 && gcs.m_Users[0] != null && !string.IsNullOrEmpty(gcs.m_Users[0].Lastname)) ? ("|" + gcs.m_Users[0].Lastname) : "");
                result = tOriginalUserGuid + "||" + gcs.m_connectionId + "||" + gcs.m_currentState.ToString() + "||" + gcs.m_deviceNumber + "||" + userLabel;
            }
            return result;
        }

        /// <summary>
        /// ForwardEvent passes its refConcernedUserGuid as this method's tOriginalUserGuid and its
        /// original user as this method's refConcernedUserGuid. Nothing happens unless that
        /// reference has stored authorizations and the call state is IC_D, IC_CS, or IC_DA with a
        /// public number. Recipients that are authorized but rejected by the send-to filter are
        /// dropped from tUsers, and the accepted ones are also queued for the resolver.
        /// </summary>
        private void ResolveSupervision(string tOriginalUserGuid, CEventMessage tCEventMessage, ref string[] tUsers, string refConcernedUserGuid, bool bTracing)
        {
            CGenericConnectionSupervision genericCallSupervisionEvent = tCEventMessage.EventMessageGeneric.genericCallSupervisionEvent;
            bool hasPublicUserNumber = genericCallSupervisionEvent.m_Users != null && genericCallSupervisionEvent.m_Users.Length != 0 && genericCallSupervisionEvent.m_Users[0] != null && !string.IsNullOrEmpty(genericCallSupervisionEvent.m_Users[0].m_publicUserNumber);
            if (!string.IsNullOrEmpty(refConcernedUserGuid) && CEventAppPool2.supervisionAuthorizations.ContainsKey(refConcernedUserGuid) && CEventAppPool2.supervisionAuthorizations[refConcernedUserGuid].Count<string>() > 0)
            {
                if (genericCallSupervisionEvent.m_currentState == EConnectionState.IC_D || genericCallSupervisionEvent.m_currentState == EConnectionState.IC_CS || (genericCallSupervisionEvent.m_currentState == EConnectionState.IC_DA && hasPublicUserNumber))
                {
                    DateTime resolveStart = DateTime.Now;
                    // Only recipients listed as authorized for the reference take part. With no
                    // overlap, only the not-found line is logged.
                    IEnumerable<string> authorizedUsers = tUsers.Intersect(CEventAppPool2.supervisionAuthorizations[refConcernedUserGuid].ToArray<string>());
                    if (authorizedUsers != null && authorizedUsers.Count<string>() > 0)
                    {
                        bool isSameUser = refConcernedUserGuid == tOriginalUserGuid;
                        // When the reference is the same as the first argument, the message's own
                        // UserGuid is the supervised user. Otherwise the first argument is.
                        string supervisedGuid = isSameUser ? tCEventMessage.UserGuid : tOriginalUserGuid;


                        if (!string.IsNullOrEmpty(supervisedGuid))
                        {
                            bool domainAllowed = true;
                            if (!isSameUser)
                            {
                                // The domain check only runs when the two guids differ, and its
                                // result is cached per supervised guid.
                                if (CEventAppPool2.domainCheckCache.ContainsKey(supervisedGuid))
                                {
                                    domainAllowed = CEventAppPool2.domainCheckCache[supervisedGuid];
                                }
                                else
                                {
                                    DateTime domainCheckStart = DateTime.Now;
                                    string domainName = "";
                                    IIntercomGroup iIntercomGroup = CContext.Database.Queryable<CIntercomGroup>().FirstOrDefault(m => m.Guid == supervisedGuid);
                                    if (iIntercomGroup != null)
                                    {
                                        domainName = Telvirex.TWS.Server.TWS_EventServer.Helpers.GetParameterCache<string>.Instance.Get("DomainMonit.DomainName", "", iIntercomGroup.DomainGuid, "_SYSTEM_");
                                        // The domain is allowed when no domain name is configured,
                                        // or when the group name equals it ignoring case. If no
                                        // group has the guid, the value stays true and true is
                                        // cached.
                                        domainAllowed = (string.IsNullOrEmpty(domainName) || iIntercomGroup.Name.ToLower() == domainName.ToLower());
                                    }
                                    CEventAppPool2.domainCheckCache[supervisedGuid] = domainAllowed;
                                    TimeSpan domainCheckTime = DateTime.Now - domainCheckStart;
                                    CLogger.Info("Check Domain" + (isSameUser ? " FOR " : " FOR CONCERNED USER ") + "RS" + this.DescribeSupervision(tOriginalUserGuid, genericCallSupervisionEvent) + ", Ended At [{0} Ms]", new object[]
                                    {
                                        domainCheckTime.TotalMilliseconds,
                                        domainName
                                    });
                                }
                            }
                            if (domainAllowed)
                            {
                                if (authorizedUsers != null && authorizedUsers.Count<string>() > 0)
                                {
                                    CLogger.Info("Check Authorizations For " + authorizedUsers.Count<string>() + " CONCERNED USERS [" + supervisedGuid + "]" + this.DescribeSupervision(tOriginalUserGuid, genericCallSupervisionEvent) + " (SESSION AUTORISEE = " + (genericCallSupervisionEvent.m_currentState != EConnectionState.IC_D || hasPublicUserNumber).ToString(), new object[0]);
                                    // The resolve id is recorded for every allowed case, including
                                    // IC_D without a public number, where nothing is queued.
                                    DateTime refCSResolveID = CallSupervisionResolver.Instance.AddCSResolveID(supervisedGuid, genericCallSupervisionEvent, false);
                                    if (genericCallSupervisionEvent.m_currentState != EConnectionState.IC_D || hasPublicUserNumber)
                                    {

                                        string[] tUsers2 = CallSupervisionSendToFilter.Instance.CanISendCallSupervisionEventTo(tCEventMessage.EventMessageGeneric, authorizedUsers.ToArray<string>(), false);
                                        if (tUsers2 != null && tUsers2.Length != 0)
                                        {
                                            CLogger.Info("       --> Remaining {0} AUTHORIZED USERS (Before/After Filter = {1}/{2}) FOR RS" + supervisedGuid + "]" + this.DescribeSupervision(tOriginalUserGuid, genericCallSupervisionEvent), new object[]
                                            {
                                                tUsers2.Count<string>(),
                                                authorizedUsers.Count<string>(),
                                                tUsers.Count<string>()
                                            });
                                            // Example: tUsers [A,B,C], authorized [A,B] and
                                            // filtered [A] give a removal set of [B], so tUsers
                                            // becomes [A,C]. Except also removes any duplicates
                                            // from tUsers.
                                            tUsers = tUsers.Except<string>(authorizedUsers.Except<string>(tUsers2)).ToArray<string>();

                                            // The resolver gets only the filtered users and sends
                                            // through SendEventsToConnected, so the PO user check
                                            // applies to those sends.
                                            CEventAppPool2.supervisionTasks.Enqueue(new Tuple<string, string, string[], CEventMessage, bool, CallMethodDelegate2, DateTime>(supervisedGuid, tOriginalUserGuid, tUsers2, tCEventMessage, bTracing, new CallMethodDelegate2(this.SendEventsToConnected), refCSResolveID), new Action<Tuple<string, string, string[], CEventMessage, bool, CallMethodDelegate2, DateTime>>(CallSupervisionResolver.Instance.ResolveCallSupervision2));
                                        }
                                        else
                                        {
                                            CLogger.Info("       ==> No Remaining AUTHORIZED USERS FOR RS" + supervisedGuid + "]" + this.DescribeSupervision(tOriginalUserGuid, genericCallSupervisionEvent), new object[0]);
                                        }
                                    }
                                }
                            }
                        }
                        TimeSpan resolveTime = DateTime.Now - resolveStart;
                        CLogger.Info("Check CallSupervisionResolver" + (isSameUser ? " FOR " : " FOR CONCERNED USER ") + "RS" + this.DescribeSupervision(tOriginalUserGuid, genericCallSupervisionEvent) + ", Ended At [{0} Ms]", new object[]
                        {
                            resolveTime.TotalMilliseconds
                        });
                        return;
                    }
                    CLogger.Info("But NOT FOUND IN CACHE list to be notified CGSupervisionEvent " + this.DescribeSupervision(tOriginalUserGuid, genericCallSupervisionEvent), new object[0]);
                    return;
                }
            }
            // Reached when the reference is empty, has no authorizations, or the state is not one
            // of those handled.
            CLogger.Info("But NO CONCERNED USERS for filter CGSupervisionEvent MAIL SUPERVISION SERVICE STATUS NOT ENABLED? " + this.DescribeSupervision(tOriginalUserGuid, genericCallSupervisionEvent), new object[0]);
        }


        /// <summary>
        /// Runs on a forwardTasks worker. A wrong argument type leaves recipients null, so nothing
        /// happens. Non-supervision events go to every recipient, except call events for a contact
        /// whose default SIP device is monitored elsewhere. Supervision events get a concerned
        /// reference and an original user, are filtered twice, may be resolved, and are then sent.
        /// </summary>
        private void ForwardEvent(object mustSendPresenceEvent)
        {
            CEventMessage tCEventMessage = null;
            string[] recipients = null;
            bool bTracing = false;
            DateTime queuedAt = DateTime.MinValue;
            if (mustSendPresenceEvent != null && mustSendPresenceEvent is Tuple<CEventMessage, string[], bool, DateTime>)
            {
                Tuple<CEventMessage, string[], bool, DateTime> tuple = (Tuple<CEventMessage, string[], bool, DateTime>)mustSendPresenceEvent;
                tCEventMessage = tuple.Item1;
                recipients = tuple.Item2;
                // OnSupMessage stores its non-string flag in this slot, so tracing is on for
                // non-string payloads.
                bTracing = tuple.Item3;
                queuedAt = tuple.Item4;
            }
            if (recipients != null)
            {
                if (tCEventMessage.EventType != "CGSupervisionEvent")
                {
                    bool mustSend = true;
                    if (tCEventMessage.EventType == "CGCallEvent" && tCEventMessage.EventMessageGeneric != null && tCEventMessage.EventMessageGeneric.genericCallEvent != null)
                    {
                        CContact iContact = CContext.Database.Queryable<CContact>().FirstOrDefault(m => m.Guid == tCEventMessage.EventMessageGeneric.userGuid);
                        // Only a contact whose default device is SIP can block the send.
                        if (iContact != null && iContact.DefaultDevice != null && iContact.DefaultDevice.Type == (int)EDeviceType.SIP)
                        {
                            bool isMonitoredSip = false;
                            if (iContact.DefaultDevice.IsOneNumber)
                            {
                                // A one-number device counts as monitored when the user's active
                                // profile has OutSet "PhoneNumber". Another device counts when its
                                // SIP configuration is monitored by the server.
                                isMonitoredSip = CContext.Controllers.User.GetActiveProfile(iContact.Guid)?.OutSet == "PhoneNumber";
                            }
                            else if (iContact.DefaultDevice.SipConfiguration.IsMonitoredByServer)
                            {
                                isMonitoredSip = true;
                            }
                            if (isMonitoredSip)
                            {
                                mustSend = false;
                            }
                        }
                    }
                    if (mustSend)
                    {
                        // With onlyConnexionTrue false, PO targets are not checked against their
                        // users here.
                        this.SendEvents("", recipients, tCEventMessage, bTracing, false);
                    }
                }
                else
                {
                    string refConcernedUserGuid = "";
                    string tOriginalUserGuid = "";
                    if (tCEventMessage.EventMessageGeneric != null && tCEventMessage.EventMessageGeneric.genericCallSupervisionEvent != null)
                    {
                        IIntercomGroup iIntercomGroup = null;
                        CGenericConnectionSupervision genericCallSupervisionEvent = tCEventMessage.EventMessageGeneric.genericCallSupervisionEvent;
                        if (!string.IsNullOrEmpty(tCEventMessage.ObjectGuid))
                        {
                            iIntercomGroup = CContext.Database.Queryable<CIntercomGroup>().FirstOrDefault(m => m.Guid == tCEventMessage.ObjectGuid);
                            // The reference is the intercom group when the object guid names one,
                            // and otherwise the message's user.
                            refConcernedUserGuid = ((iIntercomGroup != null) ? iIntercomGroup.Guid : tCEventMessage.UserGuid);
                            // When the event's object name is the device number itself, the
                            // message's user is the original user. Otherwise the device number is
                            // looked up as a phone number in the first supervised user's domain.
                            if (tCEventMessage.EventMessageGeneric.objectName == genericCallSupervisionEvent.m_deviceNumber)
                            {
                                tOriginalUserGuid = tCEventMessage.UserGuid;
                            }
                            else if (genericCallSupervisionEvent.m_Users != null && genericCallSupervisionEvent.m_Users.Length != 0 && genericCallSupervisionEvent.m_Users[0] != null)
                            {
                                CContact iContact = Telvirex.TWS.Server.TWS_EventServer.Helpers.GetByPhoneNumberCache.Instance.Get(genericCallSupervisionEvent.m_deviceNumber, genericCallSupervisionEvent.m_Users[0].DomainGuid);
                                if (iContact != null)
                                {
                                    tOriginalUserGuid = iContact.Guid;
                                }
                            }
                        }
                        CLogger.Debug("Concerned " + tOriginalUserGuid, new object[0]);
                        // The original user is appended once, so it is considered even if the
                        // recipient lookup left it out.
                        if (!string.IsNullOrEmpty(tOriginalUserGuid) && !recipients.Contains(tOriginalUserGuid))
                        {
                            List<string> recipientList = recipients.ToList<string>();
                            recipientList.Add(tOriginalUserGuid);
                            recipients = recipientList.ToArray();
                        }
                        if (!string.IsNullOrEmpty(refConcernedUserGuid) && CallSupervisionFilter.Instance.CanISendCallSupervisionEventTo(refConcernedUserGuid, tCEventMessage.EventMessageGeneric))
                        {
                            // The send-to filter can shrink the list or return null. Null or empty
                            // stops sending, but still reaches the timing log.
                            recipients = CallSupervisionSendToFilter.Instance.CanISendCallSupervisionEventTo(tCEventMessage.EventMessageGeneric, recipients, true);
                            if (recipients != null && recipients.Length != 0)
                            {
                                // Without a group, a reference that is just the message's user is
                                // replaced by the original user before resolving and sending.
                                if (!string.IsNullOrEmpty(tOriginalUserGuid) && iIntercomGroup == null && refConcernedUserGuid == tCEventMessage.UserGuid)
                                {
                                    refConcernedUserGuid = tOriginalUserGuid;
                                }
                                // ResolveSupervision may remove recipients through the ref
                                // parameter before SendEvents uses the list.
                                if (Helpers.CParameters.CheckCallSupervisionResolver)
                                {
                                    this.ResolveSupervision(refConcernedUserGuid, tCEventMessage, ref recipients, tOriginalUserGuid, bTracing);
                                }
                                this.SendEvents(refConcernedUserGuid, recipients, tCEventMessage, bTracing, false);
                            }
                        }
                    }
                }
                // Example: queued at 10:00:00:100 and finished at 10:00:00:350 logs Execute In
                // [250 Ms]. The "hh" format is a 12-hour clock.
                DateTime now = DateTime.Now;
                CLogger.Info(string.Concat(new string[]
                {
                    tCEventMessage.EventType,
                    " Forward to (",
                    (recipients?.Length ?? 0).ToString(),
                    ") in ",
                    queuedAt.ToString("hh:mm:ss:fff"),
                    " end at  ",
                    now.ToString("hh:mm:ss:fff"),
                    " Execute In [",
                    (now - queuedAt).TotalMilliseconds.ToString(),
                    " Ms]"
                }), new object[0]);
            }
        }

        /// <summary>
        /// Handles the supervision feed. Identity events are ignored. Script event types go to
        /// every script client. Calls and supervision events from the PJS service go to the SIP
        /// filters. Recipients are queued for ForwardEvent. Non-string payloads fan out to evtAll
        /// clients that pass both filters, then to peer servers, and generic events also go to the
        /// web socket manager on the thread pool.
        /// </summary>
        private void OnSupMessage(ISocketConnection tSocketConnection, CEventMessage tCEventMessage)
        {
            string text = string.Empty;
            string serviceName = tCEventMessage.ServiceName;
            bool messageIsNotString = tCEventMessage != null && tCEventMessage.EventMessageObject.GetType() != text.GetType();
            if (string.IsNullOrWhiteSpace(serviceName))
            {
                // Messages without a service name are attributed to the server that created the
                // connection.
                serviceName = tSocketConnection.Creator.Name;
            }
            if (!tCEventMessage.IsIdentityEvent)
            {

                string outMessage = "SendingClient :        [" + serviceName + "]   ClientIPPort [" + tSocketConnection.RemoteEndPoint.ToString() + "] [" + tSocketConnection.ConnectionId.ToString();
                if (CEventAppPool2.scriptConnections.Count > 0 && this.IsScriptEvent(tCEventMessage))
                {
                    lock (CEventAppPool2.scriptConnections)
                    {
                        foreach (ISocketConnection scriptConnection in CEventAppPool2.scriptConnections.Values)
                        {

                            try
                            {
                                CLogger.Info(outMessage + "   Forward to rcver [" + scriptConnection.RemoteEndPoint.ToString() + "] [" + tSocketConnection.ConnectionId, new object[0]);
                                scriptConnection.BeginSend(tCEventMessage.EventMessageObject);
                            }
                            catch (Exception ex)
                            {
                                CLogger.Info("Exception: ClientMessageEvent CEventAppPool2.scriptConnections Count > 0 = {0}", new object[]
                                {
                                    ex.Message
                                });
                            }
                        }
                    }
                }
                // Each matching message gets a fresh CTWSConnection around the sending socket. The
                // SIP filter queues then handle it separately from the routing below.
                if (serviceName == EToken.PJS_SVC.Name && tCEventMessage.ServerTypeDedicated == ESocketServerType.MulticastSocketsEvtServeur)
                {
                    if (tCEventMessage?.EventType == "CGCallEvent" && tCEventMessage.EventMessageGeneric != null && tCEventMessage.EventMessageGeneric.genericCallEvent != null)
                    {
                        CTWSConnection twsConnection = new CTWSConnection(new OnEventClientHandler(this.OnEvent), tSocketConnection, tCEventMessage.ServerTypeDedicated);
                        twsConnection.WhoIsIt(tCEventMessage);
                        CallSIPFilter.Instance.Enqueue(tCEventMessage, twsConnection);
                    }
                }
                if (serviceName == EToken.PJS_SVC.Name && tCEventMessage.ServerTypeDedicated == ESocketServerType.MulticastSocketsEvtServeur)
                {
                    if (tCEventMessage?.EventType == "CGSupervisionEvent" && tCEventMessage.EventMessageGeneric != null && tCEventMessage.EventMessageGeneric.genericCallSupervisionEvent != null)
                    {
                        CTWSConnection twsConnection = new CTWSConnection(new OnEventClientHandler(this.OnEvent), tSocketConnection, tCEventMessage.ServerTypeDedicated);
                        twsConnection.WhoIsIt(tCEventMessage);
                        CallSIPSupervisionFilter.Instance.Enqueue(tCEventMessage, twsConnection);
                    }
                }
                // IsPresence is true, so for call events the SIP-connected users are removed from
                // the recipients.
                string[] recipients = this.GetRecipients(tCEventMessage, true);
                CEventLog.LogEvent(recipients, tCEventMessage.EventType, tCEventMessage.EventMessageString);
                if (recipients != null && recipients.Length != 0)
                {
                    // Forwarding is queued and runs later on a worker, so the local fan-out below
                    // does not wait for database lookups in ForwardEvent.
                    CEventAppPool2.forwardTasks.Enqueue(new Tuple<CEventMessage, string[], bool, DateTime>(tCEventMessage, recipients, messageIsNotString, DateTime.Now), mustSendPresenceEvent => this.ForwardEvent(mustSendPresenceEvent));
                }
                // Shared across the loop. MatchesUserFilter fills it on the first connection that
                // has a non-empty user filter, so recipients are usually computed at most once per
                // message.
                string[] userFilterRecipients = null;
                lock (CEventAppPool2.evtAllConnections)
                {
                    foreach (ISocketConnection evtAllConnection in CEventAppPool2.evtAllConnections.Values)
                    {
                        int receiverIndex = 0;
                        // Both filters must pass. A connection with no filters receives every
                        // non-string message.
                        if (messageIsNotString && this.MatchesEventFilter(evtAllConnection.ConnectionId, tCEventMessage) && this.MatchesUserFilter(evtAllConnection.ConnectionId, tCEventMessage, ref userFilterRecipients))
                        {
                            try
                            {
                                CLogger.Info(outMessage + "   Forward to rcver [" + (receiverIndex++).ToString() + "]  ConcernedClientIPPort [" + evtAllConnection.RemoteEndPoint.ToString() + "] [" + tSocketConnection.ConnectionId, new object[0]);
                                // A failing send is logged, and the loop goes on to the next
                                // connection.
                                evtAllConnection.BeginSend(tCEventMessage.EventMessageObject);
                            }
                            catch (Exception ex)
                            {
                                CLogger.Info("Exception: ClientMessageEvent CEventAppPool2.evtAllConnections Count > 0 = {0}", new object[]
                                {
                                    ex.Message
                                });
                            }
                        }
                    }
                }
                if (tCEventMessage.EventMessageGeneric != null)
                {

                    // The generic part goes to the web socket manager on a pool thread, so this
                    // handler does not wait for it.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(CWsEventManager.OnEventDelegateMethod), tCEventMessage.EventMessageGeneric);
                }
                lock (CEventAppPool2.rmtAllConnections)
                {
                    foreach (ISocketConnection rmtAllConnection in CEventAppPool2.rmtAllConnections.Values)
                    {
                        int receiverIndex = 0;
                        // Peer servers get every non-string message, with no event or user filter.
                        if (messageIsNotString)
                        {
                            try
                            {
                                CLogger.Info(outMessage + "   Forward to rcver [" + (receiverIndex++).ToString() + "]  ConcernedClientIPPort [" + rmtAllConnection.RemoteEndPoint.ToString() + "] [" + tSocketConnection.ConnectionId, new object[0]);
                                rmtAllConnection.BeginSend(tCEventMessage.EventMessageObject);
                            }
                            catch (Exception ex2)
                            {
                                CLogger.Info("Exception: ClientMessageEvent CEventAppPool2.rmtAllConnections Count > 0 = {0}", new object[]
                                {
                                    ex2.Message
                                });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Relays a peer server's non-string messages to every local evtAll client, without event
        /// or user filters. They are not sent on to rmtAllConnections, so peer traffic is not
        /// passed back to other peers.
        /// </summary>
        private void OnRmtClientMessage(ISocketConnection tSocketConnection, CEventMessage tCEventMessage)
        {
            string text = string.Empty;
            bool messageIsNotString = tCEventMessage != null && tCEventMessage.EventMessageObject.GetType() != text.GetType();
            string outMessage = "SendingClient :        [SocketLocalServeurListenerSender/OnEventListened]   ClientIPPort [" + tSocketConnection.RemoteEndPoint.ToString() + "] [" + tSocketConnection.ConnectionId.ToString();
            lock (CEventAppPool2.evtAllConnections)
            {
                foreach (ISocketConnection evtAllConnection in CEventAppPool2.evtAllConnections.Values)
                {
                    int receiverIndex = 0;
                    if (messageIsNotString)
                    {
                        CLogger.Info(string.Concat(new string[]
                        {
                            outMessage,
                            "   Forwarding to <rmt> rcv [",
                            receiverIndex++.ToString(),
                            "]  ConcernedClientIPPort [",
                            evtAllConnection.RemoteEndPoint.ToString(),
                            "] [",
                            tSocketConnection.ConnectionId.ToString()
                        }), new object[0]);
                        evtAllConnection.BeginSend(tCEventMessage.EventMessageObject);
                    }
                }
            }
            this.GetRecipients(tCEventMessage, true);
        }

        /// <summary>
        /// Serves as the single callback for all socket services and locks the connection, so one
        /// connection's events are handled one at a time. Client and web socket events go to the
        /// connection manager. Connect and disconnect events for the other server types maintain
        /// the static tables, and received messages go to the matching handler. Exceptions are
        /// logged and not rethrown.
        /// </summary>
        private void OnEvent(ISocketConnection tSocketConnection, CEventMessage tCEventMessage)
        {
            lock (tSocketConnection)
            {
                try
                {
                    ESocketServerType serverType = tCEventMessage.ServerTypeDedicated;
                    ESocketEventActionType actionType = tCEventMessage.EventConnectionActionType;
                    if (serverType == ESocketServerType.SocketsEvtServeur || serverType == ESocketServerType.WebSocketsEvtServeur)
                    {
                        CTWSClientConnectionManager.ReceiveEvents(new OnEventClientHandler(this.OnEvent), tSocketConnection, tCEventMessage);
                    }
                    else if (serverType == ESocketServerType.MulticastSocketsEvtServeur && actionType == ESocketEventActionType.Connected)
                    {
                        CLogger.Info("Supervision client connected [" + tSocketConnection.RemoteEndPoint.ToString() + "] [" + tSocketConnection.ConnectionId.ToString(), new object[0]);
                    }
                    else if (serverType == ESocketServerType.SocketEvtAllRmtClientConnection && actionType == ESocketEventActionType.Connected)
                    {
                        if (tSocketConnection != null)
                        {
                            CLogger.Info("Remote event server connected [" + tSocketConnection.RemoteEndPoint.ToString() + "] [" + tSocketConnection.ConnectionId.ToString(), new object[0]);
                        }
                        else
                        {
                            CLogger.Info("Remote event server connected", new object[0]);
                        }
                    }
                    else if (serverType == ESocketServerType.SocketsEvtAllServeur && actionType == ESocketEventActionType.Connected)
                    {
                        if (tSocketConnection != null)
                        {
                            CLogger.Info("EvtAll client connected [" + tSocketConnection.RemoteEndPoint.ToString() + "] [" + tSocketConnection.ConnectionId.ToString(), new object[0]);
                        }
                        else
                        {
                            CLogger.Info("EvtAll client connected", new object[0]);
                        }
                        // A reconnect that reuses an id replaces the stored connection rather than
                        // adding a duplicate.
                        lock (CEventAppPool2.evtAllConnections)
                        {
                            if (tSocketConnection != null && !CEventAppPool2.evtAllConnections.ContainsKey(tSocketConnection.ConnectionId))
                            {
                                CEventAppPool2.evtAllConnections.Add(tSocketConnection.ConnectionId, tSocketConnection);
                            }
                            else
                            {
                                CEventAppPool2.evtAllConnections[tSocketConnection.ConnectionId] = tSocketConnection;
                            }
                        }
                    }
                    else if (serverType == ESocketServerType.SocketMessageOnlySvrAnyRmt && actionType == ESocketEventActionType.Connected)
                    {
                        if (tSocketConnection != null)
                        {
                            CLogger.Info("Remote EvtAll client connected [" + tSocketConnection.Creator.Name + "]   ClientIPPort [" + tSocketConnection.RemoteEndPoint.ToString() + "] [" + tSocketConnection.ConnectionId.ToString(), new object[0]);
                        }
                        else
                        {
                            CLogger.Info("Remote EvtAll client connected", new object[0]);
                        }
                        lock (CEventAppPool2.rmtAllConnections)
                        {
                            if (tSocketConnection != null && !CEventAppPool2.rmtAllConnections.ContainsKey(tSocketConnection.ConnectionId))
                            {
                                CEventAppPool2.rmtAllConnections.Add(tSocketConnection.ConnectionId, tSocketConnection);
                            }
                            else
                            {
                                CEventAppPool2.rmtAllConnections[tSocketConnection.ConnectionId] = tSocketConnection;
                            }
                        }
                    }
                    else if (serverType == ESocketServerType.SocketsEvtAllServeur && actionType == ESocketEventActionType.Received)
                    {
                        this.OnEvtAllMessage(tSocketConnection, tCEventMessage);
                    }
                    else if (serverType == ESocketServerType.MulticastSocketsEvtServeur && actionType == ESocketEventActionType.Received)
                    {
                        this.OnSupMessage(tSocketConnection, tCEventMessage);
                    }
                    else if (serverType == ESocketServerType.SocketEvtAllRmtClientConnection && actionType == ESocketEventActionType.Received)
                    {
                        this.OnRmtClientMessage(tSocketConnection, tCEventMessage);
                    }
                    else if (serverType == ESocketServerType.SocketsEvtAllServeur && actionType == ESocketEventActionType.Disconnected)
                    {
                        // On evtAll disconnect, the id is removed from all five tables, since the
                        // connection may have moved to the PO or script table and may have
                        // filters.
                        lock (CEventAppPool2.evtAllConnections)
                        {
                            if (CEventAppPool2.evtAllConnections.ContainsKey(tSocketConnection.ConnectionId))
                            {
                                CEventAppPool2.evtAllConnections.Remove(tSocketConnection.ConnectionId);
                            }
                        }
                        lock (CEventAppPool2.scriptConnections)
                        {
                            if (CEventAppPool2.scriptConnections.ContainsKey(tSocketConnection.ConnectionId))
                            {
                                CEventAppPool2.scriptConnections.Remove(tSocketConnection.ConnectionId);
                            }
                        }
                        lock (CEventAppPool2.poConnections)
                        {
                            if (CEventAppPool2.poConnections.ContainsKey(tSocketConnection.ConnectionId))
                            {
                                CEventAppPool2.poConnections.Remove(tSocketConnection.ConnectionId);
                            }
                        }
                        lock (CEventAppPool2.connectionUserFilters)
                        {
                            if (CEventAppPool2.connectionUserFilters.ContainsKey(tSocketConnection.ConnectionId))
                            {
                                CEventAppPool2.connectionUserFilters.Remove(tSocketConnection.ConnectionId);
                            }
                        }
                        lock (CEventAppPool2.connectionEventFilters)
                        {
                            if (CEventAppPool2.connectionEventFilters.ContainsKey(tSocketConnection.ConnectionId))
                            {
                                CEventAppPool2.connectionEventFilters.Remove(tSocketConnection.ConnectionId);
                            }
                        }
                    }
                    else if (serverType == ESocketServerType.SocketMessageOnlySvrAnyRmt && actionType == ESocketEventActionType.Disconnected)
                    {
                        lock (CEventAppPool2.rmtAllConnections)
                        {
                            if (CEventAppPool2.rmtAllConnections.ContainsKey(tSocketConnection.ConnectionId))
                            {
                                CEventAppPool2.rmtAllConnections.Remove(tSocketConnection.ConnectionId);
                            }
                        }
                    }
                    else if (serverType == ESocketServerType.MulticastSocketsEvtServeur && actionType == ESocketEventActionType.Disconnected && CEventMessage.DicConnIdServiceNames.ContainsKey(CHelper.GetId(tSocketConnection)))
                    {
                        string serviceName = string.Empty;
                        CEventMessage.DicConnIdServiceNames.TryRemove(CHelper.GetId(tSocketConnection), out serviceName);
                    }
                }
                catch (Exception value)
                {
                    CLogger.Error(value, true);
                }
            }
        }


        #endregion

        #region private methods


        /// <summary>
        /// The MSR token maps to itself without a lookup. Other tokens resolve to the user's guid.
        /// Empty, unknown or failing lookups give an empty string.
        /// </summary>
        private string GetUserGuidByToken(string tUserToken)
        {
            try
            {
                if (!string.IsNullOrEmpty(tUserToken))
                {
                    if (tUserToken == EToken.MSR_TOKEN)
                    {
                        return EToken.MSR_TOKEN;
                    }
                    CContact user = CContext.Controllers.Tokens.GetUserByToken(tUserToken, true);
                    if (user != null)
                    {
                        return user.Guid;
                    }
                }
            }
            catch (Exception value)
            {
                CLogger.Error(value, true);
            }
            return string.Empty;
        }



        /// <summary>
        /// Only byte payloads can match, decoded with CDelimiter.MsgEncoding. The text between the
        /// class marker and the end marker must equal the expected type, for example "PO". When the
        /// markers are not found for class POConection, the method retries once with
        /// NonvPOConection and type "TWS", and that call does not recurse again.
        /// </summary>
        private bool IsConnectionMessage(object SocketAsyncEventArgsOrByte, string BeginAPPConnectionMessageClass = "POConection", string BeginAPPConnectionMessageType = "PO")
        {
            bool result = false;
            string messageText = string.Empty;
            if (SocketAsyncEventArgsOrByte is byte[])
            {
                string typeStart = "<Message Class=\"" + BeginAPPConnectionMessageClass + "\" Type=\"";
                string typeEnd = "\" Application=\"GAConnectorEvents\">" + BeginAPPConnectionMessageClass + "\" Type=\"";
                messageText = Encoding.GetEncoding(CDelimiter.MsgEncoding).GetString((byte[])SocketAsyncEventArgsOrByte, 0, ((byte[])SocketAsyncEventArgsOrByte).Length);
                if (messageText.IndexOf(typeStart) > 0 && messageText.IndexOf(typeEnd) > 0)
                {
                    result = (messageText.Substring(messageText.IndexOf(typeStart) + typeStart.Length, messageText.IndexOf(typeEnd) - (messageText.IndexOf(typeStart) + typeStart.Length)) == BeginAPPConnectionMessageType);
                }
                else if (BeginAPPConnectionMessageClass == "POConection")
                {
                    result = this.IsConnectionMessage(SocketAsyncEventArgsOrByte, "NonvPOConection", EApplication.TWS.ToString());
                }
            }
            return result;
        }

        /// <summary>
        /// Script clients receive only these four event types, and an exception yields false.
        /// </summary>
        private bool IsScriptEvent(CEventMessage tCEventMessage)
        {
            bool result = false;
            try
            {
                string eventType = tCEventMessage.EventType;
                if (eventType == "CGCallEvent" || eventType == "CGMessageVocaleReceivedEvent" || eventType == "CGMissedCallsEvent" || eventType == "CGPresenceEvent")
                {
                    result = true;
                }
            }
            catch (Exception value)
            {
                CLogger.Error(value, true);
            }
            return result;
        }

        /// <summary>
        /// These six event types are the only ones SendToPoConnections passes on.
        /// </summary>
        private bool IsPoEvent(CEventMessage tCEventMessage)
        {
            bool result = false;
            try
            {
                string eventType = tCEventMessage.EventType;
                if (eventType == "CGMissedCallsEvent" || eventType == "CGCallEvent" || eventType == "CGEtatEvent" || eventType == "CGSupervisionEvent" || eventType == "CGPresenceEvent" || eventType == "CGUserLintercomRulesEvent")
                {
                    result = true;
                }
            }
            catch (Exception value)
            {
                CLogger.Error(value, true);
            }
            return result;
        }

        /// <summary>
        /// True as soon as one PO connection passes MatchesUserFilter. A PO connection with no user
        /// filter counts, so any such connection makes this true. Null or empty users give false.
        /// </summary>
        private bool HasPoRecipient(ref string[] tUsers)
        {
            bool hasRecipient = false;
            Dictionary<long, ISocketConnection>.ValueCollection connections = CEventAppPool2.poConnections.Values;
            if (tUsers != null && tUsers.Length != 0)
            {
                foreach (ISocketConnection connection in connections)
                {
                    hasRecipient |= this.MatchesUserFilter(connection.ConnectionId, null, ref tUsers);
                    if (hasRecipient)
                    {
                        break;
                    }
                }
            }
            return hasRecipient;
        }

        /// <summary>
        /// A missing or empty filter lets everything through. Otherwise recipients are computed
        /// only if tUsers is null, and stored back through ref, and the result is true when they
        /// share a guid with the filter. Example: filter [A] and recipients [B,A] give true.
        /// Exceptions yield false.
        /// </summary>
        private bool MatchesUserFilter(long tConnectionId, CEventMessage tCEventMessage, ref string[] tUsers)
        {
            bool result = false;
            lock (CEventAppPool2.connectionUserFilters)
            {
                try
                {
                    if (!CEventAppPool2.connectionUserFilters.ContainsKey(tConnectionId))
                    {
                        result = true;
                    }
                    else if (CEventAppPool2.connectionUserFilters[tConnectionId] == null || CEventAppPool2.connectionUserFilters[tConnectionId].Count == 0)
                    {
                        result = true;
                    }
                    else
                    {
                        if (tUsers == null)
                        {
                            tUsers = this.GetRecipients(tCEventMessage, false);
                        }
                        if (tUsers != null && tUsers.Length != 0)
                        {
                            IEnumerable<string> commonUsers = tUsers.ToList<string>().Intersect(CEventAppPool2.connectionUserFilters[tConnectionId]);
                            if (commonUsers != null && commonUsers.Count<string>() > 0)
                            {
                                result = true;
                            }
                        }
                    }
                }
                catch (Exception value)
                {
                    CLogger.Error(value, true);
                }
            }
            return result;
        }

        /// <summary>
        /// Example: a filter ["CGCallEvent"] rejects CGPresenceEvent. A missing or empty filter
        /// accepts all types, and an exception yields false.
        /// </summary>
        private bool MatchesEventFilter(long tConnectionId, CEventMessage tCEventMessage)
        {
            bool result = false;
            lock (CEventAppPool2.connectionEventFilters)
            {
                try
                {
                    if (!CEventAppPool2.connectionEventFilters.ContainsKey(tConnectionId))
                    {
                        result = true;
                    }
                    else
                    {
                        result = (CEventAppPool2.connectionEventFilters[tConnectionId] == null || CEventAppPool2.connectionEventFilters[tConnectionId].Count == 0 || CEventAppPool2.connectionEventFilters[tConnectionId].Contains(tCEventMessage.EventType));
                    }
                }
                catch (Exception value)
                {
                    CLogger.Error(value, true);
                }
            }
            return result;
        }

        /// <summary>
        /// The checks run in order: a user equal to the MSR token, then an object "SYSTEM", then a
        /// lookup per event type when an object guid is set, then the user alone, then an empty
        /// array. Types without a case, CGMessageVocaleReceivedEvent, and rule events with
        /// UpdateAll give null. Exceptions are logged and give null.
        /// </summary>
        private string[] GetRecipients(CEventMessage tCEventMessage, bool IsPresence = true)
        {
            string[] result = null;
            try
            {
                if (tCEventMessage.UserGuid == EToken.MSR_TOKEN)
                {
                    result = new string[]
                    {
                        EToken.MSR_TOKEN
                    };
                }
                else if (tCEventMessage.ObjectGuid == "SYSTEM")
                {
                    result = new string[]
                    {
                        "SYSTEM"
                    };
                }
                else if (!string.IsNullOrEmpty(tCEventMessage.ObjectGuid))
                {
                    switch (tCEventMessage.EventType)
                    {
                        case "GenericEvent":
                        case "CCoEvent":
                            result = new string[]
                            {
                                tCEventMessage.UserGuid
                            };
                            break;
                        case "CGCallEvent":
                        case "CGMessageVocaleDeleteEvent":
                            // Call and voicemail-delete events go to users authorized on the
                            // object as MessageSonore.
                            result = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(tCEventMessage.ObjectGuid, EGuidType.MessageSonore, true);
                            break;
                        case "CGEtatEvent":
                            result = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(tCEventMessage.ObjectGuid, EGuidType.NumeroDeRoutage, true);
                            break;
                        case "CGSupervisionEvent":
                            // When local monitoring is on, the candidates are the union of
                            // MessageSonore and NumeroSupervise authorizations, with either list
                            // allowed to be null. The event then goes to all candidates if any PO
                            // connection passes the user filter, plus each candidate who has a
                            // presence connection and is authorized for the device.
                            if (CContext.Controllers.Parameters.GetValue<bool>("EnableMonitoringSessionLocally", true, tCEventMessage.UserGuid, "_SYSTEM_", false))
                            {
                                string[] supervisedNumberUsers = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(tCEventMessage.ObjectGuid, EGuidType.NumeroSupervise, true);
                                result = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(tCEventMessage.ObjectGuid, EGuidType.MessageSonore, true);
                                if (result == null)
                                {
                                    result = supervisedNumberUsers;
                                }
                                else if (supervisedNumberUsers != null)
                                {
                                    result = result.Union(supervisedNumberUsers).ToArray<string>();
                                }
                                if (result == null || result.Length == 0)
                                {
                                    break;
                                }
                                List<string> tListUserToBeNotified = new List<string>();
                                string[] poRecipients = result.ToArray<string>();
                                bool bOtherLOFlagForConnectionId = this.HasPoRecipient(ref poRecipients);
                                if (bOtherLOFlagForConnectionId && poRecipients != null && poRecipients.Length != 0)
                                {
                                    tListUserToBeNotified.AddRange(poRecipients);
                                }
                                // The flag is reused inside the lambda. Its earlier value from
                                // HasPoRecipient no longer matters once all PO recipients have
                                // been added.
                                result.ToList<string>().ForEach(u =>
                                {
                                    bOtherLOFlagForConnectionId = CTWSConnection.GetPresenceTracker().GetConnectionCount(u) > 0;
                                    if (bOtherLOFlagForConnectionId)
                                    {
                                        CGenericConnectionSupervision genericCallSupervisionEvent = tCEventMessage.EventMessageGeneric.genericCallSupervisionEvent;
                                        string domainGuid = (genericCallSupervisionEvent.m_Users != null && genericCallSupervisionEvent.m_Users.Length != 0 && genericCallSupervisionEvent.m_Users[0] != null) ? genericCallSupervisionEvent.m_Users[0].DomainGuid : "";
                                        bOtherLOFlagForConnectionId = Telvirex.TWS.Server.TWS_EventServer.Helpers.CallSupervisionAuthorization.Instance.IsAuthorized(domainGuid, u, genericCallSupervisionEvent.m_deviceNumber);
                                        if (bOtherLOFlagForConnectionId)
                                        {
                                            tListUserToBeNotified.Add(u);
                                        }
                                    }
                                });
                                // Distinct removes users added both as PO recipients and as
                                // connected authorized users.
                                result = tListUserToBeNotified.Distinct<string>().ToArray<string>();
                            }
                            else
                            {
                                result = new string[]
                                {
                                    tCEventMessage.UserGuid
                                };
                            }
                            break;
                        case "CGMissedCallsEvent":
                            result = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(tCEventMessage.ObjectGuid, EGuidType.MessageSonore, true);
                            break;
                        case "CGMessageVocaleReceivedEvent":
                            break;
                        case "CGPresenceEvent":
                            // A LOGON presence goes to monitored users when the public token
                            // filter parameter is on. Otherwise it goes to the object user alone,
                            // and UPDATEUSER always goes to the object user alone. Other presence
                            // types go to users watching the object.
                            if (tCEventMessage.EventMessageGeneric != null && tCEventMessage.EventMessageGeneric.genericPresenceEvent != null && tCEventMessage.EventMessageGeneric.genericPresenceEvent.Length != 0 && tCEventMessage.EventMessageGeneric.genericPresenceEvent[0] != null && tCEventMessage.EventMessageGeneric.genericPresenceEvent[0].PresenceType == EPresenceType.LOGON)
                            {
                                if (CContext.Controllers.Parameters.GetValue<bool>("TWS.PUBLIC_TOKENPresenceFilter", true, tCEventMessage.ObjectGuid, "_SYSTEM_", false))
                                {
                                    result = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(tCEventMessage.ObjectGuid, EGuidType.MonitoredUser, true);
                                }
                                else if (!string.IsNullOrEmpty(tCEventMessage.ObjectGuid))
                                {
                                    result = new string[]
                                    {
                                        tCEventMessage.ObjectGuid
                                    };
                                }
                            }
                            else if (tCEventMessage.EventMessageGeneric != null && tCEventMessage.EventMessageGeneric.genericPresenceEvent != null && tCEventMessage.EventMessageGeneric.genericPresenceEvent.Length != 0 && tCEventMessage.EventMessageGeneric.genericPresenceEvent[0] != null && tCEventMessage.EventMessageGeneric.genericPresenceEvent[0].PresenceType == EPresenceType.UPDATEUSER)
                            {
                                if (!string.IsNullOrEmpty(tCEventMessage.ObjectGuid))
                                {
                                    result = new string[]
                                    {
                                        tCEventMessage.ObjectGuid
                                    };
                                }
                            }
                            else if (!string.IsNullOrEmpty(tCEventMessage.ObjectGuid))
                            {
                                result = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(tCEventMessage.ObjectGuid, EGuidType.UtilisateurSurveille, true);
                            }
                            break;
                        case "CLintercomMessageEvent":
                            if (tCEventMessage.ObjectGuid == CContext.Controllers.Tokens.MOBILE_TOKEN && !string.IsNullOrEmpty(tCEventMessage.UserGuid))
                            {
                                // A trailing semicolon is appended, so user "abc" becomes "abc;".
                                result = new string[]
                                {
                                    tCEventMessage.UserGuid + ";"
                                };
                            }
                            break;
                        case "CGUserLintercomRulesEvent":
                            List<string> ruleRecipients = new List<string>();
                            ruleRecipients.Add(tCEventMessage.UserGuid);
                            // The event goes to its user plus connected supervisors in the user's
                            // domain group. With UpdateAll the result stays null.
                            if (tCEventMessage.EventMessageGeneric.genericRuleEvent != null && !tCEventMessage.EventMessageGeneric.genericRuleEvent.UpdateAll)
                            {
                                IEnumerable<CTWSConnection> connections = CTWSConnection.DicTWSConn.Values.Where(tc => tc.Type == EClientConnectionType.Supervisor);
                                if (connections != null && connections.Count<CTWSConnection>() > 0)
                                {
                                    foreach (CTWSConnection supervisorConnection in connections)
                                    {
                                        if (!ruleRecipients.Contains(supervisorConnection.User.Guid) && this.IsInDomainGroup(supervisorConnection.User.Guid, tCEventMessage.UserGuid))
                                        {
                                            ruleRecipients.Add(supervisorConnection.User.Guid);
                                        }
                                    }
                                }
                                result = ruleRecipients.ToArray();
                            }
                            break;
                    }
                }
                else if (!string.IsNullOrEmpty(tCEventMessage.UserGuid))
                {
                    result = new string[]
                    {
                        tCEventMessage.UserGuid
                    };
                }
                else
                {
                    result = new string[0];
                }
                // Example: result [A,B,C], SIP-connected users {A,C} and message user A give [B].
                // This applies only to call events whose own user is SIP-connected.
                if (IsPresence && result != null && result.Length != 0 && tCEventMessage.EventType == "CGCallEvent" && CTWSConnection.SipConnectedConnIds.Values.Contains(tCEventMessage.UserGuid))
                {
                    result = result.ToList().Except(CTWSConnection.SipConnectedConnIds.Values).ToArray();
                }
            }
            catch (Exception value)
            {
                CLogger.Error(value, true);
            }
            return result;
        }

        /// <summary>
        /// Returns null when no PO connection should get the event, [0] for all of them, or the ids
        /// of the matching ones. Call, state and missed-call events match connections whose user
        /// filter holds a recipient. Presence, supervision and rule events match connections whose
        /// filter users share the event's domain when domain-level logon is enabled, and otherwise
        /// go to all. Any other type also gives [0].
        /// </summary>
        private long[] GetTargetConnectionIds(CEventMessage tCEventMessage)
        {
            long[] connectionIds = null;
            List<long> connectionIdList = null;
            try
            {
                if (CEventAppPool2.poConnections.Count > 0)
                {
                    string eventType = tCEventMessage.EventType;
                    if (eventType == "CGCallEvent" || eventType == "CGEtatEvent" || eventType == "CGMissedCallsEvent")
                    {
                        string[] recipients = null;
                        // Missed-call events skip the authorization lookup and use the message's
                        // user.
                        if (!string.IsNullOrEmpty(tCEventMessage.ObjectGuid) && tCEventMessage.EventType != "CGMissedCallsEvent")
                        {
                            if (tCEventMessage.EventType == "CGCallEvent")
                            {
                                recipients = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(tCEventMessage.ObjectGuid, EGuidType.MessageSonore, true);
                            }
                            else if (tCEventMessage.EventType == "CGEtatEvent")
                            {
                                recipients = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(tCEventMessage.ObjectGuid, EGuidType.NumeroDeRoutage, true);
                            }
                        }
                        else if (!string.IsNullOrEmpty(tCEventMessage.UserGuid))
                        {
                            recipients = new string[]
                            {
                                tCEventMessage.UserGuid
                            };
                        }
                        else
                        {
                            recipients = new string[0];
                        }
                        if (recipients != null && recipients.Length != 0)
                        {
                            foreach (long connectionId in CEventAppPool2.PoConnectionsCopy().Select(c => c.ConnectionId))
                            {
                                // Example: recipients [A], connection 5 with filter [A] and
                                // connection 6 with filter [B] give [5].
                                if (!string.IsNullOrEmpty(recipients.FirstOrDefault<string>(u => CEventAppPool2.connectionUserFilters.ContainsKey(connectionId) && CEventAppPool2.connectionUserFilters[connectionId] != null && CEventAppPool2.connectionUserFilters[connectionId].Contains(u))))
                                {
                                    if (connectionIdList == null)
                                    {
                                        connectionIdList = new List<long>();
                                    }
                                    connectionIdList.Add(connectionId);
                                }
                            }
                        }
                        if (connectionIdList != null && connectionIdList.Count > 0)
                        {
                            connectionIds = connectionIdList.ToArray();
                        }
                        return connectionIds;
                    }
                }
                if (CEventAppPool2.poConnections.Count > 0)
                {
                    string eventType = tCEventMessage.EventType;
                    if (eventType == "CGPresenceEvent" || eventType == "CGSupervisionEvent" || eventType == "CGUserLintercomRulesEvent")
                    {
                        string userGuid = "";
                        string domainGuid = "";
                        if (CContext.Controllers.Parameters.GetValue<bool>("_TWS.LogonAtDomainLevelAuthorized", true, "", "InitConnection", false))
                        {
                            if (tCEventMessage.EventType == "CGPresenceEvent")
                            {
                                userGuid = tCEventMessage.ObjectGuid;
                            }
                            IIntercomGroup iIntercomGroup;
                            if (tCEventMessage.EventType == "CGSupervisionEvent" || tCEventMessage.EventType == "CGUserLintercomRulesEvent")
                            {
                                if (!string.IsNullOrEmpty(tCEventMessage.UserGuid))
                                {
                                    userGuid = tCEventMessage.UserGuid;
                                }
                                // Without a user, the domain comes from the intercom group named
                                // by the object guid.
                                if (string.IsNullOrEmpty(userGuid))
                                {
                                    iIntercomGroup = CContext.Database.Queryable<CIntercomGroup>().FirstOrDefault(m => m.Guid == tCEventMessage.ObjectGuid);
                                    if (iIntercomGroup != null)
                                    {
                                        domainGuid = iIntercomGroup.DomainGuid;
                                    }
                                }
                            }
                            if (string.IsNullOrEmpty(domainGuid) && !string.IsNullOrEmpty(userGuid))
                            {
                                CContact iContact = CContext.Database.Queryable<CContact>().FirstOrDefault(m => m.Guid == userGuid);
                                if (iContact != null)
                                {
                                    domainGuid = iContact.DomainGuid;
                                }
                            }
                            if (!string.IsNullOrEmpty(domainGuid))
                            {
                                foreach (long connectionId in CEventAppPool2.PoConnectionsCopy().Select(c => c.ConnectionId))
                                {
                                    if (CEventAppPool2.connectionUserFilters.ContainsKey(connectionId) && CEventAppPool2.connectionUserFilters[connectionId] != null)
                                    {
                                        foreach (string filterUserGuid in CEventAppPool2.connectionUserFilters[connectionId])
                                        {
                                            // Each filter user is looked up in the database, so
                                            // the cost grows with PO connections times filter
                                            // entries. A connection can be added once per matching
                                            // entry, and Remove takes away one occurrence.
                                            CContact filterContact = CContext.Database.Queryable<CContact>().FirstOrDefault(m => m.Guid == filterUserGuid);
                                            if (filterContact != null && domainGuid == filterContact.DomainGuid)
                                            {
                                                if (connectionIdList == null)
                                                {
                                                    connectionIdList = new List<long>();
                                                }
                                                connectionIdList.Add(connectionId);
                                                if (tCEventMessage.EventType == "CGUserLintercomRulesEvent" && !this.IsInDomainGroup(filterUserGuid, tCEventMessage.UserGuid))
                                                {
                                                    connectionIdList.Remove(connectionId);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Rules events with UpdateAll end with no list, so null is returned
                            // and no PO connection is targeted.
                            if (tCEventMessage.EventType == "CGUserLintercomRulesEvent" && tCEventMessage.EventMessageGeneric.genericRuleEvent != null && tCEventMessage.EventMessageGeneric.genericRuleEvent.UpdateAll)
                            {
                                connectionIdList = null;
                            }
                        }
                        else
                        {
                            // With domain-level logon disabled, these events go to every PO
                            // connection.
                            connectionIds = new long[]
                            {
                                0L
                            };
                        }
                        if (connectionIdList != null && connectionIdList.Count > 0)
                        {
                            connectionIds = connectionIdList.ToArray();
                        }
                        return connectionIds;
                    }
                }
                connectionIds = new long[]
                {
                    0L
                };
            }
            catch (Exception value2)
            {
                CLogger.Error(value2, true);
            }
            return connectionIds;
        }

        /// <summary>
        /// True when the rule's target user belongs to a group whose name equals the concerned
        /// user's DomainMonit.DomainName, ignoring case. An empty name, a user with no groups, or
        /// no such group gives false.
        /// </summary>
        private bool IsInDomainGroup(string tConcernedUserGuid, string tRuleTargetUser)
        {
            bool result = false;
            string tDomainGroup = CContext.Controllers.Parameters.GetValue<string>("DomainMonit.DomainName", "", tConcernedUserGuid, "_SYSTEM_", false);
            if (!string.IsNullOrEmpty(tDomainGroup))
            {
                string[] groupsGuidsByUser = CContext.Controllers.Admin.GetGroupsGuidsByUser(tRuleTargetUser);
                if (groupsGuidsByUser != null && groupsGuidsByUser.Length != 0)
                {
                    IEnumerable<CGroup> domainGroups = CContext.Database.Queryable<CGroup>().Where(m => m.Name.ToUpper() == tDomainGroup.ToUpper());
                    if (domainGroups != null && domainGroups.Count<CGroup>() > 0)
                    {
                        foreach (CGroup domainGroup in domainGroups)
                        {
                            if (groupsGuidsByUser.Contains(domainGroup.Guid))
                            {
                                result = true;
                                break;
                            }
                        }
                    }
                }
            }
            return result;
        }




        /// <summary>
        /// Example key: "SocketsEvtAllServeur/12". A repeated key overwrites the owner.
        /// </summary>
        private void SetConnectionOwner(long tConnectionId, string tUser, ESocketServerType tESocketServerType)
        {
            lock (CEventAppPool2.connectionOwners)
            {
                try
                {
                    string key = tESocketServerType.ToString() + "/" + tConnectionId.ToString();
                    if (CEventAppPool2.connectionOwners.ContainsKey(key))
                    {
                        CEventAppPool2.connectionOwners[key] = tUser;
                    }
                    else
                    {
                        CEventAppPool2.connectionOwners.Add(key, tUser);
                    }
                }
                catch (Exception value)
                {
                    CLogger.Error(value, true);
                }
            }
        }




        /// <summary>
        /// Appends only values not already present, keeping their order. Example: [A] plus [A,B]
        /// gives [A,B]. Null values still create an empty list, which the filters treat as
        /// unrestricted.
        /// </summary>
        private void AddFilterValues(Dictionary<long, List<string>> tDicConnectionIdEvent, long tConnectionId, string[] values)
        {
            lock (tDicConnectionIdEvent)
            {
                try
                {
                    if (!tDicConnectionIdEvent.ContainsKey(tConnectionId))
                    {
                        tDicConnectionIdEvent.Add(tConnectionId, null);
                    }
                    if (tDicConnectionIdEvent.ContainsKey(tConnectionId))
                    {
                        if (tDicConnectionIdEvent[tConnectionId] == null)
                        {
                            tDicConnectionIdEvent[tConnectionId] = new List<string>();
                        }
                        if (tDicConnectionIdEvent[tConnectionId] != null && values != null)
                        {
                            string[] array = values;
                            for (int i = 0; i < array.Length; i++)
                            {
                                string item = array[i];
                                if (!tDicConnectionIdEvent[tConnectionId].Contains(item))
                                {
                                    tDicConnectionIdEvent[tConnectionId].Add(item);
                                }
                            }
                        }
                    }
                }
                catch (Exception value)
                {
                    CLogger.Error(value, true);
                }
            }
        }

        /// <summary>
        /// Replaces the whole list. Null or empty values store an empty list, which removes the
        /// restriction. The new list is built before the lock is taken.
        /// </summary>
        private void SetFilterValues(Dictionary<long, List<string>> tDicConnectionIdEvent, long tConnectionId, string[] values)
        {
            List<string> filterValues = new List<string>();
            if (values != null && values.Length != 0)
            {
                filterValues = new List<string>(values);
            }
            lock (tDicConnectionIdEvent)
            {
                try
                {
                    if (!tDicConnectionIdEvent.ContainsKey(tConnectionId))
                    {
                        tDicConnectionIdEvent.Add(tConnectionId, filterValues);
                    }
                    else if (tDicConnectionIdEvent.ContainsKey(tConnectionId))
                    {
                        tDicConnectionIdEvent[tConnectionId] = filterValues;
                    }
                }
                catch (Exception value)
                {
                    CLogger.Error(value, true);
                }
            }
        }

        /// <summary>
        /// Does nothing for an unknown id. List.Remove takes out one occurrence per value. Removing
        /// the last value leaves an empty list, so the connection becomes unfiltered. Example: [A]
        /// minus [A] lets every user's events through.
        /// </summary>
        private void RemoveFilterValues(Dictionary<long, List<string>> tDicConnectionIdEvent, long tConnectionId, string[] values)
        {
            lock (tDicConnectionIdEvent)
            {
                try
                {
                    if (tDicConnectionIdEvent.ContainsKey(tConnectionId))
                    {
                        if (tDicConnectionIdEvent[tConnectionId] == null)
                        {
                            tDicConnectionIdEvent[tConnectionId] = new List<string>();
                        }
                        if (tDicConnectionIdEvent[tConnectionId] != null && values != null)
                        {
                            string[] array = values;
                            for (int i = 0; i < array.Length; i++)
                            {
                                string item = array[i];
                                if (tDicConnectionIdEvent[tConnectionId].Contains(item))
                                {
                                    tDicConnectionIdEvent[tConnectionId].Remove(item);
                                }
                            }
                        }
                    }
                }
                catch (Exception value)
                {
                    CLogger.Error(value, true);
                }
            }
        }






        #endregion
    }
}
