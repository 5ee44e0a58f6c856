using System.Security.Cryptography;

namespace RaldaNo
{
    #region EUserImportSynchroType
    /// <summary>
    /// Defines synchro type
    /// </summary>
    public enum EUserImportSynchroType
    {
        /// <summary>
        /// Only insertions are allowed
        /// </summary>
        SYNCHRO_FULL,
        /// <summary>
        /// Only inserts and updates are allowed
        /// </summary>
        SYNCHRO_IU_DISABLE,
        /// <summary>
        /// Only inserts and updates are allowed
        /// </summary>
        SYNCHRO_INSERT_UPDATE,
        /// <summary>
        /// Only udpates are allowed
        /// </summary>
        SYNCHRO_UPDATE
    }
    #endregion
}
