using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using DorsaLix;
using RaldaNo;
using TWS_Context;
using TWS_Interfaces;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The monitoring web service of the web-services host, served from a WCF ServiceHost
    /// (basicHttp, as the host's SOAP endpoint) on a free local port, over the program's own factory
    /// (ServerStart), the real CDatabaseMongo and the MongoDB stand-in: presence statistics counted from the event server's history.
    /// </summary>
    public class MediaServicesTests
    {
        static MediaServicesTests()
        {
            ServerStart.Init();
        }

        [Fact]
        public void MonitoringCountsTheDomainsUsersConnectedDisconnectedAndNeverConnected()
        {
            string domain = Guid.NewGuid().ToString();
            string[] users = Enumerable.Range(0, 3).Select(i => Guid.NewGuid().ToString()).ToArray();
            foreach (string user in users)
                Assert.True(CContext.Database.Save(new CContact { Guid = user, DomainGuid = domain, IsUser = true }).Ok);
            DateTime day0 = DateTime.Today.AddDays(-3);
            // users[0] connected on day 2 and still is; users[1] was connected on day 1 only; users[2] never.
            CContext.Database.Save(new CPresenceHistory { Guid = Guid.NewGuid().ToString(), UserGuid = users[0], DomainGuid = domain, ConnectedTime = day0.AddHours(57), Connected = true });
            CContext.Database.Save(new CPresenceHistory { Guid = Guid.NewGuid().ToString(), UserGuid = users[1], DomainGuid = domain, ConnectedTime = day0.AddHours(34), DisconnectedTime = day0.AddHours(35) });

            int port = new Func<int>(() => { var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); int p = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop(); return p; })();
            string address = "http://localhost:" + port + "/tws/TWS_MonitoringWebSvc/TWS_MonitoringWebSvc.svc";
            var host = new ServiceHost(typeof(TWS_MonitoringWebSvc.TWS_MonitoringWebSvc), new Uri(address));
            host.AddServiceEndpoint(typeof(IMonitoringService), new BasicHttpBinding(), "");
            host.Open();
            try
            {
                var client = new ChannelFactory<IMonitoringService>(new BasicHttpBinding(), new EndpointAddress(address)).CreateChannel();

                CPresenceRealTime now = client.TWS_GetStatsPresence(domain);
                Assert.Equal(new[] { 1, 1, 1, 3 }, new[] { now.Connected, now.Disconnected, now.NeverConnected, now.Total });

                CPresenceHistoryResult[] days = client.TWS_GetStatsPresenceHistoryByDomain(domain, day0, day0.AddDays(3), EStatsPeriode.DAYS);
                Assert.Equal(new[] { 0, 1, 1 }, days.Select(d => d.Connected));
                Assert.Equal(new[] { 3, 2, 1 }, days.Select(d => d.NeverConnected));
                Assert.Equal(new[] { 0, 0, 1 }, days.Select(d => d.Disconnected));
                ((IClientChannel)client).Close();
            }
            finally
            {
                host.Abort();
            }
        }
    }
}
