/*
 * Priority bounds: ADMINMAX is 0, MODEL 1000, STD 2000 and ADMINMIN 3000.
 */
namespace RaldaNo
{
    public enum ERulePriorityRange
    {
        ADMINMAX,
        MODEL = 1000,
        STD = 2000,
        ADMINMIN = 3000
    }
}
