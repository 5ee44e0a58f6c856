/*
 * Runs one SIP user account on top of the pjsip Account class. It registers with the proxy and
 * takes in incoming calls, keeping each MyCall in myCalls under its pjsip call id. Plug-in
 * commands (answer, clear, divert, transfer, make call, play, record) then find their call by that
 * id. Call state goes out as generic events: updateGenericCCo makes sure a CCo entry exists,
 * getGenericConnection refreshes the connection for the call's session and the actions it allows,
 * and SendGenericEvent sends the JSON to the socket or to the PJSIPService provider. Command
 * results travel from SendAck through SendEvent to the socket and the onCommandEvent callback.
 */
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server.SocketsEx;
using RaldaNo;
using CSTAp3XMLEd3.PDUS;
using pjsip;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Daltatia.SipAPI.Sip.Header;
using Daltatia.SipAPI.Sip.Message;
using Daltatia.SipAPI.Sip.Parser;
using TWS_Context;
using TWS_Logger;

namespace Telvirex.TWS.Server.SIP
{
   /// <summary>
   /// Overrides onRegState, onIncomingCall and onIncomingSubscribe, which pjsip calls on this
   /// account object. The dictionaries below are the state shared by the command methods and the
   /// generic-event builders.
   /// </summary>
   public class MyAccount : Account
   {
      public Endpoint endpoint;
      /// <summary>
      /// Supplies UserName, Proxy, Password, userGuid and AccountId. These build the SIP URIs, the
      /// credentials, the event identities and the ack's AccountId.
      /// </summary>
      public PlugIn.InitAccount myInitAccount;
      /// <summary>
      /// When this is null, SendEvent writes nothing to a socket, and SendGenericEvent uses the
      /// provider only if useGenericEventProvider is set.
      /// </summary>
      private ISocketConnection mySock = null;
      public OnConnectionEventDelegate onConnectionEvent;
      public OnCommandEventDelegate onCommandEvent;
      private SIPParser sipParser;
      /// <summary>
      /// Shared by every instance, because GetRandomMac is static.
      /// </summary>
      private static readonly Random rnd = new Random();
      /// <summary>
      /// Keyed by the pjsip call id. Command methods turn the string Cid into an int with
      /// Convert.ToInt32 to look a call up here.
      /// </summary>
      public ConcurrentDictionary<int, MyCall> myCalls;
      /// <summary>
      /// Read only in SendGenericEvent, and only when mySock is null.
      /// </summary>
      public bool useGenericEventProvider = false;
      public bool isMediaServiceAccount = false;
      /// <summary>
      /// Keyed by getCcoId(). updateGenericCCo adds entries, and RemoveCall removes them by the id
      /// it is given.
      /// </summary>
      public ConcurrentDictionary<int, CGenericCCo> genericCCos;
      /// <summary>
      /// Keyed by getSessionId(). It stays null until the first getGenericConnection call creates
      /// it.
      /// </summary>
      public ConcurrentDictionary<int, CGenericConnection> genericConnexions;
      /// <summary>
      /// Created lazily in getGenericConnection, also keyed by session id.
      /// </summary>
      public ConcurrentDictionary<int, List<CGenericUser>> genericUsers;
      private static readonly object locker = new object();

      /// <summary>
      /// Used when results go back through delegates rather than a socket. Endpoint and socket stay
      /// null, and genericConnexions is not created here.
      /// </summary>
      public MyAccount(PlugIn.InitAccount account, OnConnectionEventDelegate onConnexionEvent, OnCommandEventDelegate onCommandEvent)
      {
         CLogger.Info("MyAccount [{0}] with [{1}]", account.UserName, account.Proxy);
         endpoint = null;
         useGenericEventProvider = false;
         myCalls = new ConcurrentDictionary<int, MyCall>();
         mySock = null;
         myInitAccount = account;
         sipParser = new SIPParser();
         genericCCos = new ConcurrentDictionary<int, CGenericCCo>();
         isMediaServiceAccount = false;
         onConnectionEvent = onConnexionEvent;
         this.onCommandEvent = onCommandEvent;
      }


      /// <summary>
      /// This path leaves onConnectionEvent and onCommandEvent null, so the ?.Invoke calls skip
      /// them and output goes only to the socket.
      /// </summary>
      public MyAccount(Endpoint ep, ISocketConnection sock, PlugIn.InitAccount account)
      {
         CLogger.Info("MyAccount [{0}] with [{1}]", account.UserName, account.Proxy);
         useGenericEventProvider = false;
         endpoint = ep;
         myCalls = new ConcurrentDictionary<int, MyCall>();
         mySock = sock;
         myInitAccount = account;
         isMediaServiceAccount = false;
         sipParser = new SIPParser();
         genericCCos = new ConcurrentDictionary<int, CGenericCCo>();
      }


