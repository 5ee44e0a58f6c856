namespace RenleZo
{
    /// <summary>
    /// Names of the parameters that hold the local admin account SetLocalAdminUser memorizes:
    /// the names ImpersonationScope reads them back under.
    /// </summary>
    internal static class KParameterNames
    {
        public const string LocalAdminUser = "Username";
        public const string LocalAdminDomain = "Accesses";
        public const string LocalAdminPassword = "Key";
    }
}
