using System;
using System.Reflection;
using System.Linq;

namespace RaldaNo
{
    /// <summary>
    /// Class describing a service as a token with its given GUID_TOKEN ID
    /// </summary>
    public class CTokenService
    {
        private String token;
        private String name;

        /// <summary>
        /// Get or set the Token specific to the service
        /// </summary>
        public string Token
        {
            get
            {
                return token;
            }
            set
            {
                token = value;
            }
        }

        /// <summary>
        /// Get or set the Name of the given Service/Token
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// A service used in string formatting or concatenation shows its token, not its Name.
        /// </summary>
        public override string ToString()
        {
            return Token;
        }
    }

    /// <summary>
    /// Token Service Class
    /// </summary>
    public class EToken
    {
        private static EToken _instance;
        /// <summary>
        /// VTI Service
        /// </summary>
        public static CTokenService VTI_SVC = new CTokenService() { Token = "4BCBA9C6-0001-ffff-ffff-ffffffffffff", Name = "VTIXMLServices" };

        /// <summary>
        /// CSTA Service
        /// </summary>
        public static CTokenService CSTA_SVC = new CTokenService() { Token = "4BCBA9C6-0002-ffff-ffff-ffffffffffff", Name = "CSTAServices" };

        /// <summary>
        /// Script Service
        /// </summary>
        public static CTokenService SCR_SVC = new CTokenService() { Token = "4BCBA9C6-0003-ffff-ffff-ffffffffffff", Name = "SCRIPTServices" };

        /// <summary>
        /// Media Service
        /// </summary>
        public static CTokenService MSR_SVC = new CTokenService() { Token = "4BCBA9C6-0004-ffff-ffff-ffffffffffff", Name = "MEDIAServices" };

        /// <summary>
        /// Event Service
        /// </summary>
        public static CTokenService EVT_SVC = new CTokenService() { Token = "4BCBA9C6-0005-ffff-ffff-ffffffffffff", Name = "EVENTServices" };

        /// <summary>
        /// Generic Service
        /// </summary>
        public static CTokenService GEN_SVC = new CTokenService() { Token = "4BCBA9C6-0006-ffff-ffff-ffffffffffff", Name = "GENERICServices" };

        /// <summary>
        /// Flash RTP Service
        /// </summary>
        public static CTokenService FLSH_SVC = new CTokenService() { Token = "4BCBA9C6-0007-ffff-ffff-ffffffffffff", Name = "FLASHServices" };

        /// <summary>
        /// ATPC3 Service
        /// </summary>
        public static CTokenService ATPC_SVC = new CTokenService() { Token = "4BCBA9C6-0008-ffff-ffff-ffffffffffff", Name = "ATPC3Services" };

        /// <summary>
        /// Mitai Service token
        /// </summary>
        public static CTokenService MTL_SVC = new CTokenService() { Token = "4BCBA9C6-0009-ffff-ffff-ffffffffffff", Name = "MITAIServices" };

        /// <summary>
        /// Atns Service token
        /// </summary>
        public static CTokenService ATN_SVC = new CTokenService() { Token = "4BCBA9C6-000A-ffff-ffff-ffffffffffff", Name = "ATNSServices" };

        /// <summary>
        /// Telenor Service token
        /// </summary>
        public static CTokenService TLN_SVC = new CTokenService() { Token = "4BCBA9C6-000B-ffff-ffff-ffffffffffff", Name = "TELENORServices" };

        /// <summary>
        /// Web Service token
        /// </summary>
        public static CTokenService WBS_SVC = new CTokenService() { Token = "4BCBA9C6-000C-ffff-ffff-ffffffffffff", Name = "WEBServices Messages" };

        /// <summary>
        /// Pjsip Service token
        /// </summary>
        public static CTokenService PJS_SVC = new CTokenService() { Token = "4BCBA9C6-000D-ffff-ffff-ffffffffffff", Name = "PJSIPServices" };

        /// <summary>
        /// VTI_TOKEN definition
        /// </summary>
        public static String VTI_TOKEN { get { return VTI_SVC.Token; } }

        /// <summary>
        /// CSTA_TOKEN definition
        /// </summary>
        public static String CSTA_TOKEN { get { return CSTA_SVC.Token; }}
        
        /// <summary>
        /// SCR_TOKEN definition
        /// </summary>
        public static String SCR_TOKEN { get { return SCR_SVC.Token; } }

        /// <summary>
        /// MSR_TOKEN definition
        /// </summary>
        public static String MSR_TOKEN { get{ return MSR_SVC.Token; } }

        /// <summary>
        /// EVT_TOKEN definition
        /// </summary>
        public static String EVT_TOKEN { get { return EVT_SVC.Token; } }
        
        /// <summary>
        /// GEN_TOKEN definition
        /// </summary>
        public static String GEN_TOKEN { get { return GEN_SVC.Token; } }

        /// <summary>
        /// FLSH_TOKEN definition
        /// </summary>
        public static String FLSH_TOKEN { get { return FLSH_SVC.Token; } }

        /// <summary>
        /// ATPC_TOKEN definition
        /// </summary>
        public static String ATPC_TOKEN { get { return ATPC_SVC.Token; } }

        /// <summary>
        /// MTL_TOKEN definition
        /// </summary>
        public static String MTL_TOKEN { get { return MTL_SVC.Token; } }

        /// <summary>
        /// ATN_TOKEN definition
        /// </summary>
        public static String ATN_TOKEN { get { return ATN_SVC.Token; } }

        /// <summary>
        /// TLN_TOKEN definition
        /// </summary>
        public static String TLN_TOKEN { get { return TLN_SVC.Token; } }

        /// <summary>
        /// WBS_TOKEN definition
        /// </summary>
        public static String WBS_TOKEN { get { return WBS_SVC.Token; } }

        /// <summary>
        /// PJS_TOKEN definition
        /// </summary>
        public static String PJS_TOKEN { get { return PJS_SVC.Token; } }

        /// <summary>
        /// Created on first read. GetServiceNameByToken only reads static members, so any instance
        /// gives the same answers.
        /// </summary>
        public static EToken Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new EToken();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Maps a token to its service Name by reflection. For example,
        /// "4BCBA9C6-0002-ffff-ffff-ffffffffffff" equals CSTA_TOKEN, so the prefix "CSTA" selects
        /// CSTA_SVC and "CSTAServices" is returned. An id that matches no token is returned
        /// unchanged, and a null id comes back as null.
        /// </summary>
        public string GetServiceNameByToken(string id)
        {
            String name = id;
            // GetProperties returns public static properties as well, which includes Instance;
            // only names ending in "_TOKEN" are used below.
            PropertyInfo[] properties = typeof(EToken).GetProperties();
            foreach (PropertyInfo p in properties)
            {
                // String == is ordinal and case-sensitive, so the id must match the mixed-case
                // token exactly. A copy in all upper or all lower case is returned as is.
                if (p.Name.EndsWith("_TOKEN") && p.GetValue(this).ToString() == id)
                {
                    // Every X_TOKEN property needs a public field whose name starts with X; with
                    // no match FirstOrDefault gives null and this line throws. Field order from
                    // GetFields is not fixed, so each prefix must start only one field name.
                    CTokenService token = typeof(EToken).GetFields().ToList().Where(f => f.Name.StartsWith(p.Name.Replace("_TOKEN", ""))).FirstOrDefault().GetValue(this) as CTokenService;
                    // A field that does not hold a CTokenService yields null here, and the id
                    // itself is returned.
                    name = token != null ? token.Name : id;
                    break;
                }

            }
            return name;
        }
    }
}
