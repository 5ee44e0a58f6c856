using System.Windows;
using TWS_Caller.Enums;

namespace TWS_Caller
{
    /// <summary>
    /// The caller window that CallerLoader opens. It hosts the CallerHeader and keeps the sidebar layout chosen in the preferences.
    /// </summary>
    public class MyCaller : Window
    {
        public ESidebarPreferences SidebarPreference { get; private set; } = ESidebarPreferences.IsFreeDisplay;

        public MyCaller()
        {
            Content = new CallerHeader();
        }

        /// <summary>
        /// Office integration docks the window to the chosen screen border; with the sidebar hidden the caller
        /// window steps back behind MyCallerHide; otherwise it is shown.
        /// </summary>
        public void SetSidebarePreference(ESidebarPreferences choice)
        {
            SidebarPreference = choice;
            if (choice == ESidebarPreferences.IsOfficeIntegration)
            {
                DesktopIntegrationManager.Register(this, DaldaLia.ViewModelLocator.Parameters.ScreenBorder.TypedValue);
            }
            else
            {
                DesktopIntegrationManager.Unregister();
            }
            if (choice == ESidebarPreferences.IsHideSidebar)
            {
                WindowState = WindowState.Minimized;
            }
            else if (WindowState == WindowState.Minimized)
            {
                WindowState = WindowState.Normal;
            }
        }
    }
}
