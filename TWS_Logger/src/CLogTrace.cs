namespace TWS_Logger
{
    /// <summary>
    /// Trace entry points that callers take in with "using static TWS_Logger.CLogTrace" (the VTI
    /// connector's Device). Callers trace through ClTrace and CLogger, so it holds nothing.
    /// </summary>
    public static class CLogTrace
    {
    }
}
