namespace RaldaNo
{
    /// <summary>
    /// Constants of the connectors and presence readers.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Status of the calendar presence that stands for "no appointment now" (only compared with
        /// itself).
        /// </summary>
        public const string PRODID_DEFAULT = "DEFAULT";

        /// <summary>
        /// Media played through Asterisk ARI, in ARI's "sound:" form like the connector's other
        /// prompts.
        /// </summary>
        public static class ARIPlaybackFiles
        {
            public const string THEYARECALLING = "sound:theyarecalling";
        }

        /// <summary>
        /// Asterisk channel variables set for the call records.
        /// </summary>
        public static class CDRVARIABLES
        {
            public const string MESSAGE_URL = "MESSAGE_URL";
        }

        /// <summary>
        /// Name of the company the installation creates first.
        /// </summary>
        public static class DefaultCompany
        {
            public const string NAME = "Default";
        }

        /// <summary>
        /// Name of the domain the installation creates first.
        /// </summary>
        public static class DefaultDomain
        {
            public const string NAME = "Default";
        }

        /// <summary>
        /// Names of the cleaning tasks' parameters.
        /// </summary>
        public static class Parameters
        {
            public const string TASK_CALLLOG_TIMER = "TASK_CALLLOG_TIMER";
            public const string TASK_CALLLOG_DAYSTOKEEP = "TASK_CALLLOG_DAYSTOKEEP";
            public const string TASK_CALLLOG_MAXDOCUMENTS = "TASK_CALLLOG_MAXDOCUMENTS";
            public const string TASK_CALLLOG_TOKEEP = "TASK_CALLLOG_TOKEEP";
            public const string TASK_MAILCLEAN_TIMER = "TASK_MAILCLEAN_TIMER";
            public const string TASK_MAIL_DAYSTOKEEP = "TASK_MAIL_DAYSTOKEEP";
            public const string TASK_MAIL_TOKEEP = "TASK_MAIL_TOKEEP";
            public const string TASK_MAIL_DELETEMEDIAFILES = "TASK_MAIL_DELETEMEDIAFILES";
        }

        /// <summary>
        /// Defaults of the cleaning tasks.
        /// </summary>
        public static class Consts
        {
            /// <summary>
            /// Time of day ("HH:mm", like the other tasks' defaults) a cleaning task runs at when its
            /// timer parameter is unset.
            /// </summary>
            public const string DEFAULT_TIMER = "01:00";
        }
    }
}
