using System;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace RaldaNo
{
    /// <summary>
    /// Folders and identity of the installation. Each folder is an appSettings entry when set
    /// (BasePath, ConfigPath, DataPath, ServicesPath), else a sub-folder of the program's folder,
    /// so it never depends on a Windows drive.
    /// </summary>
    public static class CPathManager
    {
        /// <summary>
        /// Folder of the installation, without a trailing separator: the program's folder.
        /// </summary>
        public static string GetBasePath()
        {
            return fromSetting("BasePath") ?? AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }

        /// <summary>
        /// Folder of the configuration files (DefaultObjects, Extensions, menus).
        /// </summary>
        public static string GetConfigPath()
        {
            return fromSetting("ConfigPath") ?? Path.Combine(GetBasePath(), "Config");
        }

        /// <summary>
        /// Data folder used when the DataPath parameter is not set.
        /// </summary>
        public static string GetDataPath()
        {
            return fromSetting("DataPath") ?? Path.Combine(GetBasePath(), "Data");
        }

        /// <summary>
        /// Folder holding one sub-folder per bundled service.
        /// </summary>
        public static string GetServicesPath()
        {
            return fromSetting("ServicesPath") ?? Path.Combine(GetBasePath(), "Services");
        }

        /// <summary>
        /// Variant of the installation: the Variant setting, TWS when it is unset or unknown.
        /// </summary>
        public static ETwsVariant GetVariant()
        {
            ETwsVariant variant;

            return Enum.TryParse(fromSetting("Variant"), true, out variant) ? variant : ETwsVariant.TWS;
        }

        /// <summary>
        /// Product version of the running program (its informational version, else its version).
        /// </summary>
        public static string GetVersion()
        {
            Assembly assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            var informational = (AssemblyInformationalVersionAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyInformationalVersionAttribute));

            return informational != null ? informational.InformationalVersion : assembly.GetName().Version.ToString();
        }

        private static string fromSetting(string name)
        {
            string value = ConfigurationManager.AppSettings[name];

            return string.IsNullOrWhiteSpace(value) ? null : value;
        }
    }
}
