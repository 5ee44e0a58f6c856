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
        stopping,
        // Other spellings used by callers
        AVAILABLE = running,
        NONE = none,
        STATUS_STARTED = running,
        UP = running,
        eStart = starting,
        eStartToStop = stopping,
        eStop = none,

        // Used by callers; values follow the existing ones
        ASSOCIATED = 4,
        CLOSED = 5,
    }
}
