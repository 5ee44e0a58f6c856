namespace RaldaNo
{
    /// <summary>
    /// Whether a filter includes or excludes; default is INCLUDE.
    /// </summary>
    public enum ERuleFilterType
    {
        INCLUDE,
        EXCLUDE,
        // Other spellings used by callers
        Inclusion = INCLUDE,
        Exclusion = EXCLUDE,
        Exclude = EXCLUDE,

        // Used by callers; values follow the existing ones
        StrictInclude = 2,
    }
}
