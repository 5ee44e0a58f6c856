namespace ZenvoTec.Enums
{
    /// <summary>
    /// Kind of content an alerter opens; CAlerterContent parses it from its text.
    /// Each member has a value of its own, since names are compared and stored as text.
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
