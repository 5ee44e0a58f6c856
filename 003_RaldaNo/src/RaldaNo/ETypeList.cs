namespace RaldaNo
{
    /// <summary>
    /// List kinds; NORMAL is the zero default.
    /// </summary>
    public enum ETypeList
    {
        NORMAL,
        ALLCONTACTS,
        RELATIONSCALLS,
        STATS,
        USERS
    }
}
