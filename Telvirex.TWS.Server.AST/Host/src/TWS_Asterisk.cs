namespace Telvirex.TWS.Server.AST
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Runtime.Remoting;
    using System.ServiceProcess;
    using Telvirex.TWS.GenericClass;
    using Telvirex.TWS.Server.SocketsEx;
    using RaldaNo;
    using TWS_Context;
    using DorsaLix;
    using TWS_Factory;
    using TWS_Logger;

    /// <summary>
    /// The Asterisk connector's Windows service, started the way TWS_PJSIPServices starts the SIP connector: the factory, an event provider
    /// joined to the event server on this machine, then one CMonitor per domain that has Asterisk
    /// links (each link's PbxDomain names its Asterisk, reached over ARI on port 8088), with the
    /// domain's phone queues monitored so that calls of the ARI queue application reach them.
    /// Service name: RaldaNo.CTwsWindowsServices.GetByPbxType(EPbxType.ASTERISK).
    /// </summary>
    internal class TWS_Asterisk : ServiceBase
    {
        private static string eventServerIp = "127.0.0.1";
        private CGenericEventProvider m_genericEventProvider;
        private SocketClient m_socketClient;
        private readonly List<CMonitor> m_monitors = new List<CMonitor>();
        private CASTARIMonitors m_CMonitors;

        public TWS_Asterisk()
        {
            this.ServiceName = CTwsWindowsServices.GetByPbxType(EPbxType.ASTERISK)[0];
        }

        public static void Main(string[] args)
        {
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionHandler);

            TWS_Asterisk service = new TWS_Asterisk();
            if (Environment.UserInteractive)
            {
                service.OnStart(null);
                Console.WriteLine("Waiting...");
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
            CLogger.Info("{0} starting", ServiceName);
            CFactory.Init();
            try
            {
                // The monitor registry is offered to the toolkit web service on the channel of the service's remoting file.
                RemotingConfiguration.Configure(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TWS_Asterisk.config"), false);
                m_CMonitors = new CASTARIMonitors();
                // No EToken service names this connector: it joins the event server with no token.
                m_genericEventProvider = new CGenericEventProvider("", (OnEventDelegate)null, (byte[])null, false, false);
                m_socketClient = new SocketClient(m_genericEventProvider, DelimiterType.STATICFXD, CDelimiter.STATICDELIMITER, 16384, 65536, 1200000, -1);
                m_socketClient.AddConnector(ServiceName, new IPEndPoint(IPAddress.Parse(eventServerIp), CContext.Ports[EPortsName.InternalEvent.ToString()]), EncryptType.NONE, CompressionType.NONE, (ICryptoService)null, 65000, 30000);
                m_socketClient.Start();

                foreach (CDomain domain in CContext.Database.Queryable<CDomain>().ToArray())
                {
                    // CMonitor binds devices to the links of type ast (ASTERISK) only.
                    CPbxLink[] pbxLinks = (CContext.Controllers.Admin.GetPbxLinksByDomain(domain.Guid) ?? new CPbxLink[0]).Where(l => l.PbxType == EPbxType.ASTERISK).ToArray();
                    if (pbxLinks.Length == 0)
                        continue;
                    CMonitor monitor = new CMonitor(EMonitorType.HiPath);
                    monitor.Init(ref m_genericEventProvider, domain, pbxLinks);
                    m_monitors.Add(monitor);
                    m_CMonitors.Add(domain.Guid, monitor);
                    monitor.Start(true, "");

                    foreach (CPhoneQueue phoneQueue in CContext.Controllers.Admin.GetPhoneQueuesByDomain(domain.Guid) ?? new CPhoneQueue[0])
                    {
                        if (phoneQueue.Device != null)
                            monitor.StartQueueMonitor(phoneQueue);
                    }
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                CLogger.ErrorLog("", e, "Exception - {0}", e.Message);
            }
        }

        protected override void OnStop()
        {
            CLogger.Info("{0} stopping", ServiceName);
            foreach (CMonitor monitor in m_monitors)
            {
                ((IGenericMonitor)monitor).Shutdown();
            }
            if (m_socketClient != null)
                m_socketClient.Stop();
        }
    }
}
