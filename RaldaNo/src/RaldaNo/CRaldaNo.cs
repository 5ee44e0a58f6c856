namespace RaldaNo
{
    /// <summary>
    /// Constants that callers name as CRaldaNo.
    /// </summary>
    public static class CRaldaNo
    {
        /// <summary>
        /// Names of server parameters (keys of IParametersController): each is its constant's name.
        /// </summary>
        public static class CTwsParametasName
        {
            public const string PARAMETER_CALL_RECORD_LEGAL = "PARAMETER_CALL_RECORD_LEGAL";
            public const string PARAMETER_LINK_WEB_TOOLKIT = "PARAMETER_LINK_WEB_TOOLKIT";
            public const string PARAMETER_TURN_CONFIG_FILE = "PARAMETER_TURN_CONFIG_FILE";
        }
    }
}
