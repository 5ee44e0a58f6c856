namespace RaldaNo
{
    /// <summary>
    /// Command with two values; start is the zero default.
    /// </summary>
    public enum EVOCommand
    {
        start,
        stop,
        // Other spellings used by callers
        voStart = start,
        voStop = stop
    }
}
