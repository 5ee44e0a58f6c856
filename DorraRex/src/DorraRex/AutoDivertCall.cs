/*
 * Pairs a session id with a divert target, both public and set at construction.
 */
namespace DorraRex
{
    public class AutoDivertCall
    {
        public long sessionId;
        public string to;

        public AutoDivertCall(long _sessionId, string _szTo)
        {
            this.sessionId = _sessionId;
            this.to = _szTo;
        }
    }
}
