// Stand-in for CefSharp (not served): the engine start (Cef.Initialize) and its settings. No
// browser engine is started; the settings are kept so that the browser control can read them.
using System.Collections.Generic;

namespace CefSharp
{
    /// <summary>Browser-process callbacks; the stand-in calls none.</summary>
    public interface IBrowserProcessHandler
    {
    }

    public static class Cef
    {
        public static bool IsInitialized { get; private set; }

        public static CefSharp.Wpf.CefSettings Settings { get; private set; }

        /// <summary>
        /// Keeps the settings and marks the engine started; a second call returns false, as the
        /// engine can only be started once per process.
        /// </summary>
        public static bool Initialize(CefSharp.Wpf.CefSettings settings, bool performDependencyCheck = true, IBrowserProcessHandler browserProcessHandler = null)
        {
            if (IsInitialized) return false;
            Settings = settings;
            IsInitialized = true;
            return true;
        }
    }
}

namespace CefSharp.Wpf
{
    public class CefSettings
    {
        public string CachePath { get; set; }

        public IDictionary<string, string> CefCommandLineArgs { get; } = new Dictionary<string, string>();
    }
}
