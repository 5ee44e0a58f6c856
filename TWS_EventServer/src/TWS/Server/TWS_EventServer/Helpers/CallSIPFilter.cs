/*
 * Collects call events that a user's client connections report, keeps them in one list per user
 * GUID, and drops duplicates before acting on them. When a user has several connections, each
 * connection can report the same call. Enqueue splits a message into one CCallSipEventDetails per
 * call object and may mark it Refused when it matches an earlier event from another connection. It
 * then queues ProcessTask under the user GUID, which hands each new event to SIPCallEvents, at
 * once or after a Timeout delay. SIPCallEvents saves the call, relays it and publishes presence,
 * while delete timers and UpdateUserConnections later remove leftover events from the shared
 * static dictionary.
 */
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server.TWS_EventServer.Connections;
using System.Collections.Concurrent;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using RaldaNo;
using TWS_Context;
using TWS_Context.Tasks;
using TWS_ContextSvc;
using DorsaLix;
using TWS_Logger;

namespace Telvirex.TWS.Server.TWS_EventServer.Helpers
{
    public class CallSIPFilter
    {
        /// <summary>
        /// Pending events per user GUID. The lists are read and changed from task and timer
        /// threads, so every list change locks the list object itself. The dictionary only guards
        /// which list belongs to which user.
        /// </summary>
        private static ConcurrentDictionary<string, List<CCallSipEventDetails>> m_CallSipEventsDetails;

        /// <summary>
        /// Task queue keyed by user GUID. Enqueue adds one ProcessTask run per event detail under
        /// the user's GUID.
        /// </summary>
        private static CSmartMultiTasks<string> m_SIPEventTasks;

        private static CallSIPFilter _Instance;

        /// <summary>
        /// Created on first read with no lock. The setter can replace the instance, but the static
        /// dictionary and task queue stay shared across all instances.
        /// </summary>
        public static CallSIPFilter Instance 
        { 
            get
            {
                if (_Instance == null)
                {
                    _Instance = new CallSIPFilter();
                }
                return _Instance;
            }
            set
            {
                _Instance = value;
            }
        }

        /// <summary>
        /// Creates the static collections only when they are still null, so any later instance
        /// reuses the same dictionary and task queue.
        /// </summary>
        public CallSIPFilter()
        {
            if (m_SIPEventTasks == null)
            {
                m_SIPEventTasks = new CSmartMultiTasks<string>("SIP Event Tasks");
            }

            if (m_CallSipEventsDetails == null)
            {
                m_CallSipEventsDetails = new ConcurrentDictionary<string, List<CCallSipEventDetails>>();
            }
        }

        /// <summary>
        /// Builds the signature that GetSipEventsWithMergedCallsList compares to find the same call
        /// reported by two connections. It holds the call object state, then four fields for each
        /// non-null connection: state, direction, device number and the first user's public number
        /// with a fixed suffix removed. A call object with two connections gives 1 + 2 × 4 = 9
        /// pipe-separated fields. A null public number becomes an empty field.
        /// </summary>
        private static string DumbCCosInformation(CGenericCCo c)
        {
            string s = string.Join("|", new string[]
            {
                    c != null ? c.m_ccoState.ToString() : null,
            });

            foreach (var x in c.m_Connections)
            {
                if (x != null) s = string.Join("|", new object[]
                {
                           s,
                           x.m_currentState.ToString(),
                           x.m_connectionDirection,
                           x.m_deviceNumber,
                           (x.m_Users != null && x.m_Users[0] != null) ? x.m_Users[0].m_publicUserNumber?.Replace("75;phone-context=Sip.TelvirexConsulting.com", "") : "",
                });
            }
            return s;
        }

        /// <summary>
        /// Each loop pass replaces s, so the result is the signature of the last call object in the
        /// message, or an empty string when the message has no call events.
        /// </summary>
        private string DumbEvent(CEventMessage c)
        {
            string s = "";

            if (c.EventMessageGeneric.genericCallEvent != null)
            {
                foreach (var x in c.EventMessageGeneric.genericCallEvent)
                {
                    s = DumbCCosInformation(x);
                }
            }
            return s;
        }

        /// <summary>
        /// Like DumbCCosInformation, but it also adds the call log id and start time of each
        /// connection. With iSCcoStateIncluded false the call and connection states become empty
        /// fields. Two events that differ only in state then give equal strings, which the merge
        /// logic needs to follow one call as its state changes. A null call object gives an empty
        /// string, so two null call objects compare equal.
        /// </summary>
        private static string DumbCcos(CGenericCCo c, bool iSCcoStateIncluded = true)
        {
            string c_s = "";

            if (c != null)
            {
                c_s = string.Join("|", new string[]
                {
                   c_s,
                   iSCcoStateIncluded ? c != null ? c.m_ccoState.ToString() : null : ""
                });

                foreach (var x in c.m_Connections)
                {
                    if (x != null) c_s = string.Join("|", new object[]
                    {
                       c_s,
                       iSCcoStateIncluded ? x.m_currentState.ToString() : "",
                       x.m_connectionDirection,
                       x.m_callLogId,
                       x.m_timeStart,
                       x.m_deviceNumber,
                       (x.m_Users != null && x.m_Users[0] != null) ? x.m_Users[0].m_publicUserNumber?.Replace("75;phone-context=Sip.TelvirexConsulting.com", "") : "",
                    });
                }
            }

            return c_s;
        }

