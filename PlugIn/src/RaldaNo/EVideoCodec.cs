using System.Security.Cryptography;

namespace RaldaNo
{
    /// <summary>
    /// Constant for codec video
    /// </summary>
    public enum EVideoCodec
    {
        /// <summary>
        /// Auto is 0, so an unset EVideoCodec field reads as Auto.
        /// </summary>
        Auto,
        H264,
        VP8,
    }
}
