namespace Telvirex.TWS.Server.TWS_EventServer.Helpers
{
    /// <summary>
    /// Texts of the SIP call supervision filter (log lines, its task queue name and one parameter
    /// name), each after its name.
    /// </summary>
    internal static class strings
    {
        internal const string ProcessingQueue = "SIP Supervision Event Tasks";
        internal const string EnqueueSupEvt = "Enqueue supervision event: ";
        internal const string IgnoreOtherDuplicateCallState = "Ignore other duplicate call state: ";
        internal const string EnqueueSupEvtProc = "Supervision event processed for ";
        internal const string EnqueueSupEvtProcTime = " in ";
        internal const string EnqueueSupEvtProcTimeEnd = " ms";
        internal const string InvokeSIPCalSupEvent = "Invoke SIP call supervision event: ";
        internal const string SIPCalSupEvent = "SIP call supervision event: ";
        internal const string CheckConnNumberOfuser = "Checked the number of connections of user ";
        internal const string ParamCheckIncomingCallTimeout = "parameters.call.sip.supervision.events.timeout.ms";
        internal const string StrhashCode = "|";
    }

    /// <summary>
    /// Prefix of the channel names that come before a public user number (the SIP URI scheme of
    /// the PJSIP connector's caller numbers).
    /// </summary>
    internal static class Identifiers
    {
        internal const string channelPrefix = "sip:";
    }

    /// <summary>
    /// Application names passed to the toolkit web service (its szApp argument).
    /// </summary>
    internal static class EComponent
    {
        internal const string callService = "callService";
    }
}
