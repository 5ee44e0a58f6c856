/*
 * Wraps one SignalR connection to the "MessagesHub" proxy used for chat. It builds the connection,
 * starts it, checks the client version and joins rooms, then schedules a reconnect whenever the
 * state leaves Connected. Incoming hub events are decoded from positional JSON arguments and
 * forwarded as messenger messages. Outgoing calls invoke hub methods by the names held in the
 * constants. InitAsync must run first, because it stores the token sent as a header and creates
 * the proxy that every other method uses. Most outgoing calls log failures and return null, false
 * or an error-bearing result, but several let exceptions reach the caller.
 */
using GalaSoft.MvvmLight.Ioc;
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sharpnado.Tasks;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using RaldaNo;
using DorsaLix;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using static ZenvoTec.Messenger.CMessengerManager;

namespace TWS_Manager.Manager.libs
{
    public class CSignalRManager
    {
        #region CONSTANTS

        /// <summary>
        /// These names must match the server's hub methods exactly; IsWriting, UpdateGroup and
        /// RefreshMessage are also the names of incoming events subscribed in buildConnection.
        /// </summary>
        private const string __CHECK_VERSION__ = "CheckVersion";
        private const string __JOIN_ROOMS__ = "JoinRooms";
        private const string __JOIN_ROOM__ = "JoinRoom";
        private const string __LEAVE_ROOM__ = "LeaveRoom";
        private const string __GET_MY_GROUPS__ = "GetMyGroups";
        private const string __SEND_MESSAGE__ = "SendMessage";
        private const string __SEND_MESSAGE_2__ = "SendMessage2";
        private const string __ADD_MESSAGE__ = "AddMessage";
        private const string __SEND_FILE__ = "SendFile";
        private const string __SEND_NOTIFICATION__ = "SendNotification";
        private const string __GET_DOCUMENTS__ = "GetDocuments";
        private const string __GET_DOCUMENTS_BY_DATE__ = "GetDocumentsByDate";
        private const string __SEARCH_DOCUMENTS__ = "SearchDocuments";
        private const string __JOIN_DUO__ = "JoinDuo";
        private const string __IS_WRITING__ = "IsWriting";
        private const string __CREATE_GROUP__ = "CreateGroup";
        private const string __UPDATE_GROUP__ = "UpdateGroup";
        private const string __DELETE_GROUP__ = "DeleteGroup";
        private const string __UPDATE_GROUP_NAME__ = "UpdateGroupName";
        private const string __URL_REQUEST__ = "UrlRequest";
        private const string __REFRESH_MESSAGE__ = "RefreshMessage";
        private const string __CONF_START__ = "NotificationConference";
        private const string __ACKNOWLEDGE_NOTIFICATIONS__ = "AcknowledgeNotifications";
        private const string __UPDATE_MESSAGE__ = "UpdateMessage";
        #endregion

        /// <summary>
        /// Set by InitAsync before buildConnection runs, which sends it as the "tokenguid" header
        /// on each connection it builds.
        /// </summary>
        private string _tokenguid;

        private HubConnection _connectionHub;
        private IHubProxy _proxyHub;
        private readonly string _servername;

        /// <summary>
        /// Serialized to JSON by SendMessage2Async, so these property names become the JSON keys
        /// the hub receives.
        /// </summary>
        public struct MessageToSend
        {
            public string Message { get; set; }
            public string GroupGuid { get; set; }
            public string ParentDocumentGuid { get; set; }
            public string SMS { get; set; }
            public string Email { get; set; }
            public string RootGuid { get; set; }
        }
        public bool IsConnected
        {
            // Null-safe: returns false before InitAsync has built a connection.
            get { return _connectionHub?.State == ConnectionState.Connected; }
        }
        public bool IsConnecting
        {
            get { return _connectionHub?.State == ConnectionState.Connecting; }
        }
        /// <summary>
        /// Null until connect first reaches Connected; false both when the hub rejects the version
        /// and when the CheckVersion call itself fails.
        /// </summary>
        public bool? IsGoodVersion { get; private set; }

        internal CSignalRManager(string servername)
        {
            _servername = servername;
        }

