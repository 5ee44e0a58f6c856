namespace ZenvoTec.Enums
{
    /// <summary>
    /// State of the chat (SignalR) connection; parsed from the SignalR connection state name (Connecting, Connected, Reconnecting, Disconnected).
    /// Each member has a value of its own, since names are compared and stored as text.
    /// </summary>
    public enum EPrattleConnectionState
    {
        Connecting,
        Connected,
        Reconnecting,
        Disconnected,
    }
}
