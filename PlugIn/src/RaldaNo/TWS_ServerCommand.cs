using System.Security.Cryptography;

namespace RaldaNo
{
    /// <summary>
    /// Command pour le moteur
    /// </summary>
    public enum TWS_ServerCommand
    {
        /// <summary>
        /// Start le moteur voip
        /// </summary>
        VoStart,

        /// <summary>
        /// Stop le moteur voip
        /// </summary>
        VoStop
    }
}
