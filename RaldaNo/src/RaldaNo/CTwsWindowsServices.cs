using System.Collections.Generic;
using System.Linq;

namespace RaldaNo
{
    /// <summary>
    /// Windows service names of the TWS programs, as the cleaning service starts, stops and
    /// installs them (ServiceController, sc, nssm) and the admin lists them.
    /// PJSIP is the ServiceName 007 sets ("TWS_PJSIPServices"), Web the TWS_WebServices program
    /// (050), UCC the ServiceName of 047, the host of UCCServices ("TorroVia"), ESearch
    /// "TWS_Search"; Event, Script, Media, Flash, Atns and Telenor are "TWS_" + their EToken
    /// service name, as PJSIP is; the others "TWS_" + the member's name.
    /// </summary>
    public static class CTwsWindowsServices
    {
        /// <summary>
        /// Start of the names of the TWS services.
        /// </summary>
        public const string SearchServiceNamePrefix = "TWS_";

        public const string Database = "TWS_Database";
        public const string DatabaseFS = "TWS_DatabaseFS";
        public const string WebApi = "TWS_WebApi";
        public const string Web = "TWS_WebServices";
        public const string Event = "TWS_EVENTServices";
        public const string Script = "TWS_SCRIPTServices";
        public const string Toolkit = "TWS_Toolkit";
        public const string ESearch = "TWS_Search";
        public const string UCC = "TorroVia";
        public const string WebRTC = "TWS_WebRTC";
        public const string RMTAccess = "TWS_RMTAccess";
        public const string Files = "TWS_Files";
        public const string Router = "TWS_Router";
        public const string Flash = "TWS_FLASHServices";
        public const string Cloud = "TWS_Cloud";
        public const string PJSIP = "TWS_PJSIPServices";
        public const string Media = "TWS_MEDIAServices";
        public const string MediaSIP = "TWS_MediaSIP";
        public const string Conference = "TWS_Conference";
        public const string AppSharing = "TWS_AppSharing";
        public const string Atns = "TWS_ATNSServices";
        public const string Recorder = "TWS_Recorder";
        public const string Telenor = "TWS_TELENORServices";
        public const string Browser = "TWS_Browser";

        /// <summary>
        /// The cleaning / polling service itself (029's TProgram): "TWS_" + its program's name, as
        /// Web is for TWS_WebServices.
        /// </summary>
        public const string GenericServices = "TWS_GenericServices";

        /// <summary>
        /// The Asterisk (ARI) connector (017's host): "TWS_" + the member's name.
        /// </summary>
        public const string Asterisk = "TWS_Asterisk";

        /// <summary>
        /// PBX connectors named by an EToken service (049's VTI connector sets eVTI on its links),
        /// with "TWS_" before the name like PJSIP, and the Asterisk connector. PBX types of no such
        /// connector start nothing.
        /// </summary>
        private static readonly Dictionary<EPbxType, string> _byPbxType = new Dictionary<EPbxType, string>
        {
            { EPbxType.AASTRA_VTIXML, "TWS_" + EToken.VTI_SVC.Name },
            { EPbxType.eVTI, "TWS_" + EToken.VTI_SVC.Name },
            { EPbxType.SIEMENS_CSTAp3, "TWS_" + EToken.CSTA_SVC.Name },
            { EPbxType.ERICSSON_CSTAp3, "TWS_" + EToken.CSTA_SVC.Name },
            { EPbxType.ERICSSON_CSTAp3XML, "TWS_" + EToken.CSTA_SVC.Name },
            { EPbxType.uaCSTA, "TWS_" + EToken.CSTA_SVC.Name },
            { EPbxType.uaCSTAEd3, "TWS_" + EToken.CSTA_SVC.Name },
            { EPbxType.uaCSTAEd4, "TWS_" + EToken.CSTA_SVC.Name },
            { EPbxType.MITEL, "TWS_" + EToken.MTL_SVC.Name },
            { EPbxType.TELENOR, Telenor },
            { EPbxType.ASTERISK, Asterisk },
        };

        /// <summary>
        /// Services of the connectors the given PBX types need, each once.
        /// </summary>
        public static string[] GetByPbxType(params EPbxType[] pbxTypes)
        {
            return (pbxTypes ?? new EPbxType[0]).Where(t => _byPbxType.ContainsKey(t)).Select(t => _byPbxType[t]).Distinct().ToArray();
        }
    }
}
