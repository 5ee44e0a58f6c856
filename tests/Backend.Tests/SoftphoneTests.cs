using System.Collections.Generic;
using System.Text;
using DorraRex;
using DorsaLix;
using GalaSoft.MvvmLight.Ioc;
using RaldaNo;
using Telvirex.TWS.GenericClass;
using Xunit;
using ZenvoTec;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;

namespace Backend.Tests
{
    /// <summary>
    /// The softphone (022 DorraRex.SoftphoneManager) over the PortSIP stand-in: call commands and
    /// engine callbacks, as published to the client on the messenger.
    /// </summary>
    public class SoftphoneTests
    {
        static SoftphoneManager NewRegisteredSoftphone(List<CGenericCCo> calls, object recipient)
        {
            var contact = new CContact { Guid = "user-1", DomainGuid = "domain-1" };
            contact.Devices.Add(new CDevice
            {
                Guid = "device-1",
                Number = "201",
                SipConfiguration = new CSipConfiguration { Username = "201", Password = "secret", Proxy = "127.0.0.1", ProxyPort = 5060, ExpireInterval = 120 }
            });
            // CUser asks a registered IDispatcherHelper for the machine's IP: another test's fake
            // may be registered, so it is set aside while the user is built.
            IDispatcherHelper helper = null;
            if (SimpleIoc.Default.IsRegistered<IDispatcherHelper>())
            {
                helper = SimpleIoc.Default.GetInstance<IDispatcherHelper>();
                SimpleIoc.Default.Unregister<IDispatcherHelper>();
            }
            CUser user;
            try
            {
                user = new CUser(new CToken { UserGuid = "user-1" }, new CUserProfile { User = contact }, "server", "http://127.0.0.1");
            }
            finally
            {
                if (helper != null)
                    SimpleIoc.Default.Register(() => helper);
            }
            CMessengerManager.GENERICEVENT_CALL.Receive(recipient, m => calls.Add(m.Content[0]));
            var softphone = new SoftphoneManager();
            softphone.Init(user, null, new CComputerDevice[0], string.Empty, NLog.LogLevel.Off, System.IO.Path.GetTempPath());
            return softphone;
        }

        [Fact]
        public void AnOutgoingCallIsPublishedUntilReleased()
        {
            var calls = new List<CGenericCCo>();
            var recipient = new object();
            var softphone = NewRegisteredSoftphone(calls, recipient);
            try
            {
                softphone.MakeCall("0612345678", null);
                var connection = calls[calls.Count - 1].m_Connections[0];
                Assert.Equal(EConnectionDirection.outgoing, connection.m_connectionDirection);
                Assert.Equal(EConnectionState.originated, connection.m_currentState);

                // The remote party answers: the engine raises onInviteAnswered through the callback sink.
                new SoftphoneSipEvents(softphone).onInviteAnswered(int.Parse(connection.m_connectionId), "", "201", "", "0612345678", "PCMA", "", true, false, null);
                Assert.Equal(EConnectionState.established, calls[calls.Count - 1].m_Connections[0].m_currentState);

                softphone.ReleaseCall(connection.m_connectionId, "201");
                Assert.Equal(EConnectionState.cleared, calls[calls.Count - 1].m_Connections[0].m_currentState);
                Assert.Empty(softphone.Sessions);
            }
            finally
            {
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister(recipient);
            }
        }

        [Fact]
        public void IncomingCallIsAnsweredHeldAndEndedByTheRemoteParty()
        {
            var calls = new List<CGenericCCo>();
            var recipient = new object();
            var softphone = NewRegisteredSoftphone(calls, recipient);
            try
            {
                var events = new SoftphoneSipEvents(softphone);
                var invite = new StringBuilder("INVITE sip:201@pbx SIP/2.0\r\nP-Asserted-Identity: <sip:0145@pbx>\r\n");
                events.onInviteIncoming(7, "Alice", "0145", "", "201", "PCMA", "", true, false, invite);
                Assert.Equal(EConnectionState.delivered, calls[calls.Count - 1].m_Connections[0].m_currentState);

                // Unknown connection ids are ignored.
                softphone.AnswerCall("99", false);
                Assert.Single(calls);
                softphone.AnswerCall("7", false);
                Assert.Equal(EConnectionState.established, calls[calls.Count - 1].m_Connections[0].m_currentState);

                softphone.HoldCall("7", "201");
                Assert.Equal(EConnectionState.held, calls[calls.Count - 1].m_Connections[0].m_currentState);

                events.onInviteClosed(7);
                Assert.Equal(EConnectionState.cleared, calls[calls.Count - 1].m_Connections[0].m_currentState);
                Assert.Equal(ECCoState.free, calls[calls.Count - 1].m_ccoState);
            }
            finally
            {
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister(recipient);
            }
        }
    }
}
