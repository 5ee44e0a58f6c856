using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DorsaLix;
using PopcV3;
using PopcV3.MODULEPOPC;
using PopcV3.Remote_Operations_Generic_ROS_PDUs;
using RaldaNo;
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server.SocketsEx;
using Telvirex.TWS.Server.VTI;
using TWS_Context;
using TWS_Interfaces;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// Jobs of the VTI connector (049): POPC v3 PDUs over TCP between a PBX link (a fake PBX on a
    /// local port) and the monitor's devices, over the program's own factory (ServerStart): the
    /// monitor reads the applications, phone queues and authorizations of the database, and
    /// parameters not stored give their default values.
    /// </summary>
    public class VtiConnectorTests
    {
        static VtiConnectorTests()
        {
            ServerStart.Init();
        }

        /// <summary>The PBX end of a VTI link: frames are a 5-byte header (03 00, length, E8) and a BER ROS.</summary>
        class CFakePbx : IDisposable
        {
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            private TcpClient client;
            private NetworkStream stream;
            public int Port;

            public CFakePbx() { listener.Start(); Port = ((IPEndPoint)listener.LocalEndpoint).Port; }

            public void Accept()
            {
                var accepting = listener.AcceptTcpClientAsync();
                Assert.True(accepting.Wait(5000));
                client = accepting.Result;
                stream = client.GetStream();
                stream.ReadTimeout = 5000;
            }

            public void Send(ROS ros)
            {
                var encoder = PopcFactory.CreateEncoder();
                encoder.Encode(ros);
                Send(encoder.Data);
            }

            public void Send(byte[] body)
            {
                int len = body.Length + 5;
                stream.Write(new byte[] { 3, 0, (byte)(len >> 8), (byte)len, 0xE8 }, 0, 5);
                stream.Write(body, 0, body.Length);
            }

            /// <summary>Next PDU the connector sends whose operation is the given one.</summary>
            public ROS Receive(long operation)
            {
                while (true)
                {
                    byte[] header = ReadExactly(5);
                    Assert.Equal(new byte[] { 3, 0 }, header.Take(2).ToArray());
                    Assert.Equal(0xE8, header[4]);
                    byte[] body = ReadExactly(header[2] * 256 + header[3] - 5);
                    var ros = new ROS();
                    PopcFactory.CreateDecoder().Decode(body, ros);
                    if (ros.Invoke.opcode().local().LongValue == operation)
                        return ros;
                }
            }

            private byte[] ReadExactly(int n)
            {
                var buffer = new byte[n];
                for (int read = 0; read < n;)
                {
                    int got = stream.Read(buffer, read, n - read);
                    Assert.True(got > 0, "link closed");
                    read += got;
                }
                return buffer;
            }

            public void Dispose()
            {
                if (client != null) client.Close();
                listener.Stop();
            }
        }

        static CContact User(string number, string name)
        {
            return new CContact { Guid = "user-" + number, IsUser = true, DomainGuid = "dom-" + name, UserInfos = new CUserInfos { Username = "u" + number, Enabled = true } };
        }

        static DirectoryNumber Number(string n)
        {
            // Numbers go as one octet per digit (ToolsBox).
            var d = new DirectoryNumber();
            var digits = new byte[n.Length];
            ToolsBox.StringToByte(n, ref digits);
            d.internalNumber().SetValue(digits);
            return d;
        }

        static string Text(DirectoryNumber d)
        {
            return ToolsBox.ByteToString(d.internalNumber().ByteArrayValue);
        }

        /// <summary>An invoke of the operation; the caller sets its argument.</summary>
        static ROS Pdu(PopcV3.Remote_Operations_Information_Objects.Code opcode)
        {
            var ros = new ROS();
            ros.Invoke.invokeId().present().SetValue(900);
            ros.Invoke.opcode().SetValue(opcode);
            return ros;
        }

        /// <summary>An offered call (TelCom, status offering) from number "from" on call group refCCO.</summary>
        static TelComArgument OfferedCall(string directoryNumber, string mainDirectoryNumber, int refCCO, string from)
        {
            var telCom = new TelComArgument();
            telCom.telComType().SetValue((int)ETelComType.t1_telCallEventReceived);
            telCom.telComStatus().SetValue((int)ETelComStatus.t1_Offering);
            telCom.refCCO().SetValue(refCCO);
            telCom.mainDirectoryNumber().SetValue(Number(mainDirectoryNumber));
            telCom.directoryNumber().SetValue(Number(directoryNumber));
            Call call = telCom.com1().comCall();
            call.status().SetValue(1);
            call.remoteUser().identity().directoryNumber().SetValue(Number(from));
            call.remoteUser().status().SetValue(0);
            return telCom;
        }

        /// <summary>The call group of the next call event of the device at the event server.</summary>
        static CGenericCCo CallEvent(CEventServerEnd end, string device)
        {
            CGenericEvent ev;
            while (end.Events.TryTake(out ev, 5000))
                if (ev.objectName == device && ev.genericCallEvent != null && ev.genericCallEvent.Length > 0)
                    return ev.genericCallEvent[0];
            throw new Xunit.Sdk.XunitException("no call event for " + device);
        }

        static void WaitFor(Func<bool> condition)
        {
            var deadline = DateTime.Now.AddSeconds(5);
            while (!condition() && DateTime.Now < deadline)
                Thread.Sleep(20);
            Assert.True(condition());
        }

        /// <summary>The event server end: keeps the events the connector sends.</summary>
        class CEventServerEnd : BaseSocketService
        {
            public readonly BlockingCollection<CGenericEvent> Events = new BlockingCollection<CGenericEvent>();
            public override void OnConnected(ConnectionEventArgs e) { e.Connection.BeginReceive(); }
            public override void OnReceived(MessageEventArgs e)
            {
                // The first message is the connection handshake, not an event.
                CGenericEvent ev = new CGenericEventSerializer().deserializeByteToGenericEvent(e.Buffer, Encoding.UTF8.BodyName);
                if (ev != null)
                    Events.Add(ev);
                e.Connection.BeginReceive();
            }
        }

        /// <summary>
        /// A monitor of one domain over one link to the fake PBX, started, its event provider
        /// joined (as the host joins it) to an event server end on this machine.
        /// </summary>
        static CMonitor StartMonitor(CFakePbx pbx, string name, CEventServerEnd end)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int eventPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var server = new SocketServer(end, DelimiterType.Static, CDelimiter.STATICDELIMITER, 16384, 65536, 0, 0);
            server.AddListener("events", new IPEndPoint(IPAddress.Loopback, eventPort));
            server.Start();
            var eventProvider = new CGenericEventProvider("vti-" + name, (OnEventDelegate)null, (byte[])null, false, false);
            var client = new SocketClient(eventProvider, DelimiterType.STATICFXD, CDelimiter.STATICDELIMITER, 16384, 65536, 1200000, -1);
            client.AddConnector("vti-" + name, new IPEndPoint(IPAddress.Loopback, eventPort), EncryptType.NONE, CompressionType.NONE, (ICryptoService)null, 65000, 30000);
            client.Start();
            var joined = DateTime.Now.AddSeconds(5);
            while (!eventProvider.IsConnected && DateTime.Now < joined)
                Thread.Sleep(20);
            Assert.True(eventProvider.IsConnected);
            var domain = new CDomain { Guid = "dom-" + name, Name = name };
            var monitor = new CMonitor(EMonitorType.TWS_VTIXML);
            monitor.Init(eventProvider, domain, new[] { new CPbxLink { Guid = "link-" + name, Ip = "127.0.0.1", Port = pbx.Port, Capacity = 10, SiteGrappe = "1/1" } });
            var starting = new Thread(() => monitor.Start(false));
            starting.IsBackground = true;
            starting.Start();
            pbx.Accept();
            Assert.True(starting.Join(10000));
            return monitor;
        }

        /// <summary>Starts the monitor and device 1001 on it; returns once the ServiceCx of 1001 reached the PBX.</summary>
        static CMonitor StartWithDevice(CFakePbx pbx, string name, CEventServerEnd end, out ServiceCxArgument serviceCx)
        {
            CMonitor monitor = StartMonitor(pbx, name, end);
            Assert.Equal(EError.NO_ERROR, monitor.WebStartCTIMonitorUserOneDevice(User("1001", name), new CDevice { Number = "1001", DomainGuid = "dom-" + name, Protocole = EProtocol.PROTOCOL_CTI }));
            serviceCx = Assert.IsType<ServiceCxArgument>(pbx.Receive(PopcOperations.ServiceCx).Invoke.argument().GetTypeValue());
            return monitor;
        }

        [Fact]
        public void MonitorStartSendsServiceCxAndAnOfferedCallFromThePbxBecomesACallOfTheDevice()
        {
            using (var pbx = new CFakePbx())
            {
                var end = new CEventServerEnd();
                ServiceCxArgument serviceCx;
                CMonitor monitor = StartWithDevice(pbx, "vti1", end, out serviceCx);
                try
                {
                    Assert.Equal("1001", Text(serviceCx.directoryNumber()));

                    ROS pdu = Pdu(telComValue_object.operationCode);
                    pdu.Invoke.argument().SetValue(OfferedCall("1001", "1001", 7, "2002"));
                    pbx.Send(pdu);

                    // The device's offered call goes to the event server as a call event.
                    CGenericCCo cco = CallEvent(end, "1001");
                    Assert.Equal("7", cco.m_ccoId);
                    CGenericConnection connection = Assert.Single(cco.m_Connections, c => c != null);
                    Assert.Equal("c17", connection.m_connectionId);
                    Assert.Equal(EConnectionState.eDelivered, connection.m_currentState);
                    Assert.Contains(connection.m_Users, u => u != null && u.m_publicUserNumber == "2002");
                    Assert.Equal(7, monitor.GetDevice("1001").getOfferingTelCom().refCCO().IntValue);
                }
                finally
                {
                    monitor.Shutdown();
                }
            }
        }

        [Fact]
        public void MakeCallSendsThePreTelComOfTheDeviceWithTheNumberToDial()
        {
            using (var pbx = new CFakePbx())
            {
                ServiceCxArgument serviceCx;
                CMonitor monitor = StartWithDevice(pbx, "vti2", new CEventServerEnd(), out serviceCx);
                try
                {
                    // The PBX offers the device a pre-call (PreTelCom) whose number list carries MakeCall.
                    var preTelCom = new PreTelComArgument();
                    preTelCom.directoryNumber().SetValue(Number("1001"));
                    preTelCom.telComType().SetValue(0);
                    preTelCom.com1().comNum().actionNumList().action_MakeCall().dialNormal().SetValue(1);
                    ROS pdu = Pdu(pretelComValue_object.operationCode);
                    pdu.Invoke.argument().SetValue(preTelCom);
                    pbx.Send(pdu);
                    WaitFor(() => monitor.GetDevice("1001").m_pretelCom != null);

                    Assert.Equal(EError.NO_ERROR, monitor.MakeCall("1001", "3003"));

                    ROS sent = pbx.Receive(PopcOperations.PreTelCom);
                    var request = Assert.IsType<PreTelComArgument>(sent.Invoke.argument().GetTypeValue());
                    Assert.Equal("1001", Text(request.directoryNumber()));
                    Assert.Equal("3003", ToolsBox.ByteToString(request.com1().comNum().actionNumList().action_MakeCall().returnValue().ByteArrayValue));
                }
                finally
                {
                    monitor.Shutdown();
                }
            }
        }

        [Fact]
        public void ACallEventNamingAnUnknownNumberIsAppliedToTheDeviceOfItsMainNumber()
        {
            using (var pbx = new CFakePbx())
            {
                var end = new CEventServerEnd();
                ServiceCxArgument serviceCx;
                CMonitor monitor = StartWithDevice(pbx, "vti3", end, out serviceCx);
                try
                {
                    ROS pdu = Pdu(telComValue_object.operationCode);
                    pdu.Invoke.argument().SetValue(OfferedCall("4444", "1001", 12, "2002"));
                    pbx.Send(pdu);

                    Assert.Equal("12", CallEvent(end, "1001").m_ccoId);
                }
                finally
                {
                    monitor.Shutdown();
                }
            }
        }

        [Fact]
        public void AnAuditFromThePbxClearsTheUnansweredAuditCountOfItsLink()
        {
            using (var pbx = new CFakePbx())
            {
                ServiceCxArgument serviceCx;
                CMonitor monitor = StartWithDevice(pbx, "vti4", new CEventServerEnd(), out serviceCx);
                try
                {
                    var link = (Telvirex.TWS.Server.CGenericProvider)monitor.GetDevice("1001").m_provider;
                    link.m_SendAudit = 4;

                    var audit = new ServiceAuditArgument();
                    audit.auditValue().SetValue(0);
                    audit.directoryNumber().SetValue(Number(""));
                    ROS pdu = Pdu(serviceAuditValue_object.operationCode);
                    pdu.Invoke.argument().SetValue(audit);
                    pbx.Send(pdu);

                    WaitFor(() => link.m_SendAudit == 0);
                }
                finally
                {
                    monitor.Shutdown();
                }
            }
        }

        [Fact]
        public void APduThatDoesNotDecodeIsDroppedAndTheLinkKeepsReading()
        {
            using (var pbx = new CFakePbx())
            {
                var end = new CEventServerEnd();
                ServiceCxArgument serviceCx;
                CMonitor monitor = StartWithDevice(pbx, "vti5", end, out serviceCx);
                try
                {
                    pbx.Send(new byte[] { 0xA1, 0x05, 0xFF, 0xFF, 0xFF });

                    ROS pdu = Pdu(telComValue_object.operationCode);
                    pdu.Invoke.argument().SetValue(OfferedCall("1001", "1001", 21, "2002"));
                    pbx.Send(pdu);

                    Assert.Equal("21", CallEvent(end, "1001").m_ccoId);
                }
                finally
                {
                    monitor.Shutdown();
                }
            }
        }

        /// <summary>A char of the DTMF string that is no tone (a comma) is left out, not sent as the tone 0.</summary>
        [Fact]
        public void SendDtmfSendsOnlyTheTonesOfTheString()
        {
            using (var pbx = new CFakePbx())
            {
                var end = new CEventServerEnd();
                ServiceCxArgument serviceCx;
                CMonitor monitor = StartWithDevice(pbx, "vti7", end, out serviceCx);
                try
                {
                    ROS pdu = Pdu(telComValue_object.operationCode);
                    pdu.Invoke.argument().SetValue(OfferedCall("1001", "1001", 31, "2002"));
                    pbx.Send(pdu);
                    Assert.Equal("31", CallEvent(end, "1001").m_ccoId);

                    Assert.Equal(EError.Success, monitor.GetDevice("1001").ActionSendDTMF("c131", "1,2"));

                    byte[] tones = null;
                    while (tones == null)
                        tones = Assert.IsType<TelComArgument>(pbx.Receive(PopcOperations.TelCom).Invoke.argument().GetTypeValue()).com1().comCall().actionCallList().Action_SendDTMF;
                    Assert.Equal(new byte[] { 1, 2 }, tones);
                }
                finally
                {
                    monitor.Shutdown();
                }
            }
        }

        /// <summary>
        /// The PBX reports the site of a device out of service, then back in service: the device is
        /// started again, its ServiceCx goes to the PBX once more.
        /// </summary>
        [Fact]
        public void ADeviceOfASiteBackInServiceIsStartedAgain()
        {
            using (var pbx = new CFakePbx())
            {
                ServiceCxArgument serviceCx;
                CMonitor monitor = StartWithDevice(pbx, "vti8", new CEventServerEnd(), out serviceCx);
                try
                {
                    Device device = monitor.GetDevice("1001");
                    // The PBX confirms the device on site 1, cluster 1 (the link's "1/1").
                    var confirm = new ServiceCxArgument();
                    confirm.directoryNumber().SetValue(Number("1001"));
                    confirm.signallingAddress().site().site().SetValue(1);
                    confirm.signallingAddress().site().cluster().SetValue(1);
                    ROS pdu = Pdu(serviceCxValue_object.operationCode);
                    pdu.Invoke.argument().SetValue(confirm);
                    pbx.Send(pdu);
                    WaitFor(() => device.m_Site == 1);

                    Func<bool, ROS> siteAudit = inService =>
                    {
                        var audit = new ServiceAuditArgument();
                        audit.auditValue().SetValue(0);
                        audit.directoryNumber().SetValue(Number(""));
                        CSSite site = inService ? audit.serviceMsg().siteInService() : audit.serviceMsg().siteOutofService();
                        site.site().SetValue(1);
                        site.cluster().SetValue(1);
                        ROS auditPdu = Pdu(serviceAuditValue_object.operationCode);
                        auditPdu.Invoke.argument().SetValue(audit);
                        return auditPdu;
                    };
                    // The outage pass gives the device an error of its own; then the site is back.
                    EServerError before = device.m_LastError;
                    pbx.Send(siteAudit(false));
                    WaitFor(() => device.m_LastError != before);
                    pbx.Send(siteAudit(true));

                    ServiceCxArgument again = Assert.IsType<ServiceCxArgument>(pbx.Receive(PopcOperations.ServiceCx).Invoke.argument().GetTypeValue());
                    Assert.Equal("1001", Text(again.directoryNumber()));
                }
                finally
                {
                    monitor.Shutdown();
                }
            }
        }

        /// <summary>The media description of a service connection names this machine's address on the PBX link.</summary>
        [Fact]
        public void ServiceCxOfAnotherCtiNamesTheLocalAddressOfTheLink()
        {
            using (var pbx = new CFakePbx())
            {
                ServiceCxArgument serviceCx;
                CMonitor monitor = StartWithDevice(pbx, "vti9", new CEventServerEnd(), out serviceCx);
                try
                {
                    monitor.GetDevice("1001").SendServiceCxOtherCTI("2002");

                    var sent = Assert.IsType<ServiceCxArgument>(pbx.Receive(PopcOperations.ServiceCx).Invoke.argument().GetTypeValue());
                    Assert.Equal(IPAddress.Loopback.GetAddressBytes(), sent.newMediaIP().Get(0).DistantNetwork);
                }
                finally
                {
                    monitor.Shutdown();
                }
            }
        }

        /// <summary>
        /// A release with two calls leaves the call group in consult; the next call event sends it
        /// simplified, then both connections get their own state and reason back.
        /// </summary>
        [Fact]
        public void ACallEventOnACallGroupInConsultRestoresItsSecondConnection()
        {
            using (var pbx = new CFakePbx())
            {
                var end = new CEventServerEnd();
                ServiceCxArgument serviceCx;
                CMonitor monitor = StartWithDevice(pbx, "vti10", end, out serviceCx);
                try
                {
                    Device device = monitor.GetDevice("1001");
                    TelComArgument release = OfferedCall("1001", "1001", 41, "2002");
                    release.telComType().SetValue((int)ETelComType.t3_telCallDataRelease);
                    Call second = release.com2().comCall();
                    second.status().SetValue(3);
                    second.remoteUser().identity().directoryNumber().SetValue(Number("3003"));
                    second.remoteUser().status().SetValue(0);
                    ROS pdu = Pdu(telComValue_object.operationCode);
                    pdu.Invoke.argument().SetValue(release);
                    pbx.Send(pdu);
                    CallEvent(end, "1001");
                    CGenericConnection c2;
                    EConnectionState state;
                    EStateReason reason;
                    lock (device)
                    {
                        c2 = device.getGenericConnection("c241");
                        state = c2.m_currentState;
                        reason = c2.m_currentReason;
                    }

                    pdu = Pdu(telComValue_object.operationCode);
                    pdu.Invoke.argument().SetValue(OfferedCall("1001", "1001", 41, "2002"));
                    pbx.Send(pdu);
                    CallEvent(end, "1001");
                    CallEvent(end, "1001");

                    lock (device)
                    {
                        Assert.Same(c2, device.getGenericConnection("c241"));
                        Assert.Equal(state, c2.m_currentState);
                        Assert.Equal(reason, c2.m_currentReason);
                    }
                }
                finally
                {
                    monitor.Shutdown();
                }
            }
        }

        /// <summary>A device whose call group lists the active leg first and the held leg second.</summary>
        class CTransferringDevice : CGenericDevice
        {
            public string Call, HeldCall;

            public CTransferringDevice(CGenericCCo cco)
            {
                m_ProtocolType = EProtocol.PROTOCOL_VTI;
                p_genericCCos = new System.Collections.Hashtable { { cco.m_ccoId, cco } };
            }

            public override EError TransferCall(string szCall, string szHeldCall)
            {
                Call = szCall;
                HeldCall = szHeldCall;
                return EError.Success;
            }
        }

        /// <summary>The single step transfer joins the active leg (the call) to the held one, whatever their order.</summary>
        [Fact]
        public void SingleStepTransferGivesTheActiveLegAsTheCallAndTheHeldLegAsTheHeldCall()
        {
            var device = new CTransferringDevice(new CGenericCCo
            {
                m_ccoId = "40",
                m_Connections = new[]
                {
                    new CGenericConnection { m_connectionId = "c140", m_currentState = EConnectionState.eConnectionStateInAction },
                    new CGenericConnection { m_connectionId = "c240", m_currentState = EConnectionState.eConnectionStateWaitingPlaceOnHold }
                }
            });

            new CSingleStepTransfer(device, "3003").MakeSingleStepTransfer();

            Assert.Equal("c140", device.Call);
            Assert.Equal("c240", device.HeldCall);
        }

        [Fact]
        public void ALinkThatIsNotConnectedSendsNothing()
        {
            var provider = new CProvider("link-vti6", new CPbxLink { Guid = "link-vti6", Ip = "127.0.0.1", Port = 9, Capacity = 10, SiteGrappe = "1/1" }, new CDomain { Guid = "dom-vti6", Name = "vti6" });
            ROS pdu = Pdu(serviceAuditValue_object.operationCode);
            pdu.Invoke.argument().SetValue(new ServiceAuditArgument());

            Assert.Equal(0L, provider.SendPDU((object)pdu));
            // An admin PDU skips the started check; with no socket it is not sent, and says so.
            Assert.Equal(-1L, provider.SendAdminPDU((object)pdu));
        }
    }
}
