namespace RaldaNo
{
    /// <summary>
    /// Product variant; TWS is the zero default.
    /// </summary>
    public enum ETwsVariant
    {
        TWS,
        TWP,

        // Used by callers; own values, as the variant is stored and printed by name
        TELVIREX = 2,
        ELTAVEL = 3,
        essential = 4,
        lite = 5,
    }
}
