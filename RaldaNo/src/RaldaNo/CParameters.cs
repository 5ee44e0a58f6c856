namespace RaldaNo
{
    /// <summary>
    /// Names of server parameters (keys of IParametersController): each is its constant's name,
    /// except EsearchAlreadyIndexed, which is the key 029's CService reads and writes for the same
    /// flag ("ESearchIndexed").
    /// Not to be confused with ZenvoTec.CParameters (005, the client's parameters) nor with 036's
    /// Telvirex.TWS.Server.TWS_EventServer.Helpers.CParameters.
    /// </summary>
    public static class CParameters
    {
        public const string TWS_CLEAN_CHAT_TIME = "TWS_CLEAN_CHAT_TIME";
        public const string TWS_CLEAN_CHAT_DAYS = "TWS_CLEAN_CHAT_DAYS";
        public const string TWS_CLEAN_CHAT_TO_KEEP = "TWS_CLEAN_CHAT_TO_KEEP";

        public const string _PeopleMaxResult = "_PeopleMaxResult";
        public const string _PeopleExactSearch = "_PeopleExactSearch";

        /// <summary>
        /// Install-level flags the service manager stores once a step is done.
        /// </summary>
        public static class EParametersTable
        {
            public const string WebRTCAlreadyAssociated = "WebRTCAlreadyAssociated";
            public const string EsearchAlreadyIndexed = "ESearchIndexed";
        }
    }
}
