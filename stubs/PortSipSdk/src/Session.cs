// Stand-in for the PortSIP SDK (not served): the per-call session record that the softphone extends (DorraRex.SessionExt).
namespace PortSIP
{
    public class Session
    {
        private long _sessionId;
        private bool _holdState;

        public Session()
        {
            reset();
        }

        public void reset()
        {
            _sessionId = 0;
            _holdState = false;
        }

        public long getSessionId()
        {
            return _sessionId;
        }

        public void setSessionId(long sessionId)
        {
            _sessionId = sessionId;
        }

        public bool getHoldState()
        {
            return _holdState;
        }

        public void setHoldState(bool state)
        {
            _holdState = state;
        }
    }
}
