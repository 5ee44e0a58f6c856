namespace RaldaNo
{
    /// <summary>
    /// Application names used for what applies to every application of a user.
    /// </summary>
    public static class UserProfil
    {
        /// <summary>
        /// The default application, as the contacts controller writes it in its message events.
        /// </summary>
        public const string DEFAULT = "*DEFAULT";
    }
}
