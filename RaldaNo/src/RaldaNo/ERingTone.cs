namespace RaldaNo
{
    /// <summary>
    /// Ring tone to play; none is the zero default.
    /// </summary>
    public enum ERingTone
    {
        none,
        deliveredIn,
        deliveredOut,
        held,
        busy,
        endcall,

        // Used by callers; values follow the existing ones
        DEFAULT = 6,
    }
}
