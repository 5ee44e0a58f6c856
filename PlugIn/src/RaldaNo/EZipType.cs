using System.Security.Cryptography;

namespace RaldaNo
{
    /// <summary>
    /// Zip type list
    /// </summary>
    public enum EZipType
    {
        /// <summary>
        /// (Super) ZIP archive
        /// </summary>
        ZIP,
        /// <summary>
        /// GZIP archive (cannot zip multiple files in a fashion like WinZIP would)
        /// </summary>
        GZIP
    }
}
