namespace Telvirex.TWS.Server.VTI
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
    /// The VTI connector's Windows service, started the way TWS_PJSIPServices starts the SIP connector: the factory, an event provider joined
    /// to the event server on this machine, then one CMonitor per domain that has VTI (POPC) links.
    /// Service name: RaldaNo.CTwsWindowsServices.GetByPbxType(EPbxType.eVTI).
    /// </summary>
    internal class TWS_VTIXMLServices : ServiceBase
    {
        private static string eventServerIp = "127.0.0.1";
        private CGenericEventProvider m_genericEventProvider;
        private SocketClient m_socketClient;
        private readonly List<CMonitor> m_monitors = new List<CMonitor>();
        private CVTIXMLMonitors m_CMonitors;

        public TWS_VTIXMLServices()
        {
            this.ServiceName = CTwsWindowsServices.GetByPbxType(EPbxType.eVTI)[0];
        }

        public static void Main(string[] args)
        {
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionHandler);

            TWS_VTIXMLServices service = new TWS_VTIXMLServices();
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
                RemotingConfiguration.Configure(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TWS_VTIXMLServices.config"), false);
                m_CMonitors = new CVTIXMLMonitors();
                m_genericEventProvider = new CGenericEventProvider(EToken.VTI_TOKEN, (OnEventDelegate)null, (byte[])null, false, false);
                m_socketClient = new SocketClient(m_genericEventProvider, DelimiterType.STATICFXD, CDelimiter.STATICDELIMITER, 16384, 65536, 1200000, -1);
                m_socketClient.AddConnector(ServiceName, new IPEndPoint(IPAddress.Parse(eventServerIp), CContext.Ports[EPortsName.InternalEvent.ToString()]), EncryptType.NONE, CompressionType.NONE, (ICryptoService)null, 65000, 30000);
                m_socketClient.Start();

                foreach (CDomain domain in CContext.Database.Queryable<CDomain>().ToArray())
                {
                    CPbxLink[] pbxLinks = CContext.Controllers.Admin.GetPbxLinksByProtocol(domain.Guid, EProtocol.eVTI_POPC);
                    if (pbxLinks == null || pbxLinks.Length == 0)
                        continue;
                    CMonitor monitor = new CMonitor(EMonitorType.TWS_VTIXML);
                    monitor.Init(m_genericEventProvider, domain, pbxLinks);
                    m_monitors.Add(monitor);
                    m_CMonitors.Add(domain.Guid, monitor);
                    monitor.Start(true, "");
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
                monitor.Shutdown();
            }
            if (m_socketClient != null)
                m_socketClient.Stop();
        }
    }
}
