namespace RaldaNo
{
    /// <summary>
    /// Codec sub-type; NONE is 2, not zero, so default is A.
    /// </summary>
    public enum ERTCPCodecSubType
    {
        A,
        Mu,
        NONE,
    }
}
