// Stand-in for pjsua2 (the SWIG binding of the native PJSIP stack, not served here): the enums,
// settings and callback parameter types that the SIP connector (020) uses. Values of the enums are
// those of PJSIP.
using System.Collections.Generic;

namespace pjsip
{
    public enum pjsip_status_code
    {
        PJSIP_SC_NULL = 0,
        PJSIP_SC_TRYING = 100,
        PJSIP_SC_RINGING = 180,
        PJSIP_SC_PROGRESS = 183,
        PJSIP_SC_OK = 200,
        PJSIP_SC_ACCEPTED = 202,
        PJSIP_SC_NOT_FOUND = 404,
        PJSIP_SC_REQUEST_TIMEOUT = 408,
        PJSIP_SC_BUSY_HERE = 486,
        PJSIP_SC_REQUEST_TERMINATED = 487,
        PJSIP_SC_DECLINE = 603
    }

    public enum pjsip_inv_state
    {
        PJSIP_INV_STATE_NULL,
        PJSIP_INV_STATE_CALLING,
        PJSIP_INV_STATE_INCOMING,
        PJSIP_INV_STATE_EARLY,
        PJSIP_INV_STATE_CONNECTING,
        PJSIP_INV_STATE_CONFIRMED,
        PJSIP_INV_STATE_DISCONNECTED
    }

    public enum pjsua_call_media_status
    {
        PJSUA_CALL_MEDIA_NONE,
        PJSUA_CALL_MEDIA_ACTIVE,
        PJSUA_CALL_MEDIA_LOCAL_HOLD,
        PJSUA_CALL_MEDIA_REMOTE_HOLD,
        PJSUA_CALL_MEDIA_ERROR
    }

    public enum pjmedia_type
    {
        PJMEDIA_TYPE_NONE,
        PJMEDIA_TYPE_AUDIO,
        PJMEDIA_TYPE_VIDEO,
        PJMEDIA_TYPE_APPLICATION,
        PJMEDIA_TYPE_UNKNOWN
    }

    public enum pjsip_transport_type_e
    {
        PJSIP_TRANSPORT_UNSPECIFIED,
        PJSIP_TRANSPORT_UDP,
        PJSIP_TRANSPORT_TCP,
        PJSIP_TRANSPORT_TLS
    }

    public enum pjsip_event_id_e
    {
        PJSIP_EVENT_UNKNOWN,
        PJSIP_EVENT_TIMER,
        PJSIP_EVENT_TX_MSG,
        PJSIP_EVENT_RX_MSG,
        PJSIP_EVENT_TRANSPORT_ERROR,
        PJSIP_EVENT_TSX_STATE,
        PJSIP_EVENT_USER
    }

    public enum pjsua_dtmf_method
    {
        PJSUA_DTMF_METHOD_RFC2833,
        PJSUA_DTMF_METHOD_SIP_INFO
    }

    public class MediaConfig { public uint clockRate = 16000; }
    public class EpConfig { public MediaConfig medConfig = new MediaConfig(); }
    public class TransportConfig { public uint port; }

    public class SipHeader { public string hName; public string hValue; }
    public class SipHeaderVector : List<SipHeader> { }

    public class AuthCredInfo
    {
        public string scheme, realm, username, data;
        public int dataType;
        public AuthCredInfo() { }
        public AuthCredInfo(string scheme, string realm, string user_name, int data_type, string data)
        {
            this.scheme = scheme; this.realm = realm; this.username = user_name; this.dataType = data_type; this.data = data;
        }
    }
    public class AuthCredInfoVector : List<AuthCredInfo> { }

    public class AccountRegConfig { public string registrarUri; public uint timeoutSec = 300; public SipHeaderVector headers = new SipHeaderVector(); }
    public class AccountSipConfig { public AuthCredInfoVector authCreds = new AuthCredInfoVector(); }
    public class AccountNatConfig { public int sdpNatRewriteUse; }
    public class AccountConfig
    {
        public string idUri;
        public AccountRegConfig regConfig = new AccountRegConfig();
        public AccountSipConfig sipConfig = new AccountSipConfig();
        public AccountNatConfig natConfig = new AccountNatConfig();
    }

    public class SipRxData { public string wholeMsg = ""; public string srcAddress = ""; }
    public class SipTxData { public string wholeMsg = ""; public string dstAddress = ""; }
    public class RxMsgEvent { public SipRxData rdata = new SipRxData(); }
    public class TxMsgEvent { public SipTxData tdata = new SipTxData(); }
    public class SipEventBody { public RxMsgEvent rxMsg = new RxMsgEvent(); public TxMsgEvent txMsg = new TxMsgEvent(); }
    public class SipEvent { public pjsip_event_id_e type; public SipEventBody body = new SipEventBody(); public object pjEvent; }

    public class OnRegStateParam { public int code; public string reason; public int expiration; }
    public class OnIncomingCallParam { public int callId; public SipRxData rdata = new SipRxData(); }
    public class OnIncomingSubscribeParam { public string fromUri; public pjsip_status_code code; }
    public class OnCallStateParam { public SipEvent e = new SipEvent(); }
    public class OnCallMediaStateParam { }
    public class SdpSession { public string wholeSdp = ""; }
    public class OnCallRxOfferParam { public SdpSession offer = new SdpSession(); public pjsip_status_code statusCode; }
    public class OnCallTransferStatusParam { public pjsip_status_code statusCode; public string reason; public bool finalNotify; public bool cont; }
    public class OnDtmfDigitParam { public pjsua_dtmf_method method; public string digit; public uint duration; }

    public class CallOpParam
    {
        public pjsip_status_code statusCode;
        public string reason;
        public CallOpParam() { }
        public CallOpParam(bool useDefaultCallSetting) { }
    }

    public class CallMediaInfo { public uint index; public pjmedia_type type; public pjsua_call_media_status status; }
    public class CallMediaInfoVector : List<CallMediaInfo> { }

    public class CallInfo
    {
        public int id;
        public int accId;
        public string localUri;
        public string remoteUri;
        public string remoteContact;
        public string callIdString;
        public pjsip_inv_state state;
        public string stateText;
        public pjsip_status_code lastStatusCode;
        public CallMediaInfoVector media = new CallMediaInfoVector();
    }
}

// The connector's files also name these namespaces of the binding; nothing of theirs is used.
namespace PJSIP_PJSUA2 { internal static class NamespaceMarker { } }
namespace PJSIP { internal static class NamespaceMarker { } }
