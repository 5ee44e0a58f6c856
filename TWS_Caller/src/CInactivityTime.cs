using System;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using DaldaLia;
using ZenvoTec.Messenger;

namespace TWS_Caller
{
    /// <summary>
    /// Watches the time since the user's last keyboard or mouse input and sends INACTIVITY_TIME_UPDATED
    /// (true when the user goes idle, false when input comes back). The idle delay is the Inactivity
    /// preference, in minutes; an empty, zero or unreadable value turns the watch off.
    /// </summary>
    public static class CInactivityTime
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct LASTINPUTINFO
        {
            public uint cbSize;
            public uint dwTime;
        }

        [DllImport("user32.dll")]
        private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

        private static DispatcherTimer _timer;
        private static bool _isInactive;

        /// <summary>
        /// Starts the watch once; later calls do nothing.
        /// </summary>
        public static void Init()
        {
            if (_timer != null)
                return;
            _timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(5) };
            _timer.Tick += (s, e) => check();
            _timer.Start();
        }

        private static void check()
        {
            if (!int.TryParse(ViewModelLocator.Parameters.Inactivity?.TypedValue, out int minutes) || minutes <= 0)
                return;

            LASTINPUTINFO info = new LASTINPUTINFO { cbSize = (uint)Marshal.SizeOf(typeof(LASTINPUTINFO)) };
            if (!GetLastInputInfo(ref info))
                return;
            uint idleMs = unchecked((uint)Environment.TickCount - info.dwTime);
            bool inactive = idleMs >= (uint)minutes * 60000u;

            if (inactive != _isInactive)
            {
                _isInactive = inactive;
                CMessengerManager.INACTIVITY_TIME_UPDATED.Send(inactive);
            }
        }
    }
}
