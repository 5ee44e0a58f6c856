using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PlugIn;
using RaldaNo;
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server;
using Telvirex.TWS.Server.SIP;
using Telvirex.TWS.Server.SocketsEx;
using TWS_Context;
using TWS_Interfaces;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The SIP/PJSIP connector (020) as TWS_PJSIPServices (007) wires it: a generic event provider
    /// whose SocketsEx client reaches the event server (036 on its connector port, started as
    /// EventServerTests starts it, over the controllers of ServerStart), then PJSIPService started on it, its
    /// media API socket on a free PORT_SIP. All that the event server gets is read on its
    /// all-events port. The SIP engine is the pjsua2 stand-in: its far end (Endpoint.simulate*)
    /// sends the INVITEs. PJSIPService is a process-wide singleton, so it is started once.
    /// </summary>
    public class SipConnectorTests
    {
        static int SipApiPort;
        static readonly StringBuilder AllEvents = new StringBuilder();
        static readonly object StartLock = new object();
        static readonly TcpClient MediaClient = new TcpClient();
        static CGenericEventProvider Provider;
        static bool _started;

        readonly EventServerTests _eventServer = new EventServerTests();

        const string Invite =
            "INVITE sip:{0}@pbx.local SIP/2.0\r\n" +
            "From: \"Caller\" <sip:0611223344@pbx.local>;tag=1\r\n" +
            "To: <sip:{0}@pbx.local>\r\n" +
            "Call-ID: {1}@pbx.local\r\n" +
            "{2}" +
            "\r\n";

        public SipConnectorTests()
        {
            lock (StartLock)
            {
                if (!_started)
                {
                    TcpClient all = new TcpClient();
                    all.Connect(IPAddress.Loopback, CContext.Ports[EPortsName.EventAllPort.ToString()]);
                    new Thread(() => Copy(all, AllEvents)) { IsBackground = true }.Start();

                    // Taken once the event server holds its ports.
                    CContext.Ports[EPortsName.PORT_SIP.ToString()] = SipApiPort = ServerStart.FreePort();
                    // As CStarter.Start: the provider and its client to the event server, then the service.
                    CGenericEventProvider provider = Provider = new CGenericEventProvider(EToken.PJS_TOKEN, (OnEventDelegate)null, (byte[])null, false, false);
                    SocketClient client = new SocketClient(provider, DelimiterType.STATICFXD, CDelimiter.STATICDELIMITER, 16384, 65536, 1200000, -1);
                    client.AddConnector("TWS_PJSIPServices", new IPEndPoint(IPAddress.Loopback, CContext.Ports[EPortsName.EventSupPort.ToString()]), EncryptType.NONE, CompressionType.NONE, (ICryptoService)null, 65000, 30000);
                    client.Start();
                    // CStarter runs Start on a worker thread of its own (it names the thread).
                    Thread starter = new Thread(() => PJSIPService.Instance.Start(provider));
                    starter.Start();
                    starter.Join();
                    _started = true;
                }
            }
        }

        static string Text { get { lock (AllEvents) return AllEvents.ToString(); } }

        [Fact]
        public void IncomingCallOnAMonitoredAccountReachesTheEventServer()
        {
            string userGuid = Guid.NewGuid().ToString();
            PJSIPService.Instance.OnInitAccountForMonitorService(new InitAccount { AccountId = "2001", UserName = "2001", Proxy = "pbx.local", Password = "pw", userGuid = userGuid });
            PJSIPService.Instance.OnRegister(null, new Register { AccountId = "2001" });

            Ring("2001", "call-2001", "");

            Assert.True(Until(() => Text.Contains(userGuid) && Text.Contains("0611223344")), Text);
        }

        /// <summary>
        /// As CStarter starts a domain with a SIP link: the user's unsupervised softphone, his web
        /// client connected (TWS presence), registers with the PBX (a UDP socket here, his SIP
        /// proxy), which sends its INVITE where the REGISTER came from; the call reaches his 9002
        /// client.
        /// </summary>
        [Fact]
        public void IncomingCallToAUserReachesTheUsersV4ClientThroughTheEventServer()
        {
            using (SipUser user = new SipUser("1001"))
            {
                user.Send(string.Format(Invite, "1001", "call-1001", user.Via("1001") + "CSeq: 1 INVITE\r\nContent-Length: 0\r\n"));

                Assert.Contains("SIP/2.0 180 Ringing", user.Receive());
                Assert.True(Until(() => user.Received.Contains("0611223344")), user.Received);
                Assert.Contains(user.Guid, user.Received);
            }
        }

        /// <summary>
        /// The far end cancels the ringing call: its CANCEL gets 200, the INVITE 487, and the user's
        /// 9002 client gets the cleared connection.
        /// </summary>
        [Fact]
        public void CallCancelledWhileRingingIsAnsweredAndClearedOnTheUsersV4Client()
        {
            using (SipUser user = new SipUser("1002"))
            {
                string invite = string.Format(Invite, "1002", "call-1002", user.Via("1002") + "CSeq: 1 INVITE\r\nContent-Length: 0\r\n");
                user.Send(invite);
                Assert.Contains("SIP/2.0 180 Ringing", user.Receive());
                Assert.True(Until(() => user.Received.Contains("0611223344")), user.Received);

                user.Send(invite.Replace("INVITE sip:", "CANCEL sip:").Replace("CSeq: 1 INVITE", "CSeq: 1 CANCEL"));
                string[] responses = { user.Receive(), user.Receive() };

                Assert.Contains(responses, r => r.StartsWith("SIP/2.0 487 ") && r.Contains("CSeq: 1 INVITE"));
                Assert.Contains(responses, r => r.StartsWith("SIP/2.0 200 ") && r.Contains("CSeq: 1 CANCEL"));
                Assert.True(Until(() => user.Received.Contains("<m_currentState>disconnected</m_currentState>")), user.Received);
            }
        }

        /// <summary>
        /// Two calls ring on the user's softphone and the far end cancels the first: the second,
        /// diverted through his domain's monitor as the toolkit diverts it (by its SIP call id),
        /// still gets 302 Moved Temporarily, though the first call's SIP client now has no call.
        /// </summary>
        [Fact]
        public void DivertOfARingingCallAfterAnEndedCallSendsTheFarEndA302()
        {
            using (SipUser user = new SipUser("1003"))
            {
                string invite = string.Format(Invite, "1003", "call-1003", user.Via("1003") + "CSeq: 1 INVITE\r\nContent-Length: 0\r\n");
                user.Send(invite);
                Assert.Contains("SIP/2.0 180 Ringing", user.Receive());
                user.Send(string.Format(Invite, "1003", "call-1003-2", user.Via("1003-2") + "CSeq: 1 INVITE\r\nContent-Length: 0\r\n"));
                Assert.Contains("SIP/2.0 180 Ringing", user.Receive());
                user.Send(invite.Replace("INVITE sip:", "CANCEL sip:").Replace("CSeq: 1 INVITE", "CSeq: 1 CANCEL"));
                Assert.StartsWith("SIP/2.0 487 ", user.Receive());
                Assert.StartsWith("SIP/2.0 200 ", user.Receive());

                Assert.Equal(EError.twsNO_ERROR, user.Monitor.DivertCall("call-1003-2@pbx.local", "1003", "4000"));

                string response = user.Receive();
                Assert.StartsWith("SIP/2.0 302 ", response);
                Assert.Contains("Call-ID: call-1003-2@pbx.local", response);
            }
        }

        [Fact]
        public void CallToAPhoneQueueOfTheMonitoredDomainGivesTheQueueEvent()
        {
            DorsaLix.CDomain domain = new DorsaLix.CDomain { Guid = Guid.NewGuid().ToString(), Name = "sip-domain-q" };
            string queueGuid = Guid.NewGuid().ToString();
            CContext.Database.Save(new DorsaLix.CPhoneQueue { Guid = queueGuid, DomainGuid = domain.Guid, Name = "Queue 2000",
                Device = new DorsaLix.CDevice { Number = "2000", DomainGuid = domain.Guid, SipConfiguration = new DorsaLix.CSipConfiguration { Username = "2000", Proxy = "pbx.local" } } });

            new CMonitor(EMonitorType.HiPath) { m_domain = domain }.Start(false);
            Ring("2000", "call-2000", "");

            Assert.True(Until(() => Text.Contains("QueuedCCoEvent") && Text.Contains(queueGuid)), Text);
        }

        [Fact]
        public void MediaClientAccountInitIsAcknowledgedOnItsSocket()
        {
            // Left open: when a media client leaves, PJSIPService drops every account
            // (OnDisconnected), which would take the other tests' accounts away.
            TcpClient media = MediaClient;
            media.Connect(IPAddress.Loopback, SipApiPort);
            NetworkStream stream = media.GetStream();
            string init = "{\"Module\":\"SIP\",\"Command\":\"INITREQ_EXPMID\",\"AccountId\":\"3001\",\"UserName\":\"3001\",\"Proxy\":\"pbx.local\"}";
            byte[] packet = Encoding.UTF8.GetBytes(init).Concat(CDelimiter.STATICDELIMITER).ToArray();
            stream.Write(packet, 0, packet.Length);

            StringBuilder received = new StringBuilder();
            stream.ReadTimeout = 200;
            byte[] buffer = new byte[4096];
            Until(() =>
            {
                try { int n = stream.Read(buffer, 0, buffer.Length); received.Append(Encoding.UTF8.GetString(buffer, 0, n)); }
                catch (System.IO.IOException) { }
                return received.ToString().Contains("CMD_RESULT_SUCCEEDED");
            });

            string text = received.ToString();
            Assert.Contains("\"Command\":\"IDThread\"", text);
            Assert.Contains("\"Command\":\"ACCOUNT_INIT\",\"AccountId\":\"3001\"", text);
            Assert.Contains("CMD_RESULT_SUCCEEDED", text);
        }

        [Fact]
        public void RingingInboundCallOffersAnswerOnly()
        {
            var events = QueueAccount("5001");

            Ring("5001", "call-5001", "");

            Assert.True(Until(() => !events.IsEmpty));
            CGenericConnection gc = events.First();
            Assert.Equal(EConnectionDirection.CONNECTIONDIRECTION_INBOUND, gc.m_connectionDirection);
            Assert.True(gc.m_callAction.Answer);
            Assert.False(gc.m_callAction.Release);
            Assert.False(gc.m_callAction.Hold);
            Assert.Equal("0611223344", gc.m_Users[0].m_publicUserNumber);
        }

        [Fact]
        public void ReferredByHeaderWinsOverDiversionAsLastRedirectingParty()
        {
            var events = QueueAccount("5002");

            Ring("5002", "call-5002", "Diversion: <sip:1111@pbx.local>;reason=no-answer\r\nReferred-By: <sip:2222@pbx.local>\r\n");

            Assert.True(Until(() => !events.IsEmpty));
            Assert.Equal("2222", events.First().genericLastRedirectedUser.m_publicUserNumber);
        }

        [Fact]
        public void QueueDivertOfARingingCallTransfersItToTheTargetOnTheProxyAndEndsTheLeg()
        {
            var events = QueueAccount("5003");
            int callId = Ring("5003", "call-5003", "");
            Assert.True(Until(() => !events.IsEmpty));
            pjsip.Call call = pjsip.Endpoint.instance().findCall(callId);

            PJSIPService.Instance.DivertCallFromQueue(null, new DivertCall { AccountId = "5003", Cid = callId.ToString(), szTo = "4000" });

            Assert.True(Until(() => events.Any(e => e.m_currentState == EConnectionState.EConnectionState_Null)));
            Assert.Equal("sip:4000@pbx.local", call.TransferTarget);
            Assert.Equal("4000", events.Last().genericForwardedUser.m_rawUserNumber);
        }

        [Fact]
        public void RequestWaitingForItsResponseKeepsTheResponseOnceSignalled()
        {
            CMonitor monitor = new CMonitor(EMonitorType.HiPath);
            monitor.m_domain = new DorsaLix.CDomain { Name = "sip-domain" };
            monitor.addDeviceRequest(42, null, true);

            EError result = EError.FAIL;
            Thread waiter = new Thread(() => result = monitor.waitResponseEvent(42));
            waiter.Start();
            Until(() => monitor.findDeviceRequest(42).evt != null);
            monitor.removeDeviceRequest(42, "answer");
            waiter.Join();

            Assert.Equal(EError.SUCCESS, result);
            Assert.Equal("answer", monitor.findDeviceRequest(42).response);
            Assert.Equal(EError.TIMEOUT, monitor.waitResponseEvent(43));
        }

        /// <summary>A phone-queue account (PJSIPService.OnInitAccountForQueue), registered; returns its connection events.</summary>
        static ConcurrentQueue<CGenericConnection> QueueAccount(string user)
        {
            var events = new ConcurrentQueue<CGenericConnection>();
            PJSIPService.Instance.OnInitAccountForQueue(new InitAccount { AccountId = user, UserName = user, Proxy = "pbx.local", Password = "pw", userGuid = Guid.NewGuid().ToString() },
                gc => events.Enqueue(gc), cmd => { });
            PJSIPService.Instance.OnRegister(null, new Register { AccountId = user });
            return events;
        }

        /// <summary>The far end calls user once the account is registered; returns the call id.</summary>
        static int Ring(string user, string callId, string extraHeaders)
        {
            int id = -1;
            Assert.True(Until(() => (id = pjsip.Endpoint.instance().simulateIncomingCall(user, string.Format(Invite, user, callId, extraHeaders))) >= 0));
            return id;
        }

        /// <summary>
        /// A user of a domain of his own, stored with the SIP link's unsupervised softphone NUMBER
        /// (his SIP proxy is the PBX, a UDP socket here) and a TWS presence, his token stored as a
        /// sign-in would; his client waits for his events on the event server's V4 port, and his
        /// domain's monitor is started as CStarter starts it, so his softphone registers with the PBX.
        /// </summary>
        sealed class SipUser : IDisposable
        {
            readonly UdpClient _pbx = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            readonly TcpClient _client = new TcpClient();
            readonly StringBuilder _received = new StringBuilder();
            IPEndPoint _connector = new IPEndPoint(IPAddress.Any, 0);

            public readonly string Guid = System.Guid.NewGuid().ToString();
            /// <summary>His domain's monitor, as the toolkit reaches it.</summary>
            public readonly IGenericMonitor Monitor;

            public SipUser(string number)
            {
                DorsaLix.CDomain domain = new DorsaLix.CDomain { Guid = System.Guid.NewGuid().ToString(), Name = "sip-domain-" + number };
                DorsaLix.CDevice device = new DorsaLix.CDevice { Number = number, DomainGuid = domain.Guid, Type = 1, Protocole = EProtocol.SIPSERVER201, IsSoftphoneNotSupervised = true,
                    SipConfiguration = new DorsaLix.CSipConfiguration { Username = number, Password = "pw", Proxy = "127.0.0.1", ProxyPort = ((IPEndPoint)_pbx.Client.LocalEndPoint).Port } };
                DorsaLix.CContact user = new DorsaLix.CContact { Guid = Guid, DomainGuid = domain.Guid, IsUser = true,
                    UserInfos = new DorsaLix.CUserInfos { Username = number }, Devices = { device },
                    Presences = { new DorsaLix.CPresenceInfo { Type = EPresenceType.TWS, StatusBusy = "Connected", Status = "Connected" } } };
                CContext.Database.Save(user);
                string token = ServerStart.StoreToken(user);

                _client.Connect(IPAddress.Loopback, CContext.Ports[EPortsName.EventPort.ToString()]);
                byte[] body = Encoding.UTF8.GetBytes("<TWS_WaitForGenericEvent><tokenGuid>" + token + "</tokenGuid><type>TWS_CALLER</type></TWS_WaitForGenericEvent>");
                int size = CDelimiter.STATICDELIMITER.Length + 3 + body.Length;
                byte[] packet = CDelimiter.STATICDELIMITER.Concat(new[] { (byte)(size >> 16), (byte)(size >> 8), (byte)size }).Concat(body).ToArray();
                _client.GetStream().Write(packet, 0, packet.Length);
                new Thread(() => Copy(_client, _received)) { IsBackground = true }.Start();

                CMonitor monitor = new CMonitor(EMonitorType.HiPath);
                monitor.Init(ref Provider, domain, new[] { new DorsaLix.CPbxLink { Guid = System.Guid.NewGuid().ToString(), Ip = "127.0.0.1", Port = 5060, Protocol = EProtocol.SIP } });
                Monitor = monitor;
                new Thread(() => monitor.Start(true, "")) { IsBackground = true }.Start();
                Assert.StartsWith("REGISTER sip:127.0.0.1:", Receive());
            }

            /// <summary>All that the user's client got.</summary>
            public string Received { get { lock (_received) return _received.ToString(); } }

            /// <summary>The Via header of the PBX, with a branch of its own.</summary>
            public string Via(string branch)
            {
                return "Via: SIP/2.0/UDP 127.0.0.1:" + ((IPEndPoint)_pbx.Client.LocalEndPoint).Port + ";branch=z9hG4bK" + branch + "\r\n";
            }

            /// <summary>A request of the PBX to the softphone, where its REGISTER came from.</summary>
            public void Send(string request)
            {
                byte[] data = Encoding.UTF8.GetBytes(request);
                _pbx.Send(data, data.Length, _connector);
            }

            /// <summary>The next message the softphone sends the PBX.</summary>
            public string Receive()
            {
                Assert.True(_pbx.Client.Poll(20000000, SelectMode.SelectRead), "No SIP message from the softphone.");
                return Encoding.UTF8.GetString(_pbx.Receive(ref _connector));
            }

            public void Dispose()
            {
                _client.Close();
                _pbx.Close();
            }
        }

        static bool Until(Func<bool> condition, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                if (condition())
                    return true;
                Thread.Sleep(20);
            }
            return condition();
        }

        /// <summary>Keeps all that the client receives, as text, until it closes.</summary>
        static void Copy(TcpClient client, StringBuilder text)
        {
            byte[] buffer = new byte[65536];
            int n;
            try
            {
                while ((n = client.GetStream().Read(buffer, 0, buffer.Length)) > 0)
                {
                    lock (text) text.Append(Encoding.UTF8.GetString(buffer, 0, n));
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Deleting the internal immediate forward in the request that sets the immediate forward
        /// clears the internal one only: the returned forward info keeps the forward just set.
        /// </summary>
        [Fact]
        public void SetAllForwardsDeletingTheInternalForwardKeepsTheImmediateForwardSet()
        {
            DorsaLix.CForwardInfo info = new Device().SetAllForwards(new DorsaLix.CForwardInfo { ImmInt = "3000" }, new DorsaLix.CForwardInfo { Imm = "4000" });

            Assert.Equal("4000", info.Imm);
            Assert.Equal("", info.ImmInt);
        }

        [Fact]
        public void ResponseThatComesBeforeTheWaitEndsTheWaitAsSucceeded()
        {
            CMonitor monitor = new CMonitor(EMonitorType.HiPath);
            monitor.m_domain = new DorsaLix.CDomain { Name = "sip-domain" };
            monitor.addDeviceRequest(44, null, true);
            monitor.removeDeviceRequest(44, "answer");

            Assert.Equal(EError.SUCCESS, monitor.waitResponseEvent(44));
        }

        [Fact]
        public void AnsweredInboundCallIsEstablishedAndOffersReleaseAndHold()
        {
            var events = QueueAccount("5004");
            int callId = Ring("5004", "call-5004", "");
            Assert.True(Until(() => !events.IsEmpty));

            PJSIPService.Instance.OnAnswerCall(null, new AnswerCall { AccountId = "5004", Cid = callId.ToString() });

            Assert.True(Until(() => events.Any(e => e.m_currentState == EConnectionState.Established && e.m_callAction.Release)));
            CGenericConnection gc = events.Last();
            Assert.True(gc.m_callAction.Hold);
            Assert.False(gc.m_callAction.Answer);
        }
    }
}
