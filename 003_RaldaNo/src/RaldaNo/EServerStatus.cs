namespace RaldaNo
{
    /// <summary>
    /// Server lifecycle; none is the zero default before starting.
    /// </summary>
    public enum EServerStatus
    {
        none,
        starting,
        running,
        stopping
    }
}
