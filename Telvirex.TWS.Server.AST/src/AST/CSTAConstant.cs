namespace Telvirex.TWS.Server.AST
{
    /// <summary>
    /// CSTA names the device code uses: the forwarding types of
    /// ECMA-269/323, as their XML text.
    /// </summary>
    public static class CSTAConstant
    {
        public static class CSTAForwardingType
        {
            public const string UNCONDITIONAL = "forwardImmediate";
            public const string BUSY = "forwardBusy";
            public const string NO_ANSWER = "forwardNoAns";
        }
    }
}
