using System.Collections.Generic;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace RaldaNo
{
    #region EUserImportOptions
    /// <summary>
    /// List of options to manipulate in
    /// </summary>
    public enum EUserImportOptions
    {
        /// <summary>
        /// Hour at wich you want to sunchro with this pbx type
        /// </summary>
        HOUR_TO_SYNCHRO,
        /// <summary>
        /// List of groupname with to import user of this pbx type
        /// </summary>
        ADD_IN_GROUP,
        /// <summary>
        /// Culture to specific on the import as target language
        /// </summary>
        CULTURE,
        /// <summary>
        /// Old var
        /// </summary>
        INIT
    }
    #endregion
}
