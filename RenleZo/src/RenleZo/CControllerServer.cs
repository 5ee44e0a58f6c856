namespace RenleZo
{
    /// <summary>
    /// Parameter names of the controller server that the admin controller writes.
    /// </summary>
    internal static class CControllerServer
    {
        /// <summary>
        /// Per domain: which characters an extension may hold, ending in "-[s|PROTOCOL]" once a
        /// PBX link is saved (see SetProtocolParameter).
        /// </summary>
        public const string EXT_ALPHANUMERIC = "EXT_ALPHANUMERIC";
    }
}
