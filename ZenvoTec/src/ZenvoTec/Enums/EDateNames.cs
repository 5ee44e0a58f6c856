namespace ZenvoTec.Enums
{
    /// <summary>
    /// Name of the day a date falls on, relative to today, for date separators and lists.
    /// Each member has a value of its own, since names are compared and stored as text.
    /// </summary>
    public enum EDateNames
    {
        None,
        Today,
        Yesterday,
        TODAY,
        YESTERDAY,
        BEFORE,
    }
}
