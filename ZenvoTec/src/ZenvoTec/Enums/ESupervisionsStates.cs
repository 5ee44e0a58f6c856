namespace ZenvoTec.Enums
{
    // The status of a connection
    public enum ESupervisionsStates
    {
        /// <summary>
        /// NONE is 0 and is therefore the default for an unset field.
        /// </summary>
        NONE,
        RINGING,
        ONLINE,
        /// <summary>
        /// Another name of ONLINE (a connection in conversation).
        /// </summary>
        CONNECTED = ONLINE
    }
}
