/*
 * Recording directions: DUPLEX is 0, HALFIN 1 and HALFOUT 2, numbered implicitly.
 */
namespace RaldaNo
{
    public enum ERecordingDuplexType
    {
        DUPLEX,
        HALFIN,
        HALFOUT
    }
}
