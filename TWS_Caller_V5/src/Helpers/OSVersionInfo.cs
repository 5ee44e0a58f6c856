using System;
using Microsoft.Win32;

namespace TWS_Caller_V5.Helpers
{
    /// <summary>
    /// Facts about the operating system written to the log at start.
    /// </summary>
    public static class OSVersionInfo
    {
        private const string CurrentVersionKey = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";

        /// <summary>
        /// Product name of the system ("Windows 10 Pro"), else the platform name.
        /// </summary>
        public static string Name => readCurrentVersion("ProductName") ?? Environment.OSVersion.Platform.ToString();

        /// <summary>
        /// Edition of the system ("Professional"), empty when unknown.
        /// </summary>
        public static string Edition => readCurrentVersion("EditionID") ?? string.Empty;

        public static string ServicePack => Environment.OSVersion.ServicePack;

        public static string VersionString => Environment.OSVersion.Version.ToString();

        /// <summary>
        /// 64 when the processor is 64-bit (a 64-bit system or a 32-bit process seeing a 64-bit
        /// processor), else 32.
        /// </summary>
        public static int ProcessorBits => Environment.Is64BitOperatingSystem || Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432") != null ? 64 : 32;

        public static int OSBits => Environment.Is64BitOperatingSystem ? 64 : 32;

        public static int ProgramBits => Environment.Is64BitProcess ? 64 : 32;

        private static string readCurrentVersion(string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(CurrentVersionKey, false))
            {
                return key?.GetValue(name) as string;
            }
        }
    }
}
