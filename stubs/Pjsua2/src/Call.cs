// Stand-in for pjsua2's Call (the SWIG binding of the native PJSIP stack, not served here).
// States follow PJSIP's INVITE session: an outgoing call goes CALLING then CONFIRMED (the far end
// answers at once), an incoming one is INCOMING until answer() (1xx: EARLY, 2xx: CONFIRMED,
// other: DISCONNECTED; a confirmed call cannot be answered again); hangup() and a far-end BYE give DISCONNECTED; xfer() is accepted by the far
// end (transfer status 200) and ends this leg. Callbacks run on the calling thread.
using System;

namespace pjsip
{
    public class Call : IDisposable
    {
        private int _id = -1;
        private readonly Account _acc;
        private pjsip_inv_state _state = pjsip_inv_state.PJSIP_INV_STATE_NULL;
        private pjsua_call_media_status _media = pjsua_call_media_status.PJSUA_CALL_MEDIA_NONE;
        private string _remoteUri = "";
        private string _lastRx = "";
        private string _lastTx = "";
        private readonly AudioMedia _audio = new AudioMedia();

        /// <summary>Where the last xfer() sent the call (REFER target).</summary>
        public string TransferTarget { get; private set; }

        public Call(Account acc) : this(acc, -1) { }

        public Call(Account acc, int call_id)
        {
            _acc = acc;
            _id = call_id;
            if (call_id >= 0)
            {
                string invite;
                acc.pendingIncoming.TryRemove(call_id, out invite);
                _lastRx = invite ?? "";
                _remoteUri = remoteFrom(_lastRx);
                _state = pjsip_inv_state.PJSIP_INV_STATE_INCOMING;
                Endpoint.current().calls[call_id] = this;
            }
        }

        public int getId() { return _id; }
        public bool isActive() { return _id >= 0 && _state != pjsip_inv_state.PJSIP_INV_STATE_DISCONNECTED; }

        public CallInfo getInfo()
        {
            if (_id < 0)
                throw new InvalidOperationException("pjsua2: invalid call id");
            CallInfo ci = new CallInfo();
            ci.id = _id;
            ci.accId = _acc.getId();
            ci.state = _state;
            ci.stateText = _state.ToString();
            ci.remoteUri = _remoteUri;
            ci.remoteContact = "<" + _remoteUri + ">";
            ci.media.Add(new CallMediaInfo { index = 0, type = pjmedia_type.PJMEDIA_TYPE_AUDIO, status = _media });
            return ci;
        }

        public void makeCall(string dst_uri, CallOpParam prm)
        {
            Endpoint ep = Endpoint.current();
            _id = ep.newCallId();
            _remoteUri = dst_uri;
            ep.calls[_id] = this;
            _lastTx = "INVITE " + dst_uri + " SIP/2.0";
            setState(pjsip_inv_state.PJSIP_INV_STATE_CALLING);
            // The far end answers.
            _lastRx = "SIP/2.0 200 OK";
            mediaUp();
            setState(pjsip_inv_state.PJSIP_INV_STATE_CONFIRMED);
        }

        public void answer(CallOpParam prm)
        {
            if (!isActive())
                throw new InvalidOperationException("pjsua2: call not active");
            if (_state == pjsip_inv_state.PJSIP_INV_STATE_CONFIRMED)
                throw new InvalidOperationException("pjsua2: INVITE session already answered");
            int code = (int)prm.statusCode;
            _lastTx = "SIP/2.0 " + code;
            if (code < 200)
            {
                setState(pjsip_inv_state.PJSIP_INV_STATE_EARLY);
            }
            else if (code < 300)
            {
                mediaUp();
                _lastRx = "ACK";
                setState(pjsip_inv_state.PJSIP_INV_STATE_CONFIRMED);
            }
            else
            {
                disconnect(null);
            }
        }

        public void hangup(CallOpParam prm)
        {
            if (!isActive())
                throw new InvalidOperationException("pjsua2: call not active");
            _lastTx = "BYE";
            disconnect("SIP/2.0 200 OK");
        }

        public void xfer(string dest, CallOpParam prm)
        {
            if (!isActive())
                throw new InvalidOperationException("pjsua2: call not active");
            TransferTarget = dest;
            _lastTx = "REFER " + dest;
            OnCallTransferStatusParam tp = new OnCallTransferStatusParam();
            tp.statusCode = pjsip_status_code.PJSIP_SC_OK;
            tp.reason = "OK";
            tp.finalNotify = true;
            tp.cont = false;
            // The leg is gone once the far end took the call: no more events for it.
            _state = pjsip_inv_state.PJSIP_INV_STATE_DISCONNECTED;
            _media = pjsua_call_media_status.PJSUA_CALL_MEDIA_NONE;
            onCallTransferStatus(tp);
            Call c;
            Endpoint.current().calls.TryRemove(_id, out c);
        }

        public AudioMedia getAudioMedia(int med_idx)
        {
            if (_media != pjsua_call_media_status.PJSUA_CALL_MEDIA_ACTIVE)
                throw new InvalidOperationException("pjsua2: no active audio media");
            return _audio;
        }

        internal void disconnect(string rx)
        {
            if (rx != null)
                _lastRx = rx;
            _media = pjsua_call_media_status.PJSUA_CALL_MEDIA_NONE;
            setState(pjsip_inv_state.PJSIP_INV_STATE_DISCONNECTED);
            Call c;
            Endpoint.current().calls.TryRemove(_id, out c);
        }

        internal void dropped()
        {
            _state = pjsip_inv_state.PJSIP_INV_STATE_DISCONNECTED;
            _media = pjsua_call_media_status.PJSUA_CALL_MEDIA_NONE;
        }

        private void mediaUp()
        {
            _media = pjsua_call_media_status.PJSUA_CALL_MEDIA_ACTIVE;
            onCallMediaState(new OnCallMediaStateParam());
        }

        private void setState(pjsip_inv_state state)
        {
            _state = state;
            OnCallStateParam prm = new OnCallStateParam();
            prm.e.type = pjsip_event_id_e.PJSIP_EVENT_TSX_STATE;
            prm.e.body.rxMsg.rdata.wholeMsg = _lastRx;
            prm.e.body.txMsg.tdata.wholeMsg = _lastTx;
            onCallState(prm);
        }

        private static string remoteFrom(string invite)
        {
            foreach (string line in invite.Replace("\r\n", "\n").Split('\n'))
            {
                if (line.StartsWith("From:", StringComparison.OrdinalIgnoreCase) || line.StartsWith("f:", StringComparison.OrdinalIgnoreCase))
                {
                    int a = line.IndexOf('<'), b = line.IndexOf('>');
                    return (a >= 0 && b > a) ? line.Substring(a + 1, b - a - 1) : line.Substring(line.IndexOf(':') + 1).Trim();
                }
            }
            return "";
        }

        public virtual void onCallState(OnCallStateParam prm) { }
        public virtual void onCallMediaState(OnCallMediaStateParam prm) { }
        public virtual void onCallRxOffer(OnCallRxOfferParam prm) { }
        public virtual void onCallTransferStatus(OnCallTransferStatusParam prm) { }
        public virtual void onDtmfDigit(OnDtmfDigitParam prm) { }

        public void Dispose() { }
    }
}
