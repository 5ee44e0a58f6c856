namespace RaldaNo
{
    /// <summary>
    /// User state; OFFLINE is the zero default and NONE last.
    /// </summary>
    public enum ETWSState
    {
        OFFLINE,
        ONLINE,
        BUSY,
        ABSENT,
        MYCURRENTDEVICE,
        VOICEMAIL,
        NONE
    }
}
