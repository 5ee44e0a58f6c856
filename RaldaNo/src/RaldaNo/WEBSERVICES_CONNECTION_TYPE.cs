namespace RaldaNo
{
    /// <summary>
    /// Web service transport; HTTP is the zero default.
    /// </summary>
    public enum WEBSERVICES_CONNECTION_TYPE
    {
        HTTP,
        TCP,
        HTTPS,
        // Other spellings used by callers
        TCPIP = TCP
    }
}
