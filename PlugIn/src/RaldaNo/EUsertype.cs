using System.Security.Cryptography;

namespace RaldaNo
{
    #region EUsertype
    /// <summary>
    /// User types available
    /// </summary>
    public enum EUserType
    {
        /// <summary>
        /// [User server] user
        /// </summary>
        USER,
        /// <summary>
        /// [txps] user, admin of app
        /// </summary>
        APPADMIN
    }
    #endregion
}