        /// <summary>
        /// The first attempt always uses SSL. On HttpRequestException the hub is torn down, rebuilt
        /// with the scheme from Ports.UseSSL and started once more; an exception from that retry is
        /// not caught here and reaches the caller. Any other exception is only logged.
        /// </summary>
        public async Task InitAsync(string tokenguid)
        {
            try
            {
                _tokenguid = tokenguid;
                buildConnection(true);
                await connect();
            }
            catch (HttpRequestException ex)
            {
                CLogger.Error(ex);

                disposeConnectionHub();
                buildConnection(CTwsManager.Ports.UseSSL);

                await connect();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Handlers are removed before Stop so that the Disconnected state change raised while
        /// stopping does not queue a reconnect against the hub being discarded. The field still
        /// points at the disposed hub afterwards, so buildConnection must follow.
        /// </summary>
        private void disposeConnectionHub()
        {
            if (_connectionHub != null)
            {
                _connectionHub.Error -= _connectionHub_Error;
                _connectionHub.Closed -= _connectionHub_Closed;
                _connectionHub.StateChanged -= _connectionHub_StateChanged;
                _connectionHub.Stop();
                _proxyHub = null;
                _connectionHub.Dispose();
            }
        }

        private void buildConnection(bool ssl = true)
        {
            string url = $"{(ssl ? "https" : "http")}://{(ssl ? CTwsManager.Ports.SIGNALRS : CTwsManager.Ports.SIGNALR)}";

            _connectionHub = new HubConnection(url);
            _connectionHub.Error += _connectionHub_Error;
            _connectionHub.Closed += _connectionHub_Closed;
            _connectionHub.StateChanged += _connectionHub_StateChanged;
            _connectionHub.Headers.Add("tokenguid", _tokenguid);
            // The proxy must exist before subscribe runs, because each subscription is attached
            // through _proxyHub.
            _proxyHub = _connectionHub.CreateHubProxy("MessagesHub");

            subscribe("ProcessRemoteUrl", onProcessRemoteUrl_Received);
            subscribe("ProcessMessage", onProcessMessage_Received);
            subscribe("ProcessNotification", onProcessNotification_Received);
            subscribe("Notification", onNotification_Received);
            subscribe(__IS_WRITING__, onIsWriting_Received);
            subscribe(__UPDATE_GROUP__, onUpdateGroup_Received);
            subscribe("DuoJoined", onDuoJoined_Received);
            subscribe(__REFRESH_MESSAGE__, onRefreshMessage_Received);
            subscribe("ConferenceStarted", onConferenceStarted_Received);
            subscribe("ConferenceEnded", onConferenceEnded_Received);
            subscribe("RemoveNotification", onRemoveNotification_Received);
        }

        /// <summary>
        /// The event handlers below read arguments by position, so an event with fewer arguments
        /// than expected throws on the index access.
        /// </summary>
        private void onRemoveNotification_Received(IList<JToken> obj)
        {
            var guid = obj[0].ToObject<string>();
            DOCUMENT_READ_NOTIFICATION.Send(guid);
        }
        private void onConferenceStarted_Received(IList<JToken> obj)
        {
            var contact = obj[0].ToObject<CContact>();
            CONFERENCE_STARTED.Send(contact);
        }
        private void onConferenceEnded_Received(IList<JToken> obj)
        {
            var contact = obj[0].ToObject<CContact>();
            CONFERENCE_ENDED.Send(contact);
        }

        private void onRefreshMessage_Received(IList<JToken> obj)
        {
            var document = obj[0].ToObject<CDocument>();
            DOCUMENT_UPDATED.Send(document);
        }

        private void onProcessRemoteUrl_Received(IList<JToken> obj)
        {
            CLogger.Debug($"ProcessremoteUrl_Received : {obj}");

            var subContact = obj[0].ToObject<CContact>();
            var contact = obj[1].ToObject<CContact>();

            SENDREMOTEURL.Send($"{subContact.Guid},{contact.Guid}");
        }

        private void _connectionHub_StateChanged(StateChange state)
        {
            // Any state other than Connected, including Connecting and Reconnecting, queues a
            // reconnect in the background. reconnect serializes these calls through the semaphore
            // and re-checks the state, so extra calls do nothing once the hub is connected.
            if (state.NewState != ConnectionState.Connected)
            {
                Sharpnado.Tasks.TaskMonitor.Create(() => reconnect());
            }

            // Maps the SignalR state by its name; a state with no same-named
            // EPrattleConnectionState member is not broadcast.
            if (Enum.TryParse(state.NewState.ToString(), out EPrattleConnectionState pcs))
                SIGNALR_STATE.Send(pcs);
        }

        private void _connectionHub_Closed()
        {
        }

        private void _connectionHub_Error(Exception ex)
        {
            CLogger.Error(ex);
        }

        private async Task connect()
        {
            // Start is skipped when the hub is already connected, so a second call only repeats
            // the version check and the room join.
            if (_connectionHub.State != ConnectionState.Connected)
            {
                await _connectionHub.Start();
            }

            if (_connectionHub.State == ConnectionState.Connected)
            {
                bool goodVersion = await CheckVersion();
                IsGoodVersion = goodVersion;

                // Rooms are joined only when the version is accepted; the join runs in the
                // background and its result is not awaited.
                if (IsGoodVersion == true)
                {
                    JoinRooms();
                }
            }
        }

        public async Task<bool> CheckVersion()
        {
            try
            {
                // Any failure, including a null proxy before InitAsync, is logged and reported as
                // false.
                return await _proxyHub.Invoke<bool>(__CHECK_VERSION__, "");
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Static, so reconnect attempts from every instance share one slot and run one at a time.
        /// </summary>
        private static SemaphoreSlim _locker = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Counts reconnect calls that are waiting or running: it rises before the wait on the lock
        /// and falls in finally.
        /// </summary>
        private static int countReconnect = 0;
        private async Task reconnect()
        {
            countReconnect++;
            await _locker.WaitAsync();

            try
            {
                // The state is re-checked after the lock is acquired. If three calls queue while
                // disconnected, the first waits 15 seconds and connects, and the other two then
                // find Connected and return without delay.
                if (_connectionHub.State != ConnectionState.Connected)
                {
                    await Task.Delay(TimeSpan.FromSeconds(15));
                    await connect();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                countReconnect--;
                _locker.Release();
            }
        }

        /// <summary>
        /// Each call adds another handler, so subscribing the same name twice would run both
        /// handlers.
        /// </summary>
        private void subscribe(string name, Action<IList<JToken>> onReceived)
        {
            _proxyHub.Subscribe(name).Received += onReceived;
        }

        private void onProcessNotification_Received(IList<JToken> obj)
        {
            var notification = obj[0].ToObject<CNotification>();
            CHAT_NOTIFICATION_RECEIVE.Send(notification);
        }

        private void onProcessMessage_Received(IList<JToken> obj)
        {
            var document = obj[0].ToObject<CDocument>();
            // The document's first ACL entry is passed along with it; a document with an empty
            // Acls list throws here.
            CHAT_DOCUMENT_RECEIVE.Send(document, document.Acls[0]);
        }

        private void onNotification_Received(IList<JToken> obj)
        {
            // The payload is decoded and forwarded on the UI thread through the registered
            // dispatcher helper, and a null notification is dropped.
            SimpleIoc.Default.GetInstance<IDispatcherHelper>().CheckBeginInvokeOnUi(() =>
            {
                var notification = obj[0].ToObject<CNotification>();

                //si c'est la fin d'une confcall, on fait rien
                if (notification != null && notification.Summary != "REMOTE|CLOSE")
                {
                    DOCUMENT_ADD_NOTIFICATION.Send(notification);
                }
            });
        }

        private void onIsWriting_Received(IList<JToken> obj)
        {
            // Unlike most of the other event handlers, this one catches failures and logs them
            // instead of letting them escape the event.
            try
            {
                var group = obj[0].ToObject<string>();
                // The hub (047) sends the writer as a contact: (group, contact, isWriting).
                var contact = obj[1].ToObject<CContact>();
                // A null contact yields a null owner guid and display name rather than an
                // exception.
                var guid = contact?.Guid;
                var displayName = contact?.GetFullName();
                var isWriting = obj[2].ToObject<bool>();

                var prattle = new CPrattleWriter()
                {
                    GroupGuid = group,
                    OwnerGuid = guid,
                    DisplayName = displayName,
                    IsWriting = isWriting
                };

                CHAT_WRITING.Send(prattle, group);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
        private void onUpdateGroup_Received(IList<JToken> obj)
        {
            var contact = obj[0].ToObject<CContact>();
            GROUP_UPDATED.Send(contact);
        }

        /// <summary>
        /// A joined duo is announced through the same GROUP_UPDATED message as a group update.
        /// </summary>
        private void onDuoJoined_Received(IList<JToken> obj)
        {
            var contact = obj[0].ToObject<CContact>();
            GROUP_UPDATED.Send(contact);
        }

        public void JoinRooms()
        {
            // Fire-and-forget: TaskMonitor runs the call and the CResult is discarded.
            TaskMonitor.Create(() => JoinRoomsAsync());
        }

        public async Task<CResult> JoinRoomsAsync()
        {
            // On failure the returned result carries the exception message in ErrorMessage instead
            // of throwing.
            CResult result = new CResult();
            try
            {
                result = await _proxyHub.Invoke<CResult>(__JOIN_ROOMS__);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        public void JoinRoom(string groupGuid)
        {
            TaskMonitor.Create(() => JoinRoomAsync(groupGuid));
        }

        public async Task JoinRoomAsync(string groupGuid)
        {
            // The result is not returned to the caller; a failure is only logged.
            CResult result = new CResult();
            try
            {
                result = await _proxyHub.Invoke<CResult>(__JOIN_ROOM__, groupGuid);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
        }

        public void LeaveRoom(string groupGuid)
        {
            TaskMonitor.Create(() => LeaveRoomAsync(groupGuid));
        }

        public async Task LeaveRoomAsync(string groupGuid)
        {
            CResult result = new CResult();
            try
            {
                result = await _proxyHub.Invoke<CResult>(__LEAVE_ROOM__, groupGuid);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
        }

        public void NotificationConfStart(string guid)
        {
            TaskMonitor.Create(() => NotificationConfAsync(guid));
        }

        /// <summary>
        /// start is true when called from NotificationConfStart and false when called from
        /// NotificationConfQuit; both go through the hub's NotificationConference method.
        /// </summary>
        private async Task NotificationConfAsync(string groupGuid, bool start = true)
        {
            CResult result = new CResult();
            try
            {
                result = await _proxyHub.Invoke<CResult>(__CONF_START__, groupGuid, start);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
        }

        public async Task<CContact[]> GetMyGroupsAsync()
        {
            try
            {
                CResult<CContact[]> result = await _proxyHub.Invoke<CResult<CContact[]>>(__GET_MY_GROUPS__);
                // Callers get null on any failure, so they must handle null as well as an empty
                // array.
                return result.Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// async void: callers cannot await this or observe when it completes, so every exception
        /// is caught inside.
        /// </summary>
        public async void SendNotificationAsync(string room, CNotification notification)
        {
            try
            {
                // The trailing null, false and null are sent as extra positional hub arguments.
                await _proxyHub.Invoke(__SEND_NOTIFICATION__, room, notification, null, false, null);
                return;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public async Task AddMessageAsync(string groupGuid, string documentGuid, string message)
        {
            try
            {
                await _proxyHub.Invoke(__ADD_MESSAGE__, groupGuid, documentGuid, message);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public async Task SendMessageAsync(string room, string message)
        {
            try
            {
                // The third hub argument is null here, whereas the overload below sends the parent
                // document's guid.
                await _proxyHub.Invoke(__SEND_MESSAGE__, room, message, null);
                return;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public async Task SendMessageAsync(string room, string message, CDocument document)
        {
            try
            {
                // A null document throws inside the try and is only logged, so in that case the
                // message is not sent.
                await _proxyHub.Invoke(__SEND_MESSAGE__, room, message, document.Guid);
                return;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public async Task SendMessage2Async(string room, string message, CDocument document = null, string sms = null, string email = null, string rootId = null)
        {
            try
            {
                // Example: with only room and message given, ParentDocumentGuid, SMS, Email and
                // RootGuid serialize as null. The room is also sent as a separate argument
                // alongside the JSON.
                string _msg = JsonConvert.SerializeObject(new MessageToSend()
                {
                    GroupGuid = room,
                    Message = message,
                    ParentDocumentGuid = document?.Guid,
                    SMS = sms,
                    Email = email,
                    RootGuid = rootId,
                });
                await _proxyHub.Invoke(__SEND_MESSAGE_2__, room, _msg);
                return;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public async Task UpdateMessageAsync(string room, string documentGuid, string correctedMessage)
        {
            // No try block: hub failures reach the caller, as they also do in SearchDocumentsAsync
            // and the group methods below.
            await _proxyHub.Invoke(__UPDATE_MESSAGE__, room, documentGuid, correctedMessage);
        }

        public async Task SendFileAsync(string groupGuid, string message, IEnumerable<CFile> files)
        {
            try
            {
                await _proxyHub.Invoke(__SEND_FILE__, groupGuid, message, files);

                return;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public async Task<ObservableCollection<CDocument>> GetDocumentsAsync(string room, int page, int count, string messagesFilter)
        {
            try
            {
                // Returns null on failure, so callers must tell that apart from an empty
                // collection.
                return await _proxyHub.Invoke<ObservableCollection<CDocument>>(__GET_DOCUMENTS__, room, page, count, messagesFilter);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public async Task<List<CDocument>> GetDocumentsByDateAsync(string room, DateTime referenceDate, ESortDateDirection direction, int count, string filter)
        {
            try
            {
                return await _proxyHub.Invoke<List<CDocument>>(__GET_DOCUMENTS_BY_DATE__, room, referenceDate, direction, count, filter);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public async Task<CSearchIndexResult<CDocument>> SearchDocumentsAsync(string room, string search, EActionType actionType)
        {
            return await _proxyHub.Invoke<CSearchIndexResult<CDocument>>(__SEARCH_DOCUMENTS__, room, search, actionType);
        }

        public void NotificationConfQuit(string room)
        {
            // Same hub call as NotificationConfStart, with start set to false.
            TaskMonitor.Create(() => NotificationConfAsync(room, false));
        }

        public async Task<CContact> JoinDuoAsync(string userGuid)
        {
            try
            {
                CResult<CContact> result = await _proxyHub.Invoke<CResult<CContact>>(__JOIN_DUO__, userGuid);
                return result.Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public async Task IsWritingAsync(string room, bool isWriting)
        {
            try
            {
                CLogger.Debug($"Room:{room}, IsWriting:{isWriting}");
                // The returned CResult<CContact> is discarded.
                await _proxyHub.Invoke<CResult<CContact>>(__IS_WRITING__, room, isWriting);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public async Task<CResult<CContact>> CreateGroup(string name, string[] notificationGuids)
        {
            // The group calls here throw on hub or connection failure instead of logging, so
            // callers need their own handling.
            return await _proxyHub.Invoke<CResult<CContact>>(__CREATE_GROUP__, name, notificationGuids);
        }

        public async Task<CResult<CContact>> UpdateGroup(string groupGuid, string[] contactGuidsAdded = null, string[] contactGuidsRemoved = null)
        {
            return await _proxyHub.Invoke<CResult<CContact>>(__UPDATE_GROUP__, groupGuid, contactGuidsAdded, contactGuidsRemoved);
        }

        public async Task<int> DeleteGroup(string groupGuid)
        {
            return await _proxyHub.Invoke<int>(__DELETE_GROUP__, groupGuid);
        }

        public async Task UpdateGroupName(string groupGuid, string newName)
        {
            await _proxyHub.Invoke<CResult<CContact>>(__UPDATE_GROUP_NAME__, groupGuid, newName);
        }

        public async Task<string> UrlRequest(string ownerGuid, CContact group)
        {
            return await _proxyHub.Invoke<string>(__URL_REQUEST__, ownerGuid, group);
        }

        public async Task RefreshMessage(CDocument doc)
        {
            try
            {
                // Any failure is logged and not rethrown.
                await _proxyHub.Invoke(__REFRESH_MESSAGE__, doc);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public async Task AcknowledgeNotificationsAsync(IEnumerable<string> notificationsGuids)
        {
            try
            {
                await _proxyHub.Invoke(__ACKNOWLEDGE_NOTIFICATIONS__, notificationsGuids);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }
}
