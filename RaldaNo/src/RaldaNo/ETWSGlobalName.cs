namespace RaldaNo
{
    /// <summary>
    /// Global setting names; vmNumber is the zero default.
    /// </summary>
    public enum ETWSGlobalName
    {
        vmNumber,
        outNumber,
        noFwdNbrSoClear,
        allUserLineNumber,

        // Used by callers as text (ToString), so each keeps a value of its own
        Vm = 4,
        ETWSGlobalName_VoiceMailDirectAccessNumber = 5,
        VOICEMAIL = 6,
        Cli = 7,
        VM = 8,
        Clear = 9,
        ETWSGlobalName_MobilityForward = 10,
        NUMERO_6_AGENT = 11,
        OUT = 12,
        SENDER_NUMBER = 13,
        System = 14,
        THIS_CALLER = 15,
        UNAVAILABLE = 16,
        Voicemail = 17,
        eTWS_None = 18,
    }
}