      /// <summary>
      /// With no socket and no callbacks, SendEvent only logs, and generic events go out only if
      /// useGenericEventProvider is set later.
      /// </summary>
      public MyAccount(Endpoint ep, PlugIn.InitAccount account)
      {
         CLogger.Info("MyAccount [{0}] with [{1}]", account.UserName, account.Proxy);
         useGenericEventProvider = false;
         endpoint = ep;
         myCalls = new ConcurrentDictionary<int, MyCall>();
         mySock = null;
         myInitAccount = account;
         isMediaServiceAccount = false;
         sipParser = new SIPParser();
         genericCCos = new ConcurrentDictionary<int, CGenericCCo>();
      }


      /// <summary>
      /// Returns the calls in this account whose state is HOLD. getGenericConnection uses this to
      /// decide whether Transfer and Conference are allowed.
      /// </summary>
      public MyCall[] getHeldCalls()
      {
         return myCalls.Values.Where(s => s.connectionState == EConnectionState.CONNECTIONSTATE_HOLD).ToArray();
      }

      public MyCall getCall(String Cid)
      {
         MyCall call = null;
         // Convert.ToInt32 throws for text that is not a number and returns 0 for null. A valid id
         // with no matching call makes the method return null.
         var id = System.Convert.ToInt32(Cid);
         if (myCalls.ContainsKey(id))
         {
            call = myCalls[id];
         }
         return call;
      }

   
      /// <summary>
      /// Uses the same id for both dictionaries. TryRemove does nothing when the key is missing,
      /// and myCalls is left unchanged.
      /// </summary>
      public void RemoveCall(int id)
      {
         CGenericCCo genericCCo;
         genericCCos.TryRemove(id, out genericCCo);
         CGenericConnection genericConnection;
         genericConnexions.TryRemove(id, out genericConnection);
      }


      /// <summary>
      /// Every action flag is cleared before the state switch in getGenericConnection sets only the
      /// ones the current state allows.
      /// </summary>
      private void initConnectionActions(CGenericConnection genericConnection)
      {
         genericConnection.m_callAction.Answer = false;
         genericConnection.m_callAction.AnswerWithVideo = false;
         genericConnection.m_callAction.Callback = false;
         genericConnection.m_callAction.Conference = false;
         genericConnection.m_callAction.DivertCall = false;
         genericConnection.m_callAction.DropConference = false;
         genericConnection.m_callAction.Hold = false;
         genericConnection.m_callAction.HoldConference = false;
         genericConnection.m_callAction.Recover = false;
         genericConnection.m_callAction.Release = false;
         genericConnection.m_callAction.SingleStepTransfer = false;
         genericConnection.m_callAction.Swaphold = false;
         genericConnection.m_callAction.Transfer = false;
         genericConnection.m_callAction.UnHold = false;
         genericConnection.m_callAction.UnholdConference = false;
      }


