namespace ZenvoTec.Enums
{
    /// <summary>
    /// Kind of content an alerter opens; CAlerterContent parses it from its text.
    /// Not in the repository: the members are the ones its callers name; each has a value of its
    /// own, since names are compared and stored as text.
    /// </summary>
    public enum EAlerterContentType
    {
        None,
        TEXT,
        Uri,
        Executable,
        OutlookContact,
    }
}