        /// <summary>
        /// Compares two client versions part by part, numbers as numbers (24.10 is above 24.7); a
        /// part that is not a number, such as a build hash, is compared as text.
        /// </summary>
        private static int CompareVersions(string version, string other)
        {
            // A null version is read as an empty string. Its single empty part fails int.TryParse
            // and compares as text below any non-empty part, so a missing client version counts as
            // older.
            var parts = (version ?? "").Split('.');
            var otherParts = other.Split('.');
            for (int i = 0; i < Math.Max(parts.Length, otherParts.Length); i++)
            {
                // A part missing on one side is read as empty. Comparing "24.7" with "24.7.0": at
                // index 2, "" is not a number, so string.Compare("", "0") is negative and "24.7"
                // is lower. A trailing dot, as in "24.7.1.", adds an empty part, so "24.7.1"
                // equals "24.7.1.".
                string part = i < parts.Length ? parts[i] : "", otherPart = i < otherParts.Length ? otherParts[i] : "";
                int number, otherNumber;
                // Numeric comparison is used only when both parts parse as int. A mixed pair such
                // as "10" against a hash part falls back to culture-sensitive text comparison.
                int result = int.TryParse(part, out number) && int.TryParse(otherPart, out otherNumber) ? number.CompareTo(otherNumber) : string.Compare(part, otherPart);
                if (result != 0) return result;
            }
            return 0;
        }

        /// <summary>
        /// Builds the diagnostic text used by CCallSipEventDetails.ToString: event state,
        /// connection id, remote endpoint and arrival time with milliseconds padded to four digits
        /// (45 ms becomes "0045"). It then lists every call object of the message with its
        /// connections. A "Ref" block is added when a call object has the same id as this detail's
        /// own call object. The connection socket must have a remote endpoint for this to run.
        /// </summary>
        private static string DumpConcurrentEvt(CallSIPFilter.CCallSipEventDetails c)
        {
            var e = c.EventMsg;
            var conn = c.TWSConnection;
            var cco = c.CCo;
            var s = string.Join("|", new string[]
            {
                c.State.ToString(),
                conn.ConnectionId,
                conn.GetSocket().RemoteEndPoint.ToString(),
                e.ArrivalDate.ToLongTimeString() + "." + e.ArrivalDate.Millisecond.ToString("D4")
            });
            if (e.EventMessageGeneric.genericCallEvent != null)
            {
                foreach (CGenericCCo ccoRef in e.EventMessageGeneric.genericCallEvent)
                {
                    if (cco.m_ccoId == ccoRef.m_ccoId)
                    {
                        s = string.Join("|", new string[]
                        {
                        s,
                        "\nRef: ",
                        ccoRef?.m_ccoId,
                        ccoRef?.m_ccoState.ToString()
                        });
                    }

                    s = string.Join("|", new string[]
                    {
                    s,
                    "\nCurEvt: ",
                    ccoRef?.m_ccoId,
                    ccoRef?.m_ccoState.ToString()
                    });

                    foreach (CGenericConnection conRef in ccoRef.m_Connections)
                    {
                        if (conRef != null)
                        {
                            s = string.Join("|", new object[]
                            {
                               s,
                               "\n    ",
                               conRef.m_connectionId,
                               conRef.m_currentState.ToString(),
                               conRef.m_connectionDirection,
                               "num:" + conRef.m_deviceNumber,
                               conRef.m_userGuid,
                               (conRef.m_Users != null && conRef.m_Users[0] != null) ? conRef.m_Users[0].m_publicUserNumber : "",
                               conRef.m_callLogId,
                               conRef.m_timeStart.ToLongTimeString() + "." + conRef.m_timeStart.Millisecond.ToString("D4"),
                               conRef.m_timeStart1.ToLongTimeString() + "." + conRef.m_timeStart1.Millisecond.ToString("D4"),
                               conRef.m_timeEnd.ToLongTimeString() + "." + conRef.m_timeEnd.Millisecond.ToString("D4"),
                            });
                        }
                    }
                }
            }
            return s;
        }

        /// <summary>
        /// Connections whose user has a blank GUID are ignored. Each call object becomes its own
        /// detail and goes through AddOrUpdate. The first event for a user starts a new list with
        /// no merge check. Later events lock the existing list and are either appended directly or
        /// passed through GetSipEventsWithMergedCallsList, which may mark them Refused. One
        /// ProcessTask is queued per detail. A message without call events yields an empty array
        /// and queues nothing.
        /// </summary>
        public void Enqueue(CEventMessage eventMessage, CTWSConnection twsConn)
        {
            var userGuid = twsConn.User.Guid;
            if (string.IsNullOrWhiteSpace(userGuid))
            {
                return;
            }

            var sipEvents = CCallSipEventDetails.CreateDetails(eventMessage, twsConn);
            for (int i = 0; i < sipEvents.Length; i++)
            {
                var sipEvent = sipEvents[i];
                m_CallSipEventsDetails.AddOrUpdate(userGuid, new List<CCallSipEventDetails> { sipEvent }, (key, oldEvts) =>
                {
                    if (oldEvts == null)
                    {
                        oldEvts = new List<CCallSipEventDetails>();
                    }

                    lock (oldEvts)
                    {
                        // Merging only matters for an incoming call when the user has more than
                        // one live connection. In every other case, including an empty list, the
                        // event is simply appended and later processed on its own.
                        if (oldEvts.Count == 0 || !sipEvent.IsIncomingCall || CTWSConnection.GetPresenceTracker().GetConnectionCount(eventMessage.UserGuid) <= 1)
                        {
                            oldEvts.Add(sipEvent);

                            return oldEvts;
                        }

                        return GetSipEventsWithMergedCallsList(oldEvts, sipEvent);
                    }
                });

                // ProcessTask scans the whole list each time it runs, so several queued runs for
                // one user are harmless. Events already started are no longer in the None state
                // and are skipped.
                m_SIPEventTasks.Enqueue(userGuid, ProcessTask);
            }
        }

