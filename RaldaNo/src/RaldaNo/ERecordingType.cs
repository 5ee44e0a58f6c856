/*
 * Recording types: manual is 0, and so also the default; auto is 1.
 */
namespace RaldaNo
{
    public enum ERecordingType
    {
        manual,
        auto
    }
}
