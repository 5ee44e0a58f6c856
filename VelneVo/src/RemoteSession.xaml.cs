/*
 * Hosts a remote-session web page in a WebView2 control inside a window that stays collapsed until
 * the browser is ready. The constructor splits its argument into a page address and a room, and
 * builds the web view. When the view loads, it sets browser settings and listens to the page's
 * console through the DevTools protocol. Console text then drives the session: a disconnect
 * message closes the window, and an RTC offer message shows the view. On closing, the window
 * clears the assist flag, blanks the page and sends a close notification to the room.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using Newtonsoft.Json;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;
using QuabeNor;
using TWS_Logger;
using TWS_Manager;
using VelneVo.PrattleManager;
using DaldaLia;

namespace VelneVo
{
    /// <summary>
    /// Interaction logic for RemoteSession.xaml
    /// </summary>
    public partial class RemoteSession : WindowBase
    {
        private MyWebView2 webView;

        private string _url = "";
        private string _room = "";

        public RemoteSession(string url)
        {
            InitializeComponent();
            Visibility = Visibility.Collapsed;

            _room = url.Split('|')[1];
            init(url.Split('|')[0]);
        }

        private void init(string url)
        {
            try
            {
                _url = url;
                // The browser runtime is taken from a folder named "WebView2" rather than from an
                // installed runtime.
                webView = MyWebView2.CreateAsync(new Uri(_url), new CoreWebView2CreationProperties() { BrowserExecutableFolder = "WebView2" });
                // The Loaded handler is attached before the control joins the grid, so it is in
                // place when the control loads there.
                webView.Loaded += OnWebViewLoaded;
                webViewGrd.Children.Add(webView);
            }
            catch (Exception Ex)
            {
                // On failure the error is only logged, webView stays unset and the window stays
                // collapsed.
                CLogger.Error(Ex);
            }
        }

        private async void OnWebViewLoaded(object sender, RoutedEventArgs e)
        {
            CLogger.Debug($"Remote WebView Loaded");

            // The settings handler is attached before initialization is awaited, so it runs when
            // initialization finishes.
            webView.CoreWebView2InitializationCompleted += WebView_CoreWebView2InitializationCompleted;
            await webView.EnsureCoreWebView2Async();

            var coreWebView2 = webView.CoreWebView2;
            // The receiver is attached before Console.enable, so messages raised right after
            // enabling are not lost.
            coreWebView2.GetDevToolsProtocolEventReceiver("Console.messageAdded").DevToolsProtocolEventReceived += OnConsoleMessage;
            await coreWebView2.CallDevToolsProtocolMethodAsync("Console.enable", "{}");

            // The window is shown only after the core exists and console listening is active.
            Visibility = Visibility.Visible;
            webView.UpdateLayout();
        }

        private void WebView_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            if (!e.IsSuccess)
            {
                CLogger.Error(e.InitializationException);
                return;
            }
            // A fixed suffix is appended to the existing user agent rather than replacing it.
            webView.CoreWebView2.Settings.UserAgent += "-TWSV5";
            webView.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
            webView.CoreWebView2.Settings.AreBrowserAcceleratorKeysEnabled = false;
            webView.CoreWebView2.Settings.AreDefaultScriptDialogsEnabled = false;
            webView.CoreWebView2.Settings.AreHostObjectsAllowed = false;
            webView.CoreWebView2.Settings.IsZoomControlEnabled = false;
            webView.CoreWebView2.Settings.AreDevToolsEnabled = false;
        }

        private void OnConsoleMessage(object sender, CoreWebView2DevToolsProtocolEventReceivedEventArgs e)
        {
            if (e is not null && e.ParameterObjectAsJson is not null)
            {
                // Console.messageAdded parameters are parsed dynamically and read as message.text;
                // a payload without that path throws at runtime.
                dynamic json = JsonConvert.DeserializeObject(e.ParameterObjectAsJson);
                // A plain substring match on the console text. Closing the window here also runs
                // WindowBase_Closing.
                if (json.message.text.Value.ToString().Contains("Information: Connection disconnected."))
                {
                    CLogger.Debug($"Remote Disconnected");
                    Close();
                }
                else
                {
                    if (json.message.text.Value.ToString().Contains("Rtc offer SDP received"))
                    {
                        CLogger.Debug($"Remote WebView Rtc received");
                        // Only the web view itself is shown here; the window was already made
                        // visible when the view loaded.
                        webView.Visibility = Visibility.Visible;
                    }
                }
                // Every console message is logged raw, whether or not it matched.
                CLogger.Debug("WebView2 Console:" + e.ParameterObjectAsJson);
            }
        }

        private void WindowBase_Closing(object sender, CancelEventArgs e)
        {
            DaldaLia.ViewModelLocator.Instance.Main.Prattle.AssistStarted = false;
            // Replaces the loaded remote page so its scripts stop running.
            webView.NavigateToString("about:blank");

            // The send is not awaited, so the close goes on without waiting for the notification.
            CTwsManager.SignalRManager.SendNotificationAsync(_room, new()
            {
                Parameter = "REMOTE|CLOSE"
            });
        }
    }
}
