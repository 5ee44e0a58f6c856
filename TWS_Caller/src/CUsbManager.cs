/*
 * Watches for USB devices being attached or removed through a WPF window's message loop, and turns
 * each burst of such events into one delayed COMPUTERDEVICE_CHANGED message. Init builds an
 * instance, hooks the window's HwndSource and registers that window handle with the USB library.
 * Every window message is then forwarded to the library, which raises the attached and removed
 * events. Both handlers share one pending-task field, so events that arrive while a send is
 * pending do not start another. Init needs a window that already has a presentation source.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Markup;
using USBClassLibrary;
using static USBClassLibrary.USBClass;
using static USBClassLibrary.USBClass.USBDeviceEventHandler;
using DaldaLia.ViewModels.Main;
using System.Threading.Tasks;
using System.Diagnostics.Contracts;
using ZenvoTec.Messenger;
using ZenvoTec.Enums;

namespace TWS_Caller
{
    public class CUsbManager
    {
        private USBClassLibrary.USBClass _uSBPort;
        /// <summary>
        /// Non-null only while a delayed notification is waiting to be sent; the task sets it back
        /// to null once it has sent its message.
        /// </summary>
        private Task? _updatedAudioDevice;


        public static void Init(Window window)
        {
            CUsbManager instance = new CUsbManager();
            instance.init(window);
        }

        private CUsbManager()
        {
            _uSBPort = new USBClassLibrary.USBClass();
            _updatedAudioDevice = null;
            _uSBPort.USBDeviceAttached += new USBClassLibrary.USBClass.USBDeviceEventHandler(uSBPort_USBDeviceAttached);
            _uSBPort.USBDeviceRemoved += new USBClassLibrary.USBClass.USBDeviceEventHandler(uSBPort_USBDeviceRemoved);
        }

        private void init(Window window)
        {
            var source = PresentationSource.FromVisual(window) as HwndSource;
            source.AddHook(wndProc);
            _uSBPort.RegisterForDeviceChange(true, source.Handle);
        }


        private void uSBPort_USBDeviceAttached(object sender, USBDeviceEventArgs e)
        {
            // Debounce: if three devices attach within the same second, only the first event
            // creates a task, and a single message goes out about 1000 ms later.
            if (_updatedAudioDevice is null)
            {
                _updatedAudioDevice = new Task(async () =>
                {
                    await Task.Delay(1000);
                    CMessengerManager.COMPUTERDEVICE_CHANGED.Send(EComputerDeviceType.None);
                    _updatedAudioDevice = null;
                });
                // The task was built with its constructor rather than Task.Run, so it does not
                // start until Start is called here.
                _updatedAudioDevice.Start();
            }
        }
        private void uSBPort_USBDeviceRemoved(object sender, USBDeviceEventArgs e)
        {
            if (_updatedAudioDevice is null)
            {
                // Removal gets the same debounce as attachment and shares the same field, so a
                // mixed run of attach and remove events also yields one message.
                _updatedAudioDevice = new Task(async () =>
                {
                    await Task.Delay(1000);
                    CMessengerManager.COMPUTERDEVICE_CHANGED.Send(EComputerDeviceType.None);
                    _updatedAudioDevice = null;
                });
                _updatedAudioDevice.Start();
            }
        }

        private IntPtr wndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Pass messages to the handler in USBClass.
            _uSBPort.ProcessWindowsMessage(msg, wParam, lParam, ref handled);
            // Handled is passed by reference so the library can mark a device message as consumed;
            // the hook's return value itself is always zero.
            return IntPtr.Zero;
        }

    }
}
