using System;
using System.Collections.Generic;
using System.Linq;

namespace RaldaNo
{
    /// <summary>
    /// Guids of the TWS applications, and the passage between an application's short name (its
    /// constant's name: "CAL", "RUL"...) and its guid. Rules, parameters and licences name an
    /// application by its short name; authorizations and stored rules by its guid.
    /// </summary>
    public static class CTwsApplicationsGuids
    {
        public const string ALT = "7A5C0A11-0000-4000-8000-000000000001";
        public const string CAL = "7A5C0A11-0000-4000-8000-000000000002";
        public const string CAS = "7A5C0A11-0000-4000-8000-000000000003";
        public const string CNF = "7A5C0A11-0000-4000-8000-000000000004";
        public const string CNV = "7A5C0A11-0000-4000-8000-000000000005";
        public const string EDY = "7A5C0A11-0000-4000-8000-000000000006";
        public const string ITA = "7A5C0A11-0000-4000-8000-000000000007";
        public const string ITB = "7A5C0A11-0000-4000-8000-000000000008";
        public const string JCL = "7A5C0A11-0000-4000-8000-000000000009";
        public const string MAL = "7A5C0A11-0000-4000-8000-00000000000A";
        public const string MOB = "7A5C0A11-0000-4000-8000-00000000000B";
        public const string MSR = "7A5C0A11-0000-4000-8000-00000000000C";
        public const string NMA = "7A5C0A11-0000-4000-8000-00000000000D";
        public const string NVW = "7A5C0A11-0000-4000-8000-00000000000E";
        public const string OMK = "7A5C0A11-0000-4000-8000-00000000000F";
        public const string PHP = "7A5C0A11-0000-4000-8000-000000000010";
        public const string POR = "7A5C0A11-0000-4000-8000-000000000011";
        public const string RCC = "7A5C0A11-0000-4000-8000-000000000012";
        public const string REC = "7A5C0A11-0000-4000-8000-000000000013";
        public const string RUL = "7A5C0A11-0000-4000-8000-000000000014";
        public const string SLF = "7A5C0A11-0000-4000-8000-000000000015";
        public const string SMT = "7A5C0A11-0000-4000-8000-000000000016";
        public const string SOFRA = "7A5C0A11-0000-4000-8000-000000000017";
        public const string SRV = "7A5C0A11-0000-4000-8000-000000000018";
        public const string STA = "7A5C0A11-0000-4000-8000-000000000019";
        public const string STE = "7A5C0A11-0000-4000-8000-00000000001A";
        public const string TLK = "7A5C0A11-0000-4000-8000-00000000001B";
        public const string VIP = "7A5C0A11-0000-4000-8000-00000000001C";
        public const string VIS = "7A5C0A11-0000-4000-8000-00000000001D";

        /// <summary>
        /// Short name to guid, read once from the constants above.
        /// </summary>
        private static readonly Dictionary<string, string> _guidsByShortName = typeof(CTwsApplicationsGuids)
            .GetFields()
            .Where(f => f.IsLiteral)
            .ToDictionary(f => f.Name, f => (string)f.GetRawConstantValue());

        /// <summary>
        /// Guid of the application with this short name (exact case, as the constants are named),
        /// or null when no application has it.
        /// </summary>
        public static string Get(string shortName)
        {
            string guid;

            return shortName != null && _guidsByShortName.TryGetValue(shortName, out guid) ? guid : null;
        }

        /// <summary>
        /// Short name of the application with this guid, whatever the guid's case, or null when
        /// no application has it.
        /// </summary>
        public static string Parse(string guid)
        {
            return _guidsByShortName.FirstOrDefault(p => string.Equals(p.Value, guid, StringComparison.OrdinalIgnoreCase)).Key;
        }
    }
}