        /// <summary>
        /// Walks the stored events and stops at the first one the new event links to; a link marks
        /// the new event Refused. The first case is an event from another connection that is still
        /// None or Processing and arrived at most Timeout earlier. A second case is a Refused
        /// internalProceeding event from the same connection that describes the same call
        /// regardless of state. The new event is appended in every case, and the possibly updated
        /// list is returned to AddOrUpdate as the stored value.
        /// </summary>
        private List<CCallSipEventDetails> GetSipEventsWithMergedCallsList(List<CCallSipEventDetails> sipEventsList, CCallSipEventDetails sipEvent)
        {
            if (sipEventsList.Count(e => e != null) > 0)
            {
                var bStillTryLinkCobs = true;
                foreach (var sipEventItem in sipEventsList)
                {
                    if (sipEventItem != null)
                    {
                        // The flag is reset for each stored event, so a failed test on one event
                        // does not block linking to the next one.
                        bStillTryLinkCobs = true;

                        CLogger.Debug("Analyze: " + sipEventItem.ToString());
                        CLogger.Debug("Evt to add: " + sipEvent.ToString());

                        // Only events from other connections that are not yet Processed or Refused
                        // can be link targets for the cross-connection case.
                        bStillTryLinkCobs &= sipEventItem.TWSConnection.ConnectionId != sipEvent.TWSConnection.ConnectionId
                            && (sipEventItem.State == CCallSipEventDetails.EEventState.None || sipEventItem.State == CCallSipEventDetails.EEventState.Processing);

                        if (bStillTryLinkCobs)
                        {
                            // The difference is new arrival minus old arrival. With Timeout 1000,
                            // an event stored at .200 and a new one at .900 differ by 700 and
                            // pass, while one at 1.300 differs by 1100 and fails. A new event that
                            // arrived earlier gives a negative difference and also passes.
                            bStillTryLinkCobs &= (sipEvent.EventMsg.ArrivalDate - sipEventItem.EventMsg.ArrivalDate).TotalMilliseconds <= CCallSipEventDetails.Timeout;
                            if (bStillTryLinkCobs)
                            {
                                var exCcosStr = DumbCCosInformation(sipEventItem.CCo);
                                var sipCcosStr = DumbCCosInformation(sipEvent.CCo);

                                // Equal signatures mean the same call object state and the same
                                // connection fields as reported by the other connection.
                                bStillTryLinkCobs &= exCcosStr == sipCcosStr;
                                if (bStillTryLinkCobs)
                                {
                                    // Let say, we link received event with the last similar event wihout matter the current call state
                                    sipEvent.ConcurrentEvtCCo = sipEventItem.CCo;
                                }
                                else if (sipEvent.CCoState == ECCoState.init)
                                {
                                    // Let try to filter over all future but still different even if the call state has changed
                                    var sipDialedOrgAndDestsStr = DumbCcos(sipEvent.CCo, false);

                                    // A new init event links to an established event already
                                    // waiting on its processing timer, but only when the call it
                                    // was linked to matches the new event when states are ignored.
                                    // A null linked call object gives an empty string here.
                                    bStillTryLinkCobs = sipEventItem.CCoState == ECCoState.established &&
                                        sipEventItem.State == CCallSipEventDetails.EEventState.Processing &&
                                        DumbCcos(sipEventItem.ConcurrentEvtCCo, false) == sipDialedOrgAndDestsStr;
                                }

                                CLogger.Debug("Filtering phone call event: " + bStillTryLinkCobs + "\n" +
                                    "Time: " + (sipEvent.EventMsg.ArrivalDate - sipEventItem.EventMsg.ArrivalDate).TotalMilliseconds + " of " + CCallSipEventDetails.Timeout + "\n" +
                                    "Ex: " + exCcosStr + "\n" +
                                    "Sip: " + sipCcosStr);
                            }
                        }
                        // Let try to apply some (filtered) call states displayed during a phone conversation to an in progress event
                        else if (sipEventItem.TWSConnection.ConnectionId == sipEvent.TWSConnection.ConnectionId &&
                            sipEventItem.State == CCallSipEventDetails.EEventState.Refused &&
                            sipEventItem.CCoState == ECCoState.internalProceeding)
                        {
                            // Filter over all future but still different "call state" even if the call state has changed
                            var evtCalledOrgAndDestsStr = DumbCcos(sipEventItem.CCo, false);
                            var curEvtCalledOrgAndDestsStr = DumbCcos(sipEvent.CCo, false);
                            if (evtCalledOrgAndDestsStr == curEvtCalledOrgAndDestsStr)
                            {
                                // A same-state repeat or a new init event is absorbed. The stored
                                // refused event is then treated as handled, and its delete timer
                                // is brought down to Timeout.
                                bStillTryLinkCobs = sipEvent.CCoState == sipEventItem.CCoState
                                    || sipEvent.CCoState == ECCoState.init;
                                if (bStillTryLinkCobs)
                                {
                                    if (sipEvent.CCoState == sipEventItem.CCoState)
                                    {
                                        sipEvent.ConcurrentEvtCCo = sipEventItem.ConcurrentEvtCCo;
                                    }

                                    sipEventItem.State = CCallSipEventDetails.EEventState.Processed;

                                    // RestartTimer changes only an existing timer with a different
                                    // due time. For example, a delete timer armed with
                                    // DeleteTimeout 300000 ms is reset to 1000 ms from now.
                                    sipEventItem.RestartTimer(CCallSipEventDetails.Timeout);
                                }
                                else if (sipEvent.CCoState == ECCoState.established)
                                {
                                    // An established event is not refused here. It takes over the
                                    // linked call object from the stored event so that
                                    // SIPCallEvents can pass that call's first connection when
                                    // saving.
                                    sipEvent.ConcurrentEvtCCo = sipEventItem.ConcurrentEvtCCo;

                                    // StopTimer is needed first because StartDeleteTimer does
                                    // nothing while a timer is still set.
                                    sipEventItem.StopTimer();
                                    CLogger.Debug("Correcting wrong event messages sequence increasing timeout to " + CCallSipEventDetails.Timeout + " for " + sipEventItem.ToString());
                                    sipEventItem.StartDeleteTimer(new Action<object>(RemoveSipEventTimeOut), sipEventItem, CCallSipEventDetails.Timeout);
                                    CLogger.Debug("Correcting wrong event messages sequence adding ProccessedInProgress: " + DumbCcos(sipEvent.ConcurrentEvtCCo, true));

                                    var sipDialedOrgAndDestsStr = DumbCcos(sipEvent.ConcurrentEvtCCo, false);

                                    // Same Sip events become unnecessary
                                    var equivats = sipEventsList?.Where(o => o.TWSConnection.ConnectionId != sipEvent.TWSConnection.ConnectionId && o.State != CCallSipEventDetails.EEventState.Refused && DumbCcos(o.CCo, false) == sipDialedOrgAndDestsStr).ToList();
                                    if (equivats?.Count > 0)
                                    {
                                        foreach (var equivat in equivats)
                                        {
                                            // Stopping the timer also cancels a pending processing
                                            // timer, so that event will not reach SIPCallEvents.
                                            // The new delete timer then removes it after Timeout.
                                            equivat.StopTimer();
                                            equivat.State = CCallSipEventDetails.EEventState.Refused;
                                            CLogger.Debug("Correcting wrong event messages sequence increasing timeout to " + CCallSipEventDetails.Timeout + " for " + equivat.ToString());
                                            equivat.StartDeleteTimer(new Action<object>(RemoveSipEventTimeOut), equivat, CCallSipEventDetails.Timeout);
                                        }
                                    }
                                }
                            }

                            CLogger.Debug(
                                "," +
                                " Filtered: " + bStillTryLinkCobs + ", " +
                                evtCalledOrgAndDestsStr + " " +
                                curEvtCalledOrgAndDestsStr);
                        }
                        // Only the first matching stored event is used; later ones are not
                        // examined.
                        if (bStillTryLinkCobs) break;
                    }
                }

                // When a matching event was found, the new event is refused and ignored
                if (bStillTryLinkCobs)
                {
                    // A refused event stays in the list. ProcessTask later gives it a delete timer
                    // when the user still has several connections.
                    sipEvent.State = CCallSipEventDetails.EEventState.Refused;
                }
            }

            // The new event is added to the list in every case
            sipEventsList.Add(sipEvent);

            // Logs the list size after the append together with the full dump of the new event.
            CLogger.Debug("SipEvents: " + sipEventsList.Count() + " Add (end) " + sipEvent.ToString());

            return sipEventsList;
        }

