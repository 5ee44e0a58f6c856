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


    public class CEventAppPool2 : MarshalByRefObject
    {




        #region Variables


        static bool firstSetup = true; // setup of the framework -> debut

        static bool isRemoteSender = false;  // enable or not the another instance of the server forwarding received events to concerned users not connected to this one
        static bool isRemoteReceiver = false;


        static SocketServer evtServer;


        static SocketServer evtAllServer;
        static SocketServer evtRmtAllServer;

        static List<SocketClient> rmtClients = null;

        static SocketServer supServer;

        static SocketServer flashSecurityServer;



        static MulticastService evtService;

        static MulticastService evtSenderService;


        static MulticastService evtAllService;
        static MulticastService evtRmtAllService;


        static List<EventClientService> rmtClientServices = null;

        static MulticastService supService;

        static CWebSocketsServer webSocketsServer;


        static GreetingService flashSecurityService;

        static Dictionary<long, ISocketConnection> poConnections;
        static Dictionary<long, ISocketConnection> scriptConnections;
        static Dictionary<long, ISocketConnection> evtAllConnections;
        static Dictionary<long, ISocketConnection> rmtAllConnections;

        static Dictionary<string, string> connectionOwners;



        static Dictionary<long, List<string>> connectionUserFilters;
        static Dictionary<long, List<string>> connectionEventFilters;


        static Dictionary<string, bool> domainCheckCache;

        static List<System.Net.IPAddress> rmtAddresses;



        static CGenericEventSerializer serializer;
        static CSmartMultiTasks<Tuple<string, string, string[], CEventMessage, bool, CallMethodDelegate2, DateTime>> supervisionTasks = null;
        static CSmartMultiTasks<Tuple<CEventMessage, string[], bool, DateTime>> forwardTasks = null;


        private bool enableCookies; // Enable Server-side User Tracking Cookies
        private bool secureServer; // Start secure the websocket server

        private int clientTcpIdleTimeout;
        private int clientNetTimeout;
        private int clientBufferSize;
        private int clientPacketMaxSize;

        static Dictionary<string, string[]> supervisionAuthorizations;

        private object sendLock;





        #endregion

        #region Constructor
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
                if (Telvirex.TWS.Server.TWS_EventServer.CEventAppPool2.firstSetup)
                {
                    this.LoadRemoteAddresses();
                    this.enableCookies = CContext.Controllers.Parameters.GetValue<bool>("EvtServeur.EnableCookies", true, "", "_SYSTEM_", false);
                    this.secureServer = CContext.Controllers.Parameters.GetValue<bool>("EvtServeur.SecureServer", true, null, null, false);
                    CEventAppPorts.GetAllPorts();
                    this.clientTcpIdleTimeout = 60000;
                    this.clientTcpIdleTimeout = CContext.Controllers.Parameters.GetValue<int>("EvtServeur.ClientTCPIdleTimeout", this.clientTcpIdleTimeout, null, null, false);
                    if (this.clientTcpIdleTimeout <= 100)
                    {
                        this.clientTcpIdleTimeout = 60000;
                    }
                    this.clientNetTimeout = 120000;
                    this.clientNetTimeout = CContext.Controllers.Parameters.GetValue<int>("EvtServeur.ClientNETTimeout", this.clientNetTimeout, null, null, false) - 100;
                    if (this.clientNetTimeout <= 0)
                    {
                        this.clientNetTimeout = 119900;
                    }
                    this.clientBufferSize = CContext.Controllers.Parameters.GetValue<int>("EvtServeur.ClientBufferSize", this.clientBufferSize, null, null, false);
                    this.clientPacketMaxSize = CContext.Controllers.Parameters.GetValue<int>("EvtServeur.ClientPacketMaxSize", this.clientPacketMaxSize, null, null, false);
                    CallSupervisionSendToFilter.TIMERINTERVALL = (CallSupervisionFilter.TIMERINTERVALL = CContext.Controllers.Parameters.GetValue<int>("EvtServeur.ConcernedUserTimerIntervall", 2000, null, null, false));




                    CEventAppPool2.evtService = new MulticastService(new OnEventServerHandler(this.OnEvent), ESocketServerType.SocketsEvtServeur);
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
                    if (CEventAppPool2.isRemoteReceiver)
                    {
                        CEventAppPool2.rmtClientServices = new List<EventClientService>();
                        CEventAppPool2.rmtClients = new List<SocketClient>();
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
                    CEventAppPool2.serializer = new CGenericEventSerializer();
                    CEventAppPool2.scriptConnections = new Dictionary<long, ISocketConnection>();
                    CEventAppPool2.poConnections = new Dictionary<long, ISocketConnection>();
                    CEventAppPool2.evtAllConnections = new Dictionary<long, ISocketConnection>();
                    CEventAppPool2.rmtAllConnections = new Dictionary<long, ISocketConnection>();
                    CEventAppPool2.connectionOwners = new Dictionary<string, string>();
                    CEventAppPool2.connectionUserFilters = new Dictionary<long, List<string>>();
                    CEventAppPool2.connectionEventFilters = new Dictionary<long, List<string>>();
                    CEventAppPool2.domainCheckCache = new Dictionary<string, bool>();
                    CEventAppPool2.supervisionAuthorizations = CallSupervisionResolver.GetAuthorizationsForSupervisionInformation();
                    CallSupervisionAuthorization.Instance.FillForAll();
                    if (CEventAppPool2.supervisionTasks == null)
                    {
                        CEventAppPool2.supervisionTasks = new CSmartMultiTasks<Tuple<string, string, string[], CEventMessage, bool, CallMethodDelegate2, DateTime>>("");
                    }
                    if (CEventAppPool2.forwardTasks == null)
                    {
                        CEventAppPool2.forwardTasks = new CSmartMultiTasks<Tuple<CEventMessage, string[], bool, DateTime>>("");
                    }
                    CTWSConnectionCaller.FillQueueForwardConcernedUserStatusList("", null);


                    CEventAppPool2.firstSetup = false;
                    // setup of the framework -> end
                }
                else
                {
                    CLogger.Info("Framework: OnStart. Has already been called.", new object[0]);
                }
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(this.OnUnhandledException);
            }
            catch (Exception value)
            {
                CLogger.Error(value, true);
            }
        }

        private void OnUnhandledException(object o, UnhandledExceptionEventArgs e)
        {
            if (e.ExceptionObject != null)
            {
                CLogger.Error(e.ExceptionObject as Exception, true);
            }
        }

        private byte[] GetAuditBuffer()
        {
            MemoryStream memoryStream = new MemoryStream();
            memoryStream.Write(CDelimiter.AUDITBUFFER, 0, CDelimiter.AUDITBUFFER.Length);
            byte[] array = new byte[memoryStream.Position];
            Array.Copy(memoryStream.GetBuffer(), array, memoryStream.Position);
            return array;
        }



        private void LoadRemoteAddresses()
        {
            IPHostEntry iPHostEntry = null;
            try
            {
                string value = CContext.Controllers.Parameters.GetValue<string>("EvtServeur.List_TcpListenerAllRmt.IPAddress", "", null, null, false);
                if (!string.IsNullOrWhiteSpace(value))
                {
                    CEventAppPool2.rmtAddresses = new List<System.Net.IPAddress>();
                    string[] array = value.Split(';');
                    for (int i = 0; i < array.Length; i++)
                    {
                        IPAddress item = null;
                        if (!string.IsNullOrWhiteSpace(array[i]) && IPAddress.TryParse(array[i], out item) && item != null)
                        {
                            CEventAppPool2.rmtAddresses.Add(item);
                        }
                    }
                    if (CEventAppPool2.rmtAddresses.Count > 0)
                    {
                        iPHostEntry = Dns.GetHostEntry(Dns.GetHostName());
                        for (int j = CEventAppPool2.rmtAddresses.Count - 1; j >= 0; j--)
                        {
                            foreach (IPAddress iPAddress in iPHostEntry.AddressList)
                            {
                                CLogger.Info("Local IP {0} CanReceiveMessage Remote Address {1}", new object[]
                                {
                                    iPAddress.ToString(),
                                    CEventAppPool2.rmtAddresses[0].ToString()
                                });
                                if (iPAddress.AddressFamily.ToString() == ProtocolFamily.InterNetwork.ToString() && iPAddress.ToString().IndexOf("127.0.0.") != 0 && iPAddress.ToString() == CEventAppPool2.rmtAddresses[j].ToString())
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
                CEventAppPool2.isRemoteSender = false;
                CEventAppPool2.isRemoteReceiver = false;
            }
        }

        public void Start()
        {
            try
            {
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

        public void StartMulticastMode(string multicast, int port)
        {
            CEventAppPool2.supService.JoinGroup(multicast, port);
        }

        public void StartEvtServer()
        {
            try
            {
                IPAddress address = (ConfigurationManager.AppSettings.Get("191xzyHForIFOhc") == "1") ? IPAddress.Parse("127.0.0.1") : IPAddress.Any;
                CEventAppPool2.evtServer.AddListener("SocketsEvtServ", new IPEndPoint(address, CEventAppPorts.TcpListenerPort));
                CEventAppPool2.evtServer.AddListener("qaEvtServer", new IPEndPoint(address, CEventAppPorts.TcpListenerPortJSON));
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
                    int value = CContext.Controllers.Parameters.GetValue<int>("EvtServeur.List_TcpListenerAllRmt.Port", 9005, null, null, false);
                    if (CEventAppPool2.rmtClients != null && CEventAppPool2.rmtClients.Count == CEventAppPool2.rmtAddresses.Count)
                    {
                        for (int i = 0; i < CEventAppPool2.rmtClients.Count; i++)
                        {
                            CEventAppPool2.rmtClients[i].AddConnector("SocketEvtAllRmtClientConnection", new IPEndPoint(CEventAppPool2.rmtAddresses[i], value), EncryptType.NoEncryptionNoCompression, CompressionType.NoCompression, null, 65000, 30000);
                            CEventAppPool2.rmtClients[i].Start();
                            CLogger.Info("cTcpEvtSenderAllClient Connecting On [{0}] [{1}]", new object[]
                            {
                                CEventAppPool2.rmtAddresses[i].ToString(),
                                value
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

        public void Shutdown()
        {
            try
            {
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


        private void OnEvtAllMessage(ISocketConnection tSocketConnection, CEventMessage tCEventMessage)
        {
            string text = string.Empty;
            string text2 = string.Empty;
            string text3 = string.Empty;
            if (tCEventMessage != null && tCEventMessage.EventMessageObject.GetType() != text3.GetType())
            {
                text = CDelimiter.GetTokenGuid(tCEventMessage.EventMessageObject);
                if (string.IsNullOrEmpty(text) && tCEventMessage.EventMessageGeneric != null && tCEventMessage.EventMessageGeneric.eventType == "CLintercomMessageEvent")
                {
                    CGenericMessageEvent genericMessageEvent = tCEventMessage.EventMessageGeneric.genericMessageEvent;
                    if (genericMessageEvent.Application == "TWS" && genericMessageEvent.Class.IndexOf("Nonv") < 0)
                    {
                        string[] value = null;
                        if (!string.IsNullOrEmpty(genericMessageEvent.Message))
                        {
                            value = genericMessageEvent.Message.Split(new char[]
                            {
                                ';'
                            });
                        }
                        if (genericMessageEvent.Class == "PO")
                        {
                            this.AddFilterValues(CEventAppPool2.connectionUserFilters, tSocketConnection.ConnectionId, value);
                            return;
                        }
                        if (genericMessageEvent.Class == "ENGINE")
                        {
                            this.RemoveFilterValues(CEventAppPool2.connectionUserFilters, tSocketConnection.ConnectionId, value);
                            return;
                        }
                        if (genericMessageEvent.Class == "POConection")
                        {
                            this.SetFilterValues(CEventAppPool2.connectionUserFilters, tSocketConnection.ConnectionId, value);
                            return;
                        }
                    }
                    else if (genericMessageEvent.Application == "TWS" && genericMessageEvent.Class.IndexOf("Nonv") >= 0)
                    {
                        string[] value2 = null;
                        if (!string.IsNullOrEmpty(genericMessageEvent.Message))
                        {
                            value2 = genericMessageEvent.Message.Split(new char[]
                            {
                                ';'
                            });
                        }
                        if (genericMessageEvent.Class == "NonvPO")
                        {
                            this.AddFilterValues(CEventAppPool2.connectionEventFilters, tSocketConnection.ConnectionId, value2);
                            return;
                        }
                        if (genericMessageEvent.Class == "NonvENGINE")
                        {
                            this.RemoveFilterValues(CEventAppPool2.connectionEventFilters, tSocketConnection.ConnectionId, value2);
                            return;
                        }
                        if (genericMessageEvent.Class == "NonvPOConection")
                        {
                            this.SetFilterValues(CEventAppPool2.connectionEventFilters, tSocketConnection.ConnectionId, value2);
                            return;
                        }
                    }
                }
                else
                {
                    if (text == EToken.SCR_TOKEN)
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
                    if (!string.IsNullOrEmpty(text) && this.IsConnectionMessage(tCEventMessage.EventMessageObject, "POConection", "PO"))
                    {
                        text2 = this.GetUserGuidByToken(text);
                        if (!string.IsNullOrEmpty(text2) && tSocketConnection != null)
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
                            this.AddFilterValues(CEventAppPool2.connectionUserFilters, tSocketConnection.ConnectionId, new string[]
                            {
                                text2
                            });
                            if (!string.IsNullOrEmpty(text) || !string.IsNullOrEmpty(text2))
                            {
                                CLogger.Info("ClientPO Usr = [" + tSocketConnection.RemoteEndPoint.ToString() + "] Token Value: [***] get PO for device [" + text2 + "] [" + tSocketConnection.ConnectionId.ToString(), new object[0]);
                            }
                            else
                            {
                                CLogger.Info("ClientPO Usr = [" + tSocketConnection.RemoteEndPoint.ToString() + "] [" + tSocketConnection.ConnectionId.ToString(), new object[0]);
                            }
                        }
                        CGenericMessageEvent genericMessageEvent2 = new CGenericMessageEvent("POConection", "InitConnection", tSocketConnection.RemoteEndPoint.Address.ToString());
                        CGenericEvent data = new CGenericEvent(text2, string.Empty, string.Empty, genericMessageEvent2);
                        tSocketConnection.Send(CEventAppPool2.serializer.serializeGenericEventFromObject(data));
                        CEventLog.LogEvent(false, text2, tCEventMessage.EventType, tCEventMessage.EventMessageString);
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

        private void SendToPoConnections(string tOriginalUserGuid, string[] tUsers, CEventMessage tCEventMessage, bool bTracing, bool onlyConnexionTrue = true)
        {
            try
            {
                bool flag = CEventAppPool2.poConnections.Count > 0;
                if (tUsers != null && tUsers.Length != 0 && flag && this.IsPoEvent(tCEventMessage))
                {
                    long[] array = this.GetTargetConnectionIds(tCEventMessage);
                    if (array != null && array.Length >= 0)
                    {
                            foreach (ISocketConnection connection in CEventAppPool2.PoConnectionsCopy())
                            {
                                if (array.Length == 1 && array[0] == 0L || array.FirstOrDefault<long>((long id) => id == connection.ConnectionId) > 0L)
                                {
                                    if (onlyConnexionTrue)
                                    {
                                        if (CEventAppPool2.connectionUserFilters[connection.ConnectionId] != null && CEventAppPool2.connectionUserFilters[connection.ConnectionId].Count > 0)
                                        {
                                            string text = CEventAppPool2.connectionUserFilters[connection.ConnectionId][0];
                                            if (tUsers.Any(g => !string.IsNullOrEmpty(g) && (g == "SYSTEM" || g == text)))
                                            {
                                                this.SendToPoConnection(tOriginalUserGuid, text, tCEventMessage, bTracing, connection);
                                            }
                                        }
                                    }
                                    else
                                    {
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

        private void SendToPoConnection(string tOriginalUserGuid, string text, CEventMessage tCEventMessage, bool bTracing, ISocketConnection connection)
        {
            if (connection != null)
            {
                lock (sendLock)
                { 
                    if (tCEventMessage.EventType != "CGSupervisionEvent")
                    {
                        connection.BeginSend(tCEventMessage.EventMessageObject);
                        CEventLog.LogEvent(false, text, tCEventMessage.EventType, tCEventMessage.EventMessageString);
                    }
                    else if (CallSupervisionFilter.Instance.CanISendCallSupervisionEventTo("PO" + connection.ConnectionId.ToString(), tCEventMessage.EventMessageGeneric) || (!string.IsNullOrEmpty(text) && (tCEventMessage.EventMessageGeneric.genericCallSupervisionEvent.m_currentState == EConnectionState.IC_DA || tCEventMessage.EventMessageGeneric.genericCallSupervisionEvent.m_currentState == EConnectionState.IC_CS)))
                    {
                        if (tCEventMessage.EventMessageGeneric != null)
                        {
                            CLogger.Info("Sending CGSupervisionEvent TO [" + connection.RemoteEndPoint.ToString() + "] [" + connection.ConnectionId.ToString() + "] FOR USER TO SUPERVISE [" + text + "]" + this.DescribeSupervision(tOriginalUserGuid, tCEventMessage.EventMessageGeneric.genericCallSupervisionEvent), new object[0]);
                        }
                        connection.BeginSend(tCEventMessage.EventMessageObject);
                        CEventLog.LogEvent(false, text, tCEventMessage.EventType, tCEventMessage.EventMessageString);
                    }
                    else
                    {
                        CLogger.Info("Unauthorized CGSupervisionEvent TO [" + connection.RemoteEndPoint.ToString() + "] [" + connection.ConnectionId.ToString() + "] FOR USER TO SUPERVISE [" + text + "]" + this.DescribeSupervision(tOriginalUserGuid, tCEventMessage.EventMessageGeneric.genericCallSupervisionEvent), new object[0]);
                    }
                }
            }
        }

        private void SendEvents(string tOriginalUserGuid, string[] tUsers, CEventMessage tCEventMessage, bool bTracing, bool onlyConnexionTrue)
        {
            CTWSClientConnectionManager.SendEvents(tOriginalUserGuid, tUsers, tCEventMessage, bTracing);
            this.SendToPoConnections(tOriginalUserGuid, tUsers, tCEventMessage, bTracing, onlyConnexionTrue);
        }

        private void SendEventsToConnected(string tOriginalUserGuid, string[] tUsers, CEventMessage tCEventMessage, bool bTracing)
        {
            this.SendEvents(tOriginalUserGuid, tUsers, tCEventMessage, bTracing, true);
        }




        private string DescribeSupervision(string tOriginalUserGuid, CGenericConnectionSupervision gcs)
        {
            string result = "";
            if (gcs != null)
            {
                string text = (gcs.m_Users != null && gcs.m_Users.Length > 0 && gcs.m_Users[0] != (CGenericUser)null && !string.IsNullOrEmpty(gcs.m_Users[0].m_publicUserNumber)) ? gcs.m_Users[0].m_publicUserNumber : "";
                text += ((gcs.m_Users != null && gcs.m_Users.Length > 0 && gcs.m_Users[0] != (CGenericUser)null && !string.IsNullOrEmpty(gcs.m_Users[0].Firstname)) ? ("|" + gcs.m_Users[0].Firstname) : "");
                text += ((gcs.m_Users != null && gcs.m_Users.Length > 0 && gcs.m_Users[0] != (CGenericUser)null && !string.IsNullOrEmpty(gcs.m_Users[0].Lastname)) ? ("|" + gcs.m_Users[0].Lastname) : "");
                result = tOriginalUserGuid + "||" + gcs.m_connectionId + "||" + gcs.m_currentState.ToString() + "||" + gcs.m_deviceNumber + "||" + text;
            }
            return result;
        }

        private void ResolveSupervision(string tOriginalUserGuid, CEventMessage tCEventMessage, ref string[] tUsers, string refConcernedUserGuid, bool bTracing)
        {
            CGenericConnectionSupervision genericCallSupervisionEvent = tCEventMessage.EventMessageGeneric.genericCallSupervisionEvent;
            bool flag = genericCallSupervisionEvent.m_Users != null && genericCallSupervisionEvent.m_Users.Length != 0 && genericCallSupervisionEvent.m_Users[0] != (CGenericUser)null && !string.IsNullOrEmpty(genericCallSupervisionEvent.m_Users[0].m_publicUserNumber);
            if (!string.IsNullOrEmpty(refConcernedUserGuid) && CEventAppPool2.supervisionAuthorizations.ContainsKey(refConcernedUserGuid) && CEventAppPool2.supervisionAuthorizations[refConcernedUserGuid].Count<string>() > 0)
            {
                if (genericCallSupervisionEvent.m_currentState == EConnectionState.IC_D || genericCallSupervisionEvent.m_currentState == EConnectionState.IC_CS || (genericCallSupervisionEvent.m_currentState == EConnectionState.IC_DA && flag))
                {
                    DateTime now = DateTime.Now;
                    IEnumerable<string> enumerable = tUsers.Intersect(CEventAppPool2.supervisionAuthorizations[refConcernedUserGuid].ToArray<string>());
                    if (enumerable != null && enumerable.Count<string>() > 0)
                    {
                        bool isSameUser = refConcernedUserGuid == tOriginalUserGuid;
                        string text = isSameUser ? tCEventMessage.UserGuid : tOriginalUserGuid;


                        if (!string.IsNullOrEmpty(text))
                        {
                            bool flag3 = true;
                            if (!isSameUser)
                            {
                                if (CEventAppPool2.domainCheckCache.ContainsKey(text))
                                {
                                    flag3 = CEventAppPool2.domainCheckCache[text];
                                }
                                else
                                {
                                    DateTime now2 = DateTime.Now;
                                    string text2 = "";
                                    IIntercomGroup iIntercomGroup = CContext.Database.Queryable<CIntercomGroup>().FirstOrDefault(m => m.Guid == text);
                                    if (iIntercomGroup != null)
                                    {
                                        text2 = Telvirex.TWS.Server.TWS_EventServer.Helpers.GetParameterCache<string>.Instance.Get("DomainMonit.DomainName", "", iIntercomGroup.DomainGuid, "_SYSTEM_");
                                        flag3 = (string.IsNullOrEmpty(text2) || iIntercomGroup.Name.ToLower() == text2.ToLower());
                                    }
                                    CEventAppPool2.domainCheckCache[text] = flag3;
                                    TimeSpan timeSpan = DateTime.Now - now2;
                                    CLogger.Info("Check Domain" + (isSameUser ? " FOR " : " FOR CONCERNED USER ") + "RS" + this.DescribeSupervision(tOriginalUserGuid, genericCallSupervisionEvent) + ", Ended At [{0} Ms]", new object[]
                                    {
                                        timeSpan.TotalMilliseconds,
                                        text2
                                    });
                                }
                            }
                            if (flag3)
                            {
                                IEnumerable<string> enumerable2 = enumerable;
                                if (enumerable2 != null && enumerable2.Count<string>() > 0)
                                {
                                    CLogger.Info("Check Authorizations For " + enumerable2.Count<string>() + " CONCERNED USERS [" + text + "]" + this.DescribeSupervision(tOriginalUserGuid, genericCallSupervisionEvent) + " (SESSION AUTORISEE = " + (genericCallSupervisionEvent.m_currentState != EConnectionState.IC_D || flag).ToString(), new object[0]);
                                    DateTime refCSResolveID = CallSupervisionResolver.Instance.AddCSResolveID(text, genericCallSupervisionEvent, false);
                                    if (genericCallSupervisionEvent.m_currentState != EConnectionState.IC_D || flag)
                                    {

                                        string[] tUsers2 = CallSupervisionSendToFilter.Instance.CanISendCallSupervisionEventTo(tCEventMessage.EventMessageGeneric, enumerable2.ToArray<string>(), false);
                                        if (tUsers2 != null && tUsers2.Length != 0)
                                        {
                                            CLogger.Info("       --> Remaining {0} AUTHORIZED USERS (Before/After Filter = {1}/{2}) FOR RS" + text + "]" + this.DescribeSupervision(tOriginalUserGuid, genericCallSupervisionEvent), new object[]
                                            {
                                                tUsers2.Count<string>(),
                                                enumerable2.Count<string>(),
                                                tUsers.Count<string>()
                                            });
                                            tUsers = tUsers.Except<string>(enumerable2.Except<string>(tUsers2)).ToArray<string>();

                                            CEventAppPool2.supervisionTasks.Enqueue(new Tuple<string, string, string[], CEventMessage, bool, CallMethodDelegate2, DateTime>(text, tOriginalUserGuid, tUsers2, tCEventMessage, bTracing, new CallMethodDelegate2(this.SendEventsToConnected), refCSResolveID), new Action<Tuple<string, string, string[], CEventMessage, bool, CallMethodDelegate2, DateTime>>(CallSupervisionResolver.Instance.ResolveCallSupervision2));
                                        }
                                        else
                                        {
                                            CLogger.Info("       ==> No Remaining AUTHORIZED USERS FOR RS" + text + "]" + this.DescribeSupervision(tOriginalUserGuid, genericCallSupervisionEvent), new object[0]);
                                        }
                                    }
                                }
                            }
                        }
                        TimeSpan timeSpan2 = DateTime.Now - now;
                        CLogger.Info("Check CallSupervisionResolver" + (isSameUser ? " FOR " : " FOR CONCERNED USER ") + "RS" + this.DescribeSupervision(tOriginalUserGuid, genericCallSupervisionEvent) + ", Ended At [{0} Ms]", new object[]
                        {
                            timeSpan2.TotalMilliseconds
                        });
                        return;
                    }
                    CLogger.Info("But NOT FOUND IN CACHE list to be notified CGSupervisionEvent " + this.DescribeSupervision(tOriginalUserGuid, genericCallSupervisionEvent), new object[0]);
                    return;
                }
            }
            CLogger.Info("But NO CONCERNED USERS for filter CGSupervisionEvent MAIL SUPERVISION SERVICE STATUS NOT ENABLED? " + this.DescribeSupervision(tOriginalUserGuid, genericCallSupervisionEvent), new object[0]);
        }


        private void ForwardEvent(object mustSendPresenceEvent)
        {
            CEventMessage tCEventMessage = null;
            string[] array = null;
            bool flag = false;
            DateTime t = DateTime.MinValue;
            if (mustSendPresenceEvent != null && mustSendPresenceEvent is Tuple<CEventMessage, string[], bool, DateTime>)
            {
                Tuple<CEventMessage, string[], bool, DateTime> tuple = (Tuple<CEventMessage, string[], bool, DateTime>)mustSendPresenceEvent;
                tCEventMessage = tuple.Item1;
                array = tuple.Item2;
                flag = tuple.Item3;
                t = tuple.Item4;
            }
            if (array != null)
            {
                if (tCEventMessage.EventType != "CGSupervisionEvent")
                {
                    bool flag2 = true;
                    if (tCEventMessage.EventType == "CGCallEvent" && tCEventMessage.EventMessageGeneric != null && tCEventMessage.EventMessageGeneric.genericCallEvent != null)
                    {
                        CContact iContact = CContext.Database.Queryable<CContact>().FirstOrDefault(m => m.Guid == tCEventMessage.EventMessageGeneric.userGuid);
                        if (iContact != null && iContact.DefaultDevice != null && iContact.DefaultDevice.Type == (int)EDeviceType.SIP)
                        {
                            bool flag3 = false;
                            if (iContact.DefaultDevice.IsOneNumber)
                            {
                                flag3 = CContext.Controllers.User.GetActiveProfile(iContact.Guid)?.OutSet == "PhoneNumber";
                            }
                            else if (iContact.DefaultDevice.SipConfiguration.IsMonitoredByServer)
                            {
                                flag3 = true;
                            }
                            if (flag3)
                            {
                                flag2 = false;
                            }
                        }
                    }
                    if (flag2)
                    {
                        this.SendEvents("", array, tCEventMessage, flag, false);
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
                            refConcernedUserGuid = ((iIntercomGroup != null) ? iIntercomGroup.Guid : tCEventMessage.UserGuid);
                            if (tCEventMessage.EventMessageGeneric.objectName == genericCallSupervisionEvent.m_deviceNumber)
                            {
                                tOriginalUserGuid = tCEventMessage.UserGuid;
                            }
                            else if (genericCallSupervisionEvent.m_Users != null && genericCallSupervisionEvent.m_Users.Length != 0 && genericCallSupervisionEvent.m_Users[0] != (CGenericUser)null)
                            {
                                CContact iContact = Telvirex.TWS.Server.TWS_EventServer.Helpers.GetByPhoneNumberCache.Instance.Get(genericCallSupervisionEvent.m_deviceNumber, genericCallSupervisionEvent.m_Users[0].DomainGuid);
                                if (iContact != null)
                                {
                                    tOriginalUserGuid = iContact.Guid;
                                }
                            }
                        }
                        CLogger.Debug("Concerned " + tOriginalUserGuid, new object[0]);
                        if (!string.IsNullOrEmpty(tOriginalUserGuid) && !array.Contains(tOriginalUserGuid))
                        {
                            List<string> list = array.ToList<string>();
                            list.Add(tOriginalUserGuid);
                            array = list.ToArray();
                        }
                        if (!string.IsNullOrEmpty(refConcernedUserGuid) && CallSupervisionFilter.Instance.CanISendCallSupervisionEventTo(refConcernedUserGuid, tCEventMessage.EventMessageGeneric))
                        {
                            array = CallSupervisionSendToFilter.Instance.CanISendCallSupervisionEventTo(tCEventMessage.EventMessageGeneric, array, true);
                            if (array != null && array.Length != 0)
                            {
                                if (!string.IsNullOrEmpty(tOriginalUserGuid) && iIntercomGroup == null && refConcernedUserGuid == tCEventMessage.UserGuid)
                                {
                                    refConcernedUserGuid = tOriginalUserGuid;
                                }
                                if (Helpers.CParameters.CheckCallSupervisionResolver)
                                {
                                    this.ResolveSupervision(refConcernedUserGuid, tCEventMessage, ref array, tOriginalUserGuid, flag);
                                }
                                this.SendEvents(refConcernedUserGuid, array, tCEventMessage, flag, false);
                            }
                        }
                    }
                }
                DateTime now = DateTime.Now;
                CLogger.Info(string.Concat(new string[]
                {
                    tCEventMessage.EventType,
                    " Forward to (",
                    (array?.Length ?? 0).ToString(),
                    ") in ",
                    t.ToString("hh:mm:ss:fff"),
                    " end at  ",
                    now.ToString("hh:mm:ss:fff"),
                    " Execute In [",
                    (now - t).TotalMilliseconds.ToString(),
                    " Ms]"
                }), new object[0]);
            }
        }

        private void OnSupMessage(ISocketConnection tSocketConnection, CEventMessage tCEventMessage)
        {
            string text = string.Empty;
            string text2 = tCEventMessage.ServiceName;
            bool flag = tCEventMessage != null && tCEventMessage.EventMessageObject.GetType() != text.GetType();
            if (string.IsNullOrWhiteSpace(text2))
            {
                text2 = tSocketConnection.Creator.Name;
            }
            if (!tCEventMessage.IsIdentityEvent)
            {

                string outMessage = "SendingClient :        [" + text2 + "]   ClientIPPort [" + tSocketConnection.RemoteEndPoint.ToString() + "] [" + tSocketConnection.ConnectionId.ToString();
                if (CEventAppPool2.scriptConnections.Count > 0 && this.IsScriptEvent(tCEventMessage))
                {
                    lock (CEventAppPool2.scriptConnections)
                    {
                        foreach (ISocketConnection current in CEventAppPool2.scriptConnections.Values)
                        {

                            try
                            {
                                CLogger.Info(outMessage + "   Forward to rcver [" + current.RemoteEndPoint.ToString() + "] [" + tSocketConnection.ConnectionId, new object[0]);
                                current.BeginSend(tCEventMessage.EventMessageObject);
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
                if (text2 == EToken.PJS_SVC.Name && tCEventMessage.ServerTypeDedicated == ESocketServerType.MulticastSocketsEvtServeur)
                {
                    if (tCEventMessage?.EventType == "CGCallEvent" && tCEventMessage.EventMessageGeneric != null && tCEventMessage.EventMessageGeneric.genericCallEvent != null)
                    {
                        CTWSConnection cTWSConnection7 = new CTWSConnection(new OnEventClientHandler(this.OnEvent), tSocketConnection, tCEventMessage.ServerTypeDedicated);
                        cTWSConnection7.WhoIsIt(tCEventMessage);
                        CallSIPFilter.Instance.Enqueue(tCEventMessage, cTWSConnection7);
                    }
                }
                if (text2 == EToken.PJS_SVC.Name && tCEventMessage.ServerTypeDedicated == ESocketServerType.MulticastSocketsEvtServeur)
                {
                    if (tCEventMessage?.EventType == "CGSupervisionEvent" && tCEventMessage.EventMessageGeneric != null && tCEventMessage.EventMessageGeneric.genericCallSupervisionEvent != null)
                    {
                        CTWSConnection cTWSConnection7 = new CTWSConnection(new OnEventClientHandler(this.OnEvent), tSocketConnection, tCEventMessage.ServerTypeDedicated);
                        cTWSConnection7.WhoIsIt(tCEventMessage);
                        CallSIPSupervisionFilter.Instance.Enqueue(tCEventMessage, cTWSConnection7);
                    }
                }
                string[] array = this.GetRecipients(tCEventMessage, true);
                CEventLog.LogEvent(array, tCEventMessage.EventType, tCEventMessage.EventMessageString);
                if (array != null && array.Length != 0)
                {
                    CEventAppPool2.forwardTasks.Enqueue(new Tuple<CEventMessage, string[], bool, DateTime>(tCEventMessage, array, flag, DateTime.Now), mustSendPresenceEvent => this.ForwardEvent(mustSendPresenceEvent));
                }
                string[] array2 = null;
                lock (CEventAppPool2.evtAllConnections)
                {
                    foreach (ISocketConnection current2 in CEventAppPool2.evtAllConnections.Values)
                    {
                        int num = 0;
                        if (flag && this.MatchesEventFilter(current2.ConnectionId, tCEventMessage) && this.MatchesUserFilter(current2.ConnectionId, tCEventMessage, ref array2))
                        {
                            try
                            {
                                CLogger.Info(outMessage + "   Forward to rcver [" + (num++).ToString() + "]  ConcernedClientIPPort [" + current2.RemoteEndPoint.ToString() + "] [" + tSocketConnection.ConnectionId, new object[0]);
                                current2.BeginSend(tCEventMessage.EventMessageObject);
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

                    ThreadPool.QueueUserWorkItem(new WaitCallback(CWsEventManager.OnEventDelegateMethod), tCEventMessage.EventMessageGeneric);
                }
                lock (CEventAppPool2.rmtAllConnections)
                {
                    foreach (ISocketConnection current3 in CEventAppPool2.rmtAllConnections.Values)
                    {
                        int num2 = 0;
                        if (flag)
                        {
                            try
                            {
                                CLogger.Info(outMessage + "   Forward to rcver [" + (num2++).ToString() + "]  ConcernedClientIPPort [" + current3.RemoteEndPoint.ToString() + "] [" + tSocketConnection.ConnectionId, new object[0]);
                                current3.BeginSend(tCEventMessage.EventMessageObject);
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

        private void OnRmtClientMessage(ISocketConnection tSocketConnection, CEventMessage tCEventMessage)
        {
            string text = string.Empty;
            bool flag = tCEventMessage != null && tCEventMessage.EventMessageObject.GetType() != text.GetType();
            string text2 = "SendingClient :        [SocketLocalServeurListenerSender/OnEventListened]   ClientIPPort [" + tSocketConnection.RemoteEndPoint.ToString() + "] [" + tSocketConnection.ConnectionId.ToString();
            lock (CEventAppPool2.evtAllConnections)
            {
                foreach (ISocketConnection current in CEventAppPool2.evtAllConnections.Values)
                {
                    int num = 0;
                    if (flag)
                    {
                        CLogger.Info(string.Concat(new string[]
                        {
                            text2,
                            "   Forwarding to <rmt> rcv [",
                            num++.ToString(),
                            "]  ConcernedClientIPPort [",
                            current.RemoteEndPoint.ToString(),
                            "] [",
                            tSocketConnection.ConnectionId.ToString()
                        }), new object[0]);
                        current.BeginSend(tCEventMessage.EventMessageObject);
                    }
                }
            }
            this.GetRecipients(tCEventMessage, true);
        }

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



        private bool IsConnectionMessage(object SocketAsyncEventArgsOrByte, string BeginAPPConnectionMessageClass = "POConection", string BeginAPPConnectionMessageType = "PO")
        {
            bool result = false;
            string text = string.Empty;
            if (SocketAsyncEventArgsOrByte is byte[])
            {
                string value = "<Message Class=\"" + BeginAPPConnectionMessageClass + "\" Type=\"";
                string value2 = "\" Application=\"GAConnectorEvents\">" + BeginAPPConnectionMessageClass + "\" Type=\"";
                text = Encoding.GetEncoding(CDelimiter.MsgEncoding).GetString((byte[])SocketAsyncEventArgsOrByte, 0, ((byte[])SocketAsyncEventArgsOrByte).Length);
                if (text.IndexOf(value) > 0 && text.IndexOf(value2) > 0)
                {
                    result = (text.Substring(text.IndexOf(value) + value.Length, text.IndexOf(value2) - (text.IndexOf(value) + value.Length)) == BeginAPPConnectionMessageType);
                }
                else if (BeginAPPConnectionMessageClass == "POConection")
                {
                    result = this.IsConnectionMessage(SocketAsyncEventArgsOrByte, "NonvPOConection", EApplication.TWS.ToString());
                }
            }
            return result;
        }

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

        private bool HasPoRecipient(ref string[] tUsers)
        {
            bool flag = false;
            Dictionary<long, ISocketConnection>.ValueCollection values = CEventAppPool2.poConnections.Values;
            if (tUsers != null && tUsers.Length != 0)
            {
                foreach (ISocketConnection current in values)
                {
                    flag |= this.MatchesUserFilter(current.ConnectionId, null, ref tUsers);
                    if (flag)
                    {
                        break;
                    }
                }
            }
            return flag;
        }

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
                            IEnumerable<string> enumerable = tUsers.ToList<string>().Intersect(CEventAppPool2.connectionUserFilters[tConnectionId]);
                            if (enumerable != null && enumerable.Count<string>() > 0)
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
                            result = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(tCEventMessage.ObjectGuid, EGuidType.MessageSonore, true);
                            break;
                        case "CGEtatEvent":
                            result = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(tCEventMessage.ObjectGuid, EGuidType.NumeroDeRoutage, true);
                            break;
                        case "CGSupervisionEvent":
                            if (CContext.Controllers.Parameters.GetValue<bool>("EnableMonitoringSessionLocally", true, tCEventMessage.UserGuid, "_SYSTEM_", false))
                            {
                                string[] array = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(tCEventMessage.ObjectGuid, EGuidType.NumeroSupervise, true);
                                result = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(tCEventMessage.ObjectGuid, EGuidType.MessageSonore, true);
                                if (result == null)
                                {
                                    result = array;
                                }
                                else if (array != null)
                                {
                                    result = result.Union(array).ToArray<string>();
                                }
                                if (result == null || result.Length == 0)
                                {
                                    break;
                                }
                                List<string> tListUserToBeNotified = new List<string>();
                                string[] array2 = result.ToArray<string>();
                                bool bOtherLOFlagForConnectionId = this.HasPoRecipient(ref array2);
                                if (bOtherLOFlagForConnectionId && array2 != null && array2.Length != 0)
                                {
                                    tListUserToBeNotified.AddRange(array2);
                                }
                                result.ToList<string>().ForEach(u =>
                                {
                                    bOtherLOFlagForConnectionId = CTWSConnection.GetPresenceTracker().GetConnectionCount(u) > 0;
                                    if (bOtherLOFlagForConnectionId)
                                    {
                                        CGenericConnectionSupervision genericCallSupervisionEvent = tCEventMessage.EventMessageGeneric.genericCallSupervisionEvent;
                                        string domainGuid = (genericCallSupervisionEvent.m_Users != null && genericCallSupervisionEvent.m_Users.Length != 0 && genericCallSupervisionEvent.m_Users[0] != (CGenericUser)null) ? genericCallSupervisionEvent.m_Users[0].DomainGuid : "";
                                        bOtherLOFlagForConnectionId = Telvirex.TWS.Server.TWS_EventServer.Helpers.CallSupervisionAuthorization.Instance.IsAuthorized(domainGuid, u, genericCallSupervisionEvent.m_deviceNumber);
                                        if (bOtherLOFlagForConnectionId)
                                        {
                                            tListUserToBeNotified.Add(u);
                                        }
                                    }
                                });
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
                                result = new string[]
                                {
                                    tCEventMessage.UserGuid + ";"
                                };
                            }
                            break;
                        case "CGUserLintercomRulesEvent":
                            List<string> list = new List<string>();
                            list.Add(tCEventMessage.UserGuid);
                            if (tCEventMessage.EventMessageGeneric.genericRuleEvent != null && !tCEventMessage.EventMessageGeneric.genericRuleEvent.UpdateAll)
                            {
                                IEnumerable<CTWSConnection> connections = CTWSConnection.DicTWSConn.Values.Where(tc => tc.Type == EClientConnectionType.Supervisor);
                                if (connections != null && connections.Count<CTWSConnection>() > 0)
                                {
                                    foreach (CTWSConnection current in connections)
                                    {
                                        if (!list.Contains(current.User.Guid) && this.IsInDomainGroup(current.User.Guid, tCEventMessage.UserGuid))
                                        {
                                            list.Add(current.User.Guid);
                                        }
                                    }
                                }
                                result = list.ToArray();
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

        private long[] GetTargetConnectionIds(CEventMessage tCEventMessage)
        {
            long[] array = null;
            List<long> list = null;
            try
            {
                if (CEventAppPool2.poConnections.Count > 0)
                {
                    string eventType = tCEventMessage.EventType;
                    if (eventType == "CGCallEvent" || eventType == "CGEtatEvent" || eventType == "CGMissedCallsEvent")
                    {
                        string[] array2 = null;
                        if (!string.IsNullOrEmpty(tCEventMessage.ObjectGuid) && tCEventMessage.EventType != "CGMissedCallsEvent")
                        {
                            if (tCEventMessage.EventType == "CGCallEvent")
                            {
                                array2 = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(tCEventMessage.ObjectGuid, EGuidType.MessageSonore, true);
                            }
                            else if (tCEventMessage.EventType == "CGEtatEvent")
                            {
                                array2 = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(tCEventMessage.ObjectGuid, EGuidType.NumeroDeRoutage, true);
                            }
                        }
                        else if (!string.IsNullOrEmpty(tCEventMessage.UserGuid))
                        {
                            array2 = new string[]
                            {
                                tCEventMessage.UserGuid
                            };
                        }
                        else
                        {
                            array2 = new string[0];
                        }
                        if (array2 != null && array2.Length != 0)
                        {
                            foreach (long current in CEventAppPool2.PoConnectionsCopy().Select(c => c.ConnectionId))
                            {
                                if (!string.IsNullOrEmpty(array2.FirstOrDefault<string>(u => CEventAppPool2.connectionUserFilters.ContainsKey(current) && CEventAppPool2.connectionUserFilters[current] != null && CEventAppPool2.connectionUserFilters[current].Contains(u))))
                                {
                                    if (list == null)
                                    {
                                        list = new List<long>();
                                    }
                                    list.Add(current);
                                }
                            }
                        }
                        if (list != null && list.Count > 0)
                        {
                            array = list.ToArray();
                        }
                        return array;
                    }
                }
                if (CEventAppPool2.poConnections.Count > 0)
                {
                    string eventType3 = tCEventMessage.EventType;
                    if (eventType3 == "CGPresenceEvent" || eventType3 == "CGSupervisionEvent" || eventType3 == "CGUserLintercomRulesEvent")
                    {
                        string value = "";
                        string domainGuid = "";
                        if (CContext.Controllers.Parameters.GetValue<bool>("_TWS.LogonAtDomainLevelAuthorized", true, "", "InitConnection", false))
                        {
                            if (tCEventMessage.EventType == "CGPresenceEvent")
                            {
                                value = tCEventMessage.ObjectGuid;
                            }
                            IIntercomGroup iIntercomGroup;
                            if (tCEventMessage.EventType == "CGSupervisionEvent" || tCEventMessage.EventType == "CGUserLintercomRulesEvent")
                            {
                                if (!string.IsNullOrEmpty(tCEventMessage.UserGuid))
                                {
                                    value = tCEventMessage.UserGuid;
                                }
                                if (string.IsNullOrEmpty(value))
                                {
                                    iIntercomGroup = CContext.Database.Queryable<CIntercomGroup>().FirstOrDefault(m => m.Guid == tCEventMessage.ObjectGuid);
                                    if (iIntercomGroup != null)
                                    {
                                        domainGuid = iIntercomGroup.DomainGuid;
                                    }
                                }
                            }
                            if (string.IsNullOrEmpty(domainGuid) && !string.IsNullOrEmpty(value))
                            {
                                CContact iContact = CContext.Database.Queryable<CContact>().FirstOrDefault(m => m.Guid == value);
                                if (iContact != null)
                                {
                                    domainGuid = iContact.DomainGuid;
                                }
                            }
                            if (!string.IsNullOrEmpty(domainGuid))
                            {
                                foreach (long current2 in CEventAppPool2.PoConnectionsCopy().Select(c => c.ConnectionId))
                                {
                                    if (CEventAppPool2.connectionUserFilters.ContainsKey(current2) && CEventAppPool2.connectionUserFilters[current2] != null)
                                    {
                                        foreach (string current3 in CEventAppPool2.connectionUserFilters[current2])
                                        {
                                            CContact iContact2 = CContext.Database.Queryable<CContact>().FirstOrDefault(m => m.Guid == current3);
                                            if (iContact2 != null && domainGuid == iContact2.DomainGuid)
                                            {
                                                if (list == null)
                                                {
                                                    list = new List<long>();
                                                }
                                                list.Add(current2);
                                                if (tCEventMessage.EventType == "CGUserLintercomRulesEvent" && !this.IsInDomainGroup(current3, tCEventMessage.UserGuid))
                                                {
                                                    list.Remove(current2);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            if (tCEventMessage.EventType == "CGUserLintercomRulesEvent" && tCEventMessage.EventMessageGeneric.genericRuleEvent != null && tCEventMessage.EventMessageGeneric.genericRuleEvent.UpdateAll)
                            {
                                list = null;
                            }
                        }
                        else
                        {
                            array = new long[]
                            {
                                0L
                            };
                        }
                        if (list != null && list.Count > 0)
                        {
                            array = list.ToArray();
                        }
                        return array;
                    }
                }
                array = new long[]
                {
                    0L
                };
            }
            catch (Exception value2)
            {
                CLogger.Error(value2, true);
            }
            return array;
        }

        private bool IsInDomainGroup(string tConcernedUserGuid, string tRuleTargetUser)
        {
            bool result = false;
            string tDomainGroup = CContext.Controllers.Parameters.GetValue<string>("DomainMonit.DomainName", "", tConcernedUserGuid, "_SYSTEM_", false);
            if (!string.IsNullOrEmpty(tDomainGroup))
            {
                string[] groupsGuidsByUser = CContext.Controllers.Admin.GetGroupsGuidsByUser(tRuleTargetUser);
                if (groupsGuidsByUser != null && groupsGuidsByUser.Length != 0)
                {
                    IEnumerable<CGroup> enumerable = CContext.Database.Queryable<CGroup>().Where(m => m.Name.ToUpper() == tDomainGroup.ToUpper());
                    if (enumerable != null && enumerable.Count<CGroup>() > 0)
                    {
                        foreach (CGroup current in enumerable)
                        {
                            if (groupsGuidsByUser.Contains(current.Guid))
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

        private void SetFilterValues(Dictionary<long, List<string>> tDicConnectionIdEvent, long tConnectionId, string[] values)
        {
            List<string> list = new List<string>();
            if (values != null && values.Length != 0)
            {
                list = new List<string>(values);
            }
            lock (tDicConnectionIdEvent)
            {
                try
                {
                    if (!tDicConnectionIdEvent.ContainsKey(tConnectionId))
                    {
                        tDicConnectionIdEvent.Add(tConnectionId, list);
                    }
                    else if (tDicConnectionIdEvent.ContainsKey(tConnectionId))
                    {
                        tDicConnectionIdEvent[tConnectionId] = list;
                    }
                }
                catch (Exception value)
                {
                    CLogger.Error(value, true);
                }
            }
        }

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
