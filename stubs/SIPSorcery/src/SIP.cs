// Stand-in for SIPSorcery (namespace SIPSorcery.SIP; not served): the SIP types the connector's
// virtual SIP devices use. No network: SIPTransport keeps what is sent and raises its events.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SIPSorcery.SIP
{
    public enum SIPMethodsEnum { NONE, UNKNOWN, REGISTER, INVITE, BYE, ACK, CANCEL, OPTIONS, INFO, NOTIFY, SUBSCRIBE, PUBLISH, PING, REFER, MESSAGE, PRACK, UPDATE }

    public enum SIPResponseStatusCodesEnum
    {
        None = 0,
        Trying = 100,
        Ringing = 180,
        SessionProgress = 183,
        Ok = 200,
        Accepted = 202,
        MovedTemporarily = 302,
        Unauthorised = 401,
        NotFound = 404,
        MethodNotAllowed = 405,
        RequestTimeout = 408,
        TemporarilyUnavailable = 480,
        BusyHere = 486,
        RequestTerminated = 487,
        InternalServerError = 500,
        Decline = 603
    }

    public class SIPEndPoint
    {
        public string Address;
        public int Port;
        public SIPEndPoint(string address, int port) { Address = address; Port = port; }
        public override string ToString() { return "udp:" + Address + ":" + Port; }
    }

    public class SIPURI
    {
        public string User;
        public string Host;
        public string ParamsAndHeaders;
        public SIPURI(string user, string host, string paramsAndHeaders)
        {
            User = user; Host = host; ParamsAndHeaders = paramsAndHeaders;
        }
        public static SIPURI ParseSIPURI(string uri)
        {
            string s = uri.StartsWith("sip:", StringComparison.OrdinalIgnoreCase) ? uri.Substring(4) : uri;
            int at = s.IndexOf('@');
            return at >= 0 ? new SIPURI(s.Substring(0, at), s.Substring(at + 1), null) : new SIPURI(null, s, null);
        }
        public override string ToString() { return "sip:" + (string.IsNullOrEmpty(User) ? "" : User + "@") + Host + (string.IsNullOrEmpty(ParamsAndHeaders) ? "" : ";" + ParamsAndHeaders); }
    }

    public class SIPFromHeader { public SIPURI FromURI; public string FromTag; }
    public class SIPToHeader { public SIPURI ToURI; public string ToTag; }

    public class SIPHeader
    {
        public SIPFromHeader From;
        public SIPToHeader To;
        public string CallId;
        public int CSeq;
        public string Contact;
    }

    public class SIPRequest
    {
        public SIPMethodsEnum Method;
        public SIPURI URI;
        public SIPHeader Header = new SIPHeader();
        public string Body;
        public SIPRequest(SIPMethodsEnum method, SIPURI uri) { Method = method; URI = uri; }
        public override string ToString() { return Method + " " + URI + " SIP/2.0 Call-ID: " + Header.CallId; }
    }

    public class SIPResponse
    {
        public SIPResponseStatusCodesEnum Status;
        public string ReasonPhrase;
        public SIPHeader Header = new SIPHeader();
        public string Body;

        public static SIPResponse GetResponse(SIPRequest sipRequest, SIPResponseStatusCodesEnum responseCode, string reasonPhrase)
        {
            SIPResponse r = new SIPResponse();
            r.Status = responseCode;
            r.ReasonPhrase = reasonPhrase ?? responseCode.ToString();
            if (sipRequest != null)
            {
                r.Header.CallId = sipRequest.Header.CallId;
                r.Header.CSeq = sipRequest.Header.CSeq;
                r.Header.From = sipRequest.Header.From;
                r.Header.To = sipRequest.Header.To;
            }
            return r;
        }

        public override string ToString() { return "SIP/2.0 " + (int)Status + " " + ReasonPhrase + " Call-ID: " + Header.CallId; }
    }

    public class SIPDialogue
    {
        public string CallId;
        public SIPURI RemoteTarget;
    }

    public delegate Task SIPTransportRequestAsyncDelegate(SIPEndPoint localSIPEndPoint, SIPEndPoint remoteEndPoint, SIPRequest sipRequest);
    public delegate void SIPTransportRequestTraceDelegate(SIPEndPoint localSIPEndPoint, SIPEndPoint remoteEndPoint, SIPRequest sipRequest);
    public delegate void SIPTransportResponseTraceDelegate(SIPEndPoint localSIPEndPoint, SIPEndPoint remoteEndPoint, SIPResponse sipResponse);

    public class SIPTransport
    {
        private readonly SIPEndPoint _local = new SIPEndPoint("127.0.0.1", 5060);
        private readonly SIPEndPoint _remote = new SIPEndPoint("127.0.0.1", 5060);

        public event SIPTransportRequestAsyncDelegate SIPTransportRequestReceived;
        public event SIPTransportRequestTraceDelegate SIPRequestInTraceEvent;
        public event SIPTransportRequestTraceDelegate SIPRequestOutTraceEvent;
        public event SIPTransportResponseTraceDelegate SIPResponseInTraceEvent;
        public event SIPTransportResponseTraceDelegate SIPResponseOutTraceEvent;

        /// <summary>What was sent, in order (requests and responses).</summary>
        public ConcurrentQueue<object> Sent { get; } = new ConcurrentQueue<object>();

        public Task SendResponseAsync(SIPResponse sipResponse)
        {
            Sent.Enqueue(sipResponse);
            SIPResponseOutTraceEvent?.Invoke(_local, _remote, sipResponse);
            return Task.FromResult(0);
        }

        public Task SendRequestAsync(SIPRequest sipRequest)
        {
            Sent.Enqueue(sipRequest);
            SIPRequestOutTraceEvent?.Invoke(_local, _remote, sipRequest);
            return Task.FromResult(0);
        }

        /// <summary>Hands the transport a request as if it had come from the network.</summary>
        public Task Deliver(SIPRequest sipRequest)
        {
            SIPRequestInTraceEvent?.Invoke(_local, _remote, sipRequest);
            return SIPTransportRequestReceived?.Invoke(_local, _remote, sipRequest) ?? Task.FromResult(0);
        }

        public void Shutdown() { }
    }

    public class UASInviteTransaction
    {
        private readonly SIPTransport _transport;
        public SIPRequest TransactionRequest { get; }
        public SIPResponse TransactionFinalResponse { get; private set; }

        public UASInviteTransaction(SIPTransport sipTransport, SIPRequest sipRequest, SIPEndPoint outboundProxy, bool noCDR)
        {
            _transport = sipTransport;
            TransactionRequest = sipRequest;
        }

        public void SendProvisionalResponse(SIPResponse sipResponse) { _transport.SendResponseAsync(sipResponse); }

        public void SendFinalResponse(SIPResponse sipResponse)
        {
            TransactionFinalResponse = sipResponse;
            _transport.SendResponseAsync(sipResponse);
        }
    }
}

namespace SIPSorcery.Net
{
    internal static class NamespaceMarker { }
}
