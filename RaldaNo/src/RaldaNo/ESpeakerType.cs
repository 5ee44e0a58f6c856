namespace RaldaNo
{
    /// <summary>
    /// Speaker role in a call; UNKNOWN is the zero default.
    /// </summary>
    public enum ESpeakerType
    {
        UNKNOWN,
        CALLER,
        ANSWERER,
        REDIRECTER,
        // Other spellings used by callers
        Unknown = UNKNOWN,

        // Used by callers; values follow the existing ones
        Out = 4,
        In = 5,
    }
}
