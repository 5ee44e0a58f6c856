/*
 * SIP transport choice: Auto is 0, TCP 1, UDP 2 and TLS 3.
 */
namespace RaldaNo
{
    public enum ESipTransport
    {
        Auto,
        TCP,
        UDP,
        TLS
    }
}
