namespace RaldaNo
{
    /// <summary>
    /// Constants of the services.
    /// </summary>
    public static class SERVICES
    {
        /// <summary>
        /// Busy states of a collaboration presence (StatusBusy), as the presence readers write them
        /// from ECalendarState names.
        /// </summary>
        public static class CONTACTS
        {
            public const string cPRESENCE_ONLINE = "Online";
            public const string cPRESENCE_OOF = "OOF";
            public const string cPRESENCE_BUSY = "Busy";
            public const string cPRESENCE_OUT = "Out";
        }
    }
}
