/*
 * Voice mail types: normal is 0, simple 1 and norecord 2.
 */
namespace RaldaNo
{
    public enum EVoiceMailType
    {
        normal,
        simple,
        norecord
    }
}
