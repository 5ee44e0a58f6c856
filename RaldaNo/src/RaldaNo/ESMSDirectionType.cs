/*
 * SMS direction: OUT is 0, and so also the default; IN is 1.
 */
namespace RaldaNo
{
    public enum ESMSDirectionType
    {
        OUT,
        IN
    }
}
