namespace ZenvoTec.Enums
{
    /// <summary>
    /// The settings panel shown by the contacts manager (CSettingsManager.DisplaySettings):
    /// NONE while no panel is open.
    /// </summary>
    public enum EDisplaySettings
    {
        NONE,
        Standard,
        Lists,
        EDITPERSON,
        // Another name of NONE, and the panels of the contacts manager's settings pane (015 Settings).
        None = NONE,
        EditContactSmall,
        EditContactLarge,
        EditContactList,
        ContactDetailSmall,
        ContactDetailLarge,
        Selection,
        ListDetailSmall
    }
}
