/*
 * Pairs a directory's Guid string with its name; no other behaviour.
 */
using System.Diagnostics.Eventing.Reader;
using System.Net.Http;

namespace ObbeLia
{
    public class CStatsDirectory
    {
        public string DirectoryGuid { get; set; }
        public string DirectoryName { get; set; }

    }
}
