using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace QuabeNor.WindowsHook
{
    /// <summary>
    /// Global keyboard hooks of the client (low-level hooks set with SetWindowsHookEx). The caller
    /// (013) removes them all before the application shuts down.
    /// </summary>
    public static class HookKeyboard
    {
        private static readonly object _locker = new object();
        private static readonly List<IntPtr> _hooks = new List<IntPtr>();

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool UnhookWindowsHookEx(IntPtr hhk);

        /// <summary>Removes every hook still set and forgets them.</summary>
        public static void UnsubscribeAll()
        {
            lock (_locker)
            {
                foreach (IntPtr hook in _hooks)
                {
                    UnhookWindowsHookEx(hook);
                }
                _hooks.Clear();
            }
        }
    }
}
