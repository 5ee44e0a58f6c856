namespace ZenvoTec.Enums
{
    /// <summary>
    /// Operating system the client runs on (IDispatcherHelper.GetEOperatingSystems).
    /// Not in the repository: the members are the ones its callers name; each has a value of its
    /// own, since names are compared and stored as text.
    /// </summary>
    public enum EOperatingSystems
    {
        Windows,
    }
}
