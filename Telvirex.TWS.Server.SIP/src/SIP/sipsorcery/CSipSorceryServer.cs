using System.Configuration;
using System.Net;

namespace Telvirex.TWS.Server.SIP.sipsorcery
{
    /// <summary>
    /// Host that the virtual SIP devices give as their contact when they register (where the PBX
    /// sends their calls): appSettings key "SIPServerSORCERY", this machine's host name when unset.
    /// </summary>
    public static class CSipSorceryServer
    {
        public static string SIPServerSORCERY
        {
            get
            {
                string host = ConfigurationManager.AppSettings["SIPServerSORCERY"];
                return string.IsNullOrEmpty(host) ? Dns.GetHostName() : host;
            }
        }
    }
}
