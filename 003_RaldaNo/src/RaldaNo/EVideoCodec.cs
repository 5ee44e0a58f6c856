namespace RaldaNo
{
    /// <summary>
    /// Video codec choice; Auto is the zero default.
    /// </summary>
    public enum EVideoCodec
    {
        Auto,
        H264,
        VP8
    }
}
