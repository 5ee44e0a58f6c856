using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Reflection;
using TWS_Logger;

namespace TWS_Caller_V5
{
    /// <summary>
    /// Finds the plug-ins of the client: every T exported through MEF ([Export(typeof(ILoader))])
    /// by this program (LoginLoader) or by an assembly in the program's folder.
    /// </summary>
    public class AppLoader<T>
    {
        [ImportMany]
        public IEnumerable<T> Apps { get; set; }

        public AppLoader()
        {
            string folder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            AggregateCatalog catalog = new AggregateCatalog();
            catalog.Catalogs.Add(new AssemblyCatalog(Assembly.GetExecutingAssembly()));
            catalog.Catalogs.Add(new DirectoryCatalog(folder, "*.dll"));
            CompositionContainer container = new CompositionContainer(catalog);
            container.ComposeParts(this);
            CLogger.Info($"AppLoader - {string.Join(", ", Apps)} from {folder}");
        }
    }
}