        /// <summary>
        /// Runs on the user's task queue with the user GUID as id. It scans the user's events from
        /// newest to oldest. With more than one live connection, a new event waits Timeout on a
        /// processing timer before SIPCallEvents runs, which leaves time for duplicates from other
        /// connections to be refused. With a single connection it is processed at once. Refused
        /// events without a timer get a delete timer. Exceptions are logged and not rethrown.
        /// </summary>
        public void ProcessTask(string id)
        {
            var startTime = DateTime.Now;

            try
            {
                var sipEventsList = new List<CCallSipEventDetails>();
                // TryGetValue replaces the empty list created above with the stored one.
                if (m_CallSipEventsDetails.TryGetValue(id, out sipEventsList) && sipEventsList != null)
                {
                    for (int i = sipEventsList.Count - 1; i >= 0; i--)
                    {
                        CCallSipEventDetails sipEventRef;
                        lock (sipEventsList)
                        {
                            // Timer callbacks can remove items while this loop runs, so the index
                            // is checked against the current count under the list lock. The state
                            // checks below stop a shifted, already handled item from being started
                            // again.
                            sipEventRef = (i >= 0 && i < sipEventsList.Count) ? sipEventsList[i] : null;
                        }

                        if (sipEventRef != null && sipEventRef.IsNotProcessing)
                        {
                            if (CTWSConnection.GetPresenceTracker().GetConnectionCount(sipEventRef.UserGuid) > 1)
                            {
                                CLogger.Info("Timer for: " + CCallSipEventDetails.Timeout.ToString() + "ms => " + sipEventRef.ToString());
                                // StartProcessingTimer sets the state to Processing before arming.
                                // Later scans therefore skip this event, and the merge logic can
                                // still treat it as a link target.
                                sipEventRef.StartProcessingTimer(new Action<object>(SIPCallEvents), sipEventRef);
                            }
                            else
                            {
                                SIPCallEvents(sipEventRef);
                            }
                        }
                        else if (sipEventRef?.State == CCallSipEventDetails.EEventState.Refused &&
                            CTWSConnection.GetPresenceTracker().GetConnectionCount(sipEventRef.UserGuid) > 1 &&
                            sipEventRef.Timer == null)
                        {
                            // A refused init event is dropped after Timeout. Refused events in any
                            // other state stay for DeleteTimeout, 300000 ms by default, so later
                            // same-connection events can still be matched against them.
                            var eventDeleteTimeOut = sipEventRef.CCoState == ECCoState.init ? CCallSipEventDetails.Timeout : CCallSipEventDetails.DeleteTimeout;
                            CLogger.Info("Correcting wrong event messages sequence increasing timeout to " + eventDeleteTimeOut.ToString() + "ms => " + sipEventRef.ToString());
                            sipEventRef.StartDeleteTimer(new Action<object>(RemoveSipEventTimeOut), sipEventRef, eventDeleteTimeOut);
                        }
                    }

                    var duration = DateTime.Now - startTime;
                    CLogger.Debug("User: " + id + " Duration: " + duration.TotalMilliseconds + "ms");
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Processing-timer callback, also called directly by ProcessTask. It records the
        /// connection as SIP connected and saves every connection of each call object. For
        /// established calls it passes the first connection of the linked call object from another
        /// client. It relays the message as generic call data, and may send supervision and busy
        /// presence for older clients. It then marks the event Processed and removes it from the
        /// user's list. Any exception is logged, and a failure before the removal step leaves the
        /// event in the list.
        /// </summary>
        public static void SIPCallEvents(object obj)
        {
            var sipEvent = (CCallSipEventDetails)obj;
            var eventMessage = sipEvent.EventMsg;
            var twsConnection = sipEvent.TWSConnection;

            CLogger.Info("SIP Calls rebuilding: " + sipEvent.ToString());

            try
            {
                // TryAdd does not overwrite, so the user GUID first recorded for this connection
                // id is kept.
                if (!CTWSConnection.SipConnectedConnIds.ContainsKey(twsConnection.ConnectionId))
                {
                    CTWSConnection.SipConnectedConnIds.TryAdd(twsConnection.ConnectionId, twsConnection.User.Guid);
                }

                CLogger.Debug(DumpConcurrentEvt(sipEvent));

                if (eventMessage.EventMessageGeneric.genericCallEvent != null)
                {
                    foreach (var cco in eventMessage.EventMessageGeneric.genericCallEvent)
                    {
                        // A linked connection is passed only for established call objects whose
                        // linked call object has at least one connection. In every other case null
                        // is passed.
                        var curCallConn = cco != null &&
                            cco.m_ccoState == ECCoState.established &&
                                sipEvent.ConcurrentEvtCCo != null &&
                                    sipEvent.ConcurrentEvtCCo.m_Connections?.Length > 0 ?
                            sipEvent.ConcurrentEvtCCo?.m_Connections[0] : null;

                        CLogger.Debug("Unified: "+ DumbCcos(sipEvent.ConcurrentEvtCCo));

                        if (cco != null)
                        {
                            foreach (CGenericConnection conn in cco.m_Connections)
                            {
                                // The second argument flags connections that are disconnected. The
                                // application is derived from the client connection type.
                                CGenericConnection.save(conn,
                                    conn.m_currentState == EConnectionState.disconnected,
                                    CHelper.GetApplicationFromType(twsConnection.Type),
                                    curCallConn);
                            }
                        }
                    }
                }

                // A message that already targets the generic call data server type is not relayed
                // again. The relay runs on its own thread so this method, often a timer callback,
                // does not wait on NotifyHandler.
                if (eventMessage.ServerTypeDedicated != ESocketServerType.generic_call_data)
                {
                    var relayMessage = new CEventMessage(eventMessage.EventMessageGeneric,
                        ESocketServerType.generic_call_data,
                        ESocketEventActionType.Action_SendToClient,
                        twsConnection.GetSocket(), false);

                    var relayThread = new Thread(o => twsConnection.NotifyHandler(relayMessage));
                    relayThread.Start();
                }

                // Per-user setting with a default of true when it is not configured.
                var telephonyPresenceEnabled = CContext.Controllers.Parameters.GetValue("parameters.telephony.presence.enabled", true, eventMessage.UserGuid);
                if (telephonyPresenceEnabled)
                {
                    // We previously not provide busy state to older clients in some account because they handle call events on their clients
                    if ((twsConnection.Type == EClientConnectionType.web && CompareVersions(twsConnection.AppVersion, "24.6.1.f6d98597ad") < 0) ||
                        CompareVersions(twsConnection.AppVersion, "24.7.1.") < 0)
                    {
                        var cco = CGenericCCo.GetActiveConnectionForSupervisionEvent(eventMessage.EventMessageGeneric.genericCallEvent);

                        // The call object is passed by reference. The send loop below re-checks it
                        // for null, so nothing is sent when no active connection was found.
                        var cgenericSupervisionEvent = new CGenericConnectionSupervision(ref cco);

                        var userGuids = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(eventMessage.EventMessageGeneric.userGuid, EGuidType.ugtUser);
                        if (userGuids != null)
                        {
                            // Duplicates are removed so each authorized user is notified only
                            // once. Each notification is sent on its own thread.
                            userGuids = userGuids.Distinct().ToArray();
                            for (int i = 0; cco != null && userGuids != null && i < userGuids.Length; i++)
                            {
                                var cgenericEvent = new CGenericEvent(eventMessage.EventMessageGeneric.userGuid, userGuids[i], eventMessage.EventMessageGeneric.objectName, cgenericSupervisionEvent);
                                var emSend = new CEventMessage(cgenericEvent, ESocketServerType.generic_call_data, ESocketEventActionType.Action_SendToClient, twsConnection.GetSocket(), false);
                                var presenceThread = new Thread(o => twsConnection.NotifyHandler(emSend));
                                presenceThread.Start();
                            }
                        }

                        if (cgenericSupervisionEvent != null && CParameters.TelephonyPresenceEnabled)
                        {
                            // The busy status comes from the supervision state. The summary
                            // carries the first user's public number only when the call
                            // supervision resolver parameter is on; otherwise it is empty.
                            CPresenceInfo csipPresenceInfo = new CPresenceInfo
                            {
                                Type = EPresenceType.Calendar,
                                UserPresenceGuid = eventMessage.EventMessageGeneric.userGuid,
                                StatusBusy = cgenericSupervisionEvent.m_currentState.ToString(),
                                Summary = CParameters.CheckCallSupervisionResolver && cgenericSupervisionEvent.m_Users != null && cgenericSupervisionEvent.m_Users[0] != null ? cgenericSupervisionEvent.m_Users[0].m_publicUserNumber : "",
                                Start = DateTime.Now
                            };

                            CContext.Controllers.Contacts.SetPresence(csipPresenceInfo.UserPresenceGuid, csipPresenceInfo, false, null);
                        }
                    }
                }

                // Set before removal, so even if removal fails the event can no longer be a link
                // target, since that requires None or Processing.
                sipEvent.State = CCallSipEventDetails.EEventState.Processed;
                var currentPairList = new List<CCallSipEventDetails>();
                if (m_CallSipEventsDetails.TryGetValue(twsConnection.User.Guid, out currentPairList) && currentPairList != null)
                {
                    try
                    {
                        lock (currentPairList)
                        {
                            // Removal happens under the same list lock used by Enqueue and
                            // ProcessTask. An event already removed or cleared logs false.
                            var isEvtRemoved = currentPairList.Contains(sipEvent) ? currentPairList.Remove(sipEvent) : false;
                            CLogger.Debug(string.Format("Event removal status: {0} -> ", isEvtRemoved) + sipEvent.ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        CLogger.Error(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Delete-timer callback. It looks up the list by the event's connection user GUID and
        /// removes the event under the list lock. It logs false when the list was already cleared
        /// or the event already removed.
        /// </summary>
        private static void RemoveSipEventTimeOut(object o)
        {
            var sipEvent = (CCallSipEventDetails)o;

            // Remove refused events
            var eventMessage = sipEvent.EventMsg;
            var twsConnection = sipEvent.TWSConnection;
            var currentPairList = new List<CCallSipEventDetails>();
            if (m_CallSipEventsDetails.TryGetValue(twsConnection.User.Guid, out currentPairList) && currentPairList != null)
            {
                try
                {
                    lock (currentPairList)
                    {
                        var isEvtRemoved = currentPairList.Contains(sipEvent) ? currentPairList.Remove(sipEvent) : false;
                        CLogger.Debug(string.Format("Event removal status: {0} -> ", isEvtRemoved) + sipEvent.ToString());
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Called with a connection whose user may now have no live connections. In that case it
        /// queues a synthetic disconnected call event for the user's default device. It then blocks
        /// the caller for Timeout so that event can be processed, and clears the user's remaining
        /// events. Afterwards, when the relay setting is on, virtual SIP registration is adjusted
        /// on a thread-pool thread whatever the connection count.
        /// </summary>
        public static void UpdateUserConnections(CTWSConnection twsConn)
        {
            if (CTWSConnection.GetPresenceTracker().GetConnectionCount(twsConn.User.Guid) <= 0 && m_CallSipEventsDetails != null)
            {
                var newPairList = new List<CCallSipEventDetails>();
                // Nothing is enqueued or cleared for a user with no stored list.
                if (m_CallSipEventsDetails.TryGetValue(twsConn.User.Guid, out newPairList))
                {
                    if (newPairList != null)
                    {
                        var startTime = DateTime.Now;

                        var userGuid = twsConn.User.Guid;
                        var anyStr = "";
                        var emptyStr = "";
                        // A single init call object with one disconnected connection on the user's
                        // default device, with all three times set to now. It is processed like a
                        // real event by SIPCallEvents.
                        var members = new CGenericCCo[] {
                            new CGenericCCo() {
                                m_ccoId = "00000000-a781-480f-a1ec-b172c6ce3f84",
                                m_ccoState = ECCoState.init,
                                m_ccoType = ECCoType.ccoCall,
                                m_Connections = new CGenericConnection[] {
                                    new CGenericConnection(twsConn.User.DomainGuid, twsConn.User.Guid, "00024cbe-0287-4e27-b704-186affbcd283") {
                                        m_currentState = EConnectionState.disconnected,
                                        m_connectionId = "00024cbe-0287-4e27-b704-186affbcd283",
                                        m_timeStart = startTime,
                                        m_timeStart1 = startTime,
                                        m_timeEnd = startTime,
                                        m_deviceNumber = twsConn.User.DefaultDevice,
                                        m_currentReason = EStateReason.erNone,
                                        m_Users = new CGenericUser[]{
                                            new CGenericUser() {
                                                m_publicUserNumber = "456"
                                            }
                                        }
                                    } } } };

                        var message = new CEventMessage(new CGenericEvent(userGuid, emptyStr, anyStr, members), 
                            ESocketServerType.generic_call_data, 
                            ESocketEventActionType.Action_SendToClient, 
                            twsConn.GetSocket(), false);

                        // With no live connections Enqueue appends the event without merging, and
                        // ProcessTask calls SIPCallEvents at once instead of arming a processing
                        // timer.
                        Instance.Enqueue(message, twsConn);

                        // The sleep gives the queued task time to process the synthetic event
                        // before the list is cleared. Clearing also drops refused events whose
                        // delete timers are still pending; those callbacks later find nothing to
                        // remove.
                        Thread.Sleep(CCallSipEventDetails.Timeout);

                        lock (newPairList)
                        {
                            newPairList.Clear();
                        }
                    }

                    CLogger.Debug("Removed SIP Calls rebuilding for user: " + twsConn.User.Guid);
                }
            }

            // Per-user setting with a default of true when it is not configured.
            bool relaySipEnabled = CContext.Controllers.Parameters.GetValue("parameters.relaysip.enabled", true, twsConn.User.Guid);
            if (relaySipEnabled)
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(VirtualSipAdjustThread), twsConn);
            }
        }

        /// <summary>
        /// Thread-pool worker. With no live connections it waits SIPRelayDelay and then registers a
        /// virtual SIP URI for the user's default device. With exactly one connection that the
        /// presence tracker marks as a change from zero to one, it waits and unregisters it
        /// instead. Other counts do nothing. The count is read before the wait, and errors are
        /// logged.
        /// </summary>
        private static void VirtualSipAdjustThread(object o)
        {
            try
            {
                // Any argument that is not a client connection is ignored.
                if (o is CTWSConnection)
                {
                    var twsConn = (CTWSConnection)o;
                    if (CTWSConnection.GetPresenceTracker().GetConnectionCount(twsConn.User.Guid) <= 0)
                    {
                        // Register virtual SIP URI for special client account (before than overwrite device)
                        Thread.Sleep(CCallSipEventDetails.SIPRelayDelay);

                        var activated = CContextSvc.Services.Toolkit(twsConn.User.DomainGuid).TWS_WebRegisterVirtualSip(twsConn.User.Token, EComponent.callService, twsConn.User.DefaultDevice);
                        CLogger.Info($"VRT SIP registration: ({twsConn.User.DefaultDevice}) => {activated} [*]");
                    }
                    else 
                    if (CTWSConnection.GetPresenceTracker().GetConnectionCount(twsConn.User.Guid) == 1 && CTWSConnection.GetPresenceTracker()[twsConn.User.Guid].IsZeroTo1)
                    {
                        // Unregister virtual SIP URI for special client account (before than overwrite device) when a first real client is connected
                        Thread.Sleep(CCallSipEventDetails.SIPRelayDelay);

                        var deactivated = CContextSvc.Services.Toolkit(twsConn.User.DomainGuid).TWS_WebUnRegisterVirtualSip(twsConn.User.Token, EComponent.callService, twsConn.User.DefaultDevice);
                        CLogger.Info($"VRT SIP unregistration: ({twsConn.User.DefaultDevice}) => {deactivated} |=");
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        // Represents a call event received from a client connection, one per call object of the message
        public class CCallSipEventDetails
        {
            /// <summary>
            /// None is new and not started. Processing means its processing timer is running.
            /// Processed means it was sent or absorbed by a later event. Refused means it
            /// duplicated another event and is only kept until deleted.
            /// </summary>
            public enum EEventState
            {
                None = 0,
                Refused,
                Processing,
                Processed,
            }

            public CEventMessage EventMsg;

            public CGenericCCo CCo;

            public CTWSConnection TWSConnection;

            /// <summary>
            /// One timer slot shared by the processing timer and the delete timer. Both Start
            /// methods leave an already set timer untouched.
            /// </summary>
            private System.Threading.Timer m_Timer;

            /// <summary>
            /// Cached configuration values shared by all events. Zero means not yet read, so a
            /// value configured as zero is read again on every access.
            /// </summary>
            private static int m_Timeout;

            private static int m_DeleteTimeout;

            private static int m_SIPRelayDelay;

            /// <summary>
            /// Due time of the current timer, compared by RestartTimer to skip unneeded changes.
            /// StopTimer resets it to zero.
            /// </summary>
            private int m_TimeoutRef;

            private EEventState m_State;

            /// <summary>
            /// Call object of another connection's event that this event was linked to during
            /// merging. SIPCallEvents uses it when saving established calls.
            /// </summary>
            private CGenericCCo m_ConcurrentEvtCCo;

            public string UserGuid
            {
                get
                {
                    // Null when there is no connection. The connection's User is read without a
                    // null check.
                    return TWSConnection?.User.Guid;
                }
            }

            public System.Threading.Timer Timer
            {
                get
                {
                    return m_Timer;
                }
            }

            /// <summary>
            /// Global setting read without a user GUID: 1000 ms by default. It is both the merge
            /// time window and the processing delay.
            /// </summary>
            public static int Timeout
            {
                get
                {
                    if (m_Timeout == 0)
                    {
                        m_Timeout = CContext.Controllers.Parameters.GetValue("parameters.call.sip.events.timeout.ms", 1000, null);
                    }
                    return m_Timeout;
                }
            }

            /// <summary>
            /// Global setting: 300000 ms by default, five minutes. StartDeleteTimer uses it when
            /// given no timeout.
            /// </summary>
            public static int DeleteTimeout
            {
                get
                {
                    if (m_DeleteTimeout == 0)
                    {
                        m_DeleteTimeout = CContext.Controllers.Parameters.GetValue("parameters.call.sip.events.remove.timeout.ms", 300000, null);
                    }
                    return m_DeleteTimeout;
                }
            }
            /// <summary>
            /// Global setting: 2000 ms by default, waited before registering or unregistering a
            /// virtual SIP URI.
            /// </summary>
            public static int SIPRelayDelay
            {
                get
                {
                    if (m_SIPRelayDelay == 0)
                    {
                        m_SIPRelayDelay = CContext.Controllers.Parameters.GetValue("parameters.relaysip.delay.ms", 2000, null);
                    }
                    return m_SIPRelayDelay;
                }
            }

            public EEventState State
            {
                get
                {
                    return m_State;
                }
                internal set
                {
                    m_State = value;
                }
            }

            /// <summary>
            /// True only in the None state. Refused and Processed events are also false here, so
            /// ProcessTask never starts them.
            /// </summary>
            public bool IsNotProcessing
            {
                get
                {
                    return m_State == EEventState.None;
                }
            }

            public ECCoState CCoState
            {
                get
                {
                    // A missing call object reads as init, so it takes the init branches of the
                    // merge logic.
                    return CCo?.m_ccoState ?? ECCoState.init;
                }
            }

            public bool IsIncomingCall
            {
                get
                {
                    // Uses the direction of the first connection only. It is false when there are
                    // no connections or the first one is null.
                    return CCo?.m_Connections?.Length > 0 && CCo?.m_Connections[0] != null ? CCo?.m_Connections[0].m_connectionDirection == EConnectionDirection.dirIn : false;
                }
            }

            public CGenericCCo ConcurrentEvtCCo
            {
                get
                {
                    return m_ConcurrentEvtCCo;
                }
                internal set
                {
                    m_ConcurrentEvtCCo = value;
                }
            }

            public CCallSipEventDetails(CEventMessage eventMsg, CTWSConnection twsConnection, CGenericCCo cco)
            {
                this.EventMsg = eventMsg;
                this.CCo = cco;
                this.TWSConnection = twsConnection;
            }

            /// <summary>
            /// The state becomes Processing even when a timer is already set, although no second
            /// timer is created then. The timer fires once after Timeout, because a period of -1
            /// disables repeats.
            /// </summary>
            internal void StartProcessingTimer(Action<object> timerExpiredCallback, CCallSipEventDetails o)
            {
                m_State = EEventState.Processing;

                if (m_Timer == null)
                {
                    m_TimeoutRef = CallSIPFilter.CCallSipEventDetails.Timeout;
                    m_Timer = new System.Threading.Timer(timerExpiredCallback.Invoke, o, m_TimeoutRef, -1);
                }
            }

            /// <summary>
            /// A timeout of zero means DeleteTimeout. ProcessTask passes Timeout for init events
            /// and DeleteTimeout otherwise. The timer fires once.
            /// </summary>
            internal void StartDeleteTimer(Action<object> timerExpiredCallback, CCallSipEventDetails o, int timeout = 0)
            {
                if (m_Timer == null)
                {
                    m_TimeoutRef = timeout == 0 ? CallSIPFilter.CCallSipEventDetails.DeleteTimeout : timeout;
                    m_Timer = new System.Threading.Timer(timerExpiredCallback.Invoke, o, m_TimeoutRef, -1);
                }
            }

            /// <summary>
            /// Does nothing without a timer or when the due time is unchanged. Otherwise it
            /// reschedules the one-shot timer to fire timeout milliseconds from now.
            /// </summary>
            internal void RestartTimer(int timeout)
            {
                if (m_Timer != null && m_TimeoutRef != timeout)
                {
                    m_TimeoutRef = timeout;
                    m_Timer.Change(timeout, -1);
                }
            }

            /// <summary>
            /// Disables the timer, disposes it and clears the slot, so a following StartDeleteTimer
            /// or StartProcessingTimer can arm a new one.
            /// </summary>
            internal void StopTimer()
            {
                if (m_Timer != null)
                {
                    m_Timer.Change(-1, -1);
                    m_Timer.Dispose();
                    m_Timer = null;

                    m_TimeoutRef = 0;
                }
            }

            /// <summary>
            /// Every log line that prints an event goes through DumpConcurrentEvt, which reads the
            /// connection's remote endpoint.
            /// </summary>
            public override string ToString()
            {
                return CallSIPFilter.DumpConcurrentEvt(this);
            }

            /// <summary>
            /// All details built from one message share the same message and connection object and
            /// differ only in their call object. The logged text lists the connection, the number
            /// of call objects and each call object's signature.
            /// </summary>
            internal static CCallSipEventDetails[] CreateDetails(CEventMessage eventMessage, CTWSConnection twsConn)
            {
                var events = new List<CCallSipEventDetails>();

                var s = string.Join("|", new string[]
                {
                     twsConn.ConnectionId,
                     twsConn.GetSocket().RemoteEndPoint.ToString(),
                });
                if (eventMessage.EventMessageGeneric.genericCallEvent != null)
                {
                    s = s + "\n Counting: " + eventMessage.EventMessageGeneric.genericCallEvent.Length;
                    foreach (var x in eventMessage.EventMessageGeneric.genericCallEvent)
                    {
                        events.Add(new CCallSipEventDetails(eventMessage, twsConn, x));
                        s = s + "\n" + CallSIPFilter.DumbCCosInformation(x);
                    }

                    CLogger.Debug(s);
                }

                return events.ToArray();
            }
        }
    }
}
