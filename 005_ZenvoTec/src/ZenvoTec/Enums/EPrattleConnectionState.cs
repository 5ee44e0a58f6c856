namespace ZenvoTec.Enums
{
    /// <summary>
    /// State of the chat (SignalR) connection; parsed from the SignalR connection state name (Connecting, Connected, Reconnecting, Disconnected).
    /// Not in the repository: the members are the ones its callers name; each has a value of its
    /// own, since names are compared and stored as text.
    /// </summary>
    public enum EPrattleConnectionState
    {
        Connecting,
        Connected,
        Reconnecting,
        Disconnected,
    }
}
