namespace Telvirex.TWS.Server.TWS_GenericServices.Lib
{
    /// <summary>
    /// Names of the parameters (keys of IParametersController) the cleaning jobs read: run times
    /// ("HH:mm", ';' between several), days to keep, restart delays and the autocheck switch.
    /// Each is its constant's name, as in RaldaNo.CParameters.
    /// </summary>
    public static class CConstantsParameters
    {
        public const string CLEAN_CallLog_Time = "CLEAN_CallLog_Time";
        public const string CLEAN_CallLog_RestartTime = "CLEAN_CallLog_RestartTime";
        public const string CLEAN_CallLog_Days = "CLEAN_CallLog_Days";
        public const string CLEAN_CallLog_Files_Days = "CLEAN_CallLog_Files_Days";

        public const string CLEAN_Mail_Time = "CLEAN_Mail_Time";
        public const string CLEAN_Mail_Days = "CLEAN_Mail_Days";
        public const string CLEAN_Mail_RestartTime = "CLEAN_Mail_RestartTime";

        public const string CLEAN_Stats_Time = "CLEAN_Stats_Time";
        public const string CLEAN_Stats_Days = "CLEAN_Stats_Days";

        public const string CLEAN_Presence_Days = "CLEAN_Presence_Days";

        /// <summary>
        /// When on (the default), the service watchdog CCheck_Services runs with the cleaning jobs.
        /// </summary>
        public const string CLEAN_ANY_Run_Autocheck = "CLEAN_ANY_Run_Autocheck";
    }
}
