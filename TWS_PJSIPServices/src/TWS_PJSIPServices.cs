/*
 * Hosts a SIP monitoring service that runs as a Windows service, or in a console loop when started
 * interactively. The CStarter constructor reads an instance name from app settings and looks up a
 * semicolon-separated list of domain names for it. It then loads remoting configuration and runs
 * Start on a background thread. Start connects a socket client to a local event server, starts the
 * PJSIP service with the shared event provider, and queues one thread-pool work item per selected
 * domain to build that domain's monitor. Static fields (domain filter, monitor collection, event
 * provider, socket client) are shared by those workers and by the contact-change callbacks, and
 * Stop shuts monitors down before PJSIP.
 */
namespace Telvirex.TWS.Server.SIP
{
    using Telvirex.TWS.GenericClass;
    using Telvirex.TWS.Server.SocketsEx;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Runtime.Remoting;
    using System.ServiceProcess;
    using System.Threading;
    using RaldaNo;
    using TWS_Context;
    using DorsaLix;
    using TWS_Factory;
    using TWS_Logger;

    public class CStarter
    {
        /// <summary>
        /// Domain names this instance is limited to; when empty, every domain in the database is
        /// handled, as the Count &lt;= 0 checks in Start and User_DELETE show.
        /// </summary>
        private static List<string> m_domains = new  List<string>();
        /// <summary>
        /// Per-domain monitors keyed by domain Guid, filled by the domain workers and used as both
        /// lock and lookup in User_DELETE; it stays null until Start runs.
        /// </summary>
        private static CPJSIPMonitors m_CMonitors;
        private static CGenericEventProvider m_genericEventProvider;
        private static SocketClient m_socketClient;
        /// <summary>
        /// The event server is always reached on loopback; only its port comes from context
        /// configuration.
        /// </summary>
        private static string eventServerIp = "127.0.0.1";

        public CStarter()
        {
            string szInstance;
            string startMemoryTest;

            // Null when the TWSInstance setting is absent, in which case no filter is loaded and
            // all domains are handled.
            string value = ConfigurationManager.AppSettings["TWSInstance"];
            // Called before the try, so a failure here leaves the constructor instead of being
            // logged.
            CFactory.Init();
            try
            {
                // Return assembly being built
                Assembly bAssembly = Assembly.GetExecutingAssembly();

                CLogger.Info("");
                // Write some log data
                CLogger.Info("CStarter() -> Assembly Name {0} - is Fully trusted = {1}", bAssembly.FullName, bAssembly.IsFullyTrusted);

                // Load the targeted domains
                if (value != null)
                {
                    // Example: TWSInstance "2" reads parameter "TWS_INSTANCE-2"; a value "A;B"
                    // adds domains A and B to the filter.
                    szInstance = CContext.Controllers.Parameters.GetValue<string>("TWS_INSTANCE-" + value, String.Empty);
                    if (szInstance != String.Empty)
                    {
                        // Split keeps empty segments, so "A;" adds "A" and an empty name; the
                        // empty name matches no domain but still makes the filter non-empty.
                        string[] instanceDomainArray = szInstance.Split(";".ToCharArray());
                        for (int j = 0; j < instanceDomainArray.Length; j++)
                        {
                            m_domains.Add(instanceDomainArray[j]);
                        }
                    }
                }
                // Path.Combine with a file name never yields an empty string, so remoting is
                // always configured from the file beside the executable, with ensureSecurity
                // false.
                startMemoryTest = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TWS_PJSIPServices.config");
                if (startMemoryTest != "")
                {
                    RemotingConfiguration.Configure(startMemoryTest, false);
                }
            
                // Start runs on its own thread so OnStart returns promptly; as a background thread
                // it does not keep the process alive.
                Thread workerThread = new Thread(Start);
                workerThread.IsBackground = true;
                workerThread.Start();

                // Adds a second handler beside the one Main registers, so an unhandled exception
                // is logged by both.
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(Handle_UnhandledException);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                CLogger.ErrorLog("", ex, "Exception - {0}", ex.Message);
            }
        }

