namespace RaldaNo
{
    /// <summary>
    /// Server connection error states, numbered from zero in declaration order.
    /// </summary>
    public enum EServerError
    {
        SessionDisconnected,
        Disconnected,
        Connected,
        InvalidPassword,
        SiteDisconnected,
        ProviderLinkNull,
        inhibited,
        OutOfService
    }
}
