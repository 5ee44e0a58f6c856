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
        REDIRECTER
    }
}
