namespace RaldaNo
{
    /// <summary>
    /// User kind; USER is the zero default.
    /// </summary>
    public enum EUserType
    {
        USER,
        APPADMIN
    }
}
