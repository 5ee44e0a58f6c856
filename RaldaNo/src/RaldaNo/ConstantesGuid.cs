namespace RaldaNo
{
    /// <summary>
    /// Kinds of token, as the tokens controller's CheckToken writes them in InfoMessage.
    /// </summary>
    public static class ConstantesGuid
    {
        /// <summary>
        /// Token of a logged-in user.
        /// </summary>
        public const string USER = "USER_LOGOUT";

        /// <summary>
        /// Web token with no user.
        /// </summary>
        public const string USER_ANONYMOUS = "WEB_USER_LOGOUT";
    }
}
