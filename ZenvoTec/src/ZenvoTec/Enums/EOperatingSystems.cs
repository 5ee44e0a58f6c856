namespace ZenvoTec.Enums
{
    /// <summary>
    /// Operating system the client runs on (IDispatcherHelper.GetEOperatingSystems).
    /// Each member has a value of its own, since names are compared and stored as text.
    /// </summary>
    public enum EOperatingSystems
    {
        Windows,
    }
}
