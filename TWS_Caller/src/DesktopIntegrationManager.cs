using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace TWS_Caller
{
    /// <summary>
    /// Docks the caller window to a screen edge as a desktop toolbar (Windows app bar), so other windows
    /// leave it room: used by the "office integration" sidebar layout. Unregister gives the room back;
    /// it must run before the application closes.
    /// </summary>
    public static class DesktopIntegrationManager
    {
        private const int ABM_NEW = 0x00;
        private const int ABM_REMOVE = 0x01;
        private const int ABM_QUERYPOS = 0x02;
        private const int ABM_SETPOS = 0x03;
        private const int ABE_LEFT = 0;
        private const int ABE_RIGHT = 2;

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int left, top, right, bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct APPBARDATA
        {
            public int cbSize;
            public IntPtr hWnd;
            public int uCallbackMessage;
            public int uEdge;
            public RECT rc;
            public IntPtr lParam;
        }

        [DllImport("shell32.dll")]
        private static extern IntPtr SHAppBarMessage(int dwMessage, ref APPBARDATA pData);

        private static IntPtr _registered = IntPtr.Zero;

        /// <summary>
        /// Docks the window on the left edge of the primary screen for an even border number, on the right
        /// edge for an odd one (the ScreenBorder preference numbers the edges 0 left, 1 right, ...).
        /// </summary>
        public static void Register(Window window, int screenBorder)
        {
            Unregister();
            IntPtr hwnd = new WindowInteropHelper(window).Handle;
            APPBARDATA data = new APPBARDATA { cbSize = Marshal.SizeOf(typeof(APPBARDATA)), hWnd = hwnd };
            SHAppBarMessage(ABM_NEW, ref data);
            _registered = hwnd;

            int width = (int)window.ActualWidth;
            data.uEdge = screenBorder % 2 == 0 ? ABE_LEFT : ABE_RIGHT;
            data.rc.top = 0;
            data.rc.bottom = (int)SystemParameters.PrimaryScreenHeight;
            data.rc.left = data.uEdge == ABE_LEFT ? 0 : (int)SystemParameters.PrimaryScreenWidth - width;
            data.rc.right = data.rc.left + width;
            SHAppBarMessage(ABM_QUERYPOS, ref data);
            SHAppBarMessage(ABM_SETPOS, ref data);

            window.Left = data.rc.left;
            window.Top = data.rc.top;
            window.Height = data.rc.bottom - data.rc.top;
        }

        /// <summary>
        /// Removes the app bar registration, if any.
        /// </summary>
        public static void Unregister()
        {
            if (_registered == IntPtr.Zero)
                return;
            APPBARDATA data = new APPBARDATA { cbSize = Marshal.SizeOf(typeof(APPBARDATA)), hWnd = _registered };
            SHAppBarMessage(ABM_REMOVE, ref data);
            _registered = IntPtr.Zero;
        }
    }
}
