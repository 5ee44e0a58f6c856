namespace DorsaLix
{
    /// <summary>
    /// Calls a rule applies to: all of them (the zero default), internal or external numbers only,
    /// or the numbers of the rule's NberListFilters.
    /// </summary>
    public enum ECallFilterType
    {
        All,
        Internal,
        External,
        List
    }
}
