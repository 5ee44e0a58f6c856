namespace RaldaNo
{
    /// <summary>
    /// Derives from CTwsException so one catch of the base handles it too.
    /// </summary>
    public class CAdminAuthenticationException : CTwsException
    {
        public CAdminAuthenticationException(string message)
            : base(message)
        {
        }
    }
}
