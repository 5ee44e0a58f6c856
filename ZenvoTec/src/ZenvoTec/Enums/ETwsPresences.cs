namespace ZenvoTec.Enums
{
    /// <summary>
    /// OFFLINE is 0, so an uninitialised presence reads as OFFLINE, not NONE.
    /// </summary>
    public enum ETwsPresences
    {
        OFFLINE,
        ONLINE,
        BUSY,
        ABSENT,
        /// <summary>
        /// Agent only
        /// </summary>
        MYCURRENTDEVICE,
        /// <summary>
        /// Agent only
        /// </summary>
        VOICEMAIL,

        /// <summary>
        /// NONE is last (value 6), so it is not the default value; test for it explicitly.
        /// </summary>
        NONE
    }
}
