namespace RaldaNo
{
    /// <summary>
    /// Rule category; STD is the zero default.
    /// </summary>
    public enum ERuleType
    {
        STD,
        MODEL,
        ADMIN,
        // Other spellings used by callers
        User = STD,
        EADMINRULES = ADMIN,
        Rule = STD,
        Can = STD,
        NONE = STD,
        Personal = STD,
        None = STD,
        RuleFilter = ADMIN,
        UserCreated = STD,
        Admin = ADMIN,
        AdminRules = ADMIN,

        // Used by callers; values follow the existing ones
        IS_COMPLETE_DOMAIN = 3,
        DEF = 4,
        ROUT = 5,
        Right = 6,
        System = 7,
        Forwarding = 8,
        INSERVICE = 9,
        IS_COMPLETE_COMPANY = 10,
        Opening = 11,
        RuleForward = 12,
        Special = 13,
    }
}
