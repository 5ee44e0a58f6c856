/*
 * Singleton SignalR client that connects to a local hub, logs its agent-state broadcasts and
 * forwards agent messages to it. Init must run before onAgentMessage, because it creates the
 * connection and the proxy. Start runs on a separate task that nobody awaits, so connection errors
 * surface there and not in Init's catch.
 */
using Microsoft.AspNet.SignalR.Client;
using System;
using System.Threading.Tasks;
using TWS_Logger;

namespace DaldaLia.ViewModels.Ucc
{
    public class AkioHubClient
    {
        static private AkioHubClient _instance = null;
        private HubConnection _signalRConnection;
        private Microsoft.AspNet.SignalR.Client.IHubProxy _hubProxy;
        private bool _isConnected = false;
        public static AkioHubClient Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new AkioHubClient();
                return _instance;
            }
        }

        public bool IsConnected { get => _isConnected; private set => _isConnected = value; }

        public void Init()
        {
            try
            {
                _signalRConnection = new HubConnection("http://localhost:9006/signalr");

                _hubProxy = _signalRConnection.CreateHubProxy("AkioHub");

                // Registered before Start so the first broadcast is already handled.
                _hubProxy.On<string, string>("onAgentStates", (freeAgents, busyAgents) =>
                {
                    CLogger.Info($"onAgentStates(): {freeAgents} - {busyAgents}");
                });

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
        /// Called before Init, _hubProxy is null; the resulting exception is caught and logged.
        /// </summary>
        public void onAgentMessage(string message)
        {
            try
            {
                CLogger.Info("onAgentMessage(): " + message);
                _hubProxy.Invoke("onAgentMessage", message);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }


    }
}
