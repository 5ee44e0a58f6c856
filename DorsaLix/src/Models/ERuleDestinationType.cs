namespace DorsaLix
{
    /// <summary>
    /// Destination of a rule; VOID (no destination) is the zero default.
    /// </summary>
    public enum ERuleDestinationType
    {
        VOID
    }
}
