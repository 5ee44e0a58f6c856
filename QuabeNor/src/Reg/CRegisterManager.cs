using System.Reflection;
using Microsoft.Win32;
using ZenvoTec.Interfaces;

namespace QuabeNor.Reg
{
    /// <summary>
    /// Launching the client at session start through the user's Run key of the registry.
    /// App of 025 registers it as IRegisterManager; Init and PreferencesViewModel of 014 set and
    /// remove the auto start. The value name is "TWS".
    /// </summary>
    public class CRegisterManager : IRegisterManager
    {
        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private const string ValueName = "TWS";

        public bool CanAutoStart()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RunKey, false))
            {
                return key?.GetValue(ValueName) != null;
            }
        }

        public void SetAutoStart()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RunKey))
            {
                key.SetValue(ValueName, "\"" + Assembly.GetEntryAssembly().Location + "\"");
            }
        }

        public void RemoveAutoStart()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RunKey, true))
            {
                key?.DeleteValue(ValueName, false);
            }
        }
    }
}
