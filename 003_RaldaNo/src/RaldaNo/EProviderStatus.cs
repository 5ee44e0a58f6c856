namespace RaldaNo
{
    /// <summary>
    /// Provider lifecycle; none is the zero default before starting.
    /// </summary>
    public enum EProviderStatus
    {
        none,
        starting,
        running,
        stopping
    }
}
