/*
 * Keeps one connection to the event server and does two jobs over it: it dispatches incoming event
 * strings to messenger channels by event type, and it sends outgoing generic events after a
 * duplicate check. Raw text that is not valid JSON is forwarded as a plain server event. JSON is
 * deserialized into a CGenericEvent and routed by its eventType. Before sending, call events and
 * supervision events are checked against two per-device dictionaries, and a send is blocked if
 * either check refuses it. Each accepted key is removed later by a background thread, so an
 * identical event is blocked only for a limited time: 2 seconds for call events and 20 seconds for
 * supervision events.
 */
using Telvirex.TWS.GenericClass;
using GalaSoft.MvvmLight.Ioc;
using Newtonsoft.Json;
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;
using RaldaNo;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Messenger;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;
using ZenvoTec.Tools;
using CTools = ZenvoTec.Tools.CTools;

namespace TWS_Manager.Manager.libs
{
    public class CEventManager
    {
        /// <summary>
        /// Owns the TCP connection; it is created, initialised and connected once in the
        /// constructor and never replaced.
        /// </summary>
        private CEventController _eventcontroller;
        public CEventController Eventcontroller => _eventcontroller;
        private CGenericEventSerializer genericEventSerializer = new CGenericEventSerializer();

        private CUser _user;

        //Evolution #2219, to prevent never ending IHM loop : keep the same event comming from same deviceNumber during short delay
        private DoubleCallEventStateEvtsList _verifyDoubleCallEvents; //stocké dans un dictionnaire, la clé est le N° de poste de chaque évènement
        /// <summary>
        /// Device number maps to the single last supervision key sent from that device; an empty
        /// string means nothing is pending.
        /// </summary>
        private DoubleCallSupEventStateEvtsList _verifyDoubleCallSupEvents; //stocké dans un dictionnaire, la clé est le N° de poste de chaque évènement
        public static TimeSpan TimeSpanDifference { get; private set; }

        public bool IsConnected { get => _eventcontroller.TcpIsConnected; }
        public string LocalIp { get => _eventcontroller.LocalIp; }

        public CEventManager(CUser user, EApplication application, string connectionMessage, string appVersion = null, CAppEnvironment environment = null)
        {
            _user = user;
            _verifyDoubleCallEvents = new DoubleCallEventStateEvtsList();
            _verifyDoubleCallSupEvents = new DoubleCallSupEventStateEvtsList();

            // UseSSL picks both the JSONS or JSON endpoint and the IsTls flag below, so the server
            // address and the transport always agree.
            string url = CTwsManager.Ports.UseSSL ? CTwsManager.Ports.JSONS.Servername : CTwsManager.Ports.JSON.Servername;
            int port = CTwsManager.Ports.UseSSL ? CTwsManager.Ports.JSONS.Port : CTwsManager.Ports.JSON.Port;

            _eventcontroller = new CEventController() { IsTls = CTwsManager.Ports.UseSSL };
            _eventcontroller.Init(url, port, application, connectionMessage, appVersion, environment);
            // The OnEvent handler is attached only after Connect returns, so this class dispatches
            // only events raised after that point.
            _eventcontroller.Connect(user.Token.Guid);
            _eventcontroller.OnEvent += _eventcontroller_OnEvent;
        }

