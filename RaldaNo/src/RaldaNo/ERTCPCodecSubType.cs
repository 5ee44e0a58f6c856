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
        // Other spellings used by callers
        unknown = NONE,
        G711a = A,
        G711m = Mu,
    }
}
