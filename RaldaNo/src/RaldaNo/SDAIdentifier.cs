using System;

namespace RaldaNo
{
    /// <summary>
    /// static Object defining the SDA identifier
    /// </summary>
    public struct SDAIdentifier
    {
        /// <summary>
        /// SDA identifier
        /// </summary>
        public static string SDA = "SDA";
    }
}
