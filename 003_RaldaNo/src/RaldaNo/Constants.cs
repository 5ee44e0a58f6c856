namespace RaldaNo
{
    /// <summary>
    /// Constants of the connectors and presence readers.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Status of the calendar presence that stands for "no appointment now" (stand-in value:
        /// the code shows none; it is only compared with itself).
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
    }
}
