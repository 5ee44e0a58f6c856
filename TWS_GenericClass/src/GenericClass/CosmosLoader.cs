using System.Collections.Generic;
using TWS_Logger;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Called by the CGenericEventProvider constructors for each class derived from it ("for
    /// Cosmos"): it keeps the names of the classes loaded and logs the first load of each.
    /// </summary>
    public static class CosmosLoader
    {
        private static readonly HashSet<string> s_loaded = new HashSet<string>();

        public static IEnumerable<string> Loaded { get { lock (s_loaded) return new List<string>(s_loaded); } }

        public static void LoadCosmosClass(string className)
        {
            lock (s_loaded)
            {
                if (s_loaded.Add(className))
                    CLogger.Info("CosmosLoader: {0} loaded", className);
            }
        }
    }
}
