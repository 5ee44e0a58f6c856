using System;
using System.IO;
using System.Windows;
using CefSharp.Wpf;

namespace CefSharp.MinimalExample.Wpf
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            var settings = new CefSettings();

            // The browser cache lives under the user's local application data, so it is kept
            // between runs.
            settings.CachePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CefSharp\\Cache");

            settings.CefCommandLineArgs.Add("enable-media-stream", "1");                   //Enable WebRTC               
            settings.CefCommandLineArgs.Add("ppapi-flash-path", "pepflashplayer.dll");      //Load a specific pepflashplayer.dll
            settings.CefCommandLineArgs.Add("ppapi-flash-version", "29.0.0.171");           //version=29.0.0.171            
            settings.CefCommandLineArgs.Add("disable-plugins-discovery", "1");              //Don't use any plugins other than the one specified above
            // Cef.Initialize must run before any browser is created, which is why it sits in the
            // App constructor ahead of loading the main window.
            Cef.Initialize(settings, performDependencyCheck: false, browserProcessHandler: null);
        }
    }
}