      /// <summary>
      /// Precondition: genericCCos must already hold getCcoId(), or the indexer throws
      /// KeyNotFoundException. updateGenericCCo adds that entry before it calls here.
      /// </summary>
      private CGenericConnection getGenericConnection(MyCall call)
      {

         CGenericCCo m_genericCCo = genericCCos[call.getCcoId()];
         // The CCo state and type are copied from the call every time, so the shared CCo object
         // always shows the latest call.
         m_genericCCo.m_ccoState = call.eccoState;
         m_genericCCo.m_ccoType = call.eccoType;

         if (genericConnexions == null)
         {
            genericConnexions = new ConcurrentDictionary<int, CGenericConnection>();
         }

         if (genericUsers == null)
         {
            genericUsers = new ConcurrentDictionary<int, List<CGenericUser>>();
         }

         CGenericConnection genericConnection = null;

         // A connection is created only the first time a session id appears. Reading it back from
         // the dictionary on the next step means both paths update the same stored object.
         if (!genericConnexions.ContainsKey(call.getSessionId()))
         {
            genericConnection = new CGenericConnection();
            genericConnection.m_connectionId = call.getSessionId().ToString();
            genericConnection.m_timeStart = DateTime.Now;
            genericConnection.m_timeStart1 = DateTime.Now;
            genericConnexions.TryAdd(call.getSessionId(), genericConnection);
         }

         genericConnection = genericConnexions[call.getSessionId()];
         genericConnection.m_ccoId = m_genericCCo.m_ccoId;
         // These fields are overwritten on every update, so the stored connection follows the
         // call's current direction and state.
         genericConnection.m_connectionId = call.getSessionId().ToString();
         genericConnection.m_connectionDirection = call.connectionDirection;
         
         genericConnection.m_currentState = call.connectionState;
         genericConnection.m_deviceNumber = myInitAccount.UserName;
         genericConnection.m_userGuid = myInitAccount.userGuid;
         // The queue guid is given the account's user guid too.
         genericConnection.m_queueGuid = myInitAccount.userGuid;
         
         List<CGenericUser> genericConnectionUsers = null;

         if (!genericUsers.ContainsKey(call.getSessionId()))
         {
            genericConnectionUsers = new List<CGenericUser>();
            genericUsers.TryAdd(call.getSessionId(), genericConnectionUsers);
         }
         else
         {
            genericConnectionUsers = genericUsers[call.getSessionId()];
         }

         // The call's user list is rebuilt on every update. It holds one user for the caller,
         // under a new GUID each time.
         call.genericUsers.Clear();

         string genericGuid = Guid.NewGuid().ToString();

         CGenericUser genericUser = new CGenericUser();
         genericUser.PersonGuid = genericGuid;
         genericUser.m_publicUserNumber = call.caller;
         if (!string.IsNullOrWhiteSpace(call.identity))
         {
            genericUser.Lastname = call.identity;
         }
         call.genericUsers.Add(genericGuid, genericUser);

         // A diversion number is recorded only as the last redirected user. It is not added to
         // m_Users.
         if (!string.IsNullOrWhiteSpace(call.diversion))
         {
            string guid = Guid.NewGuid().ToString();
            CGenericUser genericUser1 = new CGenericUser();
            genericUser1.PersonGuid = guid;
            genericUser1.m_publicUserNumber = call.diversion;
            genericConnection.genericLastRedirectedUser = genericUser1;
         }

         if (genericConnection.m_callAction == null)
         {
            genericConnection.m_callAction = new CCallAction();
         }

         // CCallAction.reset() runs first, then initConnectionActions sets every listed flag to
         // false before the switch.
         genericConnection.m_callAction.reset();

         initConnectionActions(genericConnection);

         // Examples: INCOMING with INBOUND direction allows only Answer, and INCOMING outbound
         // allows only Release. PROCESS allows Release and Hold, plus Transfer and Conference when
         // at least one call in myCalls is on HOLD. HOLD allows UnHold and FAILED allows Release.
         // Any other state leaves every flag false.
         switch (genericConnection.m_currentState)
         {
            case EConnectionState.CONNECTIONSTATE_INCOMING:
               if (genericConnection.m_connectionDirection == EConnectionDirection.CONNECTIONDIRECTION_INBOUND)
               {
                  genericConnection.m_callAction.Answer = true;
               }
               else
               {
                  genericConnection.m_callAction.Release = true;
               }
               break;

            case EConnectionState.CONNECTIONSTATE_PROCESS:
               genericConnection.m_callAction.Release = true;
               genericConnection.m_callAction.Hold = true;
               var calls = getHeldCalls();
               if (calls != null && calls.Count() > 0)
               {
                  genericConnection.m_callAction.Transfer = true;
                  genericConnection.m_callAction.Conference = true;
               }
               break;

            case EConnectionState.CONNECTIONSTATE_HOLD:
               genericConnection.m_callAction.UnHold = true;
               break;

            case EConnectionState.CONNECTIONSTATE_FAILED:
               genericConnection.m_callAction.Release = true;
               break;
         }

         genericConnection.m_Users = call.genericUsers.Values.ToArray();
         // The CCo's connections are picked by comparing strings. For ccoId 7, every stored
         // connection whose m_ccoId is "7" is included, from any session.
         m_genericCCo.m_Connections = genericConnexions.Values.Where(s => s.m_ccoId == Convert.ToString(call.getCcoId())).ToArray();

         return genericConnection;
      }


      /// <summary>
      /// Order matters here: the CCo entry must exist before getGenericConnection indexes it. After
      /// that the event is sent and onConnectionEvent receives the same connection.
      /// </summary>
      private void updateGenericCCo(MyCall call)
      {
         if (genericCCos == null)
         {
            genericCCos = new ConcurrentDictionary<int, CGenericCCo>();
         }
         if (!genericCCos.ContainsKey(call.getCcoId()))
         {
            CGenericCCo genericCCo = new CGenericCCo();
            // The CCo entry is keyed by getCcoId() and its m_ccoId is set from getCcoId() too.
            // getGenericConnection later copies this m_ccoId into each connection and filters on
            // getCcoId(), so the connections of this CCo match.
            genericCCo.m_ccoId = Convert.ToString(call.getCcoId());

            genericCCos.TryAdd(call.getCcoId(), genericCCo);
         }
         var connection = getGenericConnection(call);

         CGenericEvent genericEvent = new CGenericEvent();
         // The event carries every CCo held by this account, not just the one for this call.
         genericEvent.genericCallEvent = genericCCos.Values.ToArray();
         genericEvent.eventType = "GenericEvent";
         // resaId, when present, becomes objectName. Otherwise SendGenericEvent fills it with the
         // account's user name.
         if (!string.IsNullOrWhiteSpace(call.resaId))
         {
            genericEvent.objectName = call.resaId;
         }

         // The connection id is the session id as a string, so it becomes the event's objectGuid.
         SendGenericEvent(genericEvent, connection.m_connectionId);

         onConnectionEvent?.Invoke(connection);
    }


