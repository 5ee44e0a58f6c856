namespace RaldaNo
{
    /// <summary>
    /// Video codec choice; Auto is the zero default.
    /// </summary>
    public enum EVideoCodec
    {
        Auto,
        H264,
        VP8,
        // Other spellings used by callers
        h264 = H264
    }
}
