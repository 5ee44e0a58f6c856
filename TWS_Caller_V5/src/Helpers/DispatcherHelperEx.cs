using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Threading;
using DorsaLix;
using RaldaNo;
using ZenvoTec.Display;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;

namespace TWS_Caller_V5.Helpers
{
    /// <summary>
    /// The platform services of the Windows client (IDispatcherHelper), registered by App.
    /// </summary>
    public class DispatcherHelperEx : IDispatcherHelper
    {
        /// <summary>
        /// Per-user folder of the client: %APPDATA%\Welvonia\tws, the folder whose "traces"
        /// sub-folder CNLog (012) writes to by default; created when missing.
        /// </summary>
        public string GetUserFolder()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Welvonia", "tws");
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);
            return path;
        }

        public EOperatingSystems GetEOperatingSystems()
        {
            return EOperatingSystems.Windows;
        }

        public EApplication GetApplication()
        {
            return EApplication.TWS_CALLER;
        }

        public void CheckBeginInvokeOnUi(Action action)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(action);
        }

        /// <summary>
        /// Runs the action at once on the UI thread, else queues it there; the task ends when the
        /// action has run.
        /// </summary>
        public Task CheckBeginInvokeOnUiAsync(Action action)
        {
            if (DispatcherHelper.UIDispatcher.CheckAccess())
            {
                action();
                return Task.CompletedTask;
            }
            return DispatcherHelper.UIDispatcher.InvokeAsync(action).Task;
        }

        /// <summary>
        /// The screens in pixels; the primary one has Availability "1".
        /// </summary>
        public CDisplayInfoCollection GetScreens()
        {
            CDisplayInfoCollection screens = new CDisplayInfoCollection();
            foreach (System.Windows.Forms.Screen screen in System.Windows.Forms.Screen.AllScreens)
            {
                screens.Add(new CDisplayInfo
                {
                    MonitorArea = new Rect(screen.Bounds.X, screen.Bounds.Y, screen.Bounds.Width, screen.Bounds.Height),
                    WorkArea = new Rect(screen.WorkingArea.X, screen.WorkingArea.Y, screen.WorkingArea.Width, screen.WorkingArea.Height),
                    Availability = screen.Primary ? "1" : "0"
                });
            }
            return screens;
        }

        /// <summary>
        /// First IPv4 address of this computer, empty when it has none.
        /// </summary>
        public string GetMyIp()
        {
            IPAddress address = Dns.GetHostEntry(Dns.GetHostName()).AddressList.FirstOrDefault(u => u.AddressFamily == AddressFamily.InterNetwork);
            return address?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// The Windows client takes its events from the event server (CTwsManager.InitEvent), not
        /// from SignalR: nothing to start.
        /// </summary>
        public bool StartEvent()
        {
            return true;
        }

        /// <summary>
        /// True when a visible window of the application has that name or type name.
        /// </summary>
        public bool CheckVisibleWindow(string windowName)
        {
            return Application.Current.Windows.OfType<Window>().Any(u => u.IsVisible && (u.Name == windowName || u.GetType().Name == windowName));
        }

        public Task<CResult<bool>> CheckUpdate(string servername, string url = "")
        {
            return UpdaterHelper.Update(servername, url);
        }

        public CAppEnvironment GetAppEnvironment()
        {
            Process process = Process.GetCurrentProcess();
            return new CAppEnvironment
            {
                OS = OSVersionInfo.Name,
                Version = OSVersionInfo.VersionString,
                Process = process.Id.ToString(),
                Memory = process.WorkingSet64.ToString()
            };
        }

        public string GetTWSVersion()
        {
            return Assembly.GetEntryAssembly().GetName().Version.ToString();
        }
    }
}
