using System;
using System.Security.Cryptography;

namespace RaldaNo
{
    /// <summary>
    /// Type de d'utilisation du serveur XiVO
    /// </summary>
    public enum EUtilisationType
    {
        /// <summary>
        /// Il communique directement avec l'autocom in one
        /// </summary>
        STANDALONE,
        /// <summary>
        /// Il va permetre de fair une replication d'autre xivo
        /// </summary>
        MASTER,
        /// <summary>
        /// Il peut se faire replique au besoin, il peut également travailler indépendemment.
        /// </summary>
        SLAVE

    }
}
