namespace RaldaNo
{
    /// <summary>
    /// Values 037's call log writes into the int fields of CCall/CCallHistory. CCall.Success is 0
    /// when the call was not answered and 1 when it was.
    /// </summary>
    public enum ECallTable
    {
        CALLANSWERED = 1,
    }

    /// <summary>
    /// CCallHistory.InternalCall.
    /// </summary>
    public enum ECallInternal
    {
        CALLEXTERNAL = 0,
        CALLINTERNAL = 1,
    }

    /// <summary>
    /// CCallHistory.DirectionCall.
    /// </summary>
    public enum ECallIO
    {
        CALLINPUT = 0,
    }
}
