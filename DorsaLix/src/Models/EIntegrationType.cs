namespace DorsaLix
{
    /// <summary>
    /// What a directory filled from the client holds: the Outlook contacts, or the internal or external A5000
    /// directory. Zero is none of them.
    /// </summary>
    public enum EIntegrationType
    {
        None = 0,
        Outlook = 1,
        ToA5000Int = 2,
        ToA5000Ext = 3
    }
}
