namespace TWS_Interfaces
{
    // Names of the watch-dog parameters CGenericMonitor.StartWatchDogCallThread reads for a
    // domain.

    /// <summary>
    /// Watch-dog calls: each device whose m_WatchDogCall is set is called in turn.
    /// </summary>
    public static class ServiceWatchDogCallList
    {
        /// <summary>Application section that holds all the watch-dog parameters.</summary>
        public const string m_MainSection = "WatchDog";
        public const string m_WatchDogCallKey = "WatchDogCall";
    }

    /// <summary>
    /// Fake calls: calls from m_IncomingNumber are made up on m_DialledNumber, m_Count times (0: no limit).
    /// </summary>
    public static class ServiceWatchDogFakeCallList
    {
        public const string m_WatchDogFakeCallKey = "WatchDogFakeCall";
        public const string m_IncomingNumber = "WatchDogFakeCall.IncomingNumber";
        public const string m_DialledNumber = "WatchDogFakeCall.DialledNumber";
        public const string m_Count = "WatchDogFakeCall.Count";
    }
}
