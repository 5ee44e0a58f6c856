namespace RaldaNo
{
    /// <summary>
    /// Constants that callers name as RaldaNo.RaldaNo.
    /// </summary>
    public static class RaldaNo
    {
        /// <summary>
        /// Device number that lets a user call from any device; no phone number can equal it.
        /// </summary>
        public const string MagicString = "*ALL";
    }
}
