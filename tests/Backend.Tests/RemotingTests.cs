using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.ServiceModel;
using DorsaLix;
using RaldaNo;
using Telvirex.TWS.GenericClass;
using TWS_Context;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The remoting join of toolkit call control, through the two shipped remoting files: the
    /// toolkit web service (046 SytaTec, hosted on a free port) loads Remoting.config from its folder
    /// (050's file, copied beside the tests) and creates its monitor registries; the SIP connector's
    /// side loads 007's TWS_PJSIPServices.config as CStarter does (CPJSIPMonitors, a well-known
    /// singleton on its TCP port of 127.0.0.1) and adds a 020 CMonitor of the domain to its
    /// CPJSIPMonitors, in an AppDomain of its own, as in its own process.
    /// </summary>
    public class RemotingTests
    {
        // Up before the toolkit's first construction, which joins it once per process.
        readonly EventServerTests _eventServer = new EventServerTests();

        static RemotingTests()
        {
            ServerStart.Init();
        }

        /// <summary>The connector's side, created in its own AppDomain.</summary>
        public class Connector : MarshalByRefObject
        {
            public void Start(string databaseConnectionString, string remotingFile, string domainGuid)
            {
                CContext.DatabaseConnectionString = databaseConnectionString;
                TWS_Factory.CFactory.Init();
                RemotingConfiguration.Configure(remotingFile, false);
                CDomain domain = new CDomain { Guid = domainGuid, Name = domainGuid };
                new CPJSIPMonitors().Add(domain.Guid, new Telvirex.TWS.Server.SIP.CMonitor(EMonitorType.HiPath) { m_domain = domain });
            }

            public override object InitializeLifetimeService()
            {
                return null;
            }
        }

        /// <summary>
        /// User 1001's SDK device, his phone linked and busy: the toolkit takes the PJSIP registry for
        /// his call, and MakeCall reaches the connector's monitor, whose answer (it runs no device
        /// 1001) comes back; without the join the toolkit has no monitor and the call faults.
        /// </summary>
        [Fact]
        public void ToolkitMakeCallReachesTheSipConnectorsMonitorOverRemoting()
        {
            string domainGuid = Guid.NewGuid().ToString();
            CContact user = new CContact { Guid = Guid.NewGuid().ToString(), DomainGuid = domainGuid, IsUser = true,
                UserInfos = new CUserInfos { Username = "1001-" + domainGuid, Enabled = true },
                Devices = { new CDevice { Number = "1001", DomainGuid = domainGuid, Protocole = EProtocol.SDK, SipConfiguration = new CSipConfiguration { Username = "1001" } } },
                Presences = { new CPresenceInfo { Type = EPresenceType.TELEPHONY, Status = "LINKED", StatusBusy = "BUSY" } } };
            Assert.True(CContext.Database.Save(user).Ok);
            string token = ServerStart.StoreToken(user);

            string address = "http://localhost:" + ServerStart.FreePort() + "/tws/SytaTec/SytaTec.svc";
            ServiceHost host = new ServiceHost(typeof(SytaTec.SytaTec), new Uri(address));
            host.AddServiceEndpoint(typeof(SytaTec.IToolkitWebSvc), new BasicHttpBinding(), "");
            host.Open();
            try
            {
                SytaTec.IToolkitWebSvc toolkit = new ChannelFactory<SytaTec.IToolkitWebSvc>(new BasicHttpBinding(), new EndpointAddress(address)).CreateChannel();
                Assert.Equal((int)EError.CTI_ERROR_TOOLKITFAIL, toolkit.TWS_MakeCall(Guid.NewGuid().ToString(), "1001", "1002"));

                DirectoryInfo root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!Directory.Exists(Path.Combine(root.FullName, "TWS_PJSIPServices")))
                    root = root.Parent;
                AppDomain connectorDomain = AppDomain.CreateDomain("TWS_PJSIPServices", null, new AppDomainSetup
                {
                    ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                    ConfigurationFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Backend.Tests.dll.config")
                });
                Connector connector = (Connector)connectorDomain.CreateInstanceAndUnwrap(typeof(Connector).Assembly.FullName, typeof(Connector).FullName);
                connector.Start(CContext.DatabaseConnectionString, Path.Combine(root.FullName, "TWS_PJSIPServices", "TWS_PJSIPServices.config"), domainGuid);

                Assert.Equal((int)EError.ECTINoSuchDevice, toolkit.TWS_MakeCall(token, "1001", "1002"));
            }
            finally
            {
                host.Close();
            }
        }
    }
}
