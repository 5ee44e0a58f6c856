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
        OnException
    }
}
