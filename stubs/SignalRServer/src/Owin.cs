// Stand-in for the OWIN self-host of SignalR 2 (Owin, Microsoft.Owin.Hosting and the MapSignalR
// extension of Microsoft.AspNet.SignalR.Core), which is not served: the start that a self-hosted
// program calls. The host is an HttpListener (see Hosting/CHubHost.cs).
using System;
using System.Collections.Generic;
using Microsoft.AspNet.SignalR.Hosting;

namespace Owin
{
    /// <summary>
    /// The application that WebApp.Start builds: here only the paths SignalR is mapped to.
    /// </summary>
    public interface IAppBuilder
    {
        IDictionary<string, object> Properties { get; }
    }

    public static class OwinExtensions
    {
        /// <summary>
        /// Serves the hubs of the loaded assemblies on /signalr.
        /// </summary>
        public static IAppBuilder MapSignalR(this IAppBuilder builder)
        {
            return builder.MapSignalR("/signalr");
        }

        public static IAppBuilder MapSignalR(this IAppBuilder builder, string path)
        {
            ((CAppBuilder)builder).Paths.Add(path);
            return builder;
        }
    }
}

namespace Microsoft.Owin.Hosting
{
    public static class WebApp
    {
        /// <summary>
        /// Builds the application and listens on url (e.g. http://+:9006); disposing the result
        /// stops it.
        /// </summary>
        public static IDisposable Start(string url, Action<global::Owin.IAppBuilder> startup)
        {
            var builder = new CAppBuilder();
            startup(builder);
            var host = new CHubHost(url, builder.Paths);
            host.Start();
            return host;
        }
    }
}

namespace Microsoft.AspNet.SignalR.Hosting
{
    internal class CAppBuilder : global::Owin.IAppBuilder
    {
        public readonly List<string> Paths = new List<string>();

        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();
    }
}
