namespace RaldaNo
{
    /// <summary>
    /// Source of a presence state; NONE is zero and the default.
    /// </summary>
    public enum EPresenceType
    {
        NONE,
        CALENDAR,
        TWS,
        AGENT,
        TELEPHONY,
        MOBILE,
        CONFERENCE,
        UNIFIED
    }
}
