namespace TWS_Caller.Enums
{
    /// <summary>
    /// Sidebar layouts. The preference SidebarPreference holds the x:Name of the radio button checked in
    /// the preferences page (Pref_DisplayOptions), so the names must stay those of the buttons.
    /// </summary>
    public enum ESidebarPreferences
    {
        IsFreeDisplay,
        IsHideSidebar,
        IsOfficeIntegration
    }
}
