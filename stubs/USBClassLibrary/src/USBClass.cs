// Stand-in for the outside USBClassLibrary (not served): USB attach/remove from the device-change messages.
using System;

namespace USBClassLibrary
{
    /// <summary>
    /// Raises USBDeviceAttached / USBDeviceRemoved from the WM_DEVICECHANGE messages a window forwards
    /// through ProcessWindowsMessage, once RegisterForDeviceChange(true, ...) has been called.
    /// </summary>
    public class USBClass
    {
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        public class USBDeviceEventArgs : EventArgs
        {
            public bool Cancel;
            public bool HookQueryRemove;
        }

        public delegate void USBDeviceEventHandler(object sender, USBDeviceEventArgs e);

        public event USBDeviceEventHandler USBDeviceAttached;
        public event USBDeviceEventHandler USBDeviceRemoved;

        private bool _registered;
        private IntPtr _handle;

        public bool RegisterForDeviceChange(bool register, IntPtr windowHandle)
        {
            _registered = register;
            _handle = register ? windowHandle : IntPtr.Zero;
            return true;
        }

        public void ProcessWindowsMessage(int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (!_registered || msg != WM_DEVICECHANGE)
                return;
            int evt = wParam.ToInt32();
            if (evt == DBT_DEVICEARRIVAL)
                USBDeviceAttached?.Invoke(this, new USBDeviceEventArgs());
            else if (evt == DBT_DEVICEREMOVECOMPLETE)
                USBDeviceRemoved?.Invoke(this, new USBDeviceEventArgs());
        }
    }
}
