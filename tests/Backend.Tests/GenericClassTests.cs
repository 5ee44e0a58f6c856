using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DorsaLix;
using RaldaNo;
using TWS_Context;
using Telvirex.TWS.GenericClass;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// Jobs of 037 (Telvirex.TWS.GenericClass): the CGenericEvent envelope and its serializer,
    /// as the PBX connectors, the event server and the clients exchange it; the call log a
    /// connection writes. CContext is the one ContextTests sets up (MongoDB stand-in, a fake
    /// factory whose parameters give their default values).
    /// </summary>
    public class GenericClassTests
    {
        static GenericClassTests()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ContextTests).TypeHandle);
        }

        static CGenericEvent CallEvent()
        {
            var connection = new CGenericConnection { m_connectionId = "conn-1", m_deviceNumber = "201", m_userGuid = "user-1", m_currentState = EConnectionState.Connected };
            connection.setSpeaker(0, "domain-1", EConnectionDirection.Incoming, "0612345678");
            var cco = new CGenericCCo { m_ccoId = "cco-1", m_ccoState = ECCoState.active };
            cco.m_Connections[0] = connection;
            return new CGenericEvent("user-1", "device-1", "201", new[] { cco });
        }

        [Fact]
        public void CallEventGoesFromServerToClientWithItsConnectionsInXmlAndJson()
        {
            var sent = CallEvent();
            Assert.Equal("CCoEvent", sent.eventType);
            Assert.NotNull(sent.genericCallEvent);

            var serializer = new CGenericEventSerializer();

            // TCP clients: DataContract XML bytes, read back with the encoding the client names.
            CGenericEvent xml = serializer.deserializeByteToGenericEvent(serializer.serializeGenericEventFromObject(sent), Encoding.UTF8.BodyName);
            // WebSocket clients: JSON bytes in the shared message encoding.
            CGenericEvent json = serializer.deserializeByteJSONToGenericEvent(serializer.serializeGenericEventToJSONBytesFromObject(sent));

            foreach (var received in new[] { xml, json })
            {
                Assert.Equal("CCoEvent", received.eventType);
                Assert.Equal("user-1", received.userGuid);
                Assert.Equal("device-1", received.objectGuid);
                var connection = received.genericCallEvent[0].m_Connections[0];
                Assert.Equal("cco-1", received.genericCallEvent[0].m_ccoId);
                Assert.Equal(ECCoState.active, received.genericCallEvent[0].m_ccoState);
                Assert.Equal("conn-1", connection.m_connectionId);
                Assert.Equal("201", connection.m_deviceNumber);
                Assert.Equal(EConnectionState.Connected, connection.m_currentState);
                Assert.Equal("0612345678", connection.m_Users[0].m_publicUserNumber);
                Assert.Equal(EConnectionDirection.Incoming, connection.m_Users[0].m_connectionDirection);
                // Only the typed slot travels: the receiver's objectEvent stays empty.
                Assert.Null(received.objectEvent);
                Assert.Null(received.genericServerEvent);
            }
        }

        [Fact]
        public void EventTypeComesFromThePayloadOrForARecordTaskFromTheName()
        {
            Assert.Equal("DTMFEvent", new CGenericEvent("u", "o", "n", new CGenericDTMFEvent()).eventType);
            Assert.Equal("DeviceRecordEvent", new CGenericEvent("u", "o", EDeviceRecordState.StartTask.ToString(), null).eventType);
            Assert.Null(new CGenericEvent("u", "o", "other", null).eventType);
            // A caller-given type is kept even when the payload says otherwise.
            Assert.Equal("UserEvent", new CGenericEvent(EEventType.UserEvent, "u", "o", "n", new CGenericDTMFEvent()).eventType);
        }

        [Fact]
        public void BytesThatAreNotAnEventGiveNull()
        {
            var serializer = new CGenericEventSerializer();
            Assert.Null(serializer.deserializeByteToGenericEvent(Encoding.UTF8.GetBytes("<not-an-event/>")));
            Assert.Null(serializer.deserializeByteJSONToGenericEvent(null));
            Assert.Null(serializer.serializeGenericEventFromObject(null));
            Assert.Equal(string.Empty, serializer.serializeGenericEventToJSONFromObject(null));
        }

        [Fact]
        public void CallLogIsOpenedByTheConnectionAndClosedWithItsHistoryByTheMessagingSave()
        {
            string user = "user-" + Guid.NewGuid();
            var start = DateTime.Now.AddMinutes(-5);
            var connection = new CGenericConnection { m_connectionId = "conn-1", m_userGuid = user, m_domainGuid = "domain-1", m_deviceNumber = "201", m_connectionDirection = EConnectionDirection.Incoming };
            var caller = connection.setSpeaker(0, "domain-1", EConnectionDirection.Incoming, "0612345678");
            caller.PersonGuid = "person-1";
            caller.Lastname = "Durand";
            connection.m_timeStart = start;
            connection.m_timeStart1 = start.AddSeconds(12);
            CGenericConnection.save(connection, false);

            CDocument doc = CContext.Database.Queryable<CDocument>().First(d => d.Guid == connection.m_callLogId);
            Assert.True(doc.IsOpen);
            Assert.Equal(user, doc.OwnerGuid);
            Assert.Equal("0612345678", doc.ToPhone);
            Assert.Equal("person-1", doc.Call.Speakers.Single().PersonGuid);
            Assert.False(CContext.Database.Queryable<CCallHistory>().Any(h => h.CallId == doc.Guid));

            // The "new" Messaging connection of the user closes the log and writes the history.
            var closing = new CGenericConnection { m_connectionId = "new", m_userGuid = user, m_domainGuid = "domain-1", m_currentState = EConnectionState.Messaging };
            closing.setSpeaker(0, "domain-1", EConnectionDirection.Incoming, "201");
            closing.m_timeEnd = start.AddSeconds(192);
            CGenericConnection.save(closing, true);

            doc = CContext.Database.Queryable<CDocument>().First(d => d.Guid == doc.Guid);
            Assert.False(doc.IsOpen);
            Assert.Equal(1, doc.Call.Success);
            CCallHistory history = CContext.Database.Queryable<CCallHistory>().Single(h => h.CallId == doc.Guid);
            Assert.Equal(user, history.UserGuid);
            Assert.Equal(1, history.Success);
            Assert.Equal(192, history.TimeTotal);
            Assert.Equal(12, history.TimeRinging);
            Assert.Equal(180, history.TimeSpeaking);
            Assert.Equal("person-1", history.ContactGuid);
            Assert.Equal("0612345678", history.ContactPhoneNumber);
            // A contact number longer than nine digits marks the call external.
            Assert.Equal((int)ECallInternal.CALLEXTERNAL, history.InternalCall);
        }

        [Fact]
        public void SecondSaveOfTheConnectionClosesTheCallLogAndWritesItsHistory()
        {
            string user = "user-" + Guid.NewGuid();
            var start = DateTime.Now.AddMinutes(-5);
            var connection = new CGenericConnection { m_connectionId = "conn-1", m_userGuid = user, m_domainGuid = "domain-1", m_deviceNumber = "201", m_connectionDirection = EConnectionDirection.Incoming };
            connection.setSpeaker(0, "domain-1", EConnectionDirection.Incoming, "0612345678").PersonGuid = "person-1";
            connection.m_timeStart = start;
            connection.m_timeStart1 = start.AddSeconds(12);
            CGenericConnection.save(connection, false);
            Assert.True(CContext.Database.Queryable<CDocument>().First(d => d.Guid == connection.m_callLogId).IsOpen);

            // The call ends: the next save of the same connection closes the log.
            connection.m_timeEnd = start.AddSeconds(192);
            CGenericConnection.save(connection, false);

            CDocument doc = CContext.Database.Queryable<CDocument>().First(d => d.Guid == connection.m_callLogId);
            Assert.False(doc.IsOpen);
            CCallHistory history = CContext.Database.Queryable<CCallHistory>().Single(h => h.CallId == doc.Guid);
            Assert.Equal(user, history.UserGuid);
            Assert.Equal(180, history.TimeSpeaking);
        }

        [Fact]
        public void UserWhoInterceptsAnUnansweredQueueCallJoinsTheQueueLogAndItsHistoryTurnsAnswered()
        {
            string user = "user-" + Guid.NewGuid(), queue = "queue-" + Guid.NewGuid();
            var queueEnd = DateTime.Now.AddMinutes(-1);
            CContext.Database.Save(new CPhoneQueue { Guid = queue, Name = "Sales", Device = new CDevice { Number = "3900" } });

            // The queue's unanswered call from 0612345678, and its own history copy.
            var queueDoc = new CDocument { Guid = "qdoc-" + queue, OwnerGuid = queue, ToPhone = "0612345678", Call = new CCall { Guid = "qcall-" + queue, Success = 0, TimeEnd = queueEnd, Speakers = new List<CSpeaker>() } };
            CContext.Database.Save(queueDoc);
            CContext.Database.Save(new CCallHistory { CallId = queueDoc.Call.Guid, UserGuid = queue, Success = 0 });

            // The user's call, started 200 ms after the queue call ended, towards the queue number.
            var connection = new CGenericConnection { m_connectionId = "conn-1", m_userGuid = user, m_deviceNumber = "202", m_timeEnd = queueEnd.AddSeconds(30) };
            connection.m_speakers.Add(new CSpeaker { Phone = "0612345678", Type = ESpeakerType.Out });
            CContext.Database.Save(new CDocument { Guid = connection.m_callLogId, OwnerGuid = user, Call = new CCall { Guid = connection.m_callLogId, TimeStart = queueEnd.AddMilliseconds(200), Speakers = new List<CSpeaker> { new CSpeaker { Phone = "3900", Type = ESpeakerType.Out } } } });

            CGenericConnection.SaveInterceptCallQueue(connection);

            queueDoc = CContext.Database.Queryable<CDocument>().First(d => d.Guid == queueDoc.Guid);
            Assert.Equal(1, queueDoc.Call.Success);
            CSpeaker joined = queueDoc.Call.Speakers.Single();
            Assert.Equal(ESpeakerCause.Joined, joined.Cause);
            Assert.Equal("202", joined.Phone);
            Assert.Equal(user, joined.UserGuid);
            Assert.Equal(1, CContext.Database.Queryable<CCallHistory>().Single(h => h.CallId == queueDoc.Call.Guid).Success);
        }

        [Fact]
        public void ConnectedSlotIsTheActiveOneWhileTheOtherSlotIsRinging()
        {
            var cco = new CGenericCCo { m_ccoId = "cco-1" };
            cco.m_Connections[0] = new CGenericConnection { m_connectionId = "conn-1", m_currentState = EConnectionState.Connected };
            cco.m_Connections[1] = new CGenericConnection { m_connectionId = "conn-2", m_currentState = EConnectionState.Alerting };
            Assert.Equal("conn-1", CGenericCCo.GetActiveConnectionId(cco));
        }

        [Fact]
        public void ConnectedSlotIsTheLikelyHeldOneWhenTheOtherSlotIsIdle()
        {
            var cco = new CGenericCCo { m_ccoId = "cco-1" };
            cco.m_Connections[0] = new CGenericConnection { m_connectionId = "conn-1", m_currentState = EConnectionState.Connected };
            cco.m_Connections[1] = new CGenericConnection { m_connectionId = "conn-2", m_currentState = EConnectionState.none };
            Assert.True(CGenericCCo.IsOnLikelyHeldState(cco));
            Assert.Equal(0, CGenericCCo.GetIndexOfLikelyHeldConnection(cco));
        }
    }
}
