namespace RaldaNo
{
    /// <summary>
    /// Enum representing different types of authentication methods for admin users.
    /// </summary>
    public enum EAdminAuthType
    {
        /// <summary>
        /// Value 0, so an unset field of this type means DEFAULT.
        /// </summary>
        DEFAULT,
        LDAP
    }
}
