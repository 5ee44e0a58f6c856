/*
 * Role type values in decimal: ADMIN is 100000, OFFER 10000, SYSTEM 1000, CONTAINER 10 and NONE 0.
 */
namespace RaldaNo
{
    public enum ERoleType
    {
        NONE = 0x0,
        ADMIN = 0x186a0,
        OFFER = 0x2710,
        SYSTEM = 0x3e8,
        CONTAINER = 10
    }
}
