namespace ZenvoTec.Enums
{
    /// <summary>
    /// What a list refresh does (CDocuments, CMainContacts, CPrattleViewModel): load the whole
    /// list again, refresh it, add the next page; and the loading state shown meanwhile.
    /// </summary>
    public enum ELoadingAction
    {
        None,
        LoadFull,
        Refresh,
        AddMoreDocuments,
        Refreshing,
        Empty,
        // The chat's loading states (011): none; no message; loading a page of older messages
        // (from the top) or of newer ones (from the bottom).
        none = None,
        noAction = Empty,
        NoData = Empty,
        fromUp,
        fromDown,
        Loading = fromUp
    }
}
