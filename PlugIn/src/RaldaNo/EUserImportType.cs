using System.Linq;
using System.Security.Cryptography;

namespace RaldaNo
{
    #region EUserImportType
    /// <summary>
    /// Defines a import type from [import server]
    /// </summary>
    public enum EUserImportType
    {
        /// <summary>
        /// Values are implicit, LDAP is 0. Inserting or reordering members shifts every later
        /// number stored or compared numerically.
        /// </summary>
        LDAP,
        NEXSPAN,
        ASCOTEL,
        ERICSSON,
        A5000_INT,
        AD,
        CISCO,
        MDE,
        UC500,
        MXONECMG,
        ODBC,
        MXONEMP,
        A800
    }
    #endregion
}
