/*
 * Bundles a session id, a divert target and a SIPSorcery dialogue into one record, copied
 * unchanged by the constructor.
 */
using SIPSorcery.SIP;

namespace Telvirex.TWS.Server.SIP.sipsorcery
{
    public class AutoDivertCall
    {
        public string sessionId;
        public string to;
        public SIPDialogue dialogue;
        public AutoDivertCall(string _sessionId, string _szTo, SIPDialogue _dialogue)
        {
            sessionId = _sessionId;
            to = _szTo;
            dialogue = _dialogue;
        }
    }
}