      public void UpdateGenericCCo(MyCall call)
      {
         updateGenericCCo(call);
      }


      /// <summary>
      /// Only INCOMING leads to a delivered event and only CFD leads to a cleared event. Every
      /// other state does nothing here.
      /// </summary>
      public void UpdateCstaEvent(MyCall call)
      {
         switch (call.connectionState)
         {
            case EConnectionState.CONNECTIONSTATE_INCOMING:
               UpdateCstaDeliveredEvent(call);
               break;
            case EConnectionState.CONNECTIONSTATE_CFD:
               UpdateCstaClearedEvent(call);
               break;
         }
      }



      public void UpdateCstaDeliveredEvent(MyCall call)
      {
         // The PDU is built on a thread-pool task, so this method returns before it is filled.
         Task.Run(() =>
         {
            EventPDU _CstaDeliveredEvent = new EventPDU();

            // The monitor cross-reference, the connection device, the alerting device and the
            // called device all use the account user name. The calling device is call.caller, and
            // the call id comes from getId().
            _CstaDeliveredEvent.DeliveredEvent.MonitorCrossRefID = myInitAccount.UserName;
            _CstaDeliveredEvent.DeliveredEvent.Connection.Choice.Sequence.CallID = call.getId().ToString();
            _CstaDeliveredEvent.DeliveredEvent.Connection.Choice.DeviceID.TypeOfNumber = 1;
            _CstaDeliveredEvent.DeliveredEvent.Connection.Choice.DeviceID.Number = myInitAccount.UserName;
            _CstaDeliveredEvent.DeliveredEvent.AlertingDevice.Choice.DeviceIdentifier.TypeOfNumber = 1;
            _CstaDeliveredEvent.DeliveredEvent.AlertingDevice.Choice.DeviceIdentifier.Number = myInitAccount.UserName;
            _CstaDeliveredEvent.DeliveredEvent.CallingDevice.Choice.DeviceIdentifier.TypeOfNumber = 1;
            _CstaDeliveredEvent.DeliveredEvent.CallingDevice.Choice.DeviceIdentifier.Number = call.caller;
            _CstaDeliveredEvent.DeliveredEvent.CalledDevice.Choice.DeviceIdentifier.TypeOfNumber = 1;
            _CstaDeliveredEvent.DeliveredEvent.CalledDevice.Choice.DeviceIdentifier.Number = myInitAccount.UserName;
            _CstaDeliveredEvent.DeliveredEvent.LastRedirectionDevice.Choice.NotKnown.Empty = null;
            _CstaDeliveredEvent.DeliveredEvent.LocalConnectionInfo = 1;
            _CstaDeliveredEvent.DeliveredEvent.Cause = 77;
         });
      }


      public void UpdateCstaClearedEvent(MyCall call)
      {
         Task.Run(() =>
         {
            EventPDU _CstaDeliveredEvent = new EventPDU();

            _CstaDeliveredEvent.ConnectionClearedEvent.MonitorCrossRefID = myInitAccount.UserName;
            // Unlike the delivered event, the dropped connection's call id comes from ccoId rather
            // than getId().
            _CstaDeliveredEvent.ConnectionClearedEvent.DroppedConnection.Choice.Sequence.CallID = call.ccoId.ToString();
            _CstaDeliveredEvent.ConnectionClearedEvent.DroppedConnection.Choice.DeviceID.TypeOfNumber = 1;
            _CstaDeliveredEvent.ConnectionClearedEvent.DroppedConnection.Choice.DeviceID.Number = myInitAccount.UserName;
            _CstaDeliveredEvent.ConnectionClearedEvent.ReleasingDevice.Choice.DeviceIdentifier.TypeOfNumber = 1;
            _CstaDeliveredEvent.ConnectionClearedEvent.ReleasingDevice.Choice.DeviceIdentifier.Number = myInitAccount.UserName;               
            _CstaDeliveredEvent.ConnectionClearedEvent.LocalConnectionInfo = 5;
            _CstaDeliveredEvent.ConnectionClearedEvent.Cause = 78;
         });
      }



