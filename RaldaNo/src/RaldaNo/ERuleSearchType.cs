/*
 * Three search directions are numbered 0 to 2, and the alias names reuse them: ByNumberTo equals
 * WHOISTRANSFERRED and ByNumberFrom equals WHOTRANSFER.
 */
namespace RaldaNo
{
    public enum ERuleSearchType
    {
        WHOISTRANSFERRED,
        WHOTRANSFER,
        BOTH,
        // Other spellings used by callers
        WhenIsTransfered = WHOISTRANSFERRED,
        WhenTransfers = WHOTRANSFER,
        ByNumberFromTo = BOTH,
        ByNumberFrom = WHOTRANSFER,
        ByNumberTo = WHOISTRANSFERRED,
    }
}