        /// <summary>
        /// Writes the exception to both the general log and the error log.
        /// </summary>
        private void Handle_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (e.ExceptionObject != null)
            {
                CLogger.Error((Exception)e.ExceptionObject, "UnhandledException - {0}", ((Exception)e.ExceptionObject).Message);
                CLogger.ErrorLog("", (Exception)e.ExceptionObject, "UnhandledException - {0}", ((Exception)e.ExceptionObject).Message);
            }
        }

        public void Start()
        {
            // Default receive buffer size, kept when the parameter lookup throws.
            int socketBufferSize = 16384;

            try
            {
                CLogger.Info("");
                CLogger.Info("----------------------------------------------------------------------------------------");
                CLogger.Info("CStarter->Start()");

                m_CMonitors = new CPJSIPMonitors();
                try
                {
                    // The same 16384 default applies when the parameter is missing; the catch
                    // covers lookup or conversion failures.
                    socketBufferSize = CContext.Controllers.Parameters.GetValue<int>("TWS_PJSIP-SocketBufferSize", 16384);
                }
                catch (Exception e)
                {
                    socketBufferSize = 16384;
                    CLogger.Info("error={0} - socketBufferSize={1}", e.Message, socketBufferSize.ToString());
                }
                // Created first because the socket client, the PJSIP service and every domain
                // monitor are handed this same provider.
                m_genericEventProvider = new CGenericEventProvider(EToken.PJS_TOKEN, (OnEventDelegate)null, (byte[])null, false, false);
                m_socketClient = new SocketClient(m_genericEventProvider, DelimiterType.STATICFXD, CDelimiter.STATICDELIMITER, socketBufferSize, 65536, 1200000, -1);
                // The connector targets loopback at the port registered under the InternalEvent
                // name, with no encryption or compression.
                m_socketClient.AddConnector("TWS_PJSIPServices", new IPEndPoint(IPAddress.Parse(eventServerIp), CContext.Ports[EPortsName.InternalEvent.ToString()]), EncryptType.NONE, CompressionType.NONE, (ICryptoService)null, 65000, 30000);
                m_socketClient.Start();

                // PJSIP is started before any domain worker is queued.
                PJSIPService.Instance.Start(m_genericEventProvider);
                
                // retreiving all existing domains
                CDomain[] domains = CContext.Database.Queryable<CDomain>().ToArray();
                for (int i = 0; i < domains.Length; i++)
                {
                    // A domain is selected if its name is in the filter, or whenever the filter is
                    // empty.
                    if (m_domains.Contains(domains[i].Name) || m_domains.Count <= 0)
                    {
                        // starting domain as a thread
                        ThreadPool.QueueUserWorkItem(new WaitCallback(this.startDomainWorkerThread), domains[i]);
                    }
                }

                // Watch config changes for :
                //  user update or deletion : SIPThing associated to user has to be started or stopped
                WatchConfig();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                CLogger.ErrorLog("", e, "Exception - {0}", e.Message);
            }
        }

