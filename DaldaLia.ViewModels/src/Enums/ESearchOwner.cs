namespace ZenvoTec.Enums
{
    /// <summary>
    /// Who owns a CSearch: its name is the token the search results are sent under
    /// (CMessengerManager.SEARCH_RESULTS / SEARCHING).
    /// </summary>
    public enum ESearchOwner
    {
        ContactsManager,
        ContactsMainWindows,
        ADD,
        RULES_MANAGE,
        RULES_RECORD,
        Rule,
        RuleFilter,
        RuleExcludeFilter
    }
}
