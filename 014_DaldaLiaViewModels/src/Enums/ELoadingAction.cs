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
        Empty
    }
}
