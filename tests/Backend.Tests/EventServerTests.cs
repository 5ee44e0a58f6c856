using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using RaldaNo;
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server.SocketsEx;
using Telvirex.TWS.Server.TWS_EventServer;
using Telvirex.TWS.Server.TWS_EventServer.Connections;
using Telvirex.TWS.Server.TWS_EventServer.Helpers;
using TWS_Context;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The event server (036) as its Windows service starts it (TWS_EventServerService: factory,
    /// then CEventAppPool2 and its Start), on free local ports put in CContext.Ports, over the
    /// database and controllers of ServerStart. Its flash policy port is the FlashSecurityPort
    /// parameter, set to a free port while the server starts and put back after. CEventAppPool2
    /// sets itself up once per process, so the server is started once and left running.
    /// </summary>
    public class EventServerTests : IDisposable
    {
        static readonly int FlashSecurityPort = ServerStart.FreePort();
        static readonly CGenericEventSerializer Serializer = new CGenericEventSerializer();
        static readonly object StartLock = new object();
        static CEventAppPool2 _eventServer;

        static EventServerTests()
        {
            ServerStart.Init();
            foreach (var port in new[] { EPortsName.EventPort, EPortsName.EventAllPort, EPortsName.EventAllRmtPort, EPortsName.EventSupPort,
                EPortsName.JSONListenerPort, EPortsName.JSONListenerPortSSL, EPortsName.JSONWebsock, EPortsName.JSONWebsockSSL })
            {
                CContext.Ports[port.ToString()] = ServerStart.FreePort();
            }
            // The toolkit web service (046) sends on CALWeb, the connector port as the shipped ports pair them.
            CContext.Ports[EPortsName.CALWeb.ToString()] = CContext.Ports[EPortsName.EventSupPort.ToString()];
        }

        public EventServerTests()
        {
            lock (StartLock)
            {
                if (_eventServer == null)
                {
                    var parameters = CContext.Controllers.Parameters;
                    string flashSecurityPort = parameters.GetValue("FlashSecurityPort", "843");
                    parameters.SetValueForInstall("FlashSecurityPort", FlashSecurityPort);
                    try
                    {
                        _eventServer = new TWS_EventServerService().StartEventServer();
                    }
                    finally
                    {
                        parameters.SetValueForInstall("FlashSecurityPort", flashSecurityPort);
                    }
                }
            }
        }

        /// <summary>The server stays up for the other tests of the process.</summary>
        public void Dispose()
        {
        }

        [Fact]
        public void ClientOfTheAllEventsPortReceivesTheEventAConnectorSends()
        {
            using (var client = Connect(EPortsName.EventAllPort))
            using (var connector = Connect(EPortsName.EventSupPort))
            {
                var received = SendUntilReceived(connector, client, Event("CGEtatEvent", "user-1"));

                Assert.Equal("CGEtatEvent", received.eventType);
                Assert.Equal("user-1", received.userGuid);
            }
        }

        [Fact]
        public void ClientWithAUserFilterReceivesOnlyTheEventsOfThoseUsers()
        {
            using (var client = Connect(EPortsName.EventAllPort))
            using (var connector = Connect(EPortsName.EventSupPort))
            {
                var filter = new CGenericEvent("", "", "", new CGenericMessageEvent("POConection", "TWS", "user-4;user-6"));
                filter.eventType = "CLintercomMessageEvent";
                Send(client, filter);
                System.Threading.Thread.Sleep(300);

                foreach (var user in new[] { "user-5", "user-4", "user-5", "user-6" })
                {
                    Send(connector, Event("CGEtatEvent", user));
                }

                Assert.Equal(new[] { "user-4", "user-6" }, new[] { Receive(client).userGuid, Receive(client).userGuid });
            }
        }

        [Fact]
        public void ClientWithAnEventTypeFilterReceivesOnlyEventsOfThatType()
        {
            using (var client = Connect(EPortsName.EventAllPort))
            using (var connector = Connect(EPortsName.EventSupPort))
            {
                var filter = new CGenericEvent("", "", "", new CGenericMessageEvent("NonvPOConection", "TWS", "CGEtatEvent"));
                filter.eventType = "CLintercomMessageEvent";
                Send(client, filter);
                System.Threading.Thread.Sleep(300);

                Send(connector, Event("CGCallEvent", "user-7"));
                Send(connector, Event("CGEtatEvent", "user-7"));

                Assert.Equal("CGEtatEvent", Receive(client).eventType);
            }
        }

        [Fact]
        public void EventMessageReadsAnEventFromItsBytesButNotAnArgumentList()
        {
            var bytes = Serializer.serializeGenericEventFromObject(new CGenericEvent("CGCallEvent", "user-3", "object-3", "name", (string)null));
            var message = new CEventMessage(bytes, ESocketServerType.STSup, ESocketEventActionType.OnReceived, null);

            Assert.Equal("CGCallEvent", message.EventType);
            Assert.Equal("user-3", message.UserGuid);
            Assert.Equal("object-3", message.ObjectGuid);

            var arguments = Encoding.UTF8.GetBytes("CGCallEvent" + CDelimiter.ARG_SEPARATOR + "user-3");
            var notAnEvent = new CEventMessage(arguments, ESocketServerType.STSup, ESocketEventActionType.OnReceived, null);

            Assert.Null(notAnEvent.EventMessageGeneric);
            Assert.Equal("", notAnEvent.EventType);
        }

        /// <summary>
        /// A softphone call of a client older than 24.7 is queued and gives the user's watchers
        /// its supervision event, though the caller has no public number.
        /// </summary>
        [Fact]
        public void SoftphoneCallOfACallerWithoutPublicNumberGivesTheSupervisionEvent()
        {
            var sent = new BlockingCollection<CEventMessage>();
            CTWSConnection client = SoftphoneClient("24.6.1.a", sent);
            CEventMessage call = SoftphoneCall(client);

            CallSIPFilter.Instance.Enqueue(call, client);

            CEventMessage supervision;
            Assert.True(sent.TryTake(out supervision, 5000));
            Assert.NotNull(supervision.EventMessageGeneric.genericCallSupervisionEvent);
        }

        /// <summary>Versions compare part by part: a 24.10 client is newer than 24.7 and gets no supervision event.</summary>
        [Fact]
        public void SoftphoneCallOfAClientNewerThan24_7GivesNoSupervisionEvent()
        {
            var sent = new BlockingCollection<CEventMessage>();
            CTWSConnection client = SoftphoneClient("24.10.1.a", sent);
            CEventMessage call = SoftphoneCall(client);

            CallSIPFilter.SIPCallEvents(new CallSIPFilter.CCallSipEventDetails(call, client, call.EventMessageGeneric.genericCallEvent[0]));

            CEventMessage supervision;
            Assert.False(sent.TryTake(out supervision, 1000));
        }

        /// <summary>A client connection of a user whom another user watches; what the server sends it goes to sent.</summary>
        static CTWSConnection SoftphoneClient(string appVersion, BlockingCollection<CEventMessage> sent)
        {
            var client = new CTWSConnection((socket, message) => sent.Add(message), new CSocket(), ESocketServerType.generic_call_data) { AppVersion = appVersion };
            client.User.Guid = Guid.NewGuid().ToString();
            CContext.Database.Save(new DorsaLix.CAuthorization { GuidWho = client.User.Guid, GuidWhoType = EGuidType.USER, GuidWhat = Guid.NewGuid().ToString(), GuidWhatType = EGuidType.USER });
            return client;
        }

        /// <summary>A ringing call that the client's softphone reports; the caller has no public number.</summary>
        static CEventMessage SoftphoneCall(CTWSConnection client)
        {
            var connection = new CGenericConnection { m_connectionId = "c1", m_deviceNumber = "201", m_currentState = EConnectionState.alerting, m_Users = new[] { new CGenericUser() } };
            var call = new CGenericEvent(client.User.Guid, "", "201", new[] { new CGenericCCo { m_ccoId = "1", m_ccoState = ECCoState.delivered, m_Connections = new[] { connection } } });
            return new CEventMessage(call, ESocketServerType.generic_call_data, ESocketEventActionType.OnReceived, null);
        }

        /// <summary>The socket of a client connection, with no network behind it.</summary>
        class CSocket : ISocketConnection
        {
            static long _ids;
            public long ConnectionId { get; } = System.Threading.Interlocked.Increment(ref _ids) + 1000000;
            public BaseSocketConnectionHost Host => null;
            public BaseSocketConnectionCreator Creator => null;
            public IPEndPoint LocalEndPoint { get; } = new IPEndPoint(IPAddress.Loopback, 9004);
            public IPEndPoint RemoteEndPoint { get; } = new IPEndPoint(IPAddress.Loopback, 50000);
            public bool CompletelyDisconnected => false;
            public void BeginSend(byte[] buffer) { }
            public void Send(byte[] buffer) { }
            public void BeginReceive() { }
            public void BeginDisconnect() { }
            public IClientSocketConnection AsClientConnection() => null;
        }

        static CGenericEvent Event(string eventType, string userGuid)
        {
            return new CGenericEvent(eventType, userGuid, "", "name", (string)null);
        }

        static TcpClient Connect(EPortsName port)
        {
            var client = new TcpClient();
            client.Connect(IPAddress.Loopback, CContext.Ports[port.ToString()]);
            client.ReceiveTimeout = 10000;
            return client;
        }

        /// <summary>One event with the event server's tail delimiter.</summary>
        static void Send(TcpClient client, CGenericEvent genericEvent)
        {
            var packet = Serializer.serializeGenericEventFromObject(genericEvent).Concat(CDelimiter.STATICDELIMITER).ToArray();
            client.GetStream().Write(packet, 0, packet.Length);
        }

        /// <summary>The connector's first event can come before the server registered the client: send until one arrives.</summary>
        static CGenericEvent SendUntilReceived(TcpClient connector, TcpClient client, CGenericEvent genericEvent)
        {
            client.ReceiveTimeout = 250;
            for (int i = 0; i < 40; i++)
            {
                Send(connector, genericEvent);
                try
                {
                    return Receive(client);
                }
                catch (IOException)
                {
                }
            }
            throw new TimeoutException("No event received.");
        }

        /// <summary>Reads up to the next tail delimiter (the server adds one to each message).</summary>
        static CGenericEvent Receive(TcpClient client)
        {
            var data = new List<byte>();
            var delimiter = CDelimiter.STATICDELIMITER;
            while (data.Count < delimiter.Length || !data.Skip(data.Count - delimiter.Length).SequenceEqual(delimiter))
            {
                int b = client.GetStream().ReadByte();
                if (b < 0) throw new EndOfStreamException();
                data.Add((byte)b);
            }
            return Serializer.deserializeByteToGenericEvent(data.Take(data.Count - delimiter.Length).ToArray());
        }
    }
}
