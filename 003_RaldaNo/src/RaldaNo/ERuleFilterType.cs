namespace RaldaNo
{
    /// <summary>
    /// Whether a filter includes or excludes; default is INCLUDE.
    /// </summary>
    public enum ERuleFilterType
    {
        INCLUDE,
        EXCLUDE
    }
}