      /// <summary>
      /// Always stamps userGuid and objectGuid on the event. objectName is filled only if it is
      /// blank. If there is neither a socket nor the provider flag, nothing is sent.
      /// </summary>
      public void SendGenericEvent(CGenericEvent ge, string objGuid)
      {
         ge.userGuid = myInitAccount.userGuid;
         ge.objectGuid = objGuid;
         if (string.IsNullOrWhiteSpace(ge.objectName))
         {
            ge.objectName = myInitAccount.UserName;
         }

         if (mySock != null)
         {
            var sf = Newtonsoft.Json.JsonConvert.SerializeObject(ge);

            // Each message is one JSON object followed by a newline, so the receiver can split the
            // byte stream into messages.
            var total = System.Text.Encoding.UTF8.GetBytes(sf + "\n");

            mySock.BeginSend(total);
            CLogger.Debug($"[SendGenericEvent] SFMBSS GEN MOD EVT:  UserGUID: {ge.userGuid}, ObjectGuid: {ge.objectGuid}, ObjectName: {ge.objectName}, EventType: {ge.eventType}, CCO: {(ge.genericCallEvent != null && ge.genericCallEvent.Length > 0 && ge.genericCallEvent[0] != null ? ge.genericCallEvent[0].m_ccoId + " state: " + ge.genericCallEvent[0].m_ccoState.ToString() : "")}");
         }
         else
         {
            if (useGenericEventProvider)
            {
               PJSIPService.Instance.SendGenericEvent(ge);
               CLogger.Debug($"[SendGenericEvent] Generic module EVENT : UserGUID: {ge.userGuid}, ObjectGuid: {ge.objectGuid}, ObjectName: {ge.objectName}, EventType: {ge.eventType}, CCO: {(ge.genericCallEvent != null && ge.genericCallEvent.Length > 0 && ge.genericCallEvent[0] != null ? ge.genericCallEvent[0].m_ccoId + " state: " + ge.genericCallEvent[0].m_ccoState.ToString() : "")}");
            }
         }
      }


      /////////////////////////////////////////////////////////////////////////
      // CALLBACK UNC EVENT
      /////////////////////////////////////////////////////////////////////////
      public override void onRegState(OnRegStateParam prm)
      {
         CLogger.Info("MyAccount::onRegState [{0}] with [{1}] code [{2}]", myInitAccount.UserName, myInitAccount.Proxy, prm.code);
         // A 200 response is acked with 0. Any other code is acked with -1, which SendAck reports
         // as CMD_RESULT_FAILED.
         if (prm.code == 200)
         {
            SendAck(Constants.Constants.API_ACCOUNTLOGON, 0);
         }
         else
         {
            SendAck(Constants.Constants.API_ACCOUNTLOGON, -1);
         }
      }


      /////////////////////////////////////////////////////////////////////////
      // CALLBACK UNC EVENT
      /////////////////////////////////////////////////////////////////////////
      public override void onIncomingCall(OnIncomingCallParam prm)
      {
         try
         {
            CLogger.Info("MyAccount::onIncomingCall [{0}] with [{1}] - [{2}]", myInitAccount.UserName, myInitAccount.Proxy, prm.rdata);
            // The base handler runs before any local handling of the call.
            base.onIncomingCall(prm);

            // CRLF line ends are changed to LF before the raw INVITE is passed to SIPParser.
            string ws = prm.rdata.wholeMsg.Replace("\r\n", "\n");

            MyCall call = new MyCall(this, prm.callId);
            // Stored under the pjsip call id so later commands can find it by Cid. TryAdd keeps
            // any existing entry if the id is already present.
            myCalls.TryAdd(prm.callId, call);
            CallOpParam op = new CallOpParam(true);
            op.statusCode = pjsip_status_code.PJSIP_SC_RINGING;
            // The call is answered at once with 180 Ringing. The final 200 OK comes later from
            // AnswerCall.
            call.answer(op);          
            call.eccoState = ECCoState.CCOSTATE_PROGRESS;
            call.eccoType = ECCoType.CCOTYPE_CALL_ARRIVAL;
            call.connectionDirection = EConnectionDirection.CONNECTIONDIRECTION_INBOUND;
            call.connectionState = EConnectionState.CONNECTIONSTATE_INCOMING;

            SIPMessage mes = sipParser.parse(ws);

            From from = mes.getFrom();
            call.caller = from.getAddress().getUser();
            call.calleeDisplayName = "";
            Diversion div = mes.getDiversion();
            if (div != null)
            {
               call.diversion = div.getAddress().getUser();
            }

            Identity ide = mes.getIdentity();
            if (ide != null)
            {
               call.identity = ide.getAddress().getUser();
            }

            // Refer-By is read after Diversion, so when both headers are present the Refer-By user
            // replaces the diversion number.
            ReferBy ref_ = mes.getReferBy();
            if (ref_ != null)
            {
               call.diversion = ref_.getAddress().getUser();
            }

            CLogger.Debug($"SIP First INVITE caller [{call.caller}]  diversion [{call.diversion}]  identity [{call.identity}]");
            // The call is notified only after caller, diversion and identity are filled in.
            call.onIncommingCall();
         }
         catch (Exception e)
         {
            // Any failure, parsing included, is logged. The call may already be in myCalls and may
            // already have been answered with 180.
            CLogger.Error(e);
         }
      }

