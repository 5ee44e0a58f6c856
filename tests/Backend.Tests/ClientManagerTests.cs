using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using DorsaLix;
using RaldaNo;
using Telvirex.TWS.GenericClass;
using TWS_Context;
using TWS_Interfaces;
using TWS_Manager;
using TWS_Manager.Manager.libs;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The client manager (041): its event client against the real event server (036, started as
    /// EventServerTests starts it) and its rules on call events sent back to the server, over the
    /// program's own factory (ServerStart): the users and their tokens are stored in the database.
    /// </summary>
    public class ClientManagerTests
    {
        static readonly CGenericEventSerializer Serializer = new CGenericEventSerializer();

        static ClientManagerTests()
        {
            ServerStart.Init();
        }

        /// <summary>
        /// The event server as EventServerTests starts it (once per process), that test's own
        /// set-up left behind.
        /// </summary>
        static void StartEventServer()
        {
            (new EventServerTests() as IDisposable)?.Dispose();
        }

        /// <summary>A user stored in the database, with a stored token: its guid.</summary>
        static string SignedInUser(out CContact user, params CDevice[] devices)
        {
            user = new CContact { Guid = Guid.NewGuid().ToString(), DomainGuid = Guid.NewGuid().ToString(), IsUser = true, Lastname = "Vasseur", UserInfos = new CUserInfos { Username = "u" + Guid.NewGuid(), Enabled = true } };
            foreach (CDevice device in devices) user.Devices.Add(device);
            Assert.True(CContext.Database.Save(user).Ok);
            return ServerStart.StoreToken(user);
        }

        /// <summary>
        /// The client speaks its V4 framing (delimiter and 3-byte size) only to port 9002, so a relay
        /// on 127.0.0.1:9002 leads it to the event server's EventPort. The server knows the client by
        /// the token of its connection message; a connector's event for that user reaches it.
        /// </summary>
        [Fact]
        public void EventControllerOnTheV4PortReceivesTheEventAConnectorSends()
        {
            StartEventServer();
            CContact user;
            string token = SignedInUser(out user);

            var relay = new TcpListener(IPAddress.Loopback, 9002);
            relay.Start();
            new Thread(() => Relay(relay.AcceptTcpClient(), CContext.Ports[EPortsName.EventPort.ToString()])) { IsBackground = true }.Start();

            var received = new BlockingCollection<string>();
            var controller = new CEventController();
            controller.OnEvent += received.Add;
            controller.Init("127.0.0.1", 9002, EApplication.TWS_CALLER);
            controller.Connect(token);

            using (var connector = new TcpClient())
            {
                connector.Connect(IPAddress.Loopback, CContext.Ports[EPortsName.EventSupPort.ToString()]);
                var packet = Serializer.serializeGenericEventFromObject(new CGenericEvent("CGEtatEvent", user.Guid, "", "name", (string)null))
                    .Concat(CDelimiter.STATICDELIMITER).ToArray();
                CGenericEvent genericEvent = null;
                for (int i = 0; i < 40 && genericEvent == null; i++)
                {
                    connector.GetStream().Write(packet, 0, packet.Length);
                    while (genericEvent == null && received.TryTake(out string message, 250))
                    {
                        genericEvent = message.StartsWith("<") ? Serializer.deserializeByteToGenericEvent(Encoding.UTF8.GetBytes(message)) : null;
                    }
                }
                relay.Stop();

                Assert.True(controller.TcpIsConnected);
                Assert.NotNull(genericEvent);
                Assert.Equal("CGEtatEvent", genericEvent.eventType);
                Assert.Equal(user.Guid, genericEvent.userGuid);
            }
        }

        /// <summary>
        /// On the V4 port a frame (delimiter, 3-byte size, body) that reaches the client in two
        /// reads is put together and given to the client as one event.
        /// </summary>
        [Fact]
        public void EventControllerOnTheV4PortJoinsAFrameThatComesInTwoReads()
        {
            var server = new TcpListener(IPAddress.Loopback, 9002);
            server.Start();
            var received = new BlockingCollection<string>();
            var controller = new CEventController();
            controller.OnEvent += received.Add;
            controller.Init("127.0.0.1", 9002, EApplication.TWS_CALLER);
            controller.Connect("token-v4-split");

            // The client starts reading before it sends its connection message, which names its
            // token (a client left by another test may connect too).
            var buffer = new byte[4096];
            TcpClient client = null;
            while (client == null)
            {
                var accepting = server.AcceptTcpClientAsync();
                Assert.True(accepting.Wait(15000));
                int read = accepting.Result.GetStream().Read(buffer, 0, buffer.Length);
                if (Encoding.UTF8.GetString(buffer, 0, read).Contains("token-v4-split"))
                    client = accepting.Result;
            }
            server.Stop();
            // Left open to the end of the run, so the client does not try to connect again.
            V4Clients.Add(client);

            byte[] body = Encoding.UTF8.GetBytes("<event>split in two reads</event>");
            byte[] delimiter = Encoding.UTF8.GetBytes("82E51812-45C9-4733");
            int size = delimiter.Length + 3 + body.Length;
            byte[] frame = delimiter.Concat(new[] { (byte)(size >> 16), (byte)(size >> 8), (byte)size }).Concat(body).ToArray();
            client.GetStream().Write(frame, 0, 30);
            Thread.Sleep(500);
            client.GetStream().Write(frame, 30, frame.Length - 30);

            string message = null;
            while (message != "<event>split in two reads</event>" && received.TryTake(out message, 5000))
            {
            }
            Assert.Equal("<event>split in two reads</event>", message);
        }

        static readonly ConcurrentBag<TcpClient> V4Clients = new ConcurrentBag<TcpClient>();

        /// <summary>
        /// On the JSON port the event manager's client ends its messages with "\0" and names itself
        /// by its application event (TWS_CALLER); a connector's call event for its user reaches the
        /// manager's call channel of that user.
        /// </summary>
        [Fact]
        public void EventManagerOnTheJsonPortReceivesTheCallEventOfItsUser()
        {
            StartEventServer();
            CContact user;
            string token = SignedInUser(out user, new CDevice { Number = "244" });
            typeof(CTwsManager).GetField("_mTwsPorts", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null,
                new ZenvoTec.CTwsPorts("{\"UseSSL\":false,\"JSON\":\"" + CContext.Ports[EPortsName.JSONListenerPort.ToString()] + "\"}", "127.0.0.1"));
            var calls = new BlockingCollection<CGenericCCo[]>();
            ZenvoTec.Messenger.CMessengerManager.GENERICEVENT_CALL.Receive(calls, user.Guid, m => calls.Add(m.Content));

            new CEventManager(new ZenvoTec.CUser(new CToken { Guid = token, UserGuid = user.Guid }, new CUserProfile { User = user }, "127.0.0.1", null), EApplication.TWS_CALLER, null);

            using (var connector = new TcpClient())
            {
                connector.Connect(IPAddress.Loopback, CContext.Ports[EPortsName.EventSupPort.ToString()]);
                var packet = Serializer.serializeGenericEventFromObject(new CGenericEvent(user.Guid, "device-44", "244", new[] { Call("cco-44", ECCoState.delivered) }))
                    .Concat(CDelimiter.STATICDELIMITER).ToArray();
                CGenericCCo[] call = null;
                for (int i = 0; i < 40 && call == null; i++)
                {
                    connector.GetStream().Write(packet, 0, packet.Length);
                    calls.TryTake(out call, 250);
                }

                Assert.Equal("cco-44", call?[0].m_ccoId);
            }
        }

        /// <summary>The same call state of a device is sent once; another state of the call goes.</summary>
        [Fact]
        public void ACallEventIsSentOnceForTheSameStateOfADevice()
        {
            var list = new DoubleCallEventStateEvtsList();

            Assert.True(list.Authorized("201", Call("call-1", ECCoState.delivered)));
            Assert.False(list.Authorized("201", Call("call-1", ECCoState.delivered)));
            Assert.True(list.Authorized("201", Call("call-1", ECCoState.active)));
            Assert.True(list.Authorized("202", Call("call-1", ECCoState.delivered)));
            Assert.False(list.Authorized("201", new CGenericCCo()));
        }

        /// <summary>Only the last supervision state of a device is held: the one before it goes again.</summary>
        [Fact]
        public void ASupervisionEventIsRefusedOnlyWhileItIsTheLastStateOfTheDevice()
        {
            var list = new DoubleCallSupEventStateEvtsList();
            var ringing = new CGenericConnectionSupervision { m_connectionId = "c-1", m_currentState = EConnectionState.delivered, m_deviceNumber = "201" };
            var talking = new CGenericConnectionSupervision { m_connectionId = "c-1", m_currentState = EConnectionState.established, m_deviceNumber = "201" };

            Assert.True(list.Authorized("201", ringing));
            Assert.False(list.Authorized("201", ringing));
            Assert.True(list.Authorized("201", talking));
            Assert.True(list.Authorized("201", ringing));
        }

        static CGenericCCo Call(string id, ECCoState state)
        {
            return new CGenericCCo
            {
                m_ccoId = id,
                m_ccoState = state,
                m_Connections = new[] { new CGenericConnection { m_deviceNumber = "201", m_callLogId = "log-1", m_currentState = EConnectionState.delivered } }
            };
        }

        static void Relay(TcpClient client, int port)
        {
            var server = new TcpClient();
            server.Connect(IPAddress.Loopback, port);
            new Thread(() => Copy(client, server)) { IsBackground = true }.Start();
            Copy(server, client);
        }

        /// <summary>Copies until either side goes (the test leaves both open to the end of the run).</summary>
        static void Copy(TcpClient from, TcpClient to)
        {
            try
            {
                from.GetStream().CopyTo(to.GetStream());
            }
            catch (Exception)
            {
            }
        }

        /// <summary>A document made with a contact opens that contact in the notes page.</summary>
        [Fact]
        public void ADocumentOpensTheContactItWasMadeWith()
        {
            var contact = new CContact { Guid = Guid.NewGuid().ToString(), Lastname = "Vasseur", IsUser = true, UserInfos = new CUserInfos() };
            contact.Devices.Add(new CDevice { Number = "245" });
            var owner = new ZenvoTec.CUser(new CToken { Guid = "token-doc", UserGuid = contact.Guid }, new CUserProfile { User = contact }, "127.0.0.1", null);
            var opened = new BlockingCollection<ZenvoTec.CContactExt>();
            ZenvoTec.Messenger.CMessengerManager.OPEN_CONTACT_IN_NOTES_PAGE.Receive(opened, m => opened.Add(m.Content));

            new ZenvoTec.CDocumentExt(new CDocument(), owner, owner.Contact).Command_Open.Execute(null);

            Assert.True(opened.TryTake(out ZenvoTec.CContactExt sent, 5000));
            Assert.Same(owner.Contact, sent);
        }

        /// <summary>No release feed answers on the server: the updater finds no update, without error.</summary>
        [Fact]
        public void WithoutAFeedTheUpdaterFindsNoUpdate()
        {
            CResult<bool> result = TWS_Caller_V5.Helpers.UpdaterHelper.Update("127.0.0.1").Result;

            Assert.True(result.Ok);
            Assert.False(result.Result);
        }
    }
}
