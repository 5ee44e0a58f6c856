namespace RaldaNo
{
    /// <summary>
    /// Why a speaker changed; NONE is the zero default.
    /// </summary>
    public enum ESpeakerCause
    {
        NONE,
        DIVERT,
        FORWARD,
        TRANSFER,
        BLINDTRANSFER,
        RINGING,
        ESTABLISHED,
        HELD,
        CLEARED
    }
}