        /// <summary>
        /// Runs once per selected domain on a pool thread; exceptions inside the try are logged
        /// here rather than left to escape the pool thread.
        /// </summary>
        private void startDomainWorkerThread(Object state)
        {
            CDomain domain = state as CDomain;

            CLogger.Info("({0})", domain.Name);

            // Extra log line for one specific domain name only.
            if (domain.Name == "Aastra")
                CLogger.Info("Start PJSIP ({0})", domain.Name);
            try
            {
                // Starts from the domain's SIP PBX links; copying them into a list lets softphone
                // proxies be appended.
                CPbxLink[] pbxlinks = CContext.Controllers.Admin.GetPbxLinksByProtocol(domain.Guid, EProtocol.SIP);
                List<CPbxLink> pbxlinkList = new List<CPbxLink>(pbxlinks);

                // Only user contacts of this domain whose first device is a PBX-type device using
                // the softphone protocol are considered; later devices are ignored.
                List<CContact> softphoneContactList = CContext.Database.Queryable<CContact>().Where((c) => c.IsUser && c.DomainGuid == domain.Guid && c.Devices != null && c.Devices[0].Type == (int)EDeviceType.PBX && c.Devices[0].Protocole == EProtocol.Softphone).ToList();
                if (softphoneContactList?.Count > 0)
                {
                    foreach (CContact softphoneContact in softphoneContactList)
                    {
                        // A link is added only for an unsupervised softphone that has a proxy and
                        // whose proxy and port match no link already in the list; two softphones
                        // sharing one proxy and port therefore add a single link, since the second
                        // finds the first.
                        if (softphoneContact.Devices[0].IsSoftphoneNotSupervised && !string.IsNullOrEmpty(softphoneContact.Devices[0].SipConfiguration.Proxy) && !pbxlinkList.Any((CPbxLink p) => p.Ip == softphoneContact.Devices[0].SipConfiguration.Proxy && p.Port == softphoneContact.Devices[0].SipConfiguration.ProxyPort))
                        {
                            CPbxLink pbxLink = new CPbxLink();

                            pbxLink.Ip = softphoneContact.Devices[0].SipConfiguration.Proxy;
                            pbxLink.Port = softphoneContact.Devices[0].SipConfiguration.ProxyPort;
                            pbxLink.PbxType = EPbxType.ClassicPbx;
                            pbxLink.Protocol = EProtocol.Softphone;
                            pbxLink.DomainGuid = softphoneContact.DomainGuid;
                            // A new Guid is generated on each run, so these added links get a
                            // different identity after every restart.
                            pbxLink.Guid = Guid.NewGuid().ToString();
                            pbxlinkList.Add(pbxLink);
                        }
                    }
                }
                pbxlinks = pbxlinkList.ToArray();

                // A domain with no links at all gets no monitor and no queue monitoring.
                if (pbxlinks.Length > 0)
                {
                    // create uncrypted passwords
                    foreach (CPbxLink pbxlink in pbxlinks)
                    {
                        // Passwords are decrypted in place on the link objects that are then
                        // handed to the monitor.
                        pbxlink.Password = CHelps.Uncrypt(pbxlink.Password, "<uncrypt-key>");
                    }

                    CMonitor m_monitor = new CMonitor( EMonitorType.HiPath );
                    m_monitor.Init(ref m_genericEventProvider, domain, pbxlinks);
                    // Registered before Start, so contact callbacks can already find this monitor
                    // while it starts.
                    m_CMonitors.Add(domain.Guid, m_monitor);
                    m_monitor.Start(true, "");

                    ClTrace.WriteLine("CStarter->StartPhoneQueues({0})", domain.Guid);
                    // Queue monitoring uses CGenericMonitors.m_Monitors, a different table from
                    // m_CMonitors, and does nothing if the domain is absent there.
                    StartPhoneQueues(domain.Guid);

                    // Holds this pool thread for two seconds after a domain's monitor is started.
                    Thread.Sleep(2000);
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                CLogger.ErrorLog("", e, "Exception - {0}", e.Message);
            }
        }

        public void StartPhoneQueues(string szDomain)
        {
            ClTrace.WriteLine("CStarter()->StartPhoneQueues({0})", szDomain);
            // The as cast yields null when the domain is missing or the entry is not a
            // CGenericMonitor, and the method then returns without starting queues.
            CGenericMonitor genericMonitor = CGenericMonitors.m_Monitors[szDomain] as CGenericMonitor;
            if (genericMonitor == null)
            {
                return;
            }

            CPhoneQueue[] phoneQueues;
            phoneQueues = CContext.Controllers.Admin.GetPhoneQueuesByDomain(szDomain);
            for (int i = 0; i < phoneQueues.Length; i++)
            {
                // Only queues whose device uses SIP are monitored; queues with no device are
                // skipped.
                if (phoneQueues[i].Device != null && phoneQueues[i].Device.Protocole == EProtocol.SIP)
                {
                    genericMonitor.StartQueueMonitor(phoneQueues[i]);
                }
            }
        }
        
        public void Stop()
        {
            ClTrace.WriteLine("CMonitors()->Shutdown()");
            // Every entry in the generic-monitor table is cast to CMonitor and shut down; PJSIP is
            // stopped only after all of them.
            lock (this)
            {
                foreach (DictionaryEntry item in CGenericMonitors.m_Monitors)
                {
                    CMonitor m_Monitor = (CMonitor)item.Value;
                    m_Monitor.Shutdown();
                }
            }
            PJSIPService.Instance.Stop();
        }

        public void WatchConfig()
        {
            ClTrace.WriteLine("CStarter()->WatchConfig ()");

            // Both events deliver a contact guid: delete stops that user's SIP monitoring, while
            // update does the same with the update flag set.
            CContext.Controllers.Update.Subscribe(EUpdateWhat.CONTACT_DELETE, this.User_DELETE);
            CContext.Controllers.Update.Subscribe(EUpdateWhat.CONTACT_UPDATE, User_UPDATE);
        }

        private void User_UPDATE(string guid)
        {
            ClTrace.WriteLine("WatchConfig()->User_UPDATE : {0}", guid);
            // Null or empty guids are ignored for updates, whereas deletes pass them through
            // unchanged.
            if(!string.IsNullOrEmpty(guid))
                CStarter.User_DELETE(guid, true); 
        }

        private void User_DELETE(string guid)
        {
            User_DELETE(guid, false);
        }

        /// <summary>
        /// Shared by both callbacks: requeries all domains, applies the same filter as Start, and
        /// asks each registered monitor to stop the user's SIP monitor, passing the update flag
        /// along.
        /// </summary>
        private static void User_DELETE(string guid, bool update)
        {
            ClTrace.WriteLine("WatchConfig()->User_DELETE : {0}", guid);

            // Locking the monitor collection keeps concurrent contact callbacks from walking it at
            // the same time.
            lock (m_CMonitors)
            {
                try
                {
                    // retreiving all existing domains
                    CDomain[] domains = CContext.Database.Queryable<CDomain>().ToArray();
                    for (int i = 0; i < domains.Length; i++)
                    {
                        if (m_domains.Contains(domains[i].Name) || m_domains.Count <= 0)
                        {
                            // Domains without a registered monitor, because they have no links or
                            // their worker has not finished, are skipped.
                            CMonitor m_Monitor = (CMonitor)m_CMonitors.getControl(domains[i].Guid);
                            if (m_Monitor != null)
                            {
                                m_Monitor.StopUserSIPMonitor(guid, update);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    ClTrace.WriteLine("CStarter()->Start() Exception: {0}", e.Message);
                    // An exception ends the walk, so domains after the failing one are not
                    // visited.
                    return ;
                }
            }
        }
    }

    internal class TWS_SIPServices : ServiceBase
    {
        private CStarter starter;
        private System.ComponentModel.IContainer components;

        public TWS_SIPServices()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Interactive runs call OnStart and OnStop directly with null args; otherwise control
        /// passes to the service controller through Run.
        /// </summary>
        public static void Main(string[] args)
        {
            // trap uncaught exception handling
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionHandler);

            // Get instance 
            TWS_SIPServices service = new TWS_SIPServices();

            // run in console mode when interactive
            if (Environment.UserInteractive)
            {
                service.OnStart(null);
                Console.WriteLine("Waiting...");
                // Blocks until Enter is pressed, then shuts the service down.
                Console.ReadLine();
                service.OnStop();
            }
            else
            {
                Run(service);
            }
        }

        public static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            Exception ex = (Exception)args.ExceptionObject;
            CLogger.Error("UnhandledExceptionEvent() -> Exception - {0}", ex.Message);
            CLogger.ErrorLog("", ex, "UnhandledExceptionEvent() -> Exception - {0}", true, ex.Message);
        }

        protected override void OnStart(string[] args)
        {
            CLogger.Info("TWS_PJSIPServices starting");

            // The constructor does the startup work and returns once the Start thread is launched.
            starter = new CStarter();
        }

        protected override void OnStop()
        {
            CLogger.Info("TWS_PJSIPServices,  stopping");
            // Shutdown is delegated to the starter created in OnStart.
            starter.Stop();
        }

        protected override void Dispose(bool disposing)
        {
            // Release resources
            if (disposing && (components != null))
            {
                // Releases the container created in InitializeComponent before the base class
                // disposes the rest.
                components.Dispose();
            }

            // Let base do the rest
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            // 
            // TWS_SIPServices
            // 
            this.ServiceName = "TWS_PJSIPServices";
        }
    }
}
