namespace TWS_Preferences.Properties
{
    /// <summary>
    /// The resources of Resources.resx that the code names (the generated resource class's members).
    /// The .resx is absent: the tray icon is looked up in the assembly's resources as the generated
    /// class does.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("TWS_Preferences.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>The icon of the tray (system notification area).</summary>
        internal static global::System.Drawing.Icon WelvoniaTWS
        {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("WelvoniaTWS", resourceCulture); }
        }
    }
}
