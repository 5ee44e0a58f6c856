namespace DorsaLix
{
    /// <summary>
    /// State of a loaded rule: eRemoved once it has been deleted from the database. Zero is a rule still stored.
    /// </summary>
    public enum EState
    {
        eStored = 0,
        eRemoved = 1
    }
}
