using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using DorsaLix;
using TWS_Context;
using RaldaNo;
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server;
using Telvirex.TWS.Server.SocketsEx;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// Jobs of the CTI framework (037 + 038, Telvirex.TWS.GenericClass), over the program's own
    /// factory (ServerStart): parameters not stored give their default values.
    /// </summary>
    public class CtiFrameworkTests
    {
        static CtiFrameworkTests()
        {
            ServerStart.Init();
        }

        /// <summary>An event server end: keeps what it receives, lets the test send back.</summary>
        class CEventServerEnd : BaseSocketService
        {
            public readonly BlockingCollection<byte[]> Received = new BlockingCollection<byte[]>();
            public readonly BlockingCollection<ISocketConnection> Connected = new BlockingCollection<ISocketConnection>();
            public override void OnConnected(ConnectionEventArgs e) { Connected.Add(e.Connection); e.Connection.BeginReceive(); }
            public override void OnReceived(MessageEventArgs e) { Received.Add(e.Buffer); e.Connection.BeginReceive(); }
        }

        [Fact]
        public void GenericSocketClientHandsOverItsTokenAndCarriesEventsBothWays()
        {
            int port = ServerStart.FreePort();
            var end = new CEventServerEnd();
            var server = new SocketServer(end, DelimiterType.Static, CDelimiter.STATICDELIMITER, 16384, 65536, 0, 0);
            server.AddListener("events", new IPEndPoint(IPAddress.Loopback, port));
            server.Start();
            try
            {
                var received = new BlockingCollection<object>();
                var client = new CGenericSocketClient("token-42", e => received.Add(e), false, true,
                    ESocketServerType.Trading, new IPEndPoint(IPAddress.Loopback, port));

                // The first message is the connection-ready command carrying the token.
                byte[] ready;
                Assert.True(end.Received.TryTake(out ready, 5000));
                Assert.Equal(CCommands.CMD_RESPONSE_EVENT_CONNECTION_READY.Replace("SECURITY_TOKEN", "token-42"), Encoding.UTF8.GetString(ready));
                Assert.True(client.IsConnected);

                client.SendGenericEvent(EEventType.ServerEvent, "user-1", "object-1", "name-1", null);
                byte[] sent;
                Assert.True(end.Received.TryTake(out sent, 5000));
                CGenericEvent onServer = new CGenericEventSerializer().deserializeByteToGenericEvent(sent, Encoding.UTF8.BodyName);
                Assert.Equal("ServerEvent", onServer.eventType);
                Assert.Equal("user-1", onServer.userGuid);
                Assert.Equal("object-1", onServer.objectGuid);

                // What the server sends comes to the client's delegate as a CGenericEvent (the
                // delegate also sees "Connected" and the events the client sent itself).
                ISocketConnection connection;
                Assert.True(end.Connected.TryTake(out connection, 5000));
                connection.BeginSend(new CGenericEventSerializer().serializeGenericEventFromObject(
                    new CGenericEvent(EEventType.UserEvent, "user-2", "object-2", "name-2", null)));
                object got = null;
                var deadline = DateTime.Now.AddSeconds(5);
                while (!(got is CGenericEvent && ((CGenericEvent)got).userGuid == "user-2") && received.TryTake(out got, Math.Max(0, (int)(deadline - DateTime.Now).TotalMilliseconds))) { }
                var onClient = Assert.IsType<CGenericEvent>(got);
                Assert.Equal("UserEvent", onClient.eventType);
                Assert.Equal("user-2", onClient.userGuid);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void GenericProviderConnectsToThePbxLinkAndStopClosesTheLink()
        {
            // The PBX end of a CTI link on this machine.
            var pbx = new TcpListener(IPAddress.Loopback, 0);
            pbx.Start();
            int port = ((IPEndPoint)pbx.LocalEndpoint).Port;
            try
            {
                var provider = new CGenericProvider("p-2", new CPbxLink { Ip = "127.0.0.1", Port = port, Capacity = 10 }, new CDomain { Name = "d-2" });
                var accepting = pbx.AcceptTcpClientAsync();
                provider.Start();

                Assert.True(accepting.Wait(5000));
                Assert.Equal(EProviderStatus.ASSOCIATED, provider.m_Status);
                var link = accepting.Result;
                Assert.Equal(((IPEndPoint)link.Client.RemoteEndPoint).Port, provider.localEndPoint.Port);

                provider.Stop();
                Assert.Equal(EProviderStatus.CLOSED, provider.m_Status);
                link.ReceiveTimeout = 5000;
                Assert.Equal(0, link.GetStream().Read(new byte[16], 0, 16));
            }
            finally
            {
                pbx.Stop();
            }
        }

        [Fact]
        public void SupervisionEventIsWellFormedXmlNamingTheDeviceAndTheCaller()
        {
            var supervised = new CGenericConnectionSupervision { m_deviceNumber = "201", m_currentState = EConnectionState.Connected };
            supervised.m_Users[0] = new CGenericUser { m_publicUserNumber = "0612345678" };

            string xml = new CGenericDevice().getXMLSupervisionEvent(ref supervised, "CAL");

            XElement body = XDocument.Parse(xml).Descendants("Body").Single();
            Assert.Equal("Device_201", (string)body.Attribute("EventName"));
            Assert.Equal("0612345678", (string)body.Attribute("Caller"));
        }

        static string Md5(string text) =>
            string.Concat(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));

        [Fact]
        public void VirtualSipDeviceRegistersWithDigestCredentialsAndKeepsTheGrantedExpiry()
        {
            // A registrar on this machine: challenges a REGISTER without credentials, checks the
            // digest of the next one and grants 2 s in its Expires header.
            var registrar = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            int port = ((IPEndPoint)registrar.Client.LocalEndPoint).Port;
            var expires = new BlockingCollection<string>();
            bool digestOk = false;
            var thread = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var from = new IPEndPoint(IPAddress.Any, 0);
                        string[] lines = Encoding.UTF8.GetString(registrar.Receive(ref from)).Split(new[] { "\r\n" }, StringSplitOptions.None);
                        Func<string, string> header = n => lines.Where(l => l.StartsWith(n + ":")).Select(l => l.Substring(n.Length + 1).Trim()).FirstOrDefault();
                        string auth = header("Authorization"), status;
                        string common = string.Join("\r\n", lines.Where(l => l.StartsWith("Via:") || l.StartsWith("From:") || l.StartsWith("To:") || l.StartsWith("Call-ID:") || l.StartsWith("CSeq:")));
                        if (auth == null)
                            status = "401 Unauthorized\r\n" + common + "\r\nWWW-Authenticate: Digest realm=\"tws\", nonce=\"n-1\"";
                        else
                        {
                            string expected = Md5(Md5("201:tws:s3cret") + ":n-1:" + Md5("REGISTER:sip:127.0.0.1:" + port));
                            digestOk = auth.Contains("response=\"" + expected + "\"");
                            expires.Add(header("Expires"));
                            status = "200 OK\r\n" + common + "\r\nContact: <sip:201@127.0.0.1>\r\nExpires: 2";
                        }
                        byte[] answer = Encoding.UTF8.GetBytes("SIP/2.0 " + status + "\r\nContent-Length: 0\r\n\r\n");
                        registrar.Send(answer, answer.Length, from);
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true };
            thread.Start();

            var provider = new CGenericProvider("p-1", new CPbxLink { Ip = "127.0.0.1", Port = 5060 }, new CDomain { Name = "d-1" });
            provider.localEndPoint = new IPEndPoint(IPAddress.Loopback, 0);
            var device = new CGenericDevice
            {
                m_provider = provider,
                m_CDevice = new CDevice
                {
                    Number = "201",
                    SipConfiguration = new CSipConfiguration { Proxy = "127.0.0.1:" + port, Password = CHelps.Crypt("s3cret", null) }
                }
            };
            try
            {
                device.PrepareVirtualSipDevice(null);
                string first;
                Assert.True(expires.TryTake(out first, 10000));
                Assert.True(digestOk);
                Assert.Equal("1800", first);

                // The renewal comes a second before the granted expiry and asks for that expiry.
                string renewal;
                Assert.True(expires.TryTake(out renewal, 5000));
                Assert.Equal("2", renewal);

                // Unregistering stops the renewals and sends an expiry of 0.
                device.UnRegisterVirtualSip();
                string last = null;
                while (last != "0" && expires.TryTake(out last, 10000)) { }
                Assert.Equal("0", last);
            }
            finally
            {
                device.UnsetVirtualSipRegister();
                registrar.Close();
            }
        }
    }
}
