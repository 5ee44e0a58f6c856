/*
 * Base PBX-link provider: it turns a CPbxLink into a target endpoint, opens the transport that
 * fits the PBX type, keeps a count of monitored devices, and exposes virtual send, receive and
 * login hooks that return 0 or do nothing here. Start and Restart run Connect on a background
 * thread and Join it, so they block until Connect returns. Connect either dials TCP with retries,
 * listens for incoming TCP clients, binds a UDP port, or only starts a Login thread. After a TCP
 * connect it calls Login, waits on m_connectedEvent, then starts a thread on ReceivePdu. Stop
 * aborts these threads, closes the sockets and stops the listener.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.IO;

using TWS_Logger;
using Telvirex.TWS.GenericClass;
using DorsaLix;
using RaldaNo;
using TWS_Context;

namespace Telvirex.TWS.Server
{
    /// <summary>
    /// Summary description for CGenericProvider.
    /// </summary>
    public class CGenericProvider : IGenericProvider
    {
        /// <summary>
        /// The socket in use: either the outbound TCP socket or the UDP client's socket.
        /// m_Connected reads it for most PBX types, and Stop shuts it down and sets it to null.
        /// </summary>
        protected Socket s;
        protected TcpClient tcpClient;
        protected UdpClient udpClient;
        /// <summary>
        /// Created only for the incoming-client PBX type. The accept thread blocks on it, and Stop
        /// stops it, which makes the pending AcceptSocket throw and ends that thread's loop.
        /// </summary>
        public TcpListener tcpUaCSTAListener;
        protected Thread thAcceptUaCSTA;
        protected IPAddress host;
        /// <summary>
        /// Target that Connect dials. The constructor and updateProperties rebuild it from host and
        /// the link port.
        /// </summary>
        IPEndPoint		m_endPoint;
        public IPEndPoint endPoint
        {
            get { return m_endPoint; }
            set { m_endPoint = value; }
        }
        // Envoi de Pdu
        protected byte[] m_PduOut;
        // Lecture du socket
        protected Thread oThRead;
        /// <summary>
        /// Thread that runs Connect. Start and Restart Join it, and Stop aborts it and then joins
        /// it for up to 5 s.
        /// </summary>
        protected Thread oThReadStart;
        /// <summary>
        /// The stream wraps the fixed 2048-byte m_PduOut, so it cannot grow, and a write past 2048
        /// bytes throws instead of reallocating.
        /// </summary>
        protected MemoryStream m_msOut;
        protected BinaryWriter m_bwOut;

        // Handler liste d'événements publics
        public event ProviderEventHandler ProviderEvent;
        public int m_DeconnexionNumber;
        /// <summary>
        /// The value m_Connected reports for one PBX type, in place of a socket state. Nothing in
        /// this class assigns it.
        /// </summary>
        public bool m_ConnectedStateForOtherPBX;

        //--------------------------------------
        private EProviderStatus m_providerStatus;
        //--------------------------------------
        public event RestartEvent m_RestartEvent;
        //--------------------------------------
        public event DisconnectedEvent m_DisconnectedEvent;
        //-------------------------------------------------
        private string m_providerId;
        private string m_sipDomainValue;
        public string m_szId;
        public string m_szDomain;
        /// <summary>
        /// Copied from the link capacity. A value of -1 makes Start, Restart and Stop return before
        /// doing any work.
        /// </summary>
        private int m_maxDeviceCount;
        //-------------------------------------------------
        public bool m_Connected
        {
            // Four listener-style PBX types always report true, and one reports
            // m_ConnectedStateForOtherPBX. Every other type reports the socket's Connected flag,
            // or false once s is null (for example after Stop).
            get
            {
                switch (m_pbxType)
                {
                    case EPbxType.IpControllerUaCSTA_SIP_NT:
                    case EPbxType.IpControllerUaCSTA_SNMP_NT:
                    case EPbxType.IpControllerUaCSTA_SIP_HTTP:
                    case EPbxType.IpControllerUaCSTA_SIP_TEMPOFON:

                        return true;

                    case EPbxType.AvayaESS:
                        return m_ConnectedStateForOtherPBX;

                    default:
                        return (s != null) ? s.Connected : false;
                }
            }
        }
        
        //--------------------------------------
        public EProviderStatus m_Status
        {
            get
            {
                return this.m_providerStatus;
            }
            set
            {
                this.m_providerStatus = value;
            }
        }
        //--------------------------------------
        public string m_Id
        {
            get
            {
                return this.m_providerId;
            }
            set
            {
                this.m_providerId = value;
            }
        }
        //--------------------------------------
        public String m_sipDomain
        {
            get
            {
                return this.m_sipDomainValue;
            }
            set
            {
                this.m_sipDomainValue = value;
            }
        }
        //--------------------------------------
        public int m_maxDevices
        {
            get
            {
                return this.m_maxDeviceCount;
            }
            set
            {
                this.m_maxDeviceCount = value;
            }
        }
        //--------------------------------------
        protected bool m_ResynchronizeNeeded = false;
        //--------------------------------------
        // Gestion de l'ACK CSTA
        private Hashtable m_csta_hashtable;
        /// <summary>
        /// Auto-reset event that Connect waits on after calling Login. The base Login sets it, so
        /// that wait returns at once; an override that never sets it leaves Connect, and so Start,
        /// blocked.
        /// </summary>
        private AutoResetEvent m_connectedEvent;
        //--------------------------------------

        public int m_curDevices
        {
            // Number of distinct devices added. AddDevice compares it with m_maxDevices.
            get
            {
                return m_csta_hashtable.Count;
            }
        }


        //-------------------------------------------------
        // ToS QoS en fonction du PBX Utilisé
        //-------------------------------------------------
        // TOS Value QoS
        int m_tos = 0;
        /// <summary>
        /// Connect applies this as the IP TypeOfService option only when it is greater than 0. The
        /// constructor resets it to 0, so no ToS is set until a caller assigns one before
        /// connecting.
        /// </summary>
        public int m_tosValue
        {
            get
            {
                return m_tos;
            }
            set
            {
                m_tos = value;
            }
        }

        //-------------------------------------------------
        // Type et protocole du PBX
        //-------------------------------------------------
        [NonSerialized]
        private EPbxType m_pbxTypeValue;
        [NonSerialized]
        private int m_pbxVersion;
        [NonSerialized]
        private EProtocol m_protocolType;
        [NonSerialized]
        private EProcoleSubType m_protocolSubType;
        [NonSerialized]
        public CPbxLink m_pbxLink;
        [NonSerialized]
        public CDomain m_domain;
        [NonSerialized]
        public int m_SendAudit;
        [NonSerialized]
        public int m_RecvAudit;
        [NonSerialized]
        public int m_AuditLost;
        [NonSerialized]
        public int remotePort;
        [NonSerialized]
        public string remoteIp;
        [NonSerialized]
        private int m_reconnectDelay;
        /// <summary>
        /// Delay in milliseconds, 60000 by default. Restart waits this long before reconnecting,
        /// and Connect sleeps this long between failed attempts.
        /// </summary>
        [NonSerialized]
        protected bool bBinaryPduTrace;
        [NonSerialized]
        protected FileStream writeBinaryFile;
        [NonSerialized]
        protected BinaryWriter writeBinaryTrace;
        public IPEndPoint localEndPoint;
        [NonSerialized]
        public Hashtable m_uaCSTAEndPoint;
        [NonSerialized]
        public bool m_httpDirectRoot;
        /// <summary>
        /// Guard that lets only one outbound-TCP connect loop run at a time; a Connect call made
        /// while it is set does nothing. The loop's exit, a thread abort and Stop all reset it.
        /// </summary>
        [NonSerialized]
        public bool m_connectingProcessOn;
        /// <summary>
        /// Manual-reset event that pairs BeginConnect with ConnectCallback. Connect resets it
        /// before each attempt and waits, and the callback sets it.
        /// </summary>
        [NonSerialized]
        public ManualResetEvent m_connectionAllDone;
        /// <summary>
        /// Shutdown forwards to this restarter for every PBX type except one, and only when it is
        /// not null.
        /// </summary>
        [NonSerialized]
        public CRestartProvider m_restarter;

        public EPbxType m_pbxType
        {
            get { return m_pbxTypeValue; }
            set { m_pbxTypeValue = value; }
        }

        public int m_PbxVersion
        {
            get { return m_pbxVersion; }
            set { m_pbxVersion = value; }
        }

        public EProtocol m_ProtocolType
        {
            get { return m_protocolType; }
            set { m_protocolType = value; }
        }

        public EProcoleSubType m_ProtocolSubType
        {
            get { return m_protocolSubType; }
            set { m_protocolSubType = value; }
        }

        //-------------------------------------------------
        // Constructeur
        //-------------------------------------------------
        public CGenericProvider(String id, CPbxLink pbxLink, CDomain domain)
        {
            // Outgoing PDU buffer with a fixed 2048-byte capacity, shared through m_msOut and
            // m_bwOut.
            m_PduOut = new Byte[2048];
            m_reconnectDelay = 60000;
            m_connectionAllDone = new ManualResetEvent(false);
            try
            {
                m_pbxLink = pbxLink;
                ClTrace.WriteLine("[{0}] Domain [{0}] ", domain.Name);
                m_domain = domain;
                bBinaryPduTrace = CContext.Controllers.Parameters.GetValue<bool>(domain.Name + "-setTraceCstaPdu", false, null, null);
                if (m_pbxLink.PbxType == EPbxType.AvayaTSAPI)
                {
                    remoteIp = pbxLink.Ip;
                    remotePort = pbxLink.Port;
                    pbxLink.Ip = "127.0.0.1";
                    if (System.Configuration.ConfigurationManager.AppSettings["CallerIP"] != null)
                        pbxLink.Ip = System.Configuration.ConfigurationManager.AppSettings["CallerIP"];
                    pbxLink.Port = 2555;
                    if(System.Configuration.ConfigurationManager.AppSettings["CallerPort"] != null)
                        pbxLink.Port = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["CallerPort"]);
                }


                // Same redirection as above, using its own app-setting keys and default port 2556.
                if (m_pbxLink.PbxType == EPbxType.Myrinet)
                {
                    remoteIp = pbxLink.Ip;
                    remotePort = pbxLink.Port;
                    pbxLink.Ip = "127.0.0.1";
                    if (System.Configuration.ConfigurationManager.AppSettings["MyrinetIP"] != null)
                        pbxLink.Ip = System.Configuration.ConfigurationManager.AppSettings["MyrinetIP"];
                    pbxLink.Port = 2556;
                    if (System.Configuration.ConfigurationManager.AppSettings["MyrinetPort"] != null)
                        pbxLink.Port = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["MyrinetPort"]);
                }


                // Same redirection as above, using its own app-setting keys and default port 2557.
                if (m_pbxLink.PbxType == EPbxType.AlcatelOXESIP)
                {
                    remoteIp = pbxLink.Ip;
                    remotePort = pbxLink.Port;
                    pbxLink.Ip = "127.0.0.1";
                    if (System.Configuration.ConfigurationManager.AppSettings["AlcatelOXESIP_IP"] != null)
                        pbxLink.Ip = System.Configuration.ConfigurationManager.AppSettings["AlcatelOXESIP_IP"];
                    pbxLink.Port = 2557;
                    if (System.Configuration.ConfigurationManager.AppSettings["AlcatelOXESIP_PORT"] != null)
                        pbxLink.Port = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["AlcatelOXESIP_PORT"]);
                }

                // Only this type gets the endpoint table. The accept thread and Stop rely on it
                // being non-null for this type.
                if (m_pbxLink.PbxType == EPbxType.IpControllerUaCSTA_SIP_NT)
                {
                    m_uaCSTAEndPoint = new Hashtable();
                }

                if (m_pbxLink.PbxType == EPbxType.IpControllerUaCSTA_SIP_HTTP)
                {
                    // Domain-scoped boolean that defaults to false. It is only read and logged
                    // here.
                    m_httpDirectRoot = CContext.Controllers.Parameters.GetValue<bool>("httpDirectRoot", false, pbxLink.DomainGuid, "CGenericProvider");
                    CLogger.Info("DomainGuid {0} m_httpDirectRoot: {1}", pbxLink.DomainGuid, m_httpDirectRoot);
                }

                m_szId = domain.Name + "_" + pbxLink.Ip + "_" + pbxLink.Port.ToString();
                m_Id = pbxLink.Guid;
                m_szDomain = pbxLink.DomainGuid;
                m_maxDevices = pbxLink.Capacity;

                m_csta_hashtable = new Hashtable();

                ClTrace.WriteLine("[CgenericProvider] guid[{0}] prov_[{1}] capacity[{2}]", pbxLink.Guid, m_szId, m_maxDevices);

                // Overwritten with NONE at the end of the constructor, so a fully built provider
                // starts in NONE; Start or Restart later sets AVAILABLE and then ASSOCIATED.
                m_Status = EProviderStatus.AVAILABLE;
                try
                {
                    // A literal address is parsed directly. Anything else is resolved through DNS,
                    // taking the first IPv4 address or, failing that, the first address of any
                    // family. A DNS failure, or an empty result at ah[0], throws into the outer
                    // catch.
                    host = IPAddress.Parse(pbxLink.Ip);
                }
                catch (Exception)
                {
                    IPAddress[] ah = Dns.GetHostAddresses(pbxLink.Ip);
                    CLogger.Info("Fail to Parse host[" + pbxLink.Ip + "] ip -> count resolve [" + (ah != null ? ah.Length : 0) + "] and first: [" + (ah != null && ah.Length > 0 ? ah[0].ToString() : "") + "]");
                    host = Array.Find(ah, a => a.AddressFamily == AddressFamily.InterNetwork) ?? ah[0];
                }
                // ----------------------------------------------------
                m_endPoint = new IPEndPoint(host, pbxLink.Port);
                // Writer over the fixed PDU buffer, sharing m_PduOut as its storage.
                m_msOut = new MemoryStream(m_PduOut);
                m_bwOut = new BinaryWriter(m_msOut);
                //--------------------------------------
                m_DeconnexionNumber = 0;
                //--------------------------------------
                m_RestartEvent = null;
                //--------------------------------------
                m_Status = EProviderStatus.NONE;
                m_tosValue = 0;
                // Created unsignaled, so Connect waits until Login sets it.
                m_connectedEvent = new AutoResetEvent(false);
                //--------------------------------------
            }
            catch (Exception e)
            {
                // Any exception ends construction at that step and is logged to the trace and
                // event log. The object is still returned, with the fields after the failing step
                // left unset.
                ClTrace.WriteLine("Fail to create provider[{0}] => [{1}]", m_szId, e.Message);
                ClTraceEvt.WriteEvt("Fail to create provider[{0}] => [{1}]", EventLogEntryType.Error, m_szId, e.Message, e.Source, e.StackTrace);
            }
        }

        //------------------------------
        // update properties
        //------------------------------
        public virtual bool updateProperties(CPbxLink pbxLink)
        {
            bool retourDeconnexion = false;
            this.m_pbxLink = pbxLink;
            if (m_pbxLink.PbxType == EPbxType.AvayaTSAPI)
            {
                remoteIp = pbxLink.Ip;
                remotePort = pbxLink.Port;
                pbxLink.Ip = "127.0.0.1";
                pbxLink.Port = 2555;
            }
            m_Id = pbxLink.Guid;
            m_szDomain = pbxLink.DomainGuid;
            m_maxDevices = pbxLink.Capacity;
            CLogger.Info("[{0}] New number max of CSTA dialogue after updating Properties: [{1}]", m_szId, m_maxDevices);
            // ----------------------------------------------
            // Activer la reconnexion si ip ou port different
            // ----------------------------------------------
            if (host.ToString() != pbxLink.Ip || m_endPoint.Port != pbxLink.Port)
            {
                retourDeconnexion = true;
            }
            // ----------------------------------------------
            try
            {
                host = IPAddress.Parse(pbxLink.Ip);
            }
            catch (Exception)
            {
                IPAddress[] ah = Dns.GetHostAddresses(pbxLink.Ip);
                CLogger.Info("Fail to Parse host[" + pbxLink.Ip + "] ip -> count resolve [" + (ah != null ? ah.Length : 0) + "] and first: [" + (ah != null && ah.Length > 0 ? ah[0].ToString() : "") + "]");
                host = Array.Find(ah, a => a.AddressFamily == AddressFamily.InterNetwork) ?? ah[0];
            }
            // The same resolution rules as the constructor apply; a DNS failure here is not caught
            // and propagates to the caller.
            m_endPoint = new IPEndPoint(host, pbxLink.Port);
            return retourDeconnexion;
        }
        //-------------------------------------------------
        // erreurs traps handling
        //-------------------------------------------------
        private void OnError(Exception e, string szErr)
        {
            // Writes the message and exception details to both the trace and the event log under
            // the provider tag.
            ClTrace.WriteLine("[CgenericProvider] Provider {0} : " + szErr + " => [{1}]", m_szId, e.Message);
            ClTraceEvt.WriteEvt("[CgenericProvider] Provider {0} : " + szErr + " => [{1}] [{2}] [{3}]", EventLogEntryType.Error, m_szId, e.Message, e.Source, e.StackTrace);
        }

        //-------------------------------------------------
        // Terminate provider and release resources, a basic connection is
        // handled by a CSession object
        //-------------------------------------------------
        public virtual void Shutdown()
        {
            ClTrace.WriteLine("[{0}] Shutdown", m_szId);
            // The restarter is shut down first, except for one PBX type, and then Stop releases
            // the threads and sockets.
            if (m_restarter != null && m_pbxType != EPbxType.AlcatelBizSIP)
            {
                m_restarter.Shutdown();
            }
            Stop();
        }

        //-------------------------------------------------
        // Add a device to monitor
        //-------------------------------------------------
        public void AddDevice(String device)
        {
            // Locking on the instance serializes this method with RemoveDevice. A device already
            // present is ignored, so duplicates do not raise the count.
            lock (this)
            {
                if (!m_csta_hashtable.Contains(device))
                {
                    ClTrace.WriteLine("[CGenericProvider.AddDevice][{0}]Add Device: [{1}]", m_szId, device);
                    m_csta_hashtable.Add(device, null);
                }
                //-------------------------------------
                if (m_curDevices == m_maxDevices)
                {
                    ClTrace.WriteLine("[CGenericProvider.AddDevice][{0}]Number max of devices matched: [{1}]", m_szId, m_maxDevices);
                    ClTraceEvt.WriteEvt("[CGenericProvider.AddDevice][{0}] Number max of devices matched: [{1}]", EventLogEntryType.Warning, m_szId, m_maxDevices);
                }
            }
        }

        //-------------------------------------------------
        // RemoveDevice from monitor
        //-------------------------------------------------
        public void RemoveDevice(String device)
        {
            // Takes the same lock as AddDevice. An unknown device is ignored.
            lock (this)
            {
                if (m_csta_hashtable.Contains(device))
                {
                    ClTrace.WriteLine("[CGenericProvider.AddDevice][{0}] Remove Device: {1}", m_szId, device);
                    m_csta_hashtable.Remove(device);
                }
            }
        }

        //-------------------------------------------------
        // Activate Provider
        //-------------------------------------------------
        public virtual void Start()
        {
            // Once a reader thread exists, Start does nothing. Stop never clears oThRead, so a
            // Start after Stop also returns here; Restart has no such check.
            if (oThRead != null)
            {
                return;
            }

            m_Status = EProviderStatus.AVAILABLE;
            // A capacity of -1 leaves the provider AVAILABLE without connecting.
            if (m_maxDevices == -1)
            {
                return;
            }
            ClTrace.WriteLine("[CGenericProvider.Start][{0}] Starting provider... ", m_szId);
            try
            {
                ClTrace.WriteLine("[CGenericProvider.Start] Contening on [{0}]", m_szId);
                // Connect runs on a background thread, but Join makes Start wait for it. For
                // outbound TCP that means waiting until a connection and login succeed, or until
                // the thread is aborted.
                oThReadStart = new Thread(new ThreadStart(Connect));
                oThReadStart.IsBackground = true;
                oThReadStart.Start();
                oThReadStart.Join();
                ClTrace.WriteLine("({0}) connected", m_szId);
                // Set once Connect has returned, whether or not a connection was made, for example
                // after the loop is aborted.
                m_Status = EProviderStatus.ASSOCIATED;
                // Hook called after the connection; the base version does nothing.
                DelayedLogin();
            }
            catch (Exception e)
            {
                OnError(e, "fail to start thread...");
            }
            ClTrace.WriteLine("[CGenericProvider.Start] Ended provider[{0}].", m_szId);
        }
        //-------------------------------------------------
        // Restart Provider
        //-------------------------------------------------
        public virtual void Restart()
        {
            // The restart is logged as an error event before any work starts.
            ClTrace.WriteLine("[CGenericProvider.ReStart] Restart provider [{0}]...", m_szId);
            ClTraceEvt.WriteEvt("[CGenericProvider.ReStart] Restart provider [{0}]...", EventLogEntryType.Error, m_szId);
            m_Status = EProviderStatus.AVAILABLE;
            if (m_maxDevices == -1)
            {
                return;
            }
            //-------------------------------------
            // appel le destructeur DisconnectedEvent
            //-------------------------------------
            if (m_DisconnectedEvent != null)
                m_DisconnectedEvent(m_Id);
            //--------------------------------------
            try
            {
                // -------------------------------------
                // Attente avant rebranchement
                // -------------------------------------
                Thread.Sleep(m_reconnectDelay);
                // -------------------------------------
                oThReadStart = new Thread(new ThreadStart(Connect));
                // As in Start, Join blocks Restart until Connect returns.
                oThReadStart.IsBackground = true;
                oThReadStart.Start();
                oThReadStart.Join();
                // Types outside this list wait a further 20 s before being marked ASSOCIATED. For
                // such a type a restart takes about 60 s + connect time + 20 s. In each branch
                // that completes, DelayedLogin runs and RestartEvent is raised with the provider
                // id.
                if (m_pbxType != EPbxType.VeiaCSTA_NT &&
                    m_pbxType != EPbxType.IpControllerUaCSTA_SIP &&
                    m_pbxType != EPbxType.SOPHONIA &&
                    m_pbxType != EPbxType.Myrinet &&
                    m_pbxType != EPbxType.GenericCtiCsta &&
                    m_pbxType != EPbxType.IpControllerUaCSTA_SIP_PELMORIX &&
                    m_pbxType != EPbxType.AlcatelOXE &&
                    m_pbxType != EPbxType.AlcatelBizSIP &&
                    m_pbxType != EPbxType.IpControllerUaCSTA_SIP_SOPHONIA &&
                    m_pbxType != EPbxType.CastCTI &&
                    m_pbxType != EPbxType.GenericCtiSipFbi &&
                    m_pbxType != EPbxType.VeiaCSTA_NT &&
                    m_pbxType != EPbxType.GenericCtiSip &&
                    m_pbxType != EPbxType.UaCSTA_WS &&
                    m_pbxType != EPbxType.UaCSTA_SSE)
                {
                    ClTrace.WriteLine("[{0}] is not connected... delaying provider startup ", EventLogEntryType.Error, m_szId);
                    Thread.Sleep(20000);
                    m_Status = EProviderStatus.ASSOCIATED;
                    DelayedLogin();
                    if (m_RestartEvent != null)
                        m_RestartEvent(m_Id);
                }
                else
                {
                    if (m_pbxType == EPbxType.AvayaTSAPI)
                    {
                        ClTrace.WriteLine("[{0}] is not connected... delaying provider startup ", EventLogEntryType.Error, m_szId);
                        Thread.Sleep(60000);
                        m_Status = EProviderStatus.ASSOCIATED;
                        DelayedLogin();
                        if (m_RestartEvent != null)
                            m_RestartEvent(m_Id);
                    }
                    else
                    {
                        // One type in the list still waits 20 s before being marked ASSOCIATED.
                        if (m_pbxType == EPbxType.AlcatelOXE)
                        {
                            ClTrace.WriteLine("[{0}] is not connected... delaying provider startup ", EventLogEntryType.Error, m_szId);
                            Thread.Sleep(20000);
                        }
                        m_Status = EProviderStatus.ASSOCIATED;
                        DelayedLogin();
                        if (m_RestartEvent != null)
                            m_RestartEvent(m_Id);
                    }
                }
            }
            catch (Exception e)
            {
                OnError(e, "[CGenericProvider.ReStart] Stopping thread failed");
            }
            ClTrace.WriteLine("[CGenericProvider.ReStart] Restart Ended[{0}].", m_szId);
        }

        //-------------------------------------------------
        // Desactivate Provider
        //-------------------------------------------------
        public virtual void Stop()
        {
            // A capacity of -1 means nothing was started, so nothing is released.
            if (m_maxDevices == -1)
            {
                return;
            }
            ClTrace.WriteLine("CGenericProvider.Stop[{0}]stopping provider...", m_szId);
            try
            {
                m_Status = EProviderStatus.CLOSED;
                // Threads are aborted first. The socket is then shut down and closed so that
                // blocking socket calls return and the aborts can take effect. Each thread is then
                // joined for at most 5 s, so Stop cannot wait forever.
                if (oThReadStart != null || oThRead != null)
                {
                    if (oThReadStart != null)
                        oThReadStart.Abort();
                    if (oThRead != null)
                        oThRead.Abort();
                    if (s != null)
                    {
                        try
                        {
                            s.Shutdown(SocketShutdown.Both);
                            s.Close();
                        }
                        catch (Exception e)
                        {
                            OnError(e, "Socket fail to close");
                        }
                    }
                    // With s null, m_Connected reports false for the socket-based types.
                    s = null;
                    if (oThReadStart != null)
                        oThReadStart.Join(5000);
                    if (oThRead != null)
                        oThRead.Join(5000);
                    // Clears the guard so that a later Connect can start a new connect loop.
                    m_connectingProcessOn = false;
                }
                //---------------------------------
                if (tcpUaCSTAListener != null)
                {
                    // Stopping the listener makes AcceptSocket throw in the accept thread, which
                    // ends its loop.
                    tcpUaCSTAListener.Stop();
                }
                //---------------------------------
                if (m_uaCSTAEndPoint != null)
                {
                    // Each accepted client socket is closed, with errors ignored, and the table is
                    // emptied.
                    foreach (Socket sListen in m_uaCSTAEndPoint.Values)
                    {
                        try
                        {
                            sListen.Close();
                        }
                        catch (Exception)
                        {
                        }
                    }
                    m_uaCSTAEndPoint.Clear();
                }
            }
            catch (Exception e)
            {
                OnError(e, "Fail to stop Generic");
            }
            ClTrace.WriteLine("CGenericProvider.Stop[{0}] Provider stopped", m_szId);
        }

        //-------------------------------------------------
        // Login asynchrone
        //-------------------------------------------------
        public virtual void Login()
        {
            // Base login only releases Connect's wait. An override that logs in has to set this
            // event once login completes, or Connect never starts the reader thread.
            m_connectedEvent.Set();
        }

        //-------------------------------------------------
        // Login asynchrone
        //-------------------------------------------------
        public virtual void DelayedLogin()
        {
        }
        //-------------------------------------------------
        // Login connecte
        //-------------------------------------------------
        public void ConnectCallback(IAsyncResult ar)
        {
            // Runs when BeginConnect completes. It releases the waiting Connect and then completes
            // the connection. A failure is only logged, leaving s unconnected so that Connect's
            // loop retries.
            Socket handler = null;

            try
            {
                // Retrieve the socket from the state object.
                handler = (Socket)ar.AsyncState;

                // Signal that the connection has been made.
                m_connectionAllDone.Set();

                // Complete the connection.
                handler.EndConnect(ar);

            }
            catch (Exception e)
            {
                CLogger.Error(e, "[CGenericProvider.Connect][{0}] connect fail:", m_szId, handler != null ? handler.Connected.ToString() : "NULL");
            }
        }

        //-------------------------------------------------
        // Login connecte
        //-------------------------------------------------

        public virtual void Connect()
        {
            // Selects the transport by PBX type. Types outside this list dial TCP through the
            // guarded BeginConnect loop, and the listed ones are handled by the branches below.
            if (m_pbxType != EPbxType.CastCTI &&
                m_pbxType != EPbxType.GenericCtiSipFbi &&
                m_pbxType != EPbxType.GenericCtiTcp &&
                m_pbxType != EPbxType.IpControllerUaCSTA_SIP_NT &&
                m_pbxType != EPbxType.IpControllerUaCSTA_SNMP_NT &&
                m_pbxType != EPbxType.SipUdpUtil)
            {
                ClTrace.WriteLine("Connect [{0}] - m_connectingProcessOn [{1}] all already on", m_Id, m_connectingProcessOn);
                //-------------------------------------
                if (m_connectingProcessOn == false)
                {
                    m_connectingProcessOn = true;
                    //-------------------------------------
                    // Connecte un socket client
                    //-------------------------------------
                    s = new Socket(AddressFamily.InterNetwork,
                                                SocketType.Stream, ProtocolType.Tcp);
                    s.Blocking = true;
                    s.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.Debug, 1);
                    ClTrace.WriteLine("Connect [{0}] - Socket option to be debug [{1}]", m_Id, s.GetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.Debug));

                    if (m_tosValue > 0)
                    {
                        //---------------------------------------------
                        // Priorite Tos à 7 Telephonie par défaut
                        //---------------------------------------------
                        s.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.TypeOfService, m_tosValue);
                    }
                    ClTrace.WriteLine("Connect [{0}] - Set the socket option to [{1}]", m_Id, s.GetSocketOption(SocketOptionLevel.IP, SocketOptionName.TypeOfService));

                    // Retries until connected. Each attempt waits for the callback, and a failed
                    // attempt sleeps m_reconnectDelay, 60 s by default. For example, a PBX that is
                    // down for three minutes costs about three or four attempts.
                    while (s.Connected == false)
                    {
                        ClTrace.WriteLine("Connect [{0}] - Connecting to [{0}]: ", m_Id);
                        try
                        {
                            // The event is reset before each attempt, so the wait only ends on
                            // this attempt's callback.
                            m_connectionAllDone.Reset();
                            Console.WriteLine("Establishing Connection to {0}", host);
                            s.BeginConnect(m_endPoint, new AsyncCallback(ConnectCallback), s);
                            m_connectionAllDone.WaitOne();

                            if (s.Connected == true)
                            {
                                //-------------------------------------
                                // login synchronisé
                                //-------------------------------------
                                if (s != null && s.Connected == true)
                                {
                                    // The local endpoint is recorded before Login so that the
                                    // login code can use it.
                                    localEndPoint = (IPEndPoint)s.LocalEndPoint;
                                    Login();
                                    // Connect blocks here until Login, or the code it starts, sets
                                    // m_connectedEvent.
                                    m_connectedEvent.WaitOne();
                                }
                                //-----------------------------------
                                // Lit les Pdus entrantes (Thread)
                                //-----------------------------------
                                oThRead = new Thread(new ThreadStart(ReceivePdu));
                                oThRead.IsBackground = true;
                                oThRead.Start();
                                m_Status = EProviderStatus.ASSOCIATED;
                            }
                            else
                            {
                                // A fresh socket replaces the one from the failed attempt for the
                                // next try.
                                s = new Socket(AddressFamily.InterNetwork,
                                            SocketType.Stream, ProtocolType.Tcp);
                            }
                        }
                        catch (ThreadAbortException)
                        {
                            m_connectingProcessOn = false;
                            try
                            {
                                s.Disconnect(true);
                                CLogger.Warn("Connect [{0}] - fail to connect but disconnected => Connected[{1}]", m_Id, s.Connected);
                            }
                            catch (Exception e)
                            {
                                CLogger.Error(e, "Connect[{0}] - fail to disconnect during thread abort:", m_Id);
                            }
                            break;
                        }
                        catch (Exception e)
                        {
                            // Other errors disconnect the socket and fall through to the retry
                            // sleep.
                            try
                            {
                                s.Disconnect(true);
                                CLogger.Error(e, "Connect[{0}] - failed to connect but disconnected:", m_szId, s.Connected.ToString());
                            }
                            catch (Exception e2)
                            {
                                CLogger.Error(e2, "Connect[{0}] - error End connection:", m_szId, s.Connected.ToString());
                            }
                        }
                        // The sleep happens only after a failed attempt; a successful attempt ends
                        // the loop without waiting.
                        if (s.Connected == false)
                        {
                            Thread.Sleep(m_reconnectDelay);
                        }
                    }
                    m_connectingProcessOn = false;
                    ClTrace.WriteLine("Connect [{0}] - Connect all stop okay m_connectingProcessOn [{1}] able to connect", m_Id, m_connectingProcessOn);
                }
            }
            else if (m_pbxType == EPbxType.SipUdpUtil)
            {
                //-------------------------------------
                // Attente
                //-------------------------------------
                oThRead = new Thread(new ThreadStart(Login));
                oThRead.IsBackground = true;
                oThRead.Start();
            }
            else if (m_pbxType == EPbxType.IpControllerUaCSTA_SIP_NT)
            {
                try
                {
                    // Listens on every interface at the link port. The accept thread receives this
                    // provider as its argument.
                    tcpUaCSTAListener = new TcpListener(IPAddress.Any, m_pbxLink.Port);
                    tcpUaCSTAListener.Start();
                    thAcceptUaCSTA = new Thread(new ParameterizedThreadStart(AcceptUaCSTAClientThread));
                    thAcceptUaCSTA.IsBackground = true;
                    thAcceptUaCSTA.Start(this);

                }
                catch (Exception e)
                {
                    ClTrace.WriteLine("[{0}] demarrage fail [{1}]", m_szId, e.Message);
                }
            }
            else if (m_pbxType == EPbxType.IpControllerUaCSTA_SNMP_NT)
            {
                //-------------------------------------
                // Ecoute udp locale
                //-------------------------------------
                try
                {
                    // Binds UDP on every interface at fixed port 5090, and nothing is dialed. s is
                    // set to the UDP socket so that the reader and Stop can use it. The status
                    // becomes ASSOCIATED before the reader starts.
                    IPAddress localIp = IPAddress.Parse("0.0.0.0");
                    localEndPoint = new IPEndPoint(localIp, 5090);
                    udpClient = new UdpClient(localEndPoint);
                    s = udpClient.Client;
                    m_Status = EProviderStatus.ASSOCIATED;
                    oThRead = new Thread(new ThreadStart(ReceivePdu));
                    oThRead.IsBackground = true;
                    oThRead.Start();
                }
                catch (Exception e)
                {
                    ClTrace.WriteLine("[{0}] demarrage fail [{1}]", m_szId, e.Message);
                }
            }
            else
            {
                //-------------------------------------
                // Connecte tcp-client
                //-------------------------------------
                tcpClient = new TcpClient();
                s = tcpClient.Client;
                s.Blocking = true;
                s.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.Debug, 1);
                ClTrace.WriteLine("Connect [{0}] - udp Set the socket option to be debug q [{1}]", m_Id, s.GetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.Debug));

                if (m_tosValue > 0)
                {
                    //---------------------------------------------
                    // Priorite Tos à 7 Telephonie par défaut
                    //---------------------------------------------
                    s.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.TypeOfService, m_tosValue);
                }
                ClTrace.WriteLine("[{0}] - udp Set the socket option QoS [{1}]", m_Id, s.GetSocketOption(SocketOptionLevel.IP, SocketOptionName.TypeOfService));

                while (s.Connected == false)
                {
                    ClTrace.WriteLine("[{0}] Connect to undefined host", m_Id);
                    try
                    {
                        s.Connect(m_endPoint);
                        if (s.Connected == true)
                        {
                            ClTrace.WriteLine("[{0}] Connect to undefined host[{1}]", m_Id, s.Connected);
                            //----------------------------------------
                            if (s != null && s.Connected == true)
                            {
                                localEndPoint = (IPEndPoint)s.LocalEndPoint;
                                Login();
                                m_connectedEvent.WaitOne();
                            }
                            // As in the first branch, the reader starts only after the login wait
                            // returns.
                            oThRead = new Thread(new ThreadStart(ReceivePdu));
                            oThRead.IsBackground = true;
                            oThRead.Start();

                        }
                    }
                    catch (ThreadAbortException)
                    {
                        ClTrace.WriteLine("[{0}] Connect - udp impossible...aborting connect to undefined host", m_Id);
                        break;
                    }
                    catch (Exception e)
                    {
                        ClTrace.WriteLine("[{0}] Connect failed: {1}", m_szId, e.Message);
                        Thread.Sleep(m_reconnectDelay);
                    }
                }
            }
            // The listener type is skipped because it leaves s unset.
            if (m_pbxLink.PbxType != EPbxType.IpControllerUaCSTA_SIP_NT)
            {
                if (s != null)
                {
                    ClTrace.WriteLine("[{0}] connected [{1}]", m_szId, s.Connected);
                    ClTraceEvt.WriteEvt("[{0}] connected [{1}]", EventLogEntryType.Information, m_szId, s.Connected);
                }
            }
        }

        //-------------------------------------------------
        // Evenement
        //-------------------------------------------------
        //--------------------------------------
        // Evenements asynchrone pour UaCSTA TESTCFT3
        //--------------------------------------
        public virtual void OnEvent(ProviderEventArgs e)
        {
            // Raises ProviderEvent synchronously on the caller's thread; nothing happens when
            // there is no subscriber.
            if (ProviderEvent != null)
            {
                ProviderEvent(this, e);
            }
        }

        //-------------------------------------------------
        // Thread ecoute sur les sockets provenant UaCSTA
        //-------------------------------------------------
        public static void AcceptUaCSTAClientThread(object _gn)
        {
            // Static entry point for the accept thread; the provider arrives as the thread
            // argument. Each accepted client gets its own background thread running
            // ReceivePduFormEndPoint.
            CGenericProvider gn = _gn as CGenericProvider;
            ClTrace.WriteLine("Waiting for a connection... ");
            while (true)
            {
                ClTrace.WriteLine("Waiting for a connection... ");
                myTcpClient tcp;
                Socket s;
                try
                {
                    s = gn.tcpUaCSTAListener.AcceptSocket();
                    tcp = new myTcpClient(s);
                    // Overwritten by every new client, so it holds the local endpoint of the most
                    // recent connection.
                    gn.localEndPoint = (IPEndPoint)tcp.Client.LocalEndPoint;
                    // Keyed by the "ip:port" string. If that key already exists, the first socket
                    // stays in the table, but the new client still gets a reader thread.
                    if (!gn.m_uaCSTAEndPoint.Contains(s.RemoteEndPoint.ToString()))
                        gn.m_uaCSTAEndPoint.Add(s.RemoteEndPoint.ToString(), s);

                    ClTrace.WriteLine("Connected local port [{0}] - remote end point [ {1}] ...", s.LocalEndPoint.ToString(), s.RemoteEndPoint.ToString());
                    tcp.myThread = new Thread(new ParameterizedThreadStart(gn.ReceivePduFormEndPoint));
                    tcp.myThread.IsBackground = true;
                    tcp.myThread.Start(tcp);
                }
                catch (Exception e)
                {
                    // Any accept failure, including the one caused by Stop stopping the listener,
                    // ends the loop for good.
                    ClTrace.WriteLine("Listening Thread fail accept client [{0}]", e.Message);
                    break;
                }
            }
            ClTrace.WriteLine("Listening Thread event stop !");
        }
        //-------------------------------------------------
        // Envoi de PDU avec purge du buffer
        //-------------------------------------------------

        public virtual long getNextInvId()
        {
            // The base version always returns 0.
            return 0L;
        }

        //--------------------------------------------
        // appele la methode SendPDU non implementee
        //--------------------------------------------
        public virtual long SendPDU(object m_pdu)
        {
            // Virtual send hook: the base version returns 0 and sends nothing, so a provider type
            // that does not override it sees 0 for every send.
            return 0L;
        }

        //--------------------------------------------
        // appele la methode SendPDUFromLCS non implementee
        //--------------------------------------------
        public virtual long SendPDUFromLCS(object m_pdu)
        {
            // Same pattern: the base version returns 0 without sending.
            return 0L;
        }

        public virtual long SendAdminPDU(object m_pdu)
        {
            return 0L;
        }

        /// <summary>
        /// The base version claims no provider key and always returns false.
        /// </summary>
        public virtual bool IsMyProvider(object providerKey)
        {
            bool read = false;
            return read;
        }

        //-------------------------------------------------
        // Recoie les evenements
        //-------------------------------------------------
        public virtual void ReceivePdu()
        {

        }
        //-------------------------------------------------
        // Thread reception de la socket pour UaCSTA
        //-------------------------------------------------

        public virtual void ReceivePduFormEndPoint(object tcpClient)
        {

        }

        /// <summary>
        /// Raw-bytes send hook; the base version returns 0 without writing to any socket.
        /// </summary>
        public virtual long SendPDU(Byte[] pduEnc)
        {
            return 0L;
        }
        //-------------------------------------------------
        // SIP Methodes
        //-------------------------------------------------

        public virtual long OpenSipSession(string device, object objPdu)
        {
            return 0L;
        }
        public virtual long OpenSipSessionEd4(string device, object objPdu)
        {
            return 0L;
        }
        public virtual long OpenSipSessionToEndPoint(string device, object objPdu, System.Net.IPEndPoint endPoint)
        {
            return 0L;
        }
        public virtual long SendSipPDUToEndPoint(string device, object objPdu, System.Net.IPEndPoint endPoint)
        {
            return 0L;
        }

        public virtual long SendSipInfoPDU(string device, object objPdu)
        {
            return 0L;
        }

        public virtual long SendSipInvitePDU(string device, object objPdu)
        {
            return 0L;
        }
        public virtual long SendSipReInvitePDU(string device, object objPdu)
        {
            return 0L;
        }
        public virtual long CloseSipSession(string device, object objPdu)
        {
            return 0L;
        }

        /// <summary>
        /// The XML send hooks for each edition also return 0 in the base class.
        /// </summary>
        public virtual long SendXmlEd3PDU(object objPdu)
        {
            return 0L;
        }

        public virtual long SendXmlEd4PDU(object objPdu)
        {
            return 0L;
        }

        public virtual long SendXmlEd5PDU(object objPdu)
        {
            return 0L;
        }

        /// <summary>
        /// Empty hook that takes an accepted client and its source address.
        /// </summary>
        public virtual void StartReceivePDU(myTcpClient tcpClient, String ipSrcIpAddress)
        {

        }

        /// <summary>
        /// The HTTP send hook returns 0 and ignores the credentials.
        /// </summary>
        public virtual long SendHTTPPDU(string device, object objPdu, String user, String password)
        {
            return 0L;
        }

        /// <summary>
        /// The translation hook returns 0 without translating or sending.
        /// </summary>
        public virtual long TranslateAndSendPDU(object objPUD)
        {
            return 0L;
        }
    }
}
