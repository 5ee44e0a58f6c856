namespace ZenvoTec.Enums
{
    /// <summary>
    /// Page of the mobile client (MOBILE_CHANGE_PAGE_BY_ENUM message); no member is named anywhere in the repository.
    /// Not in the repository: the members are the ones its callers name; each has a value of its
    /// own, since names are compared and stored as text.
    /// </summary>
    public enum EMobilePageType
    {
    }
}
