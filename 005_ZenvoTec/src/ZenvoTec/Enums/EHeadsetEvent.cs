namespace ZenvoTec.Enums
{
    /// <summary>
    /// Button or hook event reported by a headset (CHeadsetEvent).
    /// Not in the repository: the members are the ones its callers name; each has a value of its
    /// own, since names are compared and stored as text.
    /// </summary>
    public enum EHeadsetEvent
    {
        ANSWER,
        HANGUP,
        HOLD,
        RESUME,
        MUTE,
        UNMUTE,
        OFFHOOK,
        ONHOOK,
    }
}
