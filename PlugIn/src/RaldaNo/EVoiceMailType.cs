using System;
using System.Security.Cryptography;

namespace RaldaNo
{
    /// <summary>
    /// Type de messagerie possible
    /// </summary>
    public enum EVoiceMailType
    {
        /// <summary>
        /// Normal
        /// </summary>
        normal,

        /// <summary>
        /// Simple
        /// </summary>
        simple,

        /// <summary>
        /// Norecord
        /// </summary>
        norecord
    }
}