      /////////////////////////////////////////////////////////////////////////
      // CALLBACK UNC EVENT
      /////////////////////////////////////////////////////////////////////////
      public override void onIncomingSubscribe(OnIncomingSubscribeParam prm)
      {
         base.onIncomingSubscribe(prm);
      }


      /// <summary>
      /// Only sends a success ack for API_INITACCOUNT. It does not register, so Register must be
      /// called separately.
      /// </summary>
      public void InitAccount()
      {
         CLogger.Info("MyAccount::InitAccount [{0}] with [{1}]", myInitAccount.UserName, myInitAccount.Proxy);
         SendAck(Constants.Constants.API_INITACCOUNT, 0);
      }


      /// <summary>
      /// Each of the six parts is rnd.Next(1, 256), which gives 1 to 255 because the upper bound is
      /// excluded, so no part is 00. Each is written as two uppercase hex digits and joined with no
      /// separator, giving 12 characters, such as 0AFF1B3C7D02.
      /// </summary>
      public static string GetRandomMac()
      {
         string[] mac = new string[6];
         mac[0] = rnd.Next(1, 256).ToString("X2");
         mac[1] = rnd.Next(1, 256).ToString("X2");
         mac[2] = rnd.Next(1, 256).ToString("X2");
         mac[3] = rnd.Next(1, 256).ToString("X2");
         mac[4] = rnd.Next(1, 256).ToString("X2");
         mac[5] = rnd.Next(1, 256).ToString("X2");
         return String.Join("", mac);
      }


      /// <summary>
      /// For user 1001 and proxy host, idUri becomes sip:1001@host and the registrar becomes
      /// sip:host. The timeout comes from the SIP_TIMEOUT_SEC parameter, with 60 as the default.
      /// </summary>
      public void Register()
      {
         try
         {
            CLogger.Info("MyAccount::Register [{0}] with [{1}]", myInitAccount.UserName, myInitAccount.Proxy);
            AccountConfig acfg = new AccountConfig();
            acfg.idUri = "sip:" + myInitAccount.UserName + "@" + myInitAccount.Proxy;
            acfg.regConfig.registrarUri = "sip:" + myInitAccount.Proxy;
            acfg.regConfig.timeoutSec = (uint)CContext.Controllers.Parameters.GetValue<int>("SIP_TIMEOUT_SEC", 60);

            // The User-Agent header is added only when the headers list already exists.
            if (acfg.regConfig.headers != null)
            {
               acfg.regConfig.headers.Add(new SipHeader
               {
                  hName = "User-Agent",
                  hValue = "CERTA"
               });
            }

            // Digest credentials with realm "*" and data type 0, meaning a plain-text password in
            // pjsip. create() then starts registration, and the outcome arrives in onRegState.
            AuthCredInfo aci = new AuthCredInfo("Digest", "*", myInitAccount.UserName, 0, myInitAccount.Password);
            acfg.sipConfig.authCreds.Add(aci);
            acfg.natConfig.sdpNatRewriteUse = 1;
            base.create(acfg);
         }
         catch (Exception e)
         {
            CLogger.Error(e);
         }
      }




      public void DisposeCall(MyCall call)
      {
         PJSIPService.Instance.DisposeCall(call);
      }


      /// <summary>
      /// Sends 200 OK unless the call is already in CFD state. An unknown Cid is ignored without
      /// logging.
      /// </summary>
      public void AnswerCall(PlugIn.AnswerCall obj)
      {
         try
         {
            var call_id = System.Convert.ToInt32(obj.Cid);
            CLogger.Info("MyAccount::AnswerCall [{0}] proxy [{1}] Cid [{2}]", myInitAccount.UserName, myInitAccount.Proxy, obj.Cid);
            if (myCalls.ContainsKey(call_id))
            {
               var call = myCalls[call_id];
               if (call.connectionState != EConnectionState.CONNECTIONSTATE_CFD)
               {
                  CallOpParam op = new CallOpParam(true);
                  op.statusCode = pjsip_status_code.PJSIP_SC_OK;
                  call.answer(op);
               }
            }
         }
         catch (Exception e)
         {
            CLogger.Error(e);
         }
      }


      /// <summary>
      /// Hangs up with status 200 whatever the call's state. Unknown ids are ignored.
      /// </summary>
      public void ClearCall(PlugIn.ClearCall obj)
      {
         try
         {
            var call_id = System.Convert.ToInt32(obj.Cid);
            CLogger.Info("MyAccount::ClearCall [{0}] proxy [{1}] Cid [{2}]", myInitAccount.UserName, myInitAccount.Proxy, obj.Cid);
            if (myCalls.ContainsKey(call_id))
            {
               var call = myCalls[call_id];
               CallOpParam op = new CallOpParam(true);
               op.statusCode = pjsip_status_code.PJSIP_SC_OK;
               call.hangup(op);
            }
         }
         catch (Exception e)
         {
            CLogger.Error(e);
         }
      }


