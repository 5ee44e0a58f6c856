namespace TWS_Logger
{
    //Reprend le Enum de EventLogEntryType de WIN32 poyr compatibilité
    public enum EventLogEntryType
    {
        /// <summary>
        /// Values are powers of two matching the Win32 event types, so they line up with the system
        /// enum's numbers.
        /// </summary>
        Error = 1,
        Warning = 2,    //2^1
        Information = 4,//2^2
        SuccessAudit = 8,//2^3
        FailureAudit = 16,//2^4
    }
}
