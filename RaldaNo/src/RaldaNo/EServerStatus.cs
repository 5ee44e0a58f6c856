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
        stopping,
        // Other spellings used by callers
        STATUS_STARTED = running,
        EConnected = running,
        STATUS_STOPPING = stopping,
        EConnecting = starting,
        STATUS_STARTING = starting,

        // Used by callers; values follow the existing ones
        EDisconnected = 4,
        NOPROVIDERS = 5,
        ALLPROVIDERSAVAIL = 6,
        ALLPROVIDERSNOTAVAIL = 7,
        MONITORSTOPPED = 8,
    }
}
