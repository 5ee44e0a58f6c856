namespace RaldaNo
{
    /// <summary>
    /// Socket event kinds, zero-based in declaration order.
    /// </summary>
    public enum ESocketEventActionType
    {
        OnConnected,
        OnReceived,
        OnSent,
        OnDisconnected,
        OnException,
        // Other spellings used by callers
        Connected = OnConnected,
        Disconnected = OnDisconnected,
        Received = OnReceived,
        IsSent = OnSent,
        CONN_CONNECTED = OnConnected,
        CONN_DATA_RECEIVED = OnReceived,
        CONN_DISCONNECTED = OnDisconnected,
        CONN_ERROR_RECEIVED = OnException,

        // Used by callers; values follow the existing ones
        Action_SendToClient = 5,
        // 036's client connection manager handles a received message under this name, and
        // ignores a sent one under Remainder.
        Identification = OnReceived,
        NOTIFY = 7,
        Remainder = OnSent,
    }
}
