namespace ZenvoTec.Enums
{
    /// <summary>
    /// Page of the mobile client (MOBILE_CHANGE_PAGE_BY_ENUM message).
    /// Each member has a value of its own, since names are compared and stored as text.
    /// </summary>
    public enum EMobilePageType
    {
    }
}
