/*
 * Keeps one shared SignalR hub connection, reached through Instance, and wraps calls to the hub's
 * room and invitation methods. Init must run first. It builds the connection and proxy, registers
 * the handlers for messages the server pushes, and starts connecting in the background. When the
 * connection reaches Connected, the state handler registers the current user's person guid with
 * the hub. An incoming invite fetches the inviting person and sends a message to open a chat with
 * them. CreateRoom, AddParticipant and InviteParticipant log the call, invoke the hub method of
 * the same name, and return any thrown exception's message in a CResult.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json;
using DorsaLix;
using DorsaLix.DorsaLix.Models.Collaboration;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Messenger;
using BrideNor;

namespace DaldaLia.ViewModels.Ucc
{
    public class UCCClient
    {
        /// <summary>
        /// Created on the first read of Instance and never replaced or reset afterwards.
        /// </summary>
        private static UCCClient _instance = null;

        public static UCCClient Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UCCClient();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Set only by Init; until then the call methods dereference a null proxy, and their catch
        /// turns the resulting exception into ErrorMessage.
        /// </summary>
        private HubConnection _signalRConnection = null;
        private IHubProxy _hubProxy = null;
        /// <summary>
        /// Changed only by signalRConnection_StateChanged, so intermediate states such as
        /// Connecting or Reconnecting leave the last value in place.
        /// </summary>
        private bool _isConnected = false;
        public bool IsConnected
        {
            get
            {
                return _isConnected;
            }
            private set
            {
                _isConnected = value;
            }
        }

        public void Init()
        {
            CResult result = new CResult();
            result.ErrorMessage = null;

            try
            {
                _signalRConnection = new HubConnection("http://localhost:9006/signalr");
                _signalRConnection.StateChanged += signalRConnection_StateChanged;

                _hubProxy = _signalRConnection.CreateHubProxy("UCCHub");
                _hubProxy.On<string, string>("AddMessage", (name, message) =>
                {
                });
                // The async lambda catches and logs its own exceptions, because nothing awaits
                // this handler. It relies on Main.MyUser already holding a token.
                _hubProxy.On<string, string>("OnInvite", async (fromPersonGuid, toPersonGuid) =>
                {
                    try
                    {
                        CLogger.Info("OnInvite(): " + fromPersonGuid + " - " + toPersonGuid);
                        var person = await CWebServicesManager.Instance.User.TWS_GetPersonAsync(ViewModelLocator.Instance.Main.MyUser.Token.Guid, fromPersonGuid, false);
                        var contactExt = new CContactExt(person, ViewModelLocator.Instance.Main.MyUser, null);
                        CMessengerManager.CONVSERSATION_OPEN_CHAT.Send(contactExt);
                    }
                    catch (Exception e)
                    {
                        CLogger.Error(e);
                    }
                });

                // Start runs on the thread pool, so Init returns before the connection is up, and
                // a failure of Start stays in that task rather than reaching the catch below.
                Task.Run(async () =>
                {
                    await _signalRConnection.Start();
                });
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// The Task returned by Invoke is not awaited, so the CResult only reports exceptions
        /// thrown while starting the call, not the hub's outcome; the same holds for the two
        /// methods below.
        /// </summary>
        public CResult CreateRoom(string Guid)
        {
            CResult result = new CResult();
            result.ErrorMessage = null;

            try
            {
                CLogger.Info("CreateRoom(): " + Guid);
                _hubProxy.Invoke("CreateRoom", Guid);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                result.ErrorMessage = e.Message;
            }
            return result;
        }

        public CResult AddParticipant(string privateRoomId,CConferenceUser conferenceUser)
        {
            CResult result = new CResult();
            result.ErrorMessage = null;

            try
            {
                CLogger.Info("AddParticipant(): " + privateRoomId);
                _hubProxy.Invoke("AddParticipant", privateRoomId, conferenceUser);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                result.ErrorMessage = e.Message;
            }
            return result;
        }

        public CResult InviteParticipant(string fromPersonGuid, string toPersonGuid)
        {
            CResult result = new CResult();
            result.ErrorMessage = null;

            try
            {
                CLogger.Info("InviteParticipant(): " + fromPersonGuid + " - " + toPersonGuid);
                _hubProxy.Invoke("InviteParticipant", fromPersonGuid, toPersonGuid);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                result.ErrorMessage = e.Message;
            }
            return result;
        }

        /// <summary>
        /// Runs on every change of connection state. Each change to Connected, a reconnect
        /// included, sends the user's person guid again over the new connection.
        /// </summary>
        private void signalRConnection_StateChanged(StateChange obj)
        {
            if (obj.NewState == ConnectionState.Connected)
            {
                IsConnected = true;
                _hubProxy.Invoke("SetUserGuid", ViewModelLocator.Instance.Main.MyUser.User.PersonGuid);
            }
            else if (obj.NewState == ConnectionState.Disconnected)
            {
                IsConnected = false;
            }
            CLogger.Info($"HubConnection_StateChanged: {IsConnected}");
        }
    }
}