        /// <summary>
        /// Every raw message is traced first, whatever its content. An exception from
        /// deserialization or from any handler is logged and not rethrown.
        /// </summary>
        private void _eventcontroller_OnEvent(string result)
        {
            try
            {
                CMessengerManager.EVENT_TRACE.Send(result);

                if (!result.IsValidJson())
                {
                    // Text that is not JSON is not parsed; it is wrapped whole as a server event
                    // of kind "EventMessage".
                    CMessengerManager.GENERICEVENT_SERVER.Send(new CServerEvent(result, "EventMessage"));
                }
                else
                {
                    var genericEvent = JsonConvert.DeserializeObject<CGenericEvent>(result);
                    switch (genericEvent.eventType)
                    {
                        // Both rule event types share one channel and carry the same
                        // genericRuleEvent payload.
                        case "RuleActivationEvent":
                        case "RuleEvent":
                            CMessengerManager.GENERICEVENT_RULEACTIVATIONEVENT.Send(genericEvent.genericRuleEvent);
                            break;
                        // A softphone user receives no server events; the break skips the send.
                        case "ServerEvent":
                            //#3136 Si le user utilise la SP, il ne doit pas recevoir le CServerEvent
                            if (_user.IsUsingSoftphone)
                            {
                                break;
                            }
                            CMessengerManager.GENERICEVENT_SERVER.Send(new CServerEvent(genericEvent.genericServerEvent, genericEvent.userGuid, genericEvent.objectName, genericEvent.eventType));
                            break;
                        case "CallEvent":
                        case "CCoEvent":
                            //#3136 Si le user utilise la SP, il ne doit pas recevoir les Call Event
                            if (_user.IsUsingSoftphone)
                                break;
                            // A batch is dropped entirely when any of its CCo entries holds a null
                            // connection, even if the other entries are complete.
                            if (genericEvent.genericCallEvent.Any(u => u.m_Connections.Any(v => v == null)))
                                break;
                            // The same array is sent twice: once without a second argument and
                            // once with the event's user guid.
                            CMessengerManager.GENERICEVENT_CALL.Send(genericEvent.genericCallEvent);
                            CMessengerManager.GENERICEVENT_CALL.Send(genericEvent.genericCallEvent, genericEvent.userGuid);
                            break;
                        case "CallQueueEvent":
                        case "QueuedCCoEvent":
                            // Each queue entry is sent as its own message rather than as one
                            // array.
                            foreach (var cQueue in genericEvent.genericCallQueueEvent)
                                CMessengerManager.GENERICEVENT_CALLQUEUE.Send(cQueue);
                            break;
                        case "CallSupervisionEvent":
                        // Supervision events bypass call state handling; the same object goes to
                        // the supervision channel and to the popup channel.
                        case "ConnectionSupervision":
                            //in this case we shouldn't take care of the call and it's state, but directly inform the waiting window about the event.
                            CMessengerManager.GENERICEVENT_SUPERVISION.Send(genericEvent.genericCallSupervisionEvent);
                            CMessengerManager.OPEN_POPUP.Send(genericEvent.genericCallSupervisionEvent);
                            break;
                        case "NotificationEvent":
                            CMessengerManager.GENERICEVENT_NOTIFICATION.Send(genericEvent.genericNotificationEvent, genericEvent.userGuid);
                            break;
                        case "PresenceEvent":
                            //Evolution #2359
                            //We just check if we need to display a popup.
                            foreach (var cpresence in genericEvent.genericPresenceEvent)
                            {
                                CTools.LogPresence("Event Received", genericEvent.userGuid, cpresence);
                                CMessengerManager.GENERICEVENT_PRESENCE.Send(cpresence);
                                CMessengerManager.GENERICEVENT_PRESENCE.Send(cpresence, cpresence.ContactGuid);
                                CMessengerManager.OPEN_POPUP.Send(cpresence);
                            }
                            break;
                        case "MessageEvent":
                            // The inner switch routes message events by their Class string; any
                            // class not listed below is ignored.
                            switch (genericEvent.genericMessageEvent.Class)
                            {
                                case "PictureChanged":
                                    var ev = new CPictureChanged(genericEvent.genericMessageEvent);
                                    // The Uri carried by the event is rebuilt with
                                    // CTwsManager.TWS_Url as its base before the event is
                                    // published.
                                    ev.Uri = CTools.BuildUri(CTwsManager.TWS_Url, ev.Uri);
                                    CMessengerManager.PICTURECHANGED.Send(ev);
                                    break;
                                case "IPAddress":
                                    //#67563 disambiguation Ip computed by server vs IP received from client
                                    CMessengerManager.GENERICEVENT_ADDRESS_IP.Send(genericEvent.genericMessageEvent, genericEvent.userGuid);
                                    // Only the text before the first ';' is stored when ';'
                                    // appears after index 0, so "A;B" stores "A". A message with
                                    // no ';', or one starting with ';', is stored whole, and a
                                    // null message stores null.
                                    _user.ServerInfos.IpFromServer = genericEvent.genericMessageEvent.Message?.IndexOf(";") > 0 ? genericEvent.genericMessageEvent.Message.Split(';')[0] : genericEvent.genericMessageEvent.Message;
                                    break;
                                case "PlugIn":
                                    // The softphone is resolved from the IoC container on each
                                    // message; if it is null, the plug-in message is dropped.
                                    var softphone = SimpleIoc.Default.GetInstance<ISoftphone>();
                                    if (softphone != null)
                                    {
                                        softphone.OnToolkitMessageEvent(genericEvent.genericMessageEvent);
                                    }
                                    break;
                                case "SyncMyUI":
                                    // The Message text is itself JSON, so it is deserialized a
                                    // second time into a CSyncMyUIMessage.
                                    var message = JsonConvert.DeserializeObject<CSyncMyUIMessage>(genericEvent.genericMessageEvent.Message);
                                    // A message whose ID equals this application's AppId is not
                                    // re-broadcast; only messages from other instances reach the
                                    // UI, and they are keyed by MessageType.
                                    if (message.ID != CTwsManager.AppId)
                                    {
                                        CMessengerManager.SYNC_MY_UI_EVENT.Send(message, message.MessageType);
                                    }
                                    break;
                                default:
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                }

            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        private static void getServerTimeDifference(CGenericEvent genericEvent)
        {
            if (TimeSpanDifference == default)
            {
                if (genericEvent != null)
                {
                    var clientDate = genericEvent.creationDate;
                    TimeSpanDifference = DateTime.Now - clientDate;
                }
            }
        }

        /// <summary>
        /// Sends the event as JSON unless a duplicate check refuses it, and logs either the send or
        /// the refusal.
        /// </summary>
        public void SendGenericEvent(CGenericEvent genericEvent)
        {
            bool sendOk = true;

            //Evolution #1520 #2219, to avoid never ending loop and to comply with the double Call event inhibition
#pragma warning disable S4040 // Strings should be normalized to uppercase
            #region uses lower case to return the same json field name as the Unified interface
            //Note Pour que protobuf et eventmanager puisse faire le lien entre le modele d'envoi qui est en minuscule [csharp_type_name = "List<CGenericConnection>", name = "m_connections"]
            //et le modele de reception, je suis obligé de laisser la protobuf de calleventmanager.cs sur la classe d'envoi
            //Je ne peux donc pas mettre les propriétés prefixées par un m_ en majuscule comme normalement prévu
            if (genericEvent.genericCallEvent != null && genericEvent.genericCallEvent.Length > 0 && !_verifyDoubleCallEvents.Authorized(genericEvent.objectName, genericEvent.genericCallEvent[0]))
            {
                sendOk = false;
            }
            #endregion
            // This check runs independently of the call check above; a refusal from either one
            // cancels the send.
            if (genericEvent.genericCallSupervisionEvent != null && !_verifyDoubleCallSupEvents.Authorized(genericEvent.objectName, genericEvent.genericCallSupervisionEvent))
            {
                sendOk = false;
            }

            if (sendOk)
            {
                #region sendOK
                // The whole CGenericEvent is serialized, with all of its payload fields, in one
                // message.
                string jsonContent = JsonConvert.SerializeObject(genericEvent);

                // The debug line reports the first payload found, in this order: call,
                // supervision, server, then only the event type.
                if (genericEvent?.genericCallEvent?.Length > 0)
                    CLogger.Debug("Before sending server CallEvent CcoState " + genericEvent?.genericCallEvent[0]?.m_ccoState.ToString());
                else if (genericEvent?.genericCallSupervisionEvent != null)
                    CLogger.Debug("Before sending server CallSupervisionEvent state " + genericEvent?.genericCallSupervisionEvent.m_currentState.ToString());
                else if (genericEvent?.genericServerEvent != null)
                    CLogger.Debug("Before sending server genericServerEvent state " + genericEvent?.genericServerEvent.message);
                else
                    CLogger.Debug("Before sending A server Event " + genericEvent?.eventType);

                // This is the only place where an event actually leaves this class.
                _eventcontroller.SendJsonMesage(jsonContent);
                #endregion
            }
            else
            {
                // A refused event is only logged; it is not queued or retried.
                string message = genericEvent?.eventType + " Evt NOT SENT";
                if (genericEvent?.genericCallEvent != null && genericEvent.genericCallEvent.Length > 0)
                    message += " cause Double Event CcoState " + (genericEvent.genericCallEvent.Length > 0 ? genericEvent.genericCallEvent[0]?.m_ccoState.ToString() : "") + ")";
                if (genericEvent?.genericCallSupervisionEvent != null)
                    message += " cause Double Event state " + genericEvent.genericCallSupervisionEvent.m_currentState.ToString();
#pragma warning restore S4040 // Strings should be normalized to uppercase
                CLogger.Debug(message);
            }
        }
    }
    /// <summary>
    /// The dictionary maps a device number to every call state key accepted for that device within
    /// the last 2 seconds. Several different keys can be pending at the same time.
    /// </summary>
    public class DoubleCallEventStateEvtsList : Dictionary<string, List<string>>
    {
        public DoubleCallEventStateEvtsList() : base() { }

        /// <summary>
        /// The key joins the CCo id and state with fields from the first connection only, or from
        /// the first two connections; further connections are ignored. The boolean parts render as
        /// "True" or "False", giving a shape like
        /// "&lt;ccoId&gt;-&lt;ccoState&gt;-&lt;device&gt;-&lt;callLogId&gt;-&lt;connState&gt;-True-False-False".
        /// The result is empty when there is no connection, or when the first connection is null.
        /// </summary>
        private string GetKey(CGenericCCo cco)
        {
            string key = string.Empty;
            if (cco != null && cco.m_Connections != null && cco.m_Connections.Length > 0)
            {
                // When the first condition fails because connection 0 is null, the else-if stops
                // at its own null test on connection 0 and never reads index 1. Otherwise both of
                // the first two connections must be non-null.
                if (cco.m_Connections.Length == 1 && cco.m_Connections[0] != null)
                {
                    key = cco.m_ccoId + "-" + cco.m_ccoState.ToString()
                    + "-" + cco.m_Connections[0].m_deviceNumber + "-" + cco.m_Connections[0].m_callLogId + "-" + cco.m_Connections[0].m_currentState.ToString() + "-" + ((cco.m_Connections[0].m_Users != null && cco.m_Connections[0].m_Users.Length > 0 && cco.m_Connections[0].m_Users[0] != null).ToString()) + "-" + (cco.m_Connections[0].genericForwardedUser != null).ToString() + "-" + (cco.m_Connections[0].genericLastRedirectedUser != null).ToString();
                }
                else if (cco.m_Connections[0] != null && cco.m_Connections[1] != null)
                {
                    key = cco.m_ccoId + "-" + cco.m_ccoState.ToString()
                    + "-" + cco.m_Connections[0].m_deviceNumber + "-" + cco.m_Connections[0].m_callLogId + "-" + cco.m_Connections[0].m_currentState.ToString() + "-" + ((cco.m_Connections[0].m_Users != null && cco.m_Connections[0].m_Users.Length > 0 && cco.m_Connections[0].m_Users[0] != null).ToString()) + "-" + (cco.m_Connections[0].genericForwardedUser != null).ToString() + "-" + (cco.m_Connections[0].genericLastRedirectedUser != null).ToString()
                    + "-" + cco.m_Connections[1].m_deviceNumber + "-" + cco.m_Connections[1].m_callLogId + "-" + cco.m_Connections[1].m_currentState.ToString() + "-" + ((cco.m_Connections[1].m_Users != null && cco.m_Connections[1].m_Users.Length > 0 && cco.m_Connections[1].m_Users[0] != null).ToString()) + "-" + (cco.m_Connections[1].genericForwardedUser != null).ToString() + "-" + (cco.m_Connections[1].genericLastRedirectedUser != null).ToString();
                }
            }
            return key;

        }
        private bool Contains(string deviceNumber, CGenericCCo cco)
        {
            bool check = false;
            string key = GetKey(cco);
            if (!string.IsNullOrWhiteSpace(key))
            {
                lock (this)
                {
                    check = base.ContainsKey(deviceNumber);
                    if (check)
                    {
                        //one event per state
                        check = base[deviceNumber].Contains(key);
                    }
                }
            }
            return check;
        }

        
        /// <summary>
        /// The lock object is static, so every instance of this class shares it, including the
        /// timer threads that remove keys.
        /// </summary>
        private static object locker = new object();
        /// <summary>
        /// Returns true and records the key when this exact key is not already pending for the
        /// device. An empty key, a null cco or one with no connections returns false, so such an
        /// event is never sent. Example: the same key offered twice within 2 s is accepted first
        /// and refused second, then accepted again once the timer has removed it.
        /// </summary>
        public bool Authorized(string deviceNumber, CGenericCCo cco)
        {
            bool check = false;

            if (cco != null && cco.m_Connections != null && cco.m_Connections.Length > 0)
            {
                string key = GetKey(cco);
                CLogger.Debug("Authorized() - {0}:: {1}", deviceNumber, key);
                //Evolution #2219, avoid evts double, delai de 2s
                if (!string.IsNullOrWhiteSpace(key))
                {

                    lock (locker) //#2975 Lock mandatory to avoid InvalidOperationException with Enumeration
                    {
                        //one key per deviceNumber
                        if (!base.ContainsKey(deviceNumber))
                        {
                            // The first event from a device creates that device's list; entries
                            // are later removed from the list, but the list itself stays in the
                            // dictionary.
                            base.Add(deviceNumber, new List<string>());
                        }
                        //one event per state
                        if (base[deviceNumber].Contains(key))
                        {
                            // A duplicate returns false while still inside the lock, so no removal
                            // thread is started for it.
                            return false;
                        }
                        //we add only in this case. in the other case, the event is forgotten
                        base[deviceNumber].Add(key);
                    }
                    check = true;
                }
                if (check)
                {
                    // Each accepted key gets its own background thread. The device number and key
                    // are packed as "device;key" because Thread.Start passes a single object.
                    var t = new System.Threading.Thread(RemoveOldId);
                    t.IsBackground = true;
                    t.Start(deviceNumber + ";" + key);
                }
            }
            return check;
        }

        /// <summary>
        /// Waits 2 seconds and then removes one occurrence of the key from that device's list,
        /// under the shared lock. The argument must be the "device;key" string built in Authorized.
        /// </summary>
        public void RemoveOldId(object id)
        {
            string idString = (string)id;
            if (!string.IsNullOrWhiteSpace(idString))
            {
                System.Threading.Thread.Sleep(2000);
                string[] keys = idString.Split(";".ToCharArray());
                lock (locker)
                {
                    base[keys[0]].Remove(keys[1]);
                    CLogger.Debug("Removed - {0}:: {1}", keys[0], keys[1]);
                }
            }
        }
    }
    /// <summary>
    /// The dictionary holds, per device number, only the most recent accepted supervision key. A
    /// different key replaces it at once, and only a repeat of the current key is refused.
    /// </summary>
    public class DoubleCallSupEventStateEvtsList : Dictionary<string, string>
    {
        public DoubleCallSupEventStateEvtsList() : base() { }
        /// <summary>
        /// The key is built from the connection id, state, device number and the first user's
        /// public number, or "" when there is no first user. Because it always contains the '-'
        /// separators, it is never blank when connSup is non-null.
        /// </summary>
        private string GetKey(CGenericConnectionSupervision connSup)
        {
            string key = string.Empty;
            if (connSup != null)
            {
                key = connSup.m_connectionId + "-" + connSup.m_currentState.ToString()
                + "-" + connSup.m_deviceNumber + "-" + (connSup.m_Users != null && connSup.m_Users.Length > 0 && connSup.m_Users[0] != null ? connSup.m_Users[0].m_publicUserNumber : "");
            }
            return key;
        }
        private bool Contains(string deviceNumber, CGenericConnectionSupervision connSup)
        {
            bool check = false;
            string key = GetKey(connSup);
            if (!string.IsNullOrWhiteSpace(key))
            {
                lock (this)
                {
                    check = base.ContainsKey(deviceNumber);
                    if (check)
                    {
                        //one event per state
                        check = base[deviceNumber].Contains(key);
                    }
                }
            }
            return check;
        }

        
        private static object locker = new object();
        /// <summary>
        /// Refuses the event only when its key equals the last key stored for the device. Example:
        /// the sequence A, A, B, A gives true, false, true, true, because B has replaced A in
        /// between.
        /// </summary>
        public bool Authorized(string deviceNumber, CGenericConnectionSupervision connSup)
        {
            bool check = false;
            if (connSup != null)
            {
                string key = GetKey(connSup);
                CLogger.Debug("Authorized() - {0}:: {1}", deviceNumber, key);
                if (!string.IsNullOrWhiteSpace(key))
                {
                    lock (locker) //#2975 Lock mandatory to avoid InvalidOperationException with Enumeration
                    {
                        //one key per deviceNumber
                        if (!base.ContainsKey(deviceNumber))
                        {
                            // An empty string marks a device with no pending key; it never matches
                            // a real key, which always contains '-'.
                            base.Add(deviceNumber, "");
                        }
                        //one event per state
                        if (base[deviceNumber] == key)
                        {
                            return false;
                        }
                        //we add only in this case. in the other case, the event is forgotten
                        base[deviceNumber] = key;
                    }
                    check = true;
                }
                if (check)
                {
                    var t = new System.Threading.Thread(RemoveOldId);
                    t.IsBackground = true;
                    t.Start(deviceNumber + ";" + key);
                }
            }
            return check;
        }

        /// <summary>
        /// Waits 20 seconds and clears the device's entry only if it still holds this key. Example:
        /// A is stored at t=0 and B at t=5; A's timer at t=20 finds B and leaves it, and B's timer
        /// clears it at t=25.
        /// </summary>
        public void RemoveOldId(object id)
        {
            string idString = (string)id;
            if (!string.IsNullOrWhiteSpace(idString))
            {
                System.Threading.Thread.Sleep(20000);
                string[] keys = idString.Split(";".ToCharArray());
                lock (locker)
                {
                    if (base[keys[0]] == keys[1])
                    {
                        base[keys[0]] = "";
                        CLogger.Debug("Removed - {0}:: {1}", keys[0], keys[1]);
                    }
                    else
                        CLogger.Debug("NOT removed - {0}:: {1} != {2}", keys[0], keys[1], base[keys[0]]);
                }
            }
        }
    }
}
