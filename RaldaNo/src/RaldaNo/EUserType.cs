namespace RaldaNo
{
    /// <summary>
    /// User kind; USER is the zero default.
    /// </summary>
    public enum EUserType
    {
        USER,
        APPADMIN,
        // Other spellings used by callers
        User = USER,
        eRuleUserUser = USER,
        EUNKNOWN = Unknown,

        // Used by callers; values follow the existing ones
        Unknown = 2
    }
}
