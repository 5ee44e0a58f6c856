namespace TWS_AdminWebSvc
{
    /// <summary>
    /// Names of the files in the config folder that TWS_GetAdminMenu and TWS_GetVersion hand back
    /// as text.
    /// </summary>
    internal static class Parameter
    {
        public const string CSTAFFAdminMenu = "AdminMenu.json";
        public const string CSTAFFVersion = "Version.txt";
    }
}
