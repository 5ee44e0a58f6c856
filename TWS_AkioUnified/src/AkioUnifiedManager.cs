/*
 * Keeps an agent's telephony session with a remote contact-center service in step with the
 * application's generic call model. Outgoing commands (login, logout, state change, call, consult,
 * transfer, hold, answer, hang up, close) are HTTP POSTs that carry the token and session id saved
 * by Register, and their outcomes come back later as websocket callbacks. Each callback creates or
 * updates an AkioSession in _callSessions and passes it to UpdateGenericCCo. That method, under a
 * static lock, rebuilds the matching CGenericCCo, CGenericConnection and CGenericUser entries and
 * works out which call actions are allowed. It then publishes call and supervision events through
 * the messenger and the event manager. Init must run first, because it creates the shared HTTP
 * handler and the websocket manager and then calls Register.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using RaldaNo;
using DorsaLix;
using TWS_Localizing.Languages;
using TWS_Logger;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Interfaces;
using ZenvoTec.Interfaces.WebServices;
using ZenvoTec.Messenger;
using DorraRex;
using DaldaLia;
using Newtonsoft.Json;

namespace TWS_AkioUnified
{
    /// <summary>
    /// One instance holds the login result, the live call sessions and the generic projections
    /// built from them; all public call commands and websocket callbacks go through it.
    /// </summary>
    public class AkioUnifiedManager : IAkioUnified
    {


        #region log

        /// <summary>
        /// Event object reused for every publication; created on first use in
        /// UpdateGenericCCoConnexion, then overwritten field by field in sendGenericCCO before each
        /// send.
        /// </summary>
        private CGenericEvent genericEvent;
        /// <summary>
        /// Generic communication objects keyed by session.getCcoId(); created lazily and filled by
        /// UpdateGenericCCoConnexion before UpdateGenericCCoFromSession indexes into it.
        /// </summary>
        public ConcurrentDictionary<string, CGenericCCo> genericCCos;
        /// <summary>
        /// Generic connections keyed by session id; an entry is created once per session and reused
        /// on every later update, so its call-log id and start times persist across state changes.
        /// </summary>
        public ConcurrentDictionary<string, CGenericConnection> genericConnexions;
        /// <summary>
        /// Per-session user lists keyed by session id, created lazily in
        /// UpdateGenericCCoFromSession.
        /// </summary>
        public ConcurrentDictionary<string, List<CGenericUser>> genericUsers;

        #endregion

        #region session

        /// <summary>
        /// Read only when building actions for an Established connection: true offers
        /// AddToConference and withholds Conference.
        /// </summary>
        private bool inConference;
        private int conferenceId;
        /// <summary>
        /// Static, so UpdateGenericCCo calls are serialized across every instance and every thread
        /// that delivers callbacks or commands.
        /// </summary>
        private static readonly object _locker = new object();
        #endregion

        #region AkioClient

        /// <summary>
        /// Live calls keyed by the interaction or contact id that the websocket events carry;
        /// callbacks add entries, and an entry leaves only after its Cleared state has been
        /// published, or when OnLoginResult clears them all.
        /// </summary>
        private ConcurrentDictionary<string, AkioSession> _callSessions = new ConcurrentDictionary<string, AkioSession>();

        // Propriétes
        public string userLogin { get; set; }
        public string password { get; set; }
        public string phoneNumber { get; set; }
        /// <summary>
        /// Holds access_token and session_uuid from a successful Register; every command method
        /// reads it, so none of them can be used before login succeeds.
        /// </summary>
        public LoginResult loginResult { get; set; }
        /// <summary>
        /// Backed by _wsLoginResult; its states list feeds the states property, OnLoginResult and
        /// SetStateById.
        /// </summary>
        public WSLoginResult wsLoginResult
        {
            get { return this._wsLoginResult; }
            set { this._wsLoginResult = value; }
        }
        public WSLogoutResult wsLogoutResult { get; set; }
        public WSStateChangeResult wsStateChangeResult { get; set; }
        public WSCallRequestDTO wsCallRequestDTO { get; set; }
        public WSIncomingCallInteractionDTO wsIncomingCallInteractionDTO { get; set; }
        public WSPartnerOutDTO wsPartnerOutDTO { get; set; }
        public WSPartnerInDTO wsPartnerInDTO { get; set; }
        /// <summary>
        /// Dereferences wsLoginResult.states directly, so reading it before the login result
        /// arrives throws NullReferenceException.
        /// </summary>
        public AkioState[] states
        {
            get { return wsLoginResult.states.states; }
        }

        /// <summary>
        /// Static defaults; httpRoot and httpRootAip are built from them at type load, then
        /// replaced by the constructor with configured server names.
        /// </summary>
        public static string akioDomain = "unified.akio.cloud";
        public static string akioAip = "unified.akio.cloud";
        private static string httpRoot = "https://" + akioDomain;
        private static string httpRootAip = "https://" + akioAip;

        #endregion

        #region AkioClient methods

        /// <summary>
        /// Sets every listed action flag to false with one chained assignment;
        /// UpdateGenericCCoFromSession calls it after m_callAction.reset() so that the switch on
        /// connection state starts from a clean set of flags.
        /// </summary>
        private void ConnexionResetCallAction(CGenericConnection sessionConnexion)
        {
            sessionConnexion.m_callAction.Answer =
                sessionConnexion.m_callAction.AnswerWithVideo =
                    sessionConnexion.m_callAction.Callback =
                        sessionConnexion.m_callAction.Conference =
                            sessionConnexion.m_callAction.DivertCall =
                                sessionConnexion.m_callAction.DropConference =
                                    sessionConnexion.m_callAction.Hold =
                                        sessionConnexion.m_callAction.HoldConference =
                                            sessionConnexion.m_callAction.Recover =
                                                sessionConnexion.m_callAction.Release =
                                                    sessionConnexion.m_callAction.SingleStepTransfer =
                                                        sessionConnexion.m_callAction.Swaphold =
                                                            sessionConnexion.m_callAction.Transfer =
                                                                sessionConnexion.m_callAction.UnHold =
                                                                    sessionConnexion.m_callAction.UnholdConference =
                                                                        sessionConnexion.m_callAction.AddToConference = false;
        }

        /// <summary>
        /// Sessions currently on hold; MakeCall uses the first one as the consultation origin when
        /// nothing is established.
        /// </summary>
        public AkioSession[] getHeldSession()
        {
            return _callSessions.Values.Where(s => s.connectionState == EConnectionState.Held).ToArray();
        }

        public AkioSession[] getDeliveredSession()
        {
            return _callSessions.Values.Where(s => s.connectionState == EConnectionState.Delivered).ToArray();
        }

        /// <summary>
        /// Returns one established session or null; with several, which one comes back is not
        /// defined because ConcurrentDictionary enumeration has no guaranteed order.
        /// </summary>
        public AkioSession getEstablishedSession()
        {
            return _callSessions.Values.Where(s => s.connectionState == EConnectionState.Established)
                .FirstOrDefault();
        }

        /// <summary>
        /// Inbound calls still ringing; the supervision summary reports Delivered while any exist.
        /// </summary>
        public AkioSession[] getDeliveredInSessions()
        {
            return _callSessions.Values.Where(s => s.connectionState == EConnectionState.Delivered &&
                                                   s.connectionDirection == EConnectionDirection.Inbound)
                .ToArray();
        }

        /// <summary>
        /// All() over an empty collection is true, so with no sessions at all this reports
        /// everything cleared.
        /// </summary>
        public Boolean isAllSessionCleared()
        {
            return _callSessions.Values.All(s => s.connectionState == EConnectionState.Cleared ||
                                                 s.connectionState == EConnectionState.Unknown);
        }

        /// <summary>
        /// Busy sessions: everything except Cleared, Unknown and inbound ringing, so outbound
        /// Delivered, Established, Held, WrapUp and Failed all count.
        /// </summary>
        public AkioSession[] getOccupiedSessions()
        {
            return _callSessions.Values.Where(s => s.connectionState != EConnectionState.Cleared &&
                                                   !(s.connectionState == EConnectionState.Delivered &&
                                                     s.connectionDirection == EConnectionDirection.Inbound) &&
                                                   s.connectionState != EConnectionState.Unknown).ToArray();
        }

        /// <summary>
        /// Projects one session onto its generic connection and the owning CGenericCCo, then
        /// recomputes allowed actions from the new state. The CCo for session.getCcoId() must
        /// already exist (UpdateGenericCCoConnexion adds it); otherwise the indexer throws and the
        /// catch returns null after logging.
        /// </summary>
        private CGenericConnection UpdateGenericCCoFromSession(AkioSession session)
        {
            try
            {
                var cCo = genericCCos[session.getCcoId()];
                cCo.m_ccoState = session.eccoState;
                cCo.m_ccoType = session.eccoType;

                if (genericConnexions == null)
                {
                    genericConnexions = new ConcurrentDictionary<string, CGenericConnection>();
                }

                if (genericUsers == null)
                {
                    genericUsers = new ConcurrentDictionary<string, List<CGenericUser>>();
                }

                CGenericConnection conx = null;
                // The connection is created once, with all three timestamps equal to the creation
                // time; later updates read back the same instance.
                if (!genericConnexions.ContainsKey(session.getSessionId()))
                {
                    var d1 = DateTime.Now;

                    conx = new CGenericConnection()
                    {
                        m_connectionId = session.getSessionId().ToString(),
                        m_timeStart = d1,
                        m_timeStart1 = d1,
                        m_timeEnd = d1,
                    };

                    genericConnexions.TryAdd(session.getSessionId(), conx);
                }

                conx = genericConnexions[session.getSessionId()];

                conx.m_ccoId = cCo.m_ccoId;
                conx.m_connectionId = session.getSessionId().ToString();
                conx.m_connectionDirection = session.connectionDirection;
                // Keeps the previous state before overwriting it, e.g. a Delivered to Established
                // update leaves m_currentSubState = Delivered and m_currentState = Established.
                conx.m_currentSubState = conx.m_currentState;
                conx.m_currentState = session.connectionState;
                conx.m_deviceNumber = myDevice.Number;
                conx.m_domainGuid = myUser.User.DomainGuid;
                conx.m_userGuid = myUser.User.Guid;

                List<CGenericUser> _genUsers = null;
                if (!genericUsers.ContainsKey(session.getSessionId()))
                {
                    _genUsers = new List<CGenericUser>();
                    genericUsers.TryAdd(session.getSessionId(), _genUsers);
                }
                else
                {
                    _genUsers = genericUsers[session.getSessionId()];
                }

                // Default user from the caller; when caller is non-empty it is replaced by the
                // directory lookup, which may return null.
                var myGenUser = new CGenericUser(myUser.User.DomainGuid, session.connectionDirection, session.caller);
                CGenericUser lastGenUser = null;

                if (session.genericUsers == null)
                {
                    session.genericUsers = new Dictionary<string, CGenericUser>();
                }

                if (!String.IsNullOrEmpty(session.caller))
                {
                    myGenUser = directoryCacheManager.ResolveNumber(session.caller);
                }

                // Cleared on every update, so the ContainsKey test below is always false and the
                // session ends up with exactly one user: the resolved one or a placeholder.
                session.genericUsers.Clear();

                if (myGenUser != null && myGenUser.PersonGuid != null &&
                    !session.genericUsers.ContainsKey(myGenUser.PersonGuid))
                {
                    // A caller identity sent by the server fills the last name only when the
                    // directory entry has none.
                    if (!String.IsNullOrWhiteSpace(session.identity) && String.IsNullOrWhiteSpace(myGenUser.Lastname))
                    {
                        myGenUser.Lastname = session.identity;
                    }

                    session.genericUsers.Add(
                        myGenUser.PersonGuid,
                        myGenUser);
                }
                else
                {
                    // Placeholder when the number did not resolve to a person; a fresh guid is
                    // made on every update, so its key changes each time. Display number comes
                    // from the resolved user if any, else the raw caller; last name is identity,
                    // else caller.
                    var guid = Guid.NewGuid().ToString();
                    var newGenUser = new CGenericUser()
                    {
                        PersonGuid = guid, m_publicUserNumber = myGenUser != null ? myGenUser.m_UserDisplay : session.caller,
                        Lastname = String.IsNullOrWhiteSpace(session.identity) ? session.caller : session.identity
                    };
                    session.genericUsers.Add(
                        guid,
                        newGenUser);
                }

                if (conx.m_callAction == null)
                {
                    conx.m_callAction = new CCallAction();
                }

                // Both resets run so that no action flag carries over from the previous state.
                conx.m_callAction.reset();
                ConnexionResetCallAction(conx);
                // Snapshot of the session's users at this moment; later changes to
                // session.genericUsers do not alter this array.
                conx.m_Users = session.genericUsers.Values.ToArray();

                if (lastGenUser != null)
                {
                    conx.genericLastRedirectedUser = lastGenUser;
                }

                // Allowed actions follow the new state. Inbound ringing allows Answer and Release,
                // outbound ringing only Release. Established allows Release and Hold, Transfer if
                // canTransfer, and Conference when canTransfer and not inConference. Held allows
                // UnHold, Failed allows Release and WrapUp allows WrapUp.
                switch (conx.m_currentState)
                {
                    case EConnectionState.Delivered:
                        if (conx.m_connectionDirection == EConnectionDirection.Inbound)
                        {
                            conx.m_callAction.Answer = true;
                            conx.m_callAction.Release = true;
                        }
                        else
                        {
                            conx.m_callAction.Release = true;
                        }


                        // Each Delivered update restarts all three timestamps, so ringing time is
                        // counted from the last Delivered event.
                        session.timeStart = session.timeStart1 = session.timeEnd = DateTime.Now;
                        break;

                    case EConnectionState.Established:
                        conx.m_callAction.Release = true;
                        conx.m_callAction.Hold = true;
                        var heldSessions = getHeldSession();
                        if (session.canTransfer)
                        {
                            conx.m_callAction.Transfer = true;
                            if (!inConference)
                            {
                                conx.m_callAction.Conference = true;
                            }
                        }

                        if (inConference)
                        {
                            conx.m_callAction.AddToConference = true;
                        }

                        // timeStart keeps the ringing start while timeStart1 marks when talking
                        // began.
                        session.timeStart1 = session.timeEnd = DateTime.Now;
                        break;

                    case EConnectionState.Held:
                        conx.m_callAction.UnHold = true;
                        break;
                    case EConnectionState.Failed:
                        conx.m_callAction.Release = true;
                        break;
                    case EConnectionState.Cleared:
                        session.timeEnd = DateTime.Now;
                        // Equal start times mean the call was never established; talk start then
                        // collapses onto the end, e.g. ringing at t=0 and cleared at t=20 s gives
                        // timeStart1 = timeEnd = 20 s.
                        if (session.timeStart1 == session.timeStart)
                        {
                            session.timeStart1 = session.timeEnd;
                        }

                        break;
                    case EConnectionState.WrapUp:
                        conx.m_callAction.WrapUp = true;
                        break;
                }


                // Rebuilds the CCo's connection list from every stored connection whose m_ccoId
                // matches this session's CCo id.
                cCo.m_Connections = genericConnexions.Values.Where(s => s.m_ccoId == Convert.ToString(session.getCcoId()))
                    .ToArray();
                return conx;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return null;
        }

        /// <summary>
        /// Builds and publishes the generic state for one session. Dialing updates are dropped.
        /// Because updateUI is set to true just below, the send branch runs on every other update.
        /// A Cleared session is removed from _callSessions only after its final state has been
        /// sent.
        /// </summary>
        void UpdateGenericCCoConnexion(AkioSession session)
        {
            try
            {
                if (session.connectionState == EConnectionState.Dialing)
                {
                    return;
                }

                session.updateUI = true;

                if (genericEvent == null)
                {
                    genericEvent = new CGenericEvent();
                }

                if (genericCCos == null)
                {
                    genericCCos = new ConcurrentDictionary<string, CGenericCCo>();
                }

                if (!String.IsNullOrWhiteSpace(session.getSessionId()))
                {
                    // The CCo is keyed by getCcoId but its m_ccoId is taken from the session id.
                    if (!genericCCos.ContainsKey(session.getCcoId()))
                    {
                        var cCo1 = new CGenericCCo();
                        cCo1.m_ccoId = session.getSessionId().ToString();
                        genericCCos.TryAdd(session.getCcoId(), cCo1);
                    }

                    UpdateGenericCCoFromSession(session);
                }

                // The event carries every known CCo, not only the one being updated.
                genericEvent.genericCallEvent = genericCCos.Values.ToArray();
                genericEvent.userGuid = myUser.User.Guid;
                genericEvent.objectGuid = myDevice.Guid;
                genericEvent.objectName = myDevice.Number;
                if (session.updateUI)
                {
                    var toSendCcoId = genericCCos[session.getCcoId()];
                    sendGenericCCO(toSendCcoId);
                    AkioSession ses;
                    // Removal comes after sendGenericCCO so the Cleared snapshot goes out before
                    // the session is forgotten; genericConnexions and genericUsers keep their
                    // entries.
                    if (session.connectionState == EConnectionState.Cleared)
                        _callSessions.TryRemove(session.getSessionId(), out ses);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Entry point for every state change, from websocket callbacks and from ReleaseCall and
        /// EndWrapUp; the static lock keeps concurrent updates from interleaving on the shared
        /// dictionaries and the shared genericEvent. The log line uses null-conditional access so
        /// that logging itself cannot throw on a null session.
        /// </summary>
        void UpdateGenericCCo(AkioSession session)
        {
            lock (_locker)
            {
                try
                {
                    CLogger.Info(2, "sessionId={0} ccoType={1} ccoState={2} connState={3} dir={4} caller={5}", new string[]
                    {
                        session?.getSessionId() ?? "",
                        session?.eccoType.ToString() ?? "",
                        session?.eccoState.ToString() ?? "",
                        session?.connectionState.ToString() ?? "",
                        session?.connectionDirection.ToString() ?? "",
                        session?.caller ?? ""
                    });

                    UpdateGenericCCoConnexion(session);
                }
                catch (Exception exception)
                {
                    CLogger.Error(exception);
                }
            }
        }

        /// <summary>
        /// Publishes one CCo. The first connection needs a call-log id, generated once and kept
        /// because the connection object is reused. The copy goes to the messenger broadcast and to
        /// the messenger addressed to the user's contact guid. The event manager receives it unless
        /// the device is monitored by the server, and a supervision summary follows. An empty
        /// m_Connections makes the [0] index throw, which is caught and logged.
        /// </summary>
        private void sendGenericCCO(CGenericCCo source)
        {
            try
            {
                if (source.m_Connections[0].m_callLogId == null)
                    source.m_Connections[0].m_callLogId = Guid.NewGuid().ToString();
                // The messenger receives the result of Copy rather than source itself.
                var _source = source.Copy<CGenericCCo>();
                genericEvent.objectName = myDevice.Number;
                // Replaces the User.Guid set in UpdateGenericCCoConnexion with the contact guid
                // for everything sent from here.
                genericEvent.userGuid = myUser.Contact.Guid;
                genericEvent.objectGuid = myDevice.Guid;
                genericEvent.eventType = EEventType.COM_STATE_MODIFIED.ToString();
                genericEvent.creationDate = DateTime.Now;
                CMessengerManager.GENERICEVENT_CALL.Send(new CGenericCCo[]
                {
                    _source
                });
                CMessengerManager.GENERICEVENT_CALL.Send(new CGenericCCo[]
                {
                    _source
                }, genericEvent.userGuid);
                if (!myUser.User.Devices[0].SipConfiguration.IsMonitoredByServer)
                {
                    CTwsManager.EventManager.SendGenericEvent(genericEvent);
                }

                sendGenericSupervisionEvent(source);
            }
            catch (Exception exception)
            {
                CLogger.Error(exception);
            }
        }

        /// <summary>
        /// Builds an agent-wide supervision state from all sessions, not just the one that changed.
        /// Any inbound ringing call gives Delivered; if all sessions are cleared the state is
        /// Cleared; otherwise it is Established. Users are taken from the chosen session with the
        /// earliest timeStart when that session differs from the connection the summary was built
        /// from.
        /// </summary>
        private void sendGenericSupervisionEvent(CGenericCCo source)
        {
            try
            {
                var conxSup = new CGenericConnectionSupervision(ref source.m_Connections[0]);
                var deliveredInSession = getDeliveredInSessions();

                if (deliveredInSession != null &&
                    deliveredInSession.Any() &&
                    deliveredInSession[0] != null)
                {
                    conxSup.m_currentState = EConnectionState.Delivered;
                    // OrderBy timeStart then FirstOrDefault picks the ringing call that started
                    // earliest.
                    var lastSession = deliveredInSession.ToList().OrderBy(s => s.timeStart).FirstOrDefault();
                    var id = lastSession.getSessionId().ToString();
                    if (conxSup.m_connectionId != id)
                        conxSup.m_Users = lastSession.genericUsers.Values.ToArray();
                }
                else if (isAllSessionCleared())
                {
                    conxSup.m_currentState = EConnectionState.Cleared;
                }
                else
                {
                    // Prefers the established session; the single-element array holds null when
                    // none exists, which falls through to all busy sessions.
                    AkioSession[] occupiedSessions = new AkioSession[] { getEstablishedSession() };
                    if ((occupiedSessions == null) || !occupiedSessions.Any() || (occupiedSessions[0] == null))
                    {
                        occupiedSessions = getOccupiedSessions();
                    }

                    conxSup.m_currentState = EConnectionState.Established;
                    // This branch runs only when some session is neither Cleared, Unknown nor
                    // inbound Delivered, so getOccupiedSessions returns at least one entry.
                    if (occupiedSessions != null && occupiedSessions.Length >= 0 && occupiedSessions[0] != null)
                    {
                        var lastSession = occupiedSessions.ToList().OrderBy(s => s.timeStart).FirstOrDefault();
                        var id = lastSession.getSessionId().ToString();
                        if (conxSup.m_connectionId != id)
                            conxSup.m_Users = lastSession.genericUsers.Values.ToArray();
                    }
                }

                // Supervision events go to the event manager only when the server does not already
                // monitor the device, matching the check in sendGenericCCO.
                if (!myUser.User.Devices[0].SipConfiguration.IsMonitoredByServer)
                {
                    CGenericEvent supervisionEvent = new CGenericEvent();
                    supervisionEvent.objectName = myDevice.Number;
                    supervisionEvent.userGuid = myUser.Contact.Guid;
                    supervisionEvent.objectGuid = myDevice.Guid;
                    supervisionEvent.eventType = EEventType.COM_SUP_STATE_MODIFIED.ToString();
                    supervisionEvent.creationDate = DateTime.Now;
                    supervisionEvent.genericCallSupervisionEvent = conxSup;
                    CTwsManager.EventManager.SendGenericEvent(supervisionEvent);
                }
            }
            catch (Exception exception)
            {
                CLogger.Error(exception);
            }
        }

        /// <summary>
        /// Sends ACCEPTED for the interaction; the Established state arrives later through a
        /// websocket callback.
        /// </summary>
        public void AnswerCall(string connectionId)
        {
            AcceptRejectCall(connectionId, true);
        }

        public void RejectCall(string connectionId, string deviveNumber)
        {
            AcceptRejectCall(connectionId, false);
        }

        /// <summary>
        /// Inbound ringing calls are refused on the server and marked Cleared locally at once;
        /// AcceptRejectCall is async void, so this does not wait for the POST. Any other state is
        /// hung up, and its Cleared state comes back by websocket. An unknown id does nothing.
        /// </summary>
        public void ReleaseCall(string sessionId, string deviveNumber)
        {
            if (_callSessions.ContainsKey(sessionId))
            {
                var session = _callSessions[sessionId];
                if (session.connectionState == EConnectionState.Delivered &&
                    session.connectionDirection == EConnectionDirection.Inbound)
                {
                    AcceptRejectCall(sessionId, false);
                    session.eccoState = ECCoState.InactiveByAgent;
                    session.connectionState = EConnectionState.Cleared;
                    UpdateGenericCCo(session);
                }
                else
                {
                    HangupCall(sessionId);
                }
            }
        }

        public void HoldCall(string connectionId, string deviceNumber)
        {
            HoldUnHoldCall(connectionId, true);
        }

        public void UnHoldCall(string connectionId, string deviceNumber)
        {
            HoldUnHoldCall(connectionId, false);
        }

        /// <summary>
        /// With no established and no held call a new main call is placed; otherwise the number is
        /// dialed as a consultation from the established call, or failing that from the first held
        /// one. E.g. one held call plus MakeCall gives a consultation from that held session.
        /// </summary>
        public void MakeCall(string number)
        {
            var session = getEstablishedSession();
            var sessions = getHeldSession();
            if (session == null && sessions.Length == 0)
            {
                MakeMainCall(number);
                return;
            }

            string id = null;
            if (session != null)
            {
                id = session.getSessionId();
            }
            else if (sessions != null)
            {
                id = sessions.First().getSessionId();
            }

            if (id != null)
            {
                ConsultationCall(id, number);
            }
        }

        /// <summary>
        /// HTTP POST
        /// </summary>
        public async void MakeMainCall(string number)
        {
            string bearer = "Bearer " + this.loginResult?.access_token;
            string uri = httpRoot + "/user-service/api/voice/outgoingCall";
            try
            {
                var clientHttp = new HttpClient(clientHandler);
                clientHttp.DefaultRequestHeaders.Add("Authorization", bearer);
                // The third argument is passed as given.
                var payload = new OutgoingCallPayload(this.loginResult.session_uuid, number, "6");
                var stringPayload = JsonConvert.SerializeObject(payload);
                // The body is JSON but is labelled text/plain, as in every command post except the
                // login.
                var httpContent = new StringContent(stringPayload, Encoding.UTF8, "text/plain");
                var sendPost = await clientHttp.PostAsync(uri, httpContent);
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// HTTP POST
        /// </summary>
        public async void ConsultationCall(String connectionId, string number)
        {
            string bearer = "Bearer " + this.loginResult.access_token;
            string uri = httpRoot + "/user-service/api/voice/consult";
            try
            {
                var clientHttp = new HttpClient(clientHandler);
                clientHttp.DefaultRequestHeaders.Add("Authorization", bearer);
                var payload = new ConsultCallPayload(this.loginResult.session_uuid, connectionId, -1, true, number,
                    true);
                var stringPayload = JsonConvert.SerializeObject(payload);
                var httpContent = new StringContent(stringPayload, Encoding.UTF8, "text/plain");
                var sendPost = await clientHttp.PostAsync(uri, httpContent);
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Blind transfer: no held id and a target number.
        /// </summary>
        public void SingleStepTransfer(string connectionId, string number)
        {
            TransferCall(connectionId, null, number, true);
        }

        /// <summary>
        /// Consultative transfer joining the active call with heldId; no number is given because
        /// the payload takes the session's caller.
        /// </summary>
        public void TransferCall(string connectionId, string heldId)
        {
            TransferCall(connectionId, heldId, null, false);
        }

        /// <summary>
        /// HTTP POST
        /// </summary>
        public async void TransferCall(string connectionId, string heldId, string number, bool blind)
        {
            string bearer = "Bearer " + this.loginResult.access_token;
            string uri = httpRoot + "/user-service/api/voice/transfer";
            try
            {
                var clientHttp = new HttpClient(clientHandler);
                clientHttp.DefaultRequestHeaders.Add("Authorization", bearer);
                var session = _callSessions[connectionId];
                TransferCallPayload payload;
                if (blind)
                {
                    payload = new TransferCallPayload(this.loginResult.session_uuid, connectionId, string.Empty, blind,
                        true, -1, number, 10);
                }
                else
                {
                    payload = new TransferCallPayload(this.loginResult.session_uuid, heldId, connectionId, blind, true,
                        -1, session.caller, 10);
                }

                var stringPayload = JsonConvert.SerializeObject(payload);
                var httpContent = new StringContent(stringPayload, Encoding.UTF8, "text/plain");
                var sendPost = await clientHttp.PostAsync(uri, httpContent);
                // A successful blind transfer clears the transferred session locally at once by
                // feeding a synthetic force-close event through OnForceCloseVoice.
                if (sendPost.IsSuccessStatusCode)
                {
                    if (blind)
                    {
                        var rejectCall = new WSForceCloseVoice();
                        rejectCall.sessionUuid = loginResult.session_uuid;
                        rejectCall.interactionUuid = connectionId;
                        OnForceCloseVoice(rejectCall);
                    }
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Ends after-call work: the session is published as Cleared first, which also removes it
        /// from _callSessions, and only then is callClosed posted to the server.
        /// </summary>
        public void EndWrapUp(string sessionId)
        {
            if (_callSessions.ContainsKey(sessionId))
            {
                var session = _callSessions[sessionId];
                session.eccoState = ECCoState.InactiveByAgent;
                session.connectionState = EConnectionState.Cleared;
                UpdateGenericCCo(session);
                CloseCall(sessionId);
            }
        }

        /// <summary>
        /// HTTP POST
        /// </summary>
        public async void AcceptRejectCall(string sessionId, bool accept)
        {
            string bearer = "Bearer " + this.loginResult.access_token;
            string uri = httpRoot + "/user-service/api/incomingcall";
            try
            {
                var clientHttp = new HttpClient(clientHandler);
                clientHttp.DefaultRequestHeaders.Add("Authorization", bearer);
                IncommingCallPayload payload;

                if (accept)
                {
                    payload = new IncommingCallPayload(this.loginResult.session_uuid, sessionId, "ACCEPTED");
                }
                else
                {
                    payload = new IncommingCallPayload(this.loginResult.session_uuid, sessionId, "REFUSED");
                }

                var stringPayload = JsonConvert.SerializeObject(payload);
                var httpContent = new StringContent(stringPayload, Encoding.UTF8, "text/plain");
                var sendPost = await clientHttp.PostAsync(uri, httpContent);
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// HTTP POST
        /// </summary>
        public async void CloseCall(string sessionId)
        {
            string bearer = "Bearer " + this.loginResult.access_token;
            string uri = httpRoot + "/user-service/api/callClosed";
            try
            {
                var clientHttp = new HttpClient(clientHandler);
                clientHttp.DefaultRequestHeaders.Add("Authorization", bearer);
                var payload = new CallClosedPayload(this.loginResult.session_uuid, sessionId);
                var stringPayload = JsonConvert.SerializeObject(payload);
                var httpContent = new StringContent(stringPayload, Encoding.UTF8, "text/plain");
                var sendPost = await clientHttp.PostAsync(uri, httpContent);
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// HTTP POST
        /// </summary>
        public async void HangupCall(string connectionId)
        {
            string bearer = "Bearer " + this.loginResult.access_token;
            string uri = httpRoot + "/user-service/api/callHangedUp";
            try
            {
                var clientHttp = new HttpClient(clientHandler);
                clientHttp.DefaultRequestHeaders.Add("Authorization", bearer);
                var payload = new CallHangupPayload(this.loginResult.session_uuid, connectionId);
                var stringPayload = JsonConvert.SerializeObject(payload);
                var httpContent = new StringContent(stringPayload, Encoding.UTF8, "text/plain");
                var sendPost = await clientHttp.PostAsync(uri, httpContent);
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// HTTP POST
        /// </summary>
        public async void HoldUnHoldCall(string sessionId, bool hold)
        {
            string bearer = "Bearer " + this.loginResult.access_token;
            string uri = httpRoot + "/user-service/api/voice/holdCall";
            try
            {
                var clientHttp = new HttpClient(clientHandler);
                clientHttp.DefaultRequestHeaders.Add("Authorization", bearer);
                var payload = new HoldUnHoldCallPayload(this.loginResult.session_uuid, sessionId, hold);
                var stringPayload = JsonConvert.SerializeObject(payload);
                var httpContent = new StringContent(stringPayload, Encoding.UTF8, "text/plain");
                var sendPost = await clientHttp.PostAsync(uri, httpContent);
            }
            catch (Exception e)
            {
            }
        }
        #endregion

        #region WebSocket Callback
        private WSLoginResult _wsLoginResult = null;

        #endregion

        #region SoftPhoneTest


        /// <summary>
        /// Set by Init; its first device supplies the number and guid written on every event.
        /// </summary>
        public CUser myUser;
        private CDevice myDevice;
        private IWebServicesManager _webServicesManager;
        /// <summary>
        /// Static handler shared by all HttpClient instances; created in Init, so command calls
        /// made before Init have no handler.
        /// </summary>
        private static HttpClientHandler clientHandler;

        /// <summary>
        /// Resolves caller numbers to directory users in UpdateGenericCCoFromSession.
        /// </summary>
        public DirectoryCacheManager directoryCacheManager;

        /// <summary>
        /// Subscribes to profile changes and replaces both static server roots with the configured
        /// ones, so all instances use the most recently constructed values.
        /// </summary>
        public AkioUnifiedManager()
        {
            CMessengerManager.CHANGE_PROFILE.Receive(this, this.onChangeProfile);
            directoryCacheManager = new DirectoryCacheManager();
            httpRoot = "https://" + ViewModelLocator.Parameters.AkioUnifiedServer.TypedValue;
            httpRootAip = "https://" + ViewModelLocator.Parameters.AkioUnifiedAipServer.TypedValue;
        }

        /// <summary>
        /// Static socket manager created by Init with this instance as owner; WSRegister and
        /// Register both need it.
        /// </summary>
        static WebSocketManager webSocketManager;

        private bool isInitiated;
        private bool isRegistred;

        public bool IsInit()
        {
            return this.isInitiated;
        }

        public bool IsRegister()
        {
            return this.isRegistred;
        }

        private void onChangeProfile(NotificationMessage<DorsaLix.CProfile> obj)
        {
        }

        /// <summary>
        /// Runs on a background task and returns at once. Credentials come from the first contact
        /// custom value that starts with a JSON object whose first key is userType. If no such
        /// entry exists the null dereference is caught and logged. Without a device number it polls
        /// the softphone's local SIP address every 500 ms, giving up after 1001 tries (about 500
        /// s). Only when a number is found are the handler and socket created, the flags set and
        /// Register called.
        /// </summary>
        public void Init(CUser user, IWebServicesManager webServicesManager)
        {
            CLogger.Info(string.Format("AkioUnifiedManager::Init()->isInitiated: {0}", isInitiated));
            Task.Run(async () =>
            {
                try
                {
                    if (isInitiated)
                    {
                        CMessengerManager.AKIOCLIENT_STATUS.Send(new CResult()
                            {InfoMessage = "AkioClient already initialized"});
                        return;
                    }

                    this._webServicesManager = webServicesManager;
                    this.myUser = user;
                    myDevice = user.User.Devices[0];

                    // Template for DeserializeAnonymousType; the parsed user, pwd and device
                    // fields become login, password and phone number.
                    var defAnonType = new {user = "", pwd = "", device = "", userType = ""};
                    var akioAccountCustom =
                        user.Contact.Customs.Where(c => c.Value.StartsWith("{\"userType")).FirstOrDefault();
                    var myAkioAccount =
                        JsonConvert.DeserializeAnonymousType(akioAccountCustom.Value,
                            defAnonType);
                    this.userLogin = myAkioAccount.user;
                    this.password = myAkioAccount.pwd;
                    this.phoneNumber = myAkioAccount.device;

                    if (string.IsNullOrWhiteSpace(phoneNumber))
                    {
                        var _softphone = SimpleIoc.Default.GetInstance<ISoftphone>();
                        phoneNumber = _softphone.getMyLocalSipAddress();
                        var retry = 0;
                        if (phoneNumber == null)
                        {
                            while (phoneNumber == null)
                            {
                                await Task.Delay(500);
                                phoneNumber = _softphone.getMyLocalSipAddress();
                                retry++;
                                if (retry > 1000)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    if (phoneNumber != null)
                    {
                        CMessengerManager.AKIOCLIENT_STATUS.Send(new CResult()
                            {InfoMessage = "AkioClient Initializing", WasNew = true});

                        clientHandler = new HttpClientHandler();

                        webSocketManager = new WebSocketManager(this);

                        // isInitiated becomes true only on this path, so an Init that found no
                        // phone number can be retried later.
                        this.isRegistred = false;
                        this.isInitiated = true;
                        Register();
                    }
                }
                catch (Exception e)
                {
                    CLogger.Error(e);
                }
            });
        }


        /// <summary>
        /// Logs out only when registered; isInitiated stays true, so a later Init reports already
        /// initialized instead of starting again.
        /// </summary>
        public void UnInit()
        {
            CLogger.Info(string.Format("AkioUnifiedManager::UnInit()->isInitiated: {0}, isRegistred: {1}",
                isInitiated, isRegistred));

            if (isRegistred)
            {
                this.Unregister();
            }
        }


        /// <summary>
        /// Needs Init to have created the static webSocketManager first.
        /// </summary>
        public void WSRegister()
        {
            CLogger.Info(string.Format("AkioUnifiedManager::WSRegister()->isInitiated: {0}", this.isInitiated));
            webSocketManager.StartRegister();
        }

        /// <summary>
        /// HTTP POST
        /// </summary>
        public async void Register()
        {
            if (isRegistred)
            {
                CMessengerManager.AKIOCLIENT_STATUS.Send(new CResult()
                    {InfoMessage = "AkioClient already registred"});
                return;
            }

            var account = userLogin + ":" + password;

            var credentials = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(account));


            CLogger.Info(string.Format("AkioUnifiedManager::Register()->isInitiated: {0}, user: {1}", isInitiated,
                userLogin));

            string uri = httpRootAip + "/aip/api/v1/authentication/login";

            try
            {
                var clientHttp = new HttpClient(clientHandler);
                clientHttp.DefaultRequestHeaders.Add("authorization", credentials);
                var payload = new LoginPayload(this.phoneNumber, "LIGHT");
                var stringPayload = JsonConvert.SerializeObject(payload);
                // The only post labelled application/json.
                var httpContent = new StringContent(stringPayload, Encoding.UTF8, "application/json");
                var sendPost = await clientHttp.PostAsync(uri, httpContent);
                if (sendPost.IsSuccessStatusCode)
                {
                    this.loginResult =
                        JsonConvert.DeserializeObject<LoginResult>(await sendPost.Content.ReadAsStringAsync());
                    webSocketManager.Connect("");
                    isRegistred = true;
                    CLogger.Info("AkioUnifiedManager::Register()->Ok");
                }
                else
                {
                    CMessengerManager.AKIOCLIENT_STATUS.Send(new CResult()
                        {InfoMessage = "AkioClient login error"});
                }
            }
            catch (Exception e)
            {
                CLogger.Error("AkioUnifiedManager::Register()->Exception: " + e.Message);
            }
        }

        /// <summary>
        /// Handles the websocket login confirmation: reports success and publishes the state list,
        /// which needs wsLoginResult to be set. When a softphone is registered it is switched to
        /// agent mode and all sessions are dropped.
        /// </summary>
        public void OnLoginResult()
        {
            bool wasNew = true;

            CMessengerManager.AKIOCLIENT_STATUS.Send(new CResult()
            {
                Ok = true, WasNew = wasNew, InfoMessage = Language.AgentRegistred
            });

            if (SimpleIoc.Default.IsRegistered<ISoftphone>())
            {
                var _softphone = SimpleIoc.Default.GetInstance<ISoftphone>();
                _softphone.SetAgentMode(true);
                _callSessions.Clear();
            }

            CMessengerManager.AKIOCLIENT_STATES.Send(wsLoginResult.states.states);
        }

        /// <summary>
        /// HTTP POST
        /// </summary>
        public async void Unregister()
        {
            CLogger.Info(string.Format("AkioUnifiedManager::Unregister()->isInitiated: {0}, isRegistred: {1}",
                isInitiated, isRegistred));

            string bearer = "Bearer " + this.loginResult.access_token;
            string uri = httpRoot + "/user-service/api/logout";

            try
            {
                var clientHttp = new HttpClient(clientHandler);
                clientHttp.DefaultRequestHeaders.Add("Authorization", bearer);
                clientHttp.DefaultRequestHeaders.Add("Connection", "keep-alive");
                var payload = new LogoutPayload(this.loginResult.session_uuid, "LGO_USER_CLICK");

                var stringPayload = "{\"sessionUuid\":\"" + this.loginResult.session_uuid +
                                    "\", \"reason\":\"LGO_USER_CLICK\"}";
                var httpContent = new StringContent(stringPayload, Encoding.UTF8, "text/plain");
                var sendPost = await clientHttp.PostAsync(uri, httpContent);
                if (sendPost.IsSuccessStatusCode)
                {
                    CLogger.Info("AkioUnifiedManager::Unregister()->Ok");
                }
            }
            catch (Exception e)
            {
                CLogger.Error("AkioUnifiedManager::UnRegister()->Exception: " + e.Message);
            }

            isRegistred = false;
        }

        /// <summary>
        /// Websocket logout confirmation: reports success and takes a registered softphone out of
        /// agent mode.
        /// </summary>
        public void OnLogoutResult()
        {
            bool wasNew = true;

            CMessengerManager.AKIOCLIENT_STATUS.Send(new CResult()
            {
                Ok = true, WasNew = wasNew, InfoMessage = Language.AgentUnregistred
            });

            if (SimpleIoc.Default.IsRegistered<ISoftphone>())
            {
                var _softphone = SimpleIoc.Default.GetInstance<ISoftphone>();
                _softphone.SetAgentMode(false);
            }
        }

        /// <summary>
        /// Requests an agent state change by state id; the confirmed state comes back through
        /// OnStateChangeResult.
        /// </summary>
        public async void SetState(AkioState state)
        {
            CLogger.Info("AkioUnifiedManager::StateChange()->: " + state.stateLabel);
            string bearer = "Bearer " + this.loginResult.access_token;
            string uri = httpRoot + "/user-service/api/stateChange";
            try
            {
                var clientHttp = new HttpClient(clientHandler);
                clientHttp.DefaultRequestHeaders.Add("Authorization", bearer);

                var payload = new StateChangePayload(state.stateId, this.loginResult.session_uuid, true);
                var stringPayload = JsonConvert.SerializeObject(payload);
                var httpContent = new StringContent(stringPayload, Encoding.UTF8, "text/plain");
                var sendPost = await clientHttp.PostAsync(uri, httpContent);
            }
            catch (Exception e)
            {
                CLogger.Error("AkioUnifiedManager::StateChange()->Exception: " + e.Message);
            }
        }

        /// <summary>
        /// An id not in the login result's state list is ignored.
        /// </summary>
        public void SetStateById(int Id)
        {
            var state = wsLoginResult.states.states.Where(s => s.stateId == Id).FirstOrDefault();
            if (state != null)
            {
                SetState(state);
            }
        }


        /// <summary>
        /// Maps the confirmed state id to its state and publishes it; an unknown id gives null, so
        /// the label access throws and only an error is logged.
        /// </summary>
        public void OnStateChangeResult()
        {
            try
            {
                var state = this.states.Where(s => s.stateId == wsStateChangeResult.stateId).FirstOrDefault();
                CLogger.Info("AkioUnifiedManager::OnStateChangeResult()->: " + state.stateLabel);
                CMessengerManager.AKIOCLIENT_STATE.Send(state);
            }
            catch (Exception ex)
            {
                CLogger.Error("AkioUnifiedManager::OnStateChangeResult()->Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// A call offered to the agent: the session keyed by contactId becomes inbound, Delivered
        /// and pending, which enables Answer and Release. The cleaned contact number serves as both
        /// caller and display name.
        /// </summary>
        public void OnCallRequestDTO(WSCallRequestDTO callRequestDTO)
        {
            try
            {
                CLogger.Info("AkioUnifiedManager::WSCallRequestDTO()->: " + callRequestDTO.cleanedPhoneContactNumber +
                             ", " + callRequestDTO.contactId);
                this.wsCallRequestDTO = callRequestDTO;
                AkioSession session = null;
                var id = callRequestDTO.contactId;
                // Create-if-missing, then read back through the indexer; the same pattern appears
                // in every callback below that may see an id for the first time.
                if (!_callSessions.ContainsKey(id))
                {
                    session = new AkioSession();
                    session.setSessionId(id);
                    _callSessions.TryAdd(id, session);
                }

                session = _callSessions[id];
                session.eccoState = ECCoState.RequestSentToExternalModuleByAgent;
                session.eccoType = ECCoType.Voice;
                session.connectionDirection = EConnectionDirection.Inbound;
                session.connectionState = EConnectionState.Delivered;
                session.caller = callRequestDTO
                    .cleanedPhoneContactNumber;
                session.calleeDisplayName =
                    callRequestDTO
                        .cleanedPhoneContactNumber;
                UpdateGenericCCo(session);
            }
            catch (Exception e)
            {
                CLogger.Error("AkioUnifiedManager::OnCallRequestDTO()->Exception: " + e.Message);
            }
        }

        /// <summary>
        /// The offered call is now connected: the session keyed by contactId becomes inbound
        /// Established and Accepted, with contactFrom as caller.
        /// </summary>
        public void OnIncomingCallInteractionDTO(WSIncomingCallInteractionDTO requestDTO)
        {
            try
            {
                CLogger.Info("AkioUnifiedManager::OnIncomingCallInteractionDTO()->: " + requestDTO.contactFrom + ", " +
                             requestDTO.contactId);
                this.wsIncomingCallInteractionDTO = requestDTO;
                AkioSession session = null;
                var id = requestDTO.contactId;
                if (!_callSessions.ContainsKey(id))
                {
                    session = new AkioSession();
                    session.setSessionId(id);
                    _callSessions.TryAdd(id, session);
                }

                session = _callSessions[id];
                session.eccoState = ECCoState.Accepted;
                session.eccoType = ECCoType.Voice;
                session.connectionDirection = EConnectionDirection.Inbound;
                session.connectionState = EConnectionState.Established;
                session.caller = requestDTO
                    .contactFrom;
                session.calleeDisplayName =
                    requestDTO.contactFrom;
                UpdateGenericCCo(session);
            }
            catch (Exception e)
            {
                CLogger.Error("AkioUnifiedManager::OnIncomingCallInteractionDTO()->Exception: " + e.Message);
            }
        }

        /// <summary>
        /// A call from another agent is keyed by commPoint rather than contactId. It is marked
        /// Established and is the only path shown that sets canTransfer, which enables Transfer and
        /// Conference.
        /// </summary>
        public void OnIncomingAgentCall(WSIncomingAgentCall requestDTO)
        {
            try
            {
                CLogger.Info("AkioUnifiedManager::OnIncomingAgentCall()->: " + requestDTO.relatedInteractionUuid +
                             ", " +
                             requestDTO.targetPhoneNumber);
               
                AkioSession session = null;
                var id = requestDTO.commPoint;
                if (!_callSessions.ContainsKey(id))
                {
                    session = new AkioSession();
                    session.setSessionId(id);
                    _callSessions.TryAdd(id, session);
                }

                session = _callSessions[id];
                session.eccoState = ECCoState.Accepted;
                session.eccoType = ECCoType.Voice;
                session.connectionDirection = EConnectionDirection.Inbound;
                session.connectionState = EConnectionState.Established;
                session.caller =
                    requestDTO.targetPhoneNumber;
                session.calleeDisplayName =
                    requestDTO.targetPhoneNumber;
                session.canTransfer = true;
                UpdateGenericCCo(session);
            }
            catch (Exception e)
            {
                CLogger.Error("AkioUnifiedManager::OnIncomingAgentCall()->Exception: " + e.Message);
            }
        }

        /// <summary>
        /// A party left. A commPoint match is tried first, then contactId, which marks the leg as
        /// part of a conference. Ringing sessions and plain commPoint matches become Cleared, while
        /// a non-ringing contactId match enters WrapUp until EndWrapUp. Events matching neither id
        /// are ignored.
        /// </summary>
        public void OnPartnerOutDTO(WSPartnerOutDTO requestDTO)
        {
            try
            {
                CLogger.Info("AkioUnifiedManager::OnPartnerOutDTO()->: " + requestDTO.contactId);
                this.wsPartnerOutDTO = requestDTO;
               
                AkioSession session = null;
                String id = null;
                // Local flag only; the inConference field is not changed here.
                bool inconference = false;
                if (_callSessions.ContainsKey(requestDTO.commPoint))
                {
                    id = requestDTO.commPoint;
                }
                else if (_callSessions.ContainsKey(requestDTO.contactId))
                {
                    id = requestDTO.contactId;
                    inconference = true;
                }
            
                if (id == null)
                {
                    return;
                }

                session = _callSessions[id];

                if (session.connectionState == EConnectionState.Delivered)
                {
                    session.eccoState = ECCoState.InactiveByAgent;
                    session.connectionState = EConnectionState.Cleared;
                }
                else if (inconference)
                {
                    session.eccoState = ECCoState.Accepted;
                    session.connectionState = EConnectionState.WrapUp;
                }
                else
                {
                    session.eccoState = ECCoState.InactiveByAgent;
                    session.connectionState = EConnectionState.Cleared;
                }

                UpdateGenericCCo(session);
            }
            catch (Exception e)
            {
                CLogger.Error("AkioUnifiedManager::OnPartnerOutDTO()->Exception: " + e.Message);
            }
        }

        /// <summary>
        /// A party joined. OUTGOING_ACD makes the contact an outbound established call and INCOMING
        /// an inbound one. AGENT_CALL and any other type leave session null, so no update is sent.
        /// Caller fields are not set here.
        /// </summary>
        public void OnPartnerInDTO(WSPartnerInDTO requestDTO)
        {
            try
            {
                CLogger.Info("AkioUnifiedManager::WSPartnerInDTO()->: " + requestDTO.contactId);
                AkioSession session = null;
                this.wsPartnerInDTO = requestDTO;
                var id = requestDTO.contactId;
                switch (requestDTO.callType)
                {
                    case "OUTGOING_ACD":
                        id = requestDTO.contactId;
                        if (!_callSessions.ContainsKey(id))
                        {
                            session = new AkioSession();
                            session.setSessionId(id);
                            _callSessions.TryAdd(id, session);
                        }

                        session = _callSessions[id];
                        session.eccoState = ECCoState.Accepted;
                        session.eccoType = ECCoType.Voice;
                        session.connectionDirection = EConnectionDirection.Outbound;
                        session.connectionState = EConnectionState.Established;
                        break;
                    case "INCOMING":
                        id = requestDTO.contactId;
                        if (!_callSessions.ContainsKey(id))
                        {
                            session = new AkioSession();
                            session.setSessionId(id);
                            _callSessions.TryAdd(id, session);
                        }

                        session = _callSessions[id];
                        session.eccoState = ECCoState.Accepted;
                        session.eccoType = ECCoType.Voice;
                        session.connectionDirection = EConnectionDirection.Inbound;
                        session.connectionState = EConnectionState.Established;
                        break;
                    case "AGENT_CALL":
                        break;
                }

                if (session != null)
                {
                    UpdateGenericCCo(session);
                }
            }
            catch (Exception e)
            {
                CLogger.Error("AkioUnifiedManager::OnPartnerOutDTO()->Exception: " + e.Message);
            }
        }

        /// <summary>
        /// Server-forced close. An unknown id still gets a new session, which is published as
        /// Cleared and then removed by UpdateGenericCCoConnexion.
        /// </summary>
        public void OnForceCloseVoice(WSForceCloseVoice evt)
        {
            try
            {
                CLogger.Info("AkioUnifiedManager::OnIncomingCallInteractionDTO()->: " + evt.interactionUuid);
                AkioSession session = null;
               
                var id = evt.interactionUuid;
                if (!_callSessions.ContainsKey(id))
                {
                    session = new AkioSession();
                    session.setSessionId(id);
                    _callSessions.TryAdd(id, session);
                }

                session = _callSessions[id];
                session.eccoState = ECCoState.InactiveByAgent;
                session.connectionState = EConnectionState.Cleared;
                UpdateGenericCCo(session);
            }
            catch (Exception e)
            {
                CLogger.Error("AkioUnifiedManager::OnPartnerOutDTO()->Exception: " + e.Message);
            }
        }

        /// <summary>
        /// Acts only on a refused auto-accept, clearing the session; an accepted one just ensures
        /// the entry exists and publishes nothing.
        /// </summary>
        public void OnInteractionAutoAccepted(WSInteractionAutoAccepted evt)
        {
            try
            {
                CLogger.Info("AkioUnifiedManager::OnIncomingCallInteractionDTO()->: " + evt.interactionUuid);
                AkioSession session = null;
               
                var id = evt.interactionUuid;
                if (!_callSessions.ContainsKey(id))
                {
                    session = new AkioSession();
                    session.setSessionId(id);
                    _callSessions.TryAdd(id, session);
                }

                session = _callSessions[id];
                if (!evt.accepted)
                {
                    session.eccoState = ECCoState.InactiveByAgent;
                    session.connectionState = EConnectionState.Cleared;
                    UpdateGenericCCo(session);
                }
            }
            catch (Exception e)
            {
                CLogger.Error("AkioUnifiedManager::OnPartnerOutDTO()->Exception: " + e.Message);
            }
        }


        /// <summary>
        /// Hold confirmation: true gives Held, which allows only UnHold; false returns the session
        /// to Established and Accepted.
        /// </summary>
        public void OnHoldCallResult(WSHoldCallResult holdCallResult)
        {
            try
            {
                CLogger.Info(string.Format("AkioUnifiedManager::OnHoldCallResult()->: {0}, {1}",
                    holdCallResult.contactId, holdCallResult.hold));
               
                AkioSession session = null;
                var id = holdCallResult.contactId;
                if (!_callSessions.ContainsKey(id))
                {
                    session = new AkioSession();
                    session.setSessionId(id);
                    _callSessions.TryAdd(id, session);
                }

                session = _callSessions[id];
                if (holdCallResult.hold)
                {
                    session.eccoState = ECCoState.Held;
                    session.connectionState = EConnectionState.Held;
                }
                else
                {
                    session.eccoState = ECCoState.Accepted;
                    session.connectionState = EConnectionState.Established;
                }

                UpdateGenericCCo(session);
            }
            catch (Exception e)
            {
                CLogger.Error("AkioUnifiedManager::OnHoldCallResult()->Exception: " + e.Message);
            }
        }

        /// <summary>
        /// Keyed by interactionUuid; only an IDLE phone state clears the session, and any other
        /// state just ensures the entry exists.
        /// </summary>
        public void OnCallStatusResponse(WSCallStatusResponse CallStatus)
        {
            try
            {
                CLogger.Info("AkioUnifiedManager::OnCallStatusResponse()->: " + CallStatus.sessionUuid + ", " +
                             CallStatus.phoneState);
                
                AkioSession session = null;
                var id = CallStatus.interactionUuid;
                if (!_callSessions.ContainsKey(id))
                {
                    session = new AkioSession();
                    session.setSessionId(id);
                    _callSessions.TryAdd(id, session);
                }

                session = _callSessions[id];
                if (CallStatus.phoneState == "IDLE")
                {
                    session.eccoState = ECCoState.InactiveByAgent;
                    session.connectionState = EConnectionState.Cleared;
                    UpdateGenericCCo(session);
                }
            }
            catch (Exception e)
            {
                CLogger.Error("AkioUnifiedManager::OnCallStatusResponse()->Exception: " + e.Message);
            }
        }


        #endregion
    }
}
