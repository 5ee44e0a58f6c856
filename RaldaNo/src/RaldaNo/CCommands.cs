namespace RaldaNo
{
    /// <summary>
    /// Command texts sent over the event sockets.
    /// </summary>
    public static class CCommands
    {
        /// <summary>
        /// What a connector sends the event server once connected; SECURITY_TOKEN is replaced by
        /// its service token. Written as 041's CEventController connection message, the form the
        /// event server reads (CDelimiter.IsStringWaitForGenericEvent, GetTokenGuid).
        /// </summary>
        public const string CMD_RESPONSE_EVENT_CONNECTION_READY = "<TWS_WaitForGenericEvent><tokenGuid>SECURITY_TOKEN</tokenGuid></TWS_WaitForGenericEvent>";
    }
}
