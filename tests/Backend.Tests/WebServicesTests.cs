using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Threading;
using DorsaLix;
using RaldaNo;
using TWS_Context;
using TWS_Interfaces;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The user web service (048 BelmeRa) and the toolkit web service (046 SytaTec), each hosted by
    /// a real WCF ServiceHost (basicHttp) on a free local port and called through a WCF client: the
    /// 040 IUserService contract for BelmeRa, the 033 TWS_Context.CServices client (IToolkitService)
    /// for SytaTec. The services use the controllers of the program's own factory (ServerStart),
    /// over the real CDatabaseMongo and the MongoDB stand-in. Users sign in with the NONE method, set
    /// on their own fresh domain; no licence file is installed, so the licence check refuses them a
    /// token.
    /// </summary>
    public class WebServicesTests : IDisposable
    {
        readonly int _port = ServerStart.FreePort();
        // Up before the toolkit's first construction, which joins it once per process.
        readonly EventServerTests _eventServer = new EventServerTests();
        ServiceHost _host;

        static WebServicesTests()
        {
            ServerStart.Init();
        }

        public void Dispose()
        {
            if (_host != null)
            {
                _host.Close();
            }
        }

        static string NewGuid() => Guid.NewGuid().ToString();

        /// <summary>A user granted the CAL application, signing in without password (NONE method on his domain).</summary>
        static CContact NewUser()
        {
            var user = new CContact
            {
                Guid = NewGuid(), DomainGuid = NewGuid(), IsUser = true,
                UserInfos = new CUserInfos { Username = "u" + NewGuid(), Enabled = true }
            };
            Assert.True(CContext.Database.Save(user).Ok);
            Assert.True(CContext.Database.Save(new CAuthorization { Guid = NewGuid(), GuidWho = user.Guid, GuidWhoType = EGuidType.USER, GuidWhat = CTwsApplicationsGuids.CAL, GuidWhatType = EGuidType.APPLICATION }).Ok);
            CContext.Controllers.Parameters.SetValueForDomain("AuthMethods", user.DomainGuid, "NONE");
            return user;
        }

        T Host<T>(Type service, string path)
        {
            string address = "http://localhost:" + _port + path;
            _host = new ServiceHost(service, new Uri(address));
            _host.AddServiceEndpoint(typeof(T), new BasicHttpBinding(), "");
            _host.Open();
            return new ChannelFactory<T>(new BasicHttpBinding(), new EndpointAddress(address)).CreateChannel();
        }

        IUserService UserService() => Host<IUserService>(typeof(BelmeRa.BelmeRa), "/tws/BelmeRa/BelmeRa.svc");

        /// <summary>The toolkit service where CServices looks for it: this server's unsecured web-services port.</summary>
        IToolkitService Toolkit(string guidDomain)
        {
            Host<SytaTec.IToolkitWebSvc>(typeof(SytaTec.SytaTec), "/tws/SytaTec/SytaTec.svc");
            CContext.Ports[EPortsName.TWS_UnSecured.ToString()] = _port;
            return new CServices().Toolkit(guidDomain);
        }

        #region BelmeRa
        /// <summary>
        /// Granted CAL but holding no licence of it, the user signing in through the service is refused a
        /// token; the service answers an unknown token with nothing.
        /// </summary>
        [Fact]
        public void WithoutALicenceTheUserGetsNoTokenAndAnUnknownTokenReadsNothing()
        {
            var user = NewUser();
            var service = UserService();

            Assert.Null(service.TWS_GetMyToken(user.UserInfos.Username, ""));
            Assert.Null(service.TWS_GetMyUser(NewGuid()));
            Assert.False(service.TWS_GetUserDevicePassword(NewGuid(), "720", null).Ok);
        }

        [Fact]
        public void AutoConnectInfosTellTheSignInMethodsTheUsersLoginIsHeldTo()
        {
            var user = NewUser();
            var service = UserService();

            var infos = service.TWS_GetAutoConnectInfos(user.UserInfos.Username);
            Assert.True(infos.IsUser);
            Assert.Equal("NONE", infos.AuthMethods);
            Assert.False(service.TWS_GetAutoConnectInfos("nobody" + NewGuid()).IsUser);
        }

        /// <summary>The name an e-mail of the user is sent under holds his names, last name first by default.</summary>
        [Fact]
        public void SenderNameOfTheUsersEmailIsHisLastNameThenFirstName()
        {
            var user = NewUser();

            Assert.Equal("Martin Claire", new BelmeRa.BelmeRa().FormatContactName(user.Guid, "Claire", "Martin"));
        }
        #endregion

        #region SytaTec
        /// <summary>
        /// A user stored with no presences (as the admin service saves him) has an empty list; a
        /// user with stored presences gets each of them.
        /// </summary>
        [Fact]
        public void ToolkitGivesTheUsersStoredPresences()
        {
            var absent = NewUser();
            absent.Presences = null;
            Assert.True(CContext.Database.Save(absent).Ok);
            var present = NewUser();
            present.Presences.Add(new CPresenceInfo { Type = EPresenceType.IM, StatusBusy = "Away", Summary = "At lunch" });
            Assert.True(CContext.Database.Save(present).Ok);
            var toolkit = Host<SytaTec.IToolkitWebSvc>(typeof(SytaTec.SytaTec), "/tws/SytaTec/SytaTec.svc");

            CMiniPresence none = toolkit.TWS_GetUserPresence(absent.UserInfos.Username);
            Assert.Empty(none.AllPresences);
            Assert.Equal("Available", none.PresenceLabel);
            CMiniPresence away = toolkit.TWS_GetUserPresence(present.UserInfos.Username);
            Assert.Equal("At lunch", Assert.Single(away.AllPresences).PresenceLabel);
            Assert.Equal("Busy", away.PresenceLabel);
        }

        /// <summary>A user whose phone presence is Busy is busy, as an IM presence other than Available is.</summary>
        [Fact]
        public void ToolkitGivesAUserBusyOnHisPhoneAsBusy()
        {
            var user = NewUser();
            user.Presences.Add(new CPresenceInfo { Type = EPresenceType.Phone, StatusBusy = "Busy" });
            Assert.True(CContext.Database.Save(user).Ok);
            var toolkit = Host<SytaTec.IToolkitWebSvc>(typeof(SytaTec.SytaTec), "/tws/SytaTec/SytaTec.svc");

            CMiniPresence presence = toolkit.TWS_GetUserPresence(user.UserInfos.Username);
            Assert.Equal(1, Assert.Single(presence.AllPresences).PresenceValue);
            Assert.Equal("Busy", presence.PresenceLabel);
        }

        /// <summary>
        /// The user's client waits for his events on the event server's V4 port (as SipConnectorTests'
        /// SipUser); a message event the toolkit sends for him reaches it. The toolkit's first events
        /// can come before its socket client or the user's client is joined: it sends until one arrives.
        /// </summary>
        [Fact]
        public void ToolkitMessageEventForAUserReachesThatUsersEventServerClient()
        {
            var user = NewUser();
            var toolkit = Host<SytaTec.IToolkitWebSvc>(typeof(SytaTec.SytaTec), "/tws/SytaTec/SytaTec.svc");
            using (var client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, CContext.Ports[EPortsName.EventPort.ToString()]);
                byte[] body = Encoding.UTF8.GetBytes("<TWS_WaitForGenericEvent><tokenGuid>" + ServerStart.StoreToken(user) + "</tokenGuid><type>TWS_CALLER</type></TWS_WaitForGenericEvent>");
                int size = CDelimiter.STATICDELIMITER.Length + 3 + body.Length;
                byte[] packet = CDelimiter.STATICDELIMITER.Concat(new[] { (byte)(size >> 16), (byte)(size >> 8), (byte)size }).Concat(body).ToArray();
                client.GetStream().Write(packet, 0, packet.Length);
                var received = new StringBuilder();
                string text = "text-" + NewGuid();
                string token = ServerStart.StoreToken(user);
                for (int i = 0; i < 40 && !received.ToString().Contains(text); i++)
                {
                    toolkit.TWS_SendMessageEvent(token, user.Guid, "SyncMyUI", "TWS-CAL", text);
                    Thread.Sleep(250);
                    byte[] buffer = new byte[65536];
                    while (client.Available > 0)
                        received.Append(Encoding.UTF8.GetString(buffer, 0, client.GetStream().Read(buffer, 0, buffer.Length)));
                }

                Assert.Contains(text, received.ToString());
            }
        }

        /// <summary>
        /// A user whose device protocol has no contact monitor (PJSIP) is answered an error code for a
        /// device query.
        /// </summary>
        [Fact]
        public void ToolkitAnswersADeviceQueryWithNoContactMonitorWithAnError()
        {
            var user = NewUser();
            user.Devices.Add(new CDevice { Guid = NewGuid(), Number = "721", Protocole = EProtocol.PJSIP });
            Assert.True(CContext.Database.Save(user).Ok);
            var toolkit = Host<SytaTec.IToolkitWebSvc>(typeof(SytaTec.SytaTec), "/tws/SytaTec/SytaTec.svc");

            Assert.Equal(-1, toolkit.TWS_QueryDevice(ServerStart.StoreToken(user), user.Guid, 0));
        }

        [Fact]
        public void ToolkitRefusesToSetAForwardWithAnUnknownToken()
        {
            int previousPort = CContext.Ports[EPortsName.TWS_UnSecured.ToString()];
            try
            {
                var toolkit = Toolkit(NewGuid());

                Assert.Equal(Convert.ToInt32(EError.EtwsInvalidToken), toolkit.TWS_SetForwardOnByDevice(NewGuid(), "720", "0612345678", 1));
                Assert.Null(toolkit.TWS_QueryDeviceForwardInfo(NewGuid(), NewGuid()));
            }
            finally
            {
                CContext.Ports[EPortsName.TWS_UnSecured.ToString()] = previousPort;
            }
        }
        #endregion
    }
}
