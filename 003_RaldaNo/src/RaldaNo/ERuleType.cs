namespace RaldaNo
{
    /// <summary>
    /// Rule category; STD is the zero default.
    /// </summary>
    public enum ERuleType
    {
        STD,
        MODEL,
        ADMIN
    }
}
