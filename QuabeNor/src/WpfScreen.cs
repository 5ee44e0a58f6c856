using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using ZenvoTec.Display;

namespace QuabeNor
{
    /// <summary>
    /// The monitors of the computer read from Win32 (areas in pixels, dpi); GetDisplays refreshes
    /// the list that GetMonitor searches.
    /// </summary>
    public static class WpfScreen
    {
        private const int MONITORINFOF_PRIMARY = 1;
        private static CDisplayInfoCollection _displays;

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int left, top, right, bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        private class MONITORINFO
        {
            public int cbSize = Marshal.SizeOf(typeof(MONITORINFO));
            public RECT rcMonitor;
            public RECT rcWork;
            public int dwFlags;
        }

        private delegate bool MonitorEnumProc(IntPtr hMonitor, IntPtr hdcMonitor, IntPtr lprcMonitor, IntPtr dwData);

        [DllImport("user32.dll")]
        private static extern bool EnumDisplayMonitors(IntPtr hdc, IntPtr lprcClip, MonitorEnumProc lpfnEnum, IntPtr dwData);

        [DllImport("user32.dll")]
        private static extern bool GetMonitorInfo(IntPtr hMonitor, [In, Out] MONITORINFO lpmi);

        [DllImport("shcore.dll")]
        private static extern int GetDpiForMonitor(IntPtr hMonitor, int dpiType, out uint dpiX, out uint dpiY);

        private static Rect toRect(RECT r) => new Rect(r.left, r.top, r.right - r.left, r.bottom - r.top);

        /// <summary>Reads the monitors again; the primary one has Availability "1".</summary>
        public static CDisplayInfoCollection GetDisplays()
        {
            CDisplayInfoCollection displays = new CDisplayInfoCollection();
            EnumDisplayMonitors(IntPtr.Zero, IntPtr.Zero, (hMonitor, hdc, rect, data) =>
            {
                MONITORINFO info = new MONITORINFO();
                if (GetMonitorInfo(hMonitor, info))
                {
                    CDisplayInfo display = new CDisplayInfo
                    {
                        MonitorArea = toRect(info.rcMonitor),
                        WorkArea = toRect(info.rcWork),
                        Availability = (info.dwFlags & MONITORINFOF_PRIMARY) != 0 ? "1" : "0"
                    };
                    try
                    {
                        // MDT_EFFECTIVE_DPI
                        if (GetDpiForMonitor(hMonitor, 0, out uint dpiX, out uint dpiY) == 0)
                        {
                            display.DpiX = dpiX;
                            display.DpiY = dpiY;
                        }
                    }
                    catch (Exception)
                    {
                        // Before Windows 8.1 there is no per-monitor dpi: 96 stays.
                    }
                    displays.Add(display);
                }
                return true;
            }, IntPtr.Zero);
            _displays = displays;
            return displays;
        }

        /// <summary>The monitor whose area holds the point (in pixels), or null when none does.</summary>
        public static CDisplayInfo GetMonitor(Point point)
        {
            CDisplayInfoCollection displays = _displays ?? GetDisplays();
            return displays.FirstOrDefault(u => u.MonitorArea.Contains(point));
        }
    }
}
