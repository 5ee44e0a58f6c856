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
        EDITPERSON
    }
}
