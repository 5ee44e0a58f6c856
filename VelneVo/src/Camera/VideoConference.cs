// The client's video-conference engine (011 MyConversation/MyView/PrattleLoader; 025 App registers
// it as the IVideoConference): the rooms are pages under the appSettings key VideoConferenceUrl,
// shown in a WebView2, inside the conversation window or in a window of their own. Without that
// setting no conference starts.
using System;
using System.Configuration;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Web.WebView2.Wpf;
using TWS_Logger;
using ZenvoTec.Interfaces;

namespace IxlaTec.Camera
{
    public class VideoConference : IVideoConference
    {
        /// <summary>The room being shown, "" when none.</summary>
        public string ActiveRoom { get; set; } = "";

        /// <summary>True when the room is shown in a window of its own rather than in a conversation.</summary>
        public bool IsExternal { get; private set; }

        public Window VideoWindow { get; private set; }

        public WebView2 WebView { get; private set; }

        private static string BaseUrl => ConfigurationManager.AppSettings["VideoConferenceUrl"];

        /// <summary>
        /// Opens the room: in the container when one is given and the room is not external, else in a
        /// window of its own. False when no conference address is set.
        /// </summary>
        public bool Start(string room, string displayName, bool audio, bool video, bool external, UIElementCollection container, bool flag, string extra)
        {
            if (string.IsNullOrWhiteSpace(BaseUrl))
            {
                CLogger.Warn("VideoConference: no VideoConferenceUrl set, the conference does not start");
                return false;
            }
            ActiveRoom = room ?? "";
            IsExternal = external || container == null;
            WebView = new WebView2
            {
                Source = new Uri(BaseUrl.TrimEnd('/') + "/" + Uri.EscapeDataString(ActiveRoom)
                    + "?name=" + Uri.EscapeDataString(displayName ?? "")
                    + "&audio=" + audio.ToString().ToLowerInvariant()
                    + "&video=" + video.ToString().ToLowerInvariant()
                    + (string.IsNullOrEmpty(extra) ? "" : "&" + extra))
            };
            if (IsExternal)
            {
                VideoWindow = new Window { Title = ActiveRoom, Content = WebView, Width = 1024, Height = 768 };
                VideoWindow.Closed += (s, e) => { VideoWindow = null; };
                VideoWindow.Show();
            }
            else
            {
                container.Add(WebView);
            }
            return true;
        }

        /// <summary>
        /// Leaves the room (the page is replaced by a blank one); with detach the view is also taken
        /// out of the panel that holds it. Disposing the view is left to the caller.
        /// </summary>
        public Task Stop(bool detach)
        {
            if (WebView == null)
                return Task.FromResult(true);
            return WebView.Dispatcher.InvokeAsync(() =>
            {
                WebView.Source = new Uri("about:blank");
                if (detach && WebView.Parent is Panel panel)
                    panel.Children.Remove(WebView);
            }).Task;
        }

        /// <summary>Asks the room page for its options (a message "options" to the page).</summary>
        public Task CallOptions()
        {
            if (WebView?.CoreWebView2 == null)
                return Task.FromResult(true);
            return WebView.Dispatcher.InvokeAsync(() => WebView.CoreWebView2.PostWebMessageAsString("options")).Task;
        }

        public string SendInviteUrl(DateTime debut, DateTime fin)
        {
            return roomLink() + "?from=" + Uri.EscapeDataString(debut.ToString("o")) + "&to=" + Uri.EscapeDataString(fin.ToString("o"));
        }

        public string getDirectLink(DateTime expire)
        {
            return roomLink() + "?expire=" + Uri.EscapeDataString(expire.ToString("o"));
        }

        private string roomLink()
        {
            return (BaseUrl ?? "").TrimEnd('/') + "/" + Uri.EscapeDataString(string.IsNullOrEmpty(ActiveRoom) ? Guid.NewGuid().ToString("N") : ActiveRoom);
        }
    }
}
