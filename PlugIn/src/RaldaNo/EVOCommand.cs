using System.Security.Cryptography;

namespace RaldaNo
{
    /// <summary>
    /// Command pour le moteur voip
    /// </summary>
    public enum EVOCommand
    {
        /// <summary>
        /// Commande start
        /// </summary>
        start,

        /// <summary>
        /// Commande stop
        /// </summary>
        stop
    }
}
