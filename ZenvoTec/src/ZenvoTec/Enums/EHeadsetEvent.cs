namespace ZenvoTec.Enums
{
    /// <summary>
    /// Button or hook event reported by a headset (CHeadsetEvent).
    /// Each member has a value of its own, since names are compared and stored as text.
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
