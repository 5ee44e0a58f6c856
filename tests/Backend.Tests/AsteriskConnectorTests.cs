using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using DorsaLix;
using RaldaNo;
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server.AST;
using Telvirex.TWS.Server.SocketsEx;
using TWS_Context;
using TWS_Interfaces;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// Jobs of the Asterisk (ARI) connector (017): ARI events of the Stasis applications become
    /// call events on the monitor's devices, and call requests become ARI REST calls. The Asterisk
    /// end is a tiny local ARI endpoint started here on port 8088 (the connector's fixed ARI port)
    /// of a loopback address picked at random (127.0.0.x), which the PBX link's PbxDomain names.
    /// The monitors' event provider is joined (as a host joins it) to an event server end on this
    /// machine. The controllers are the program's own (ServerStart): the queues' devices, users,
    /// forward rules and dialing plans are stored in the database.
    /// </summary>
    public class AsteriskConnectorTests
    {
        static readonly CAriEnd Ari;
        static readonly CEventServerEnd EventServer = new CEventServerEnd();
        static readonly CGenericEventProvider Events;

        static AsteriskConnectorTests()
        {
            ServerStart.Init();
            var random = new Random();
            for (int attempt = 0; Ari == null; attempt++)
            {
                try { Ari = new CAriEnd("127.0.0." + random.Next(2, 250), 8088); }
                catch (SocketException) { if (attempt > 20) throw; }
            }

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int eventPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var server = new SocketServer(EventServer, DelimiterType.STATICFXD, CDelimiter.STATICDELIMITER, 16384, 65536, 0, 0);
            server.AddListener("events", new IPEndPoint(IPAddress.Loopback, eventPort));
            server.Start();
            Events = new CGenericEventProvider("ast-test", (OnEventDelegate)null, (byte[])null, false, true);
            var client = new SocketClient(Events, DelimiterType.STATICFXD, CDelimiter.STATICDELIMITER, 16384, 65536, 1200000, -1);
            client.AddConnector("ast-test", new IPEndPoint(IPAddress.Loopback, eventPort), EncryptType.NONE, CompressionType.NONE, (ICryptoService)null, 65000, 30000);
            client.Start();
            // The provider's first message (its token) tells that it is joined.
            var deadline = DateTime.Now.AddSeconds(5);
            while (EventServer.Text.Length == 0 && DateTime.Now < deadline)
                Thread.Sleep(20);
        }

        /// <summary>An event server end: keeps the text of all it receives.</summary>
        class CEventServerEnd : BaseSocketService
        {
            readonly StringBuilder _text = new StringBuilder();
            public string Text { get { lock (_text) return _text.ToString(); } }
            public override void OnConnected(ConnectionEventArgs e) { e.Connection.BeginReceive(); }
            public override void OnReceived(MessageEventArgs e)
            {
                lock (_text) _text.Append(Encoding.UTF8.GetString(e.Buffer));
                e.Connection.BeginReceive();
            }
        }

        /// <summary>
        /// The Asterisk end: keeps every REST request ("METHOD /ari/path?query"), answers it, and
        /// pushes events to the WebSockets of /ari/events by application name.
        /// </summary>
        class CAriEnd
        {
            public readonly BlockingCollection<string> Requests = new BlockingCollection<string>();
            readonly ConcurrentDictionary<string, List<Stream>> _apps = new ConcurrentDictionary<string, List<Stream>>();
            readonly TcpListener _listener;
            public readonly string Host;

            public CAriEnd(string host, int port)
            {
                Host = host;
                _listener = new TcpListener(IPAddress.Parse(host), port);
                _listener.Start();
                new Thread(() => { while (true) { var c = _listener.AcceptTcpClient(); new Thread(() => Serve(c)) { IsBackground = true }.Start(); } }) { IsBackground = true }.Start();
            }

            void Serve(TcpClient client)
            {
                try
                {
                    var stream = client.GetStream();
                    var head = new StringBuilder();
                    while (!head.ToString().EndsWith("\r\n\r\n"))
                    {
                        int b = stream.ReadByte();
                        if (b < 0) return;
                        head.Append((char)b);
                    }
                    string[] lines = head.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    string[] requestLine = lines[0].Split(' ');
                    string key = lines.Where(l => l.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase)).Select(l => l.Substring(18).Trim()).FirstOrDefault();
                    if (key != null)
                    {
                        string accept = Convert.ToBase64String(SHA1.Create().ComputeHash(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
                        byte[] ok = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
                        stream.Write(ok, 0, ok.Length);
                        string app = Uri.UnescapeDataString(requestLine[1].Split('?')[1].Split('&').First(p => p.StartsWith("app=")).Substring(4));
                        var sockets = _apps.GetOrAdd(app, _ => new List<Stream>());
                        lock (sockets) sockets.Add(stream);
                        return;
                    }
                    Requests.Add(requestLine[0] + " " + Uri.UnescapeDataString(requestLine[1]));
                    string body = requestLine[1].StartsWith("/ari/deviceStates/") ? "{\"name\":\"x\",\"state\":\"NOT_INUSE\"}" : "{}";
                    byte[] response = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
                    stream.Write(response, 0, response.Length);
                    client.Close();
                }
                catch (IOException)
                {
                }
            }

            public bool WaitForApp(string app)
            {
                var deadline = DateTime.Now.AddSeconds(10);
                List<Stream> sockets;
                while (!(_apps.TryGetValue(app, out sockets) && sockets.Count > 0))
                {
                    if (DateTime.Now > deadline) return false;
                    Thread.Sleep(20);
                }
                return true;
            }

            /// <summary>Sends one event as a text frame to every socket of the application.</summary>
            public void Push(string app, string json)
            {
                byte[] payload = Encoding.UTF8.GetBytes(json);
                var frame = new List<byte> { 0x81 };
                if (payload.Length < 126) frame.Add((byte)payload.Length);
                else { frame.Add(126); frame.Add((byte)(payload.Length >> 8)); frame.Add((byte)payload.Length); }
                frame.AddRange(payload);
                List<Stream> sockets = _apps[app];
                lock (sockets)
                    foreach (var s in sockets) s.Write(frame.ToArray(), 0, frame.Count);
            }

            /// <summary>The next request that starts with the given text, within five seconds.</summary>
            public string Next(string start)
            {
                string request;
                var deadline = DateTime.Now.AddSeconds(5);
                while (Requests.TryTake(out request, Math.Max(0, (int)(deadline - DateTime.Now).TotalMilliseconds)))
                    if (request.StartsWith(start)) return request;
                return null;
            }
        }

        /// <summary>The monitor with its providers in reach of the test.</summary>
        class CAstMonitor : CMonitor
        {
            public CAstMonitor() : base(EMonitorType.HiPath) { }
            public CProvider Provider(string linkGuid) { return (CProvider)genericProvider[linkGuid]; }
        }

        static string StasisStart(string app, string channelId, string exten, string caller, params string[] args)
        {
            return "{\"type\":\"StasisStart\",\"application\":\"" + app + "\",\"args\":[" + string.Join(",", args.Select(a => "\"" + a + "\"")) + "]," +
                   "\"channel\":{\"id\":\"" + channelId + "\",\"name\":\"PJSIP/trunk-1\",\"state\":\"Ring\",\"caller\":{\"name\":\"\",\"number\":\"" + caller + "\"}," +
                   "\"dialplan\":{\"context\":\"from-trunk\",\"exten\":\"" + exten + "\",\"priority\":1}}}";
        }

        static string StasisEnd(string app, string channelId, string exten)
        {
            return "{\"type\":\"StasisEnd\",\"application\":\"" + app + "\",\"channel\":{\"id\":\"" + channelId + "\",\"dialplan\":{\"exten\":\"" + exten + "\"}}}";
        }

        /// <summary>
        /// A domain with one Asterisk link on this machine and one phone queue on number
        /// queueNumber; the connector is logged in to the ARI end.
        /// </summary>
        static CAstMonitor StartDomain(string name, string queueNumber, out Device queueDevice)
        {
            var domain = new CDomain { Guid = name + "-dom", Name = name };
            var queue = new CPhoneQueue { Guid = name + "-queue", DomainGuid = domain.Guid, Device = new CDevice { Guid = name + "-qdev", Number = queueNumber } };
            CContext.Database.Save(queue);
            var link = new CPbxLink { Guid = name + "-link", DomainGuid = domain.Guid, Ip = Ari.Host, Port = 8088, PbxDomain = Ari.Host, PbxType = EPbxType.ASTERISK, Capacity = 10 };

            var events = Events;
            var monitor = new CAstMonitor();
            Assert.Equal(1, monitor.Init(ref events, domain, new[] { link }));
            monitor.StartQueueMonitor(queue);
            queueDevice = monitor.GetDevice(queueNumber);
            monitor.Provider(link.Guid).Login();
            Assert.True(Ari.WaitForApp("http"));
            return monitor;
        }

        static CGenericConnection WaitConnection(Device device, string connectionId, EConnectionState state)
        {
            var deadline = DateTime.Now.AddSeconds(5);
            CGenericConnection connection;
            while (((connection = device.getConnection(connectionId, false)) == null || connection.m_currentState != state) && DateTime.Now < deadline)
                Thread.Sleep(20);
            return connection;
        }

        /// <summary>
        /// A new user of the domain name + "-dom", whose internal numbers have up to four digits,
        /// with an "old" (busy) forward to forwardNumber in force: the user's guid.
        /// </summary>
        static string StoreUserWithForward(string name, string forwardNumber)
        {
            var user = new CContact { Guid = Guid.NewGuid().ToString(), DomainGuid = name + "-dom", IsUser = true, UserInfos = new CUserInfos { Username = name + "-user", Enabled = true } };
            Assert.True(CContext.Database.Save(user).Ok);
            CContext.Controllers.User.CreateDefaultProfile(user.Guid);
            Assert.True(CContext.Database.Save(new CDialingPlan { DomainGuid = user.DomainGuid, InternalLength = 4 }).Ok);
            Assert.True(CContext.Database.Save(new CRule
            {
                UserGuid = user.Guid,
                DomainGuid = user.DomainGuid,
                ApplicationGuid = CTwsApplicationsGuids.PHP,
                ApplicationShortName = "CAL",
                Name = "forward " + forwardNumber,
                IsEnabled = true,
                ActivationState = ERuleActivationState.Active,
                ForwardType = EForwardType.Old,
                ForwardNumber = forwardNumber,
                CallDirection = ECallDirectionType.BOTH,
                DateStart = DateTime.UtcNow.AddDays(-1),
                DateEnd = DateTime.UtcNow.AddDays(1),
                TimeStart = -1,
                TimeEnd = -1,
            }).Ok);
            return user.Guid;
        }

        [Fact]
        public void CallEnteringTheQueueApplicationIsDeliveredOnTheQueueDevice()
        {
            Device queueDevice;
            StartDomain("ast-a", "600", out queueDevice);

            Ari.Push("http", StasisStart("http", "chan-a1", "600", "0612345678", "7", "ast-a-queue"));

            CGenericConnection connection = WaitConnection(queueDevice, "chan-a1", EConnectionState.Delivered);
            Assert.NotNull(connection);
            Assert.Equal(EConnectionState.Delivered, connection.m_currentState);
            Assert.Equal("ast-a-queue", connection.m_queueGuid);
            Assert.Single(queueDevice.genericCCos);
            var deadline = DateTime.Now.AddSeconds(5);
            while (!EventServer.Text.Contains("0612345678") && DateTime.Now < deadline)
                Thread.Sleep(20);
            Assert.Contains("0612345678", EventServer.Text);
        }
        [Fact]
        public void QueueDivertContinuesTheCallInTheContextNamedByItsStasisArgument()
        {
            Device queueDevice;
            var monitor = StartDomain("ast-b", "610", out queueDevice);
            Ari.Push("http", StasisStart("http", "chan-b1", "610", "0611111111", "42", "ast-b-queue"));
            Assert.NotNull(WaitConnection(queueDevice, "chan-b1", EConnectionState.Delivered));
            Ari.Push("http", StasisStart("http", "chan-b2", "610", "0611111112", "43", "ast-b-queue"));
            Assert.NotNull(WaitConnection(queueDevice, "chan-b2", EConnectionState.Delivered));

            Assert.Equal(EError.Success, ((IGenericMonitor)monitor).DivertCallFromQueue("chan-b1", "610", "201"));

            Assert.Equal("POST /ari/channels/chan-b1/continue?context=from-internal-mk-42&extension=201", Ari.Next("POST /ari/channels/chan-b1/continue"));
            Assert.Equal("201", queueDevice.getConnection("chan-b1", false).genericForwardedUser.m_rawUserNumber);
        }

        [Fact]
        public void CallLeavingTheQueueApplicationStopsItsHoldMusicAndIsClearedOnTheQueueDevice()
        {
            Device queueDevice;
            StartDomain("ast-c", "620", out queueDevice);
            Ari.Push("http", StasisStart("http", "chan-c1", "620", "0622222222", "7", "ast-c-queue"));
            CGenericConnection connection = WaitConnection(queueDevice, "chan-c1", EConnectionState.Delivered);
            Assert.NotNull(connection);

            Ari.Push("http", StasisEnd("http", "chan-c1", "620"));

            Assert.NotNull(Ari.Next("DELETE /ari/channels/chan-c1/moh"));
            var deadline = DateTime.Now.AddSeconds(5);
            while (connection.m_currentState != EConnectionState.Cleared && DateTime.Now < deadline)
                Thread.Sleep(20);
            Assert.Equal(EConnectionState.Cleared, connection.m_currentState);
        }

        [Fact]
        public void BusyCallWithAnOldForwardRuleIsRedirectedToTheInternalNumber()
        {
            Device queueDevice;
            StartDomain("ast-d", "630", out queueDevice);
            Assert.True(Ari.WaitForApp("forward"));
            string user = StoreUserWithForward("ast-d", "205");

            Ari.Push("forward", StasisStart("forward", "chan-d1", "300", "0633333333", "-t1", "b", user));

            Assert.Equal("GET /ari/deviceStates/pjsip/300-t1", Ari.Next("GET /ari/deviceStates/"));
            Assert.Equal("POST /ari/channels/chan-d1/redirect?endpoint=pjsip/205-t1", Ari.Next("POST /ari/channels/chan-d1/"));
        }

        [Fact]
        public void UnreachableCallWhoseRuleIsNotANoAnswerForwardResumesTheDialplan()
        {
            Device queueDevice;
            StartDomain("ast-e", "640", out queueDevice);
            Assert.True(Ari.WaitForApp("forward"));
            string user = StoreUserWithForward("ast-e", "206");

            Ari.Push("forward", StasisStart("forward", "chan-e1", "301", "0644444444", "", "u", user));

            Assert.Equal("POST /ari/channels/chan-e1/continue", Ari.Next("POST /ari/channels/chan-e1/"));
        }

        [Fact]
        public void LinksToTheSameAsteriskShareOneAriConnectionWhateverTheSpacesAroundItsName()
        {
            var domain = new CDomain { Guid = "ast-f-dom", Name = "ast-f" };
            var events = Events;
            var monitor = new CAstMonitor();
            var first = new CPbxLink { Guid = "ast-f-link1", DomainGuid = domain.Guid, Ip = "127.0.0.1", Port = 8088, PbxDomain = "pbx-f.local", PbxType = EPbxType.ASTERISK };
            var second = new CPbxLink { Guid = "ast-f-link2", DomainGuid = domain.Guid, Ip = "127.0.0.1", Port = 8088, PbxDomain = " pbx-f.local ", PbxType = EPbxType.ASTERISK };

            Assert.Equal(2, monitor.Init(ref events, domain, new[] { first, second }));

            Assert.Same(monitor.Provider("ast-f-link1").m_astProvider, monitor.Provider("ast-f-link2").m_astProvider);
            Assert.Same(monitor.Provider("ast-f-link1"), monitor.Provider("ast-f-link1").m_astProvider.providers[domain.Guid]);
            Assert.Equal(0, new CAstMonitor().Init(ref events, domain, new CPbxLink[0]));
        }

        [Fact]
        public void VoicemailCallWithNoDefaultCompanyIsStillSentBackToTheDialplan()
        {
            Device queueDevice;
            StartDomain("ast-i", "670", out queueDevice);
            Assert.True(Ari.WaitForApp("voicemail"));

            Ari.Push("voicemail", StasisStart("voicemail", "chan-i1", "670", "0677777777"));

            Assert.Equal("POST /ari/channels/chan-i1/continue", Ari.Next("POST /ari/channels/chan-i1/continue"));
        }

        /// <summary>
        /// Deleting the internal immediate forward in the request that sets the immediate forward
        /// clears the internal one only: the returned forward info keeps the forward just set.
        /// </summary>
        [Fact]
        public void SetAllForwardsDeletingTheInternalForwardKeepsTheImmediateForwardSet()
        {
            CForwardInfo info = new Device().SetAllForwards(new CForwardInfo { ImmInt = "3000" }, new CForwardInfo { Imm = "4000" });

            Assert.Equal("4000", info.Imm);
            Assert.Equal("", info.ImmInt);
        }
    }
}