      /// <summary>
      /// Transfers to sip:szTo@Proxy, passing the DECLINE status code in the operation parameters.
      /// </summary>
      public void DivertCall(PlugIn.DivertCall obj)
      {
         try
         {
            var call_id = System.Convert.ToInt32(obj.Cid);
            CLogger.Info("MyAccount::DivertCall [{0}] proxy [{1}] Cid [{2}]", myInitAccount.UserName, myInitAccount.Proxy, obj.Cid);
            if (myCalls.ContainsKey(call_id))
            {
               var call = myCalls[call_id];
               CallOpParam op = new CallOpParam(true);
               op.statusCode = pjsip_status_code.PJSIP_SC_DECLINE;
               String dest = "sip:" + obj.szTo + "@" + myInitAccount.Proxy;
               call.xfer(dest, op);
            }
         }
         catch (Exception e)
         {
            CLogger.Error(e);
         }
      }


      /// <summary>
      /// The status depends on state: INCOMING uses DECLINE and PROCESS uses 200. Any other state
      /// keeps the default from CallOpParam(true).
      /// </summary>
      public void DivertCallFromQueue(PlugIn.DivertCall obj)
      {
         try
         {
            var call_id = System.Convert.ToInt32(obj.Cid);
            CLogger.Info("MyAccount::DivertCallFromQueue [{0}] proxy [{1}] Cid [{2}]", myInitAccount.UserName, myInitAccount.Proxy, obj.Cid);
            if (myCalls.ContainsKey(call_id))
            {
               var call = myCalls[call_id];
               CallOpParam op = new CallOpParam(true);
               if (call.connectionState == EConnectionState.CONNECTIONSTATE_INCOMING)
               {
                  op.statusCode = pjsip_status_code.PJSIP_SC_DECLINE;
               }
               else if (call.connectionState == EConnectionState.CONNECTIONSTATE_PROCESS)
               {
                  op.statusCode = pjsip_status_code.PJSIP_SC_OK;
               }
               String dest = "sip:" + obj.szTo + "@" + myInitAccount.Proxy;
               CLogger.Info($"DivertCallFromQueue [{myInitAccount.UserName}] proxy [{myInitAccount.Proxy}] Cid [{obj.Cid}] cont [{call.connectionState}] fwd [{dest}]");

               // Precondition: a connection must already be recorded for the call's session.
               // Otherwise the indexer throws, the catch block logs it, and no transfer happens.
               var connection = genericConnexions[call.getSessionId()];

               if (connection != null)
               {
                  // The forwarded user is recorded on the connection before the transfer starts.
                  connection.genericForwardedUser = new CGenericUser(connection.m_domainGuid, EConnectionDirection.CONNECTIONDIRECTION_INBOUND, obj.szTo);
               }
               call.xfer(dest, op);
            }
         }
         catch (Exception e)
         {
            CLogger.Error(e);
         }
      }


      /// <summary>
      /// Same as DivertCall, but sends status 200 and reads the lower-case cid and szto fields.
      /// </summary>
      public void SingleStepTrans(PlugIn.SingleStepTrans obj)
      {
         try
         {
            var call_id = System.Convert.ToInt32(obj.cid);
            CLogger.Info("MyAccount::DivertCall [{0}] proxy [{1}] Cid [{2}]", myInitAccount.UserName, myInitAccount.Proxy, obj.cid);
            if (myCalls.ContainsKey(call_id))
            {
               var call = myCalls[call_id];
               CallOpParam op = new CallOpParam(true);
               op.statusCode = pjsip_status_code.PJSIP_SC_OK;
               String dest = "sip:" + obj.szto + "@" + myInitAccount.Proxy;
               call.xfer(dest, op);
            }
         }
         catch (Exception e)
         {
            CLogger.Error(e);
         }
      }


      public void MakeCall(PlugIn.MakeCall obj)
      {
         try
         {
            CLogger.Info("MyAccount::MakeCall [{0}] proxy [{1}] Number [{2}]", myInitAccount.UserName, myInitAccount.Proxy, obj.Number);
            // The call is built from resa_id rather than a pjsip call id. The dialed number is
            // stored in call.caller.
            MyCall call = new MyCall(this, obj.resa_id);
            call.calleeDisplayName = "";
            call.caller = obj.Number;
            call.callerDisplayName = "";
            CallOpParam op = new CallOpParam();
            String uri = "sip:" + obj.Number + "@" + myInitAccount.Proxy;
            call.makeCall(uri, op);
         }
         catch (Exception e)
         {
            CLogger.Error(e);
         }
      }


