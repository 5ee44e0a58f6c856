/*
 * Agent presence states, numbered implicitly from AgentBusy at 0 to WorkingAfterCall at 5.
 */
namespace RaldaNo
{
    public enum EPresenceAgent
    {
        AgentBusy,
        LoggedOff,
        LoggedOn,
        NotReady,
        Ready,
        WorkingAfterCall
    }
}
