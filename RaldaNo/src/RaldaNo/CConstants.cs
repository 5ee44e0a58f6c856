namespace RaldaNo
{
    /// <summary>
    /// Constants shared by the server parts.
    /// </summary>
    public static class CConstants
    {
        /// <summary>
        /// Application name for what applies to every application (same as UserProfil.DEFAULT):
        /// callers pass it where an application name goes.
        /// </summary>
        public const string c_defaultDomainGuid = UserProfil.DEFAULT;

        /// <summary>
        /// Removed from a collaboration server's guid to name its folder.
        /// </summary>
        public const string C_GUID_GROUP_PREFIX = "-";

        /// <summary>
        /// Folder of the TWS files under the data folder.
        /// </summary>
        public const string C_TWS_DIRECTORY_NAME = "TWS";

        /// <summary>
        /// Status of a free calendar presence.
        /// </summary>
        public const string C_PRESENCE_STATUS_FREE = "Free";

        /// <summary>
        /// Joins a file name and the kind of its mail copy ("-html", "-text", "-csv").
        /// </summary>
        public const string DASH = "-";

        public const string FILE_EXT_HTML = ".html";
        public const string FILE_EXT_TEXT = ".txt";
        public const string FILE_EXT_CSV = ".csv";

        /// <summary>
        /// Certificate of the event server's TLS endpoint, in the configuration folder, and its
        /// password (none: the configured CSimpleCryptService parameters override both).
        /// </summary>
        public const string CERTIFICATE_FILE_NAME = "TWS_EventServer.pfx";
        public const string CERTIFICATE_PASS_WORD = "";

        /// <summary>
        /// Prefix of the named mutexes that serialize rule state events, followed by an id, and
        /// the log text written when one is released.
        /// </summary>
        public const string m_sMutex = "TWS_RuleState_";
        public const string m_sMutexReleased = "Mutex released: ";
    }
}
