/*
 * Recording states in declaration order, INIT through COMPLETED, numbered 0 to 3.
 */
namespace ZenvoTec.Enums
{
    public enum EStateRecord
    {
        INIT,
        WAITING,
        RECORDING,
        COMPLETED,
    }
}
