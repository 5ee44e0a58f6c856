using System;
using Microsoft.Owin.Hosting;
using Owin;
using TWS_Context;
using TWS_Logger;

namespace TorroVia
{
    /// <summary>
    /// Core of the TorroVia service: self-hosts the SignalR hubs (MessagesHub, AkioHub, UCCHub) on
    /// /signalr, on the SignalR port of CContext.Ports (9006 by default), where the clients
    /// (014 UCCClient and AkioHubClient, 041 CSignalRManager) connect.
    /// </summary>
    public class UCCServices
    {
        private IDisposable _webApp;

        public void OnStart(string[] args)
        {
            string url = "http://+:" + CContext.Ports[EPortsName.SignalR.ToString()];
            _webApp = WebApp.Start(url, app => app.MapSignalR());
            CLogger.Info("UCCServices started: SignalR on {0}/signalr", url);
        }

        public void OnStop()
        {
            if (_webApp != null)
            {
                _webApp.Dispose();
                _webApp = null;
            }
            CLogger.Info("UCCServices stopped");
        }
    }
}
