/*
 * Filters call-supervision events per user before they are relayed. Each incoming event is stored
 * in a shared static map under its user guid and connection id, the user guid is queued on a task
 * queue, and ProcessTask then walks that user's whole map. When the presence tracker reports more
 * than one connection for the user, an event is refused if another connection already produced a
 * processed event of a matching state, so a user logged in on several connections yields one
 * notification per call change. Events that pass are sent by SIPCallSupEvents to the user's
 * authorized targets and used to update call presence, then marked Processed so they act as
 * references for later comparisons. UpdateUserConnections injects a synthetic Closed event when a
 * user has no connection left.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server.TWS_EventServer.Connections;
using RaldaNo;
using TWS_Context;
using TWS_Context.Tasks;
using DorsaLix;
using TWS_Logger;

namespace Telvirex.TWS.Server.TWS_EventServer.Helpers
{
    /// <summary>
    /// All instances share the static maps and the queue, so the filtering state lives at class
    /// level; Instance only supplies the object whose Enqueue is called.
    /// </summary>
    public class CallSIPSupervisionFilter
    {
        /// <summary>
        /// key : UserGuid, Value : (Dictionary) Key : ConnId, Value : the event associated
        /// </summary>
        private static ConcurrentDictionary<string, ConcurrentDictionary<string, CCallSipSupEventDetails>> UserEvents;
        /// <summary>
        /// Key : user Guid, value : list of events
        /// </summary>
        private static CSmartMultiTasks<string> events;
        /// <summary>
        /// The instance of the singleton
        /// </summary>
        private static CallSIPSupervisionFilter instance;
        /// <summary>
        /// The singleton instance
        /// </summary>
        public static CallSIPSupervisionFilter Instance
        {
            get
            {
                // Created lazily on first read; the setter can replace or clear it, and a new
                // object built afterwards still shares the same static maps.
                if (instance == null)
                {
                    instance = new CallSIPSupervisionFilter();
                }
                return instance;
            }
            set => instance = value;
        }

        /// <summary>
        /// The constructor
        /// </summary>
        public CallSIPSupervisionFilter()
        {
            // The statics are created only once, so constructing further instances keeps the queue
            // and the events stored by earlier ones.
            if (events == null)
                events = new CSmartMultiTasks<string>(strings.ProcessingQueue);
            if (UserEvents == null)
                UserEvents = new ConcurrentDictionary<string, ConcurrentDictionary<string, CCallSipSupEventDetails>>();
        }
        /// <summary>
        /// Get the hashcode of the state, the Ddi number and the Caller
        /// </summary>
        /// <param name="c">The generic call supervision</param>
        /// <returns>The hashcode</returns>
        private static string GetHashcode(CGenericConnectionSupervision c)
        {
            // The comparison key combines the state, the device number, and the first user's
            // number without the channel prefix plus its direction. Connection id and arrival time
            // are left out so that events from different connections about the same call compare
            // equal. c must not be null, since m_deviceNumber is read without a null check.
            var values = new[]
            {
                c?.m_currentState.ToString(),
                c.m_deviceNumber,
                c.m_Users != null && c.m_Users[0] != null
                    ? c.m_Users[0].m_publicUserNumber?.Replace(Identifiers.channelPrefix, "") + "_" +
                      c.m_Users[0].m_connectionDirection.ToString()
                    : ""
            };
            // Example: state Opening, device 1001 and first user 2002 with direction Input give
            // "Opening_1001_2002_Input"; with no users the last part is empty, giving
            // "Opening_1001_".
            return string.Join("_", values);
        }
        /// <summary>
        /// Print string of an event
        /// </summary>
        /// <param name="c">The event</param>
        /// <returns>The print</returns>
        private static string ToString(CCallSipSupEventDetails c)
        {
            var eventMsg = c.EventMsg;
            var twsConn = c.TWSConnection;
            var supConn = c.ConnSup;
            var arrivalDate = eventMsg.ArrivalDate;
            // The prefix is the connection id, the remote endpoint and the arrival time as a long
            // time plus three-digit milliseconds, so an arrival at 7 ms prints ".007".
            var resString = string.Join("|",
                twsConn.ConnectionId,
                twsConn.GetSocket().RemoteEndPoint.ToString(),
                arrivalDate.ToLongTimeString() + "." + arrivalDate.Millisecond.ToString("000"));
            // Supervision details are appended only when the message carries a call supervision
            // event; unlike GetHashcode, the user number keeps its channel prefix here.
            if (eventMsg.EventMessageGeneric.genericCallSupervisionEvent != null)
            {
                var connSup = eventMsg.EventMessageGeneric.genericCallSupervisionEvent;
                resString = string.Join("|", resString,
                    "m_connectionId", connSup?.m_connectionId,
                    connSup?.m_currentState.ToString());
                resString = string.Join("|", resString,
                    "m_deviceNumber", connSup?.m_deviceNumber,
                    connSup.m_Users != null && connSup.m_Users[0] != null
                        ? connSup.m_Users[0].m_publicUserNumber + "_" +
                          connSup.m_Users[0].m_connectionDirection.ToString()
                        : "");
            }
            return resString;
        }
        /// <summary>
        /// Enqueue an event
        /// </summary>
        /// <param name="eventMessage">The call supervision event</param>
        /// <param name="twsConn">The TWS connection concerned by this event</param>
        public void Enqueue(CEventMessage eventMessage, CTWSConnection twsConn)
        {
            // Events of users without a guid are dropped before anything is stored or queued.
            var userGuid = twsConn.User.Guid;
            if (string.IsNullOrWhiteSpace(userGuid))
                return;
            // This is null when the message carries no call supervision event; the null is still
            // stored, and ProcessTask skips it.
            var supEvt = CCallSipSupEventDetails.CreateSupEvent(eventMessage, twsConn);
            var connDict = UserEvents.GetOrAdd(userGuid, key => new ConcurrentDictionary<string, CCallSipSupEventDetails>());
            // Each connection keeps only its latest event: a newer event replaces the older one
            // even if that one was not yet processed, and the new entry starts in state None.
            connDict.AddOrUpdate(twsConn.ConnectionId, supEvt, (key, oldEvt) => supEvt);
            // The per-user map is kept, so events of the user's other connections stay available
            // to the duplicate filtering; only the entry of this connection is replaced.
            UserEvents.AddOrUpdate(userGuid, connDict, (key, oldEvts) => oldEvts ?? connDict);
            CLogger.Debug(strings.EnqueueSupEvt + eventMessage?.EventMessageString);
            // Queues the user guid with ProcessTask as the work to run for it; ProcessTask
            // re-reads the whole user map, not only this event.
            events.Enqueue(userGuid, ProcessTask);
        }

        /// <summary>
        /// Runs one filtering pass over all stored events of the given user guid. Only entries
        /// still in state None are examined. Events already refused, sent or left in ToSend are not
        /// looked at again, but they stay in the map as references until their connection stores a
        /// newer event.
        /// </summary>
        public void ProcessTask(string id)
        {
            var start = DateTime.Now;
            try
            {
                // The out argument of TryGetValue replaces this instance.
                var dict = new ConcurrentDictionary<string, CCallSipSupEventDetails>();
                if (UserEvents.TryGetValue(id, out dict) && dict != null)
                {
                    // The lock serialises passes over the same user map; a concurrent Enqueue
                    // adds to this same map without taking the lock.
                    lock (dict)
                    {
                        foreach (var keyValuePair in dict)
                        {
                            var supEvt = keyValuePair.Value;
                            // Null entries come from messages without call supervision data.
                            if (supEvt != null && supEvt.IsNotProcessing)
                            {
                                // Setting Processing first also keeps the current event out of the
                                // Processed set that the queries below search.
                                supEvt.State = CCallSipSupEventDetails.EEventState.Processing;
                                // Duplicate checks run only when the user has more than one
                                // connection; with a single connection every new event goes
                                // straight to sending.
                                if (CTWSConnection.GetPresenceTracker().GetConnectionCount(supEvt.UserGuid) > 1)
                                {
                                    // An Opening event is refused only if another connection's
                                    // processed Opening event has the same key from GetHashcode.
                                    // Example: two connections both report Opening on device 1001
                                    // from 2002 Input. The first one handled is sent and becomes
                                    // Processed; the second gets the same key and is Refused.
                                    if (supEvt.ConnState == EConnectionState.Opening)
                                    {
                                        var sameCalls = dict.Values
                                            .Where(evt => evt.Guid != supEvt.Guid
                                                          && evt.ConnState == EConnectionState.Opening
                                                          && evt.State == CCallSipSupEventDetails.EEventState.Processed)
                                            .ToList();
                                        if (sameCalls != null && sameCalls.Count > 0)
                                        {
                                            // The first equal key refuses the event and stops the
                                            // loop, so the debug line is written only for compared
                                            // events whose key differs.
                                            foreach (var unused in sameCalls)
                                            {
                                                var hashNew = GetHashcode(unused.ConnSup);
                                                var hashOld = GetHashcode(supEvt.ConnSup);
                                                var b = hashNew == hashOld;
                                                if (b)
                                                {
                                                    supEvt.State = CCallSipSupEventDetails.EEventState.Refused;
                                                    break;
                                                }
                                                CLogger.Debug(strings.IgnoreOtherDuplicateCallState
                                                              + b + " at "
                                                              + (supEvt.EventMsg.ArrivalDate -
                                                                 unused.EventMsg.ArrivalDate).TotalMilliseconds
                                                              + " of " + hashNew + " and "
                                                              + hashOld);
                                            }
                                        }
                                    }
                                    else if (supEvt.ConnState == EConnectionState.Opened)
                                    {
                                        // An Opened event is refused as soon as any other
                                        // connection holds a processed Opening or Opened event,
                                        // whatever its device or number; no key comparison is made
                                        // here.
                                        var openingCalls = dict.Values
                                            .Where(evt => evt.Guid != supEvt.Guid
                                                          && (evt.ConnState == EConnectionState.Opening ||
                                                              evt.ConnState == EConnectionState.Opened)
                                                          && evt.State == CCallSipSupEventDetails.EEventState.Processed)
                                            .ToList();
                                        if (openingCalls != null && openingCalls.Count > 0)
                                        {
                                            supEvt.State = CCallSipSupEventDetails.EEventState.Refused;
                                        }
                                    }
                                    else if (supEvt.ConnState == EConnectionState.Closed)
                                    {
                                        // A Closed event is refused when any other connection
                                        // holds a processed Opening, Opened or Closed event, again
                                        // without comparing keys.
                                        var closedCall = dict.Values
                                            .Where(evt => evt.Guid != supEvt.Guid
                                                          && (evt.ConnState == EConnectionState.Opening ||
                                                              evt.ConnState == EConnectionState.Opened ||
                                                              evt.ConnState == EConnectionState.Closed)
                                                          && evt.State == CCallSipSupEventDetails.EEventState.Processed)
                                            .ToList();
                                        if (closedCall != null && closedCall.Count > 0)
                                        {
                                            supEvt.State = CCallSipSupEventDetails.EEventState.Refused;
                                        }
                                    }
                                }

                                // Events not refused move to ToSend and are sent at once in the
                                // same pass, so when sending succeeds, later entries in this loop
                                // already see this one as Processed.
                                if (supEvt.State == CCallSipSupEventDetails.EEventState.Processing)
                                {
                                    supEvt.State = CCallSipSupEventDetails.EEventState.ToSend;
                                }
                                if (supEvt.State == CCallSipSupEventDetails.EEventState.ToSend)
                                {
                                    SIPCallSupEvents(supEvt);
                                }
                            }
                        }
                    }

                    // Elapsed time is logged only when the user's map was found.
                    var elapsed = DateTime.Now - start;
                    CLogger.Debug(strings.EnqueueSupEvtProc + id + strings.EnqueueSupEvtProcTime + elapsed.TotalMilliseconds +
                                  strings.EnqueueSupEvtProcTimeEnd);
                }
            }
            catch (Exception e)
            {
                // Any exception ends the pass for this user; entries already set to Processing or
                // ToSend keep that state and are not picked up by later passes.
                CLogger.Error(e);
            }
        }
        /// <summary>
        /// Send send SIP events
        /// </summary>
        /// <param name="obj">The call supervsion event</param>
        public static void SIPCallSupEvents(object obj)
        {
            // The parameter is typed object but must be a CCallSipSupEventDetails; this cast and
            // the log line below run outside the try, so their exceptions reach the caller.
            var supEvt = (CCallSipSupEventDetails)obj;
            var eventMsg = supEvt.EventMsg;
            var twsConn = supEvt.TWSConnection;
            var supConn = supEvt.ConnSup;
            // supEvt.ToString calls the static ToString of the outer class, which reads the
            // connection's socket endpoint.
            CLogger.Info(strings.InvokeSIPCalSupEvent + supEvt.ToString());
            try
            {
                CLogger.Debug(ToString(supEvt));
                // Fan-out to other users happens only for messages whose dedicated server type is
                // not the web socket server; presence is updated in either case.
                if (eventMsg.ServerTypeDedicated != ESocketServerType.WebSocketServer)
                {
                    var targetGuids =
                        CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(eventMsg.EventMessageGeneric
                            .userGuid, EGuidType.User);
                    if (targetGuids != null)
                    {
                        // Duplicate target guids are removed so each target receives the
                        // notification once.
                        targetGuids = targetGuids.Distinct().ToArray();
                        for (var i = 0; targetGuids != null && i < targetGuids.Length; i++)
                        {
                            // One generic event per target, addressed from the event's user to
                            // that target and carrying the supervision object, is wrapped as a
                            // sent web socket message on the originating connection's socket.
                            var supervisionEvt =
                                new CGenericEvent(eventMsg.EventMessageGeneric.userGuid,
                                    targetGuids[i],
                                    eventMsg.EventMessageGeneric.objectName,
                                    supConn);
                            var tEvent = new CEventMessage(supervisionEvt,
                                ESocketServerType.WebSocketServer,
                                ESocketEventActionType.IsSent,
                                twsConn.GetSocket(), false);

                            CLogger.Info(strings.SIPCalSupEvent + tEvent?.EventMessageString);

                            // Each notification runs on its own new thread, so this method does
                            // not wait for delivery, and a failure there is not caught by the
                            // surrounding try.
                            var th = new Thread(delegate ()
                            {
                                twsConn.NotifyHandler(tEvent);
                            });
                            th.Start();
                        }
                    }
                }

                // Presence is updated only when the event has supervision data and telephony
                // presence is enabled.
                if (supConn != null && CParameters.TelephonyPresenceEnabled)
                {
                    // StatusBusy holds the connection state name. Summary holds the first user's
                    // public number only when CheckCallSupervisionResolver is set, and is empty
                    // otherwise.
                    var supPresInfo = new CPresenceInfo
                    {
                        Type = EPresenceType.Call,
                        UserPresenceGuid = eventMsg.EventMessageGeneric.userGuid,
                        StatusBusy = supConn.m_currentState.ToString(),
                        Summary = (CParameters.CheckCallSupervisionResolver)
                                      ? ((supConn.m_Users != null && supConn.m_Users[0] != null)
                                          ? supConn.m_Users[0].m_publicUserNumber
                                          : "")
                                      : "",
                        Start = DateTime.Now,
                    };
                    CContext.Controllers.Contacts.SetPresence(supPresInfo.UserPresenceGuid, supPresInfo, false);
                }
                // Processed is set only after sending completes without exception; on failure the
                // event stays in ToSend and the error is logged.
                supEvt.State = CCallSipSupEventDetails.EEventState.Processed;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }
        /// <summary>
        /// Before to close a connection, check the number of connections of a user, if there is only 1,
        /// than send to the web clients a closing call state (AGW-2629)
        /// </summary>
        /// <param name="twsConn">The connection to close</param>
        public static void UpdateUserConnections(CTWSConnection twsConn)
        {
            // Acts only when the presence tracker reports zero or fewer connections for the user
            // and stored events exist for that user.
            var numberOfConnections = CTWSConnection.GetPresenceTracker().GetConnectionCount(twsConn.User.Guid);
            if (numberOfConnections <= 0 && UserEvents != null)
            {
                var dict = new ConcurrentDictionary<string, CCallSipSupEventDetails>();
                if (UserEvents.TryGetValue(twsConn.User.Guid, out dict))
                {
                    if (dict != null)
                    {
                        var userGuid = twsConn.User.Guid;
                        var subject = "";
                        var action = "";
                        // The synthetic Closed event uses the fixed marker BEFORECLOSE as both
                        // connection id and user number, and the user's default device.
                        var generEvt = new CGenericConnectionSupervision
                        {
                            m_currentState = EConnectionState.Closed,
                            m_connectionId = "BEFORECLOSE",
                            m_deviceNumber = twsConn.User.DefaultDevice,
                            m_currentReason = EStateReason.CloseConnectionCause,
                            m_deviceType = EDirectoryPhoneType.DN_TYPE_ALLOT,
                            m_Users = new CGenericUser[1]
                            {
                                new CGenericUser()
                                {
                                    m_publicUserNumber = "BEFORECLOSE"
                                }
                            }
                        };
                        var msg = new CEventMessage(new CGenericEvent(userGuid, subject, action, generEvt),
                            ESocketServerType.WebSocketServer,
                            ESocketEventActionType.IsSent,
                            twsConn.GetSocket(), false);
                        // This goes through the normal Enqueue path and replaces this connection's
                        // stored event. With the connection count seen here at zero or less,
                        // ProcessTask skips its duplicate checks for it.
                        Instance.Enqueue(msg, twsConn);
                        // Blocks the calling thread for Timeout milliseconds, 1000 by default,
                        // before the close continues.
                        Thread.Sleep(CCallSipSupEventDetails.Timeout);
                    }
                    // Logged whenever an entry exists for the user, even a null one.
                    CLogger.Debug(strings.CheckConnNumberOfuser
                                  + twsConn.User.Guid);
                }
            }
        }

        #region CCallSipSupEventDetails

        /// <summary>
        /// Call supervision events details
        /// </summary>
        public class CCallSipSupEventDetails
        {
            /// <summary>
            /// The message, its supervision data and the originating connection are public fields
            /// set by the constructor.
            /// </summary>
            public CEventMessage EventMsg;
            public CGenericConnectionSupervision ConnSup;
            public CTWSConnection TWSConnection;
            /// <summary>
            /// Cached parameter value shared by all events; 0 means it has not been read yet.
            /// </summary>
            private static int timeout;

            /// <summary>
            /// The guid or unique id of the service
            /// </summary>
            private readonly string guid;
            /// <summary>
            /// The state of the service
            /// </summary>
            private EEventState state;

            /// <summary>
            /// Get the guid (unique id)
            /// </summary>
            public string Guid => guid;

            /// <summary>
            /// Get the user guid
            /// </summary>
            public string UserGuid => TWSConnection?.User.Guid;

            /// <summary>
            /// Get the timout from server parameters
            /// </summary>
            public static int Timeout
            {
                get
                {
                    // Zero counts as not loaded, so if the parameter itself yields 0 it is read
                    // again on each access.
                    if (timeout == 0)
                    {
                        timeout = CContext.Controllers.Parameters.GetValue(strings.ParamCheckIncomingCallTimeout,
                                                                           1000);
                    }
                    return timeout;
                }
            }

            /// <summary>
            /// Get or set the state of the connection
            /// </summary>
            public EEventState State
            {
                get => state;
                // Only code in this assembly can change the state; ProcessTask and
                // SIPCallSupEvents drive it.
                internal set => state = value;
            }

            /// <summary>
            /// Is true if this event is not currently processed
            /// </summary>
            public bool IsNotProcessing => state == EEventState.None;

            /// <summary>
            /// Get the state of the connection
            /// </summary>
            public EConnectionState ConnState => ConnSup?.m_currentState ?? 0;

            /// <summary>
            /// Is true if the event concerns an incoming call
            /// </summary>
            public bool IsIncomingCall => ConnSup?.m_currentState == EConnectionState.Opening
                                          || (ConnSup?.m_Users?.Length > 0 && ConnSup?.m_Users[0] != null && ConnSup?.m_Users[0].m_connectionDirection == EConnectionDirection.Input);

            /// <summary>
            /// The constructor
            /// </summary>
            public CCallSipSupEventDetails(CEventMessage eventMsg, CTWSConnection twsConnection,
                CGenericConnectionSupervision connSup)
            {
                // A fresh guid per event keeps two events with identical content distinct;
                // ProcessTask uses it to leave the current event out of its comparisons.
                guid = System.Guid.NewGuid().ToString();
                EventMsg = eventMsg;
                ConnSup = connSup;
                TWSConnection = twsConnection;
            }

            /// <summary>
            /// Print string
            /// </summary>
            /// <returns>The print</returns>
            public override string ToString()
            {
                return CallSIPSupervisionFilter.ToString(this);
            }
            /// <summary>
            /// Create a supervision event
            /// </summary>
            /// <param name="c">The event message</param>
            /// <param name="d">The TWS connection concerned by this event</param>
            /// <returns>The supervsion event</returns>
            internal static CCallSipSupEventDetails CreateSupEvent(CEventMessage c, CTWSConnection d)
            {
                CCallSipSupEventDetails supEvt = null;
                // The debug text holds the connection id and remote endpoint, followed by the
                // comparison key when supervision data exists.
                var strHashcode = string.Join("|", d.ConnectionId, d.GetSocket().RemoteEndPoint.ToString());
                // Without a call supervision event no details object is built and null is
                // returned.
                if (c.EventMessageGeneric.genericCallSupervisionEvent != null)
                {
                    var supConn = c.EventMessageGeneric.genericCallSupervisionEvent;
                    supEvt = new CCallSipSupEventDetails(c, d,
                        supConn);
                    strHashcode += strings.StrhashCode + GetHashcode(supConn);
                    CLogger.Debug(strHashcode);
                }
                return supEvt;
            }

            #region "Enum"

            /// <summary>
            /// None is the field's default and starting value. A pass moves an event to Processing,
            /// then either to Refused, or to ToSend and, once sending succeeds, to Processed.
            /// </summary>
            public enum EEventState
            {
                None = 0,
                Refused,
                Processing,
                Processed,
                ToSend
            }
            #endregion
        }
        #endregion
    }
}
