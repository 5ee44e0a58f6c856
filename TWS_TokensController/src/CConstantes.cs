namespace TWS_TokensController
{
    /// <summary>
    /// Constants of the tokens controller.
    /// </summary>
    public static class CConstantes
    {
        /// <summary>
        /// Key with which the sign-in passwords (the one sent and UserInfos.Password) are uncrypted.
        /// Null keeps CCryptingManager's default key, the one the other server parts crypt and uncrypt stored passwords with (CHelps.Uncrypt(x, null)).
        /// </summary>
        public const string Key = null;
    }
}
