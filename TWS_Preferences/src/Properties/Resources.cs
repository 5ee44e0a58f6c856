namespace TWS_Preferences.Properties
{
    /// <summary>
    /// The resources that the code names: the tray icon, embedded in the assembly.
    /// </summary>
    internal class Resources
    {
        /// <summary>The icon of the tray (system notification area).</summary>
        internal static global::System.Drawing.Icon WelvoniaTWS
        {
            get { return new global::System.Drawing.Icon(typeof(Resources).Assembly.GetManifestResourceStream("TWS_Preferences.WelvoniaTWS.ico")); }
        }
    }
}
