namespace RaldaNo
{
    /// <summary>
    /// Constants that callers name as RaldaNo.RaldaNo.
    /// </summary>
    public static class RaldaNo
    {
        /// <summary>
        /// Device number that lets a user call from any device. The code shows no value: this one
        /// is a stand-in that no phone number can equal.
        /// </summary>
        public const string MagicString = "*ALL";
    }
}