      public void PlayFile(PlugIn.PlayFileSendStart obj)
      {
         try
         {
            var call_id = System.Convert.ToInt32(obj.cid);
            CLogger.Info("MyAccount::PlayFile [{0}] proxy [{1}] Cid [{2}]", myInitAccount.UserName, myInitAccount.Proxy, call_id);
            if (myCalls.ContainsKey(call_id))
            {
               myCalls[call_id].PlayFile(obj);
            }
            else
            {
               CLogger.Debug("MyAccount::PlayFile [{0}] not found [{1}]", myInitAccount.UserName, call_id);
            }
         }
         catch (Exception e)
         {
            CLogger.Error(e);
         }
      }


      /// <summary>
      /// Returns Free when the call is not found or when parsing the id fails. Playing is returned
      /// only when the call reports that playback is active.
      /// </summary>
      public EDeviceWorkType GetPlayState(PlugIn.GetPlayState obj)
      {
         EDeviceWorkType ret = EDeviceWorkType.Free;
         try
         {
            var call_id = System.Convert.ToInt32(obj.cid);
            CLogger.Info("MyAccount::GetPlayState [{0}] proxy [{1}] Cid [{2}]", myInitAccount.UserName, myInitAccount.Proxy, call_id);
            if (myCalls.ContainsKey(call_id))
            {
               ret = myCalls[call_id].getPlayState() ? EDeviceWorkType.Playing : EDeviceWorkType.Free;
            }
            else
            {
               CLogger.Debug("MyAccount::GetPlayState [{0}] not found [{1}]", myInitAccount.UserName, call_id);
            }
         }
         catch (Exception e)
         {
            CLogger.Error(e);
         }
         return ret;
      }


      /// <summary>
      /// Recording start and stop are passed to the call with the same Cid lookup. Unknown ids are
      /// ignored.
      /// </summary>
      public void RecordStart(PlugIn.RecordStart obj)
      {
         try
         {
            var call_id = System.Convert.ToInt32(obj.Cid);
            CLogger.Info("MyAccount::RecordStart [{0}] proxy [{1}] Cid [{2}]", myInitAccount.UserName, myInitAccount.Proxy, obj.Cid);
            if (myCalls.ContainsKey(call_id))
            {
               var call = myCalls[call_id];
               call.RecordStart(obj);
            }
         }
         catch (Exception e)
         {
            CLogger.Error(e);
         }
      }


      public void RecordStop(PlugIn.RecordStop obj)
      {
         try
         {
            var call_id = System.Convert.ToInt32(obj.Cid);
            CLogger.Info("MyAccount::RecordStop [{0}] proxy [{1}] Cid [{2}]", myInitAccount.UserName, myInitAccount.Proxy, obj.Cid);
            if (myCalls.ContainsKey(call_id))
            {
               var call = myCalls[call_id];
               call.RecordStop(obj);
            }
         }
         catch (Exception e)
         {
            CLogger.Error(e);
         }
      }


      /// <summary>
      /// A result of 0 gives CMD_RESULT_SUCCEEDED and any other value gives CMD_RESULT_FAILED.
      /// Result is also sent as the number's text.
      /// </summary>
      public void SendAck(String command, int result)
      {
         try
         {
            CLogger.Info("SendAck [{0}] with [{1}]", command, result);
            PlugIn.ModuleCommandResp acc_resp = new PlugIn.ModuleCommandResp();
            acc_resp.Module = "SIP";
            acc_resp.Command = command;
            acc_resp.AccountId = myInitAccount.AccountId;
            acc_resp.Result = result.ToString();

            if (result == 0)
            {
               acc_resp.Message = "CMD_RESULT_SUCCEEDED";
            }
            else
            {
               acc_resp.Message = "CMD_RESULT_FAILED";
            }

            SendEvent(acc_resp);
         }
         catch (Exception e)
         {
            CLogger.Error(e);
         }
      }


      public void SendEvent(object jsEvent)
      {
         try
         {
            CLogger.Info($"SendEvent [{jsEvent}]");
            // The object is serialized even when there is no socket, so it can be logged and
            // passed to the callback.
            var sf = Newtonsoft.Json.JsonConvert.SerializeObject(jsEvent);
            var total = System.Text.Encoding.UTF8.GetBytes(sf + "\n");

            if (mySock != null)
            {
               mySock.BeginSend(total);
            }

            // The callback receives jsEvent cast with "as", so any object that is not a
            // ModuleCommandResp reaches it as null.
            onCommandEvent?.Invoke(jsEvent as PlugIn.ModuleCommandResp);
         }
         catch (Exception e)
         {
            CLogger.Error(e);
         }
      }
   }
}
