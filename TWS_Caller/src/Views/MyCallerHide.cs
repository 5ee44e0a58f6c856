using System.Windows;
using TWS_Caller.Enums;

namespace TWS_Caller
{
    /// <summary>
    /// The small window that stands for the caller while the sidebar is hidden. Clicking it brings the caller window back.
    /// </summary>
    public class MyCallerHide : Window
    {
        private MyCallerHide()
        {
            WindowStyle = WindowStyle.None;
            ShowInTaskbar = false;
            Topmost = true;
            Width = 8;
            Height = 200;
            MouseLeftButtonUp += (s, e) =>
            {
                CallerLoader.Caller.WindowState = WindowState.Normal;
                CallerLoader.Caller.Activate();
            };
        }

        public static MyCallerHide Init()
        {
            return new MyCallerHide();
        }

        /// <summary>
        /// Shown only while the sidebar is hidden.
        /// </summary>
        public void SetSidebarePreference(ESidebarPreferences choice)
        {
            if (choice == ESidebarPreferences.IsHideSidebar)
            {
                Show();
            }
            else
            {
                Hide();
            }
        }
    }
}
