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
        CLEARED,
        // Other spellings used by callers
        Redirected = DIVERT,
        Forwarded = FORWARD,
        Normal = NONE,
        Transferred = TRANSFER,

        // Used by callers; values follow the existing ones
        Conference = 9,
        Joined = 10,
        Queue = 11,
        // Used by 037's call log (Transfer is another spelling of TRANSFER)
        Transfer = TRANSFER,
        Recipient = 12,
        Talker = 13,
    }
}
