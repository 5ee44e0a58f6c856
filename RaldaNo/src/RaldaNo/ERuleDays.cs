/*
 * Each day is one bit, from mon at 1 to sun at 64, so mon|fri gives 17.
 */
namespace RaldaNo
{
    public enum ERuleDays
    {
        mon = 0x1,
        tue = 0x2,
        wed = 0x4,
        thur = 0x8,
        fri = 0x10,
        sat = 0x20,
        sun = 0x40
    }
}
