/*
 * Three connection types with default values: HTTP 0, TCP 1, HTTPS 2.
 */
using System.Security.Cryptography;

namespace RaldaNo
{
    public enum WEBSERVICES_CONNECTION_TYPE
    {
        HTTP,
        TCP,
        HTTPS
    }
}
