// Stand-in for SIPSorcery (namespace SIPSorcery.SIP; not served): the SIP types the connector's
// virtual SIP devices use, and a SIP transport over UDP on 127.0.0.1. As in SIPSorcery, a CANCEL
// whose top Via branch matches an INVITE server transaction that has no final response yet is
// taken by the transport: the transaction answers the INVITE 487 and raises its cancel event,
// the CANCEL gets 200 OK; any other CANCEL is passed on as a request.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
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
            int semi = s.IndexOf(';');
            string parameters = semi >= 0 ? s.Substring(semi + 1) : null;
            s = semi >= 0 ? s.Substring(0, semi) : s;
            int at = s.IndexOf('@');
            return at >= 0 ? new SIPURI(s.Substring(0, at), s.Substring(at + 1), parameters) : new SIPURI(null, s, parameters);
        }
        public override string ToString() { return "sip:" + (string.IsNullOrEmpty(User) ? "" : User + "@") + Host + (string.IsNullOrEmpty(ParamsAndHeaders) ? "" : ";" + ParamsAndHeaders); }
    }

    public class SIPFromHeader
    {
        public SIPURI FromURI; public string FromTag;
        public override string ToString() { return "<" + FromURI + ">" + (FromTag == null ? "" : ";tag=" + FromTag); }
    }

    public class SIPToHeader
    {
        public SIPURI ToURI; public string ToTag;
        public override string ToString() { return "<" + ToURI + ">" + (ToTag == null ? "" : ";tag=" + ToTag); }
    }

    public class SIPHeader
    {
        public List<string> Vias = new List<string>();
        public SIPFromHeader From;
        public SIPToHeader To;
        public string CallId;
        public int CSeq;
        public SIPMethodsEnum CSeqMethod;
        public string Contact;

        /// <summary>The header lines of a message, Content-Length last.</summary>
        internal string ToString(string body)
        {
            StringBuilder sb = new StringBuilder();
            Vias.ForEach(v => sb.Append("Via: ").Append(v).Append("\r\n"));
            sb.Append("From: ").Append(From).Append("\r\nTo: ").Append(To).Append("\r\nCall-ID: ").Append(CallId)
              .Append("\r\nCSeq: ").Append(CSeq).Append(' ').Append(CSeqMethod).Append("\r\n");
            if (Contact != null)
                sb.Append("Contact: ").Append(Contact).Append("\r\n");
            return sb.Append("Max-Forwards: 70\r\nContent-Length: ").Append(Encoding.UTF8.GetByteCount(body ?? "")).Append("\r\n\r\n").Append(body).ToString();
        }

        /// <summary>Reads the header lines the connector uses (long or compact names); others are skipped.</summary>
        internal static SIPHeader Parse(string[] lines)
        {
            SIPHeader h = new SIPHeader();
            foreach (string line in lines.Skip(1))
            {
                int colon = line.IndexOf(':');
                if (colon <= 0)
                    continue;
                string value = line.Substring(colon + 1).Trim();
                switch (line.Substring(0, colon).Trim().ToLowerInvariant())
                {
                    case "via": case "v": h.Vias.Add(value); break;
                    case "from": case "f": h.From = new SIPFromHeader { FromURI = NameAddr(value), FromTag = Tag(value) }; break;
                    case "to": case "t": h.To = new SIPToHeader { ToURI = NameAddr(value), ToTag = Tag(value) }; break;
                    case "call-id": case "i": h.CallId = value; break;
                    case "contact": case "m": h.Contact = value; break;
                    case "cseq":
                        string[] cseq = value.Split(' ');
                        h.CSeq = int.Parse(cseq[0]);
                        h.CSeqMethod = Method(cseq.Last());
                        break;
                }
            }
            return h;
        }

        private static SIPURI NameAddr(string value)
        {
            int lt = value.IndexOf('<');
            return SIPURI.ParseSIPURI(lt >= 0 ? value.Substring(lt + 1, value.IndexOf('>') - lt - 1) : value);
        }

        private static string Tag(string value)
        {
            int tag = value.IndexOf(";tag=", value.IndexOf('>') + 1, StringComparison.OrdinalIgnoreCase);
            return tag < 0 ? null : value.Substring(tag + 5).Split(';')[0];
        }

        internal static SIPMethodsEnum Method(string name)
        {
            SIPMethodsEnum method;
            return Enum.TryParse(name, true, out method) ? method : SIPMethodsEnum.UNKNOWN;
        }
    }

    public class SIPRequest
    {
        public SIPMethodsEnum Method;
        public SIPURI URI;
        public SIPHeader Header = new SIPHeader();
        public string Body;
        public SIPEndPoint RemoteSIPEndPoint;
        public SIPRequest(SIPMethodsEnum method, SIPURI uri) { Method = method; URI = uri; Header.CSeqMethod = method; }
        public override string ToString() { return Method + " " + URI + " SIP/2.0\r\n" + Header.ToString(Body); }
    }

    public class SIPResponse
    {
        public SIPResponseStatusCodesEnum Status;
        public string ReasonPhrase;
        public SIPHeader Header = new SIPHeader();
        public string Body;
        public SIPEndPoint RemoteSIPEndPoint;

        /// <summary>The response to a request, sent back where the request came from; a final answer gets a To tag.</summary>
        public static SIPResponse GetResponse(SIPRequest sipRequest, SIPResponseStatusCodesEnum responseCode, string reasonPhrase)
        {
            SIPResponse r = new SIPResponse();
            r.Status = responseCode;
            r.ReasonPhrase = reasonPhrase ?? responseCode.ToString();
            if (sipRequest != null)
            {
                r.RemoteSIPEndPoint = sipRequest.RemoteSIPEndPoint;
                r.Header.Vias = sipRequest.Header.Vias;
                r.Header.CallId = sipRequest.Header.CallId;
                r.Header.CSeq = sipRequest.Header.CSeq;
                r.Header.CSeqMethod = sipRequest.Header.CSeqMethod;
                r.Header.From = sipRequest.Header.From;
                r.Header.To = sipRequest.Header.To == null ? null : new SIPToHeader { ToURI = sipRequest.Header.To.ToURI,
                    ToTag = sipRequest.Header.To.ToTag ?? (responseCode > SIPResponseStatusCodesEnum.Trying ? Guid.NewGuid().ToString("N").Substring(0, 10) : null) };
            }
            return r;
        }

        public override string ToString() { return "SIP/2.0 " + (int)Status + " " + ReasonPhrase + "\r\n" + Header.ToString(Body); }
    }

    public class SIPDialogue
    {
        public string CallId;
        public SIPURI RemoteTarget;
    }

    public delegate Task SIPTransportRequestAsyncDelegate(SIPEndPoint localSIPEndPoint, SIPEndPoint remoteEndPoint, SIPRequest sipRequest);
    public delegate Task SIPTransportResponseAsyncDelegate(SIPEndPoint localSIPEndPoint, SIPEndPoint remoteEndPoint, SIPResponse sipResponse);
    public delegate void SIPTransportRequestTraceDelegate(SIPEndPoint localSIPEndPoint, SIPEndPoint remoteEndPoint, SIPRequest sipRequest);
    public delegate void SIPTransportResponseTraceDelegate(SIPEndPoint localSIPEndPoint, SIPEndPoint remoteEndPoint, SIPResponse sipResponse);

    /// <summary>
    /// SIP over UDP. With no channel added, the first send opens one on 127.0.0.1 (a free port), as
    /// SIPSorcery creates a missing channel; what arrives on it is read there. Requests go to the
    /// host:port of their URI (IP address only, 5060 by default), responses back to where their
    /// request came from.
    /// </summary>
    public class SIPTransport
    {
        private UdpClient _channel;
        private SIPEndPoint _local;
        private readonly Dictionary<string, UASInviteTransaction> _inviteTransactions = new Dictionary<string, UASInviteTransaction>();

        public event SIPTransportRequestAsyncDelegate SIPTransportRequestReceived;
        public event SIPTransportResponseAsyncDelegate SIPTransportResponseReceived;
        public event SIPTransportRequestTraceDelegate SIPRequestInTraceEvent;
        public event SIPTransportRequestTraceDelegate SIPRequestOutTraceEvent;
        public event SIPTransportResponseTraceDelegate SIPResponseInTraceEvent;
        public event SIPTransportResponseTraceDelegate SIPResponseOutTraceEvent;

        public Task SendResponseAsync(SIPResponse sipResponse)
        {
            SIPResponseOutTraceEvent?.Invoke(Channel(), sipResponse.RemoteSIPEndPoint, sipResponse);
            return Send(sipResponse.RemoteSIPEndPoint, sipResponse.ToString());
        }

        public Task SendRequestAsync(SIPRequest sipRequest)
        {
            string[] hostPort = sipRequest.URI.Host.Split(':');
            SIPEndPoint remote = new SIPEndPoint(hostPort[0], hostPort.Length > 1 ? int.Parse(hostPort[1]) : 5060);
            sipRequest.Header.Vias.Insert(0, "SIP/2.0/UDP " + Channel().Address + ":" + _local.Port + ";rport;branch=z9hG4bK" + Guid.NewGuid().ToString("N"));
            SIPRequestOutTraceEvent?.Invoke(_local, remote, sipRequest);
            return Send(remote, sipRequest.ToString());
        }

        private Task Send(SIPEndPoint remote, string text)
        {
            IPAddress address;
            if (remote == null || !IPAddress.TryParse(remote.Address, out address))
                return Task.FromResult(0);
            byte[] data = Encoding.UTF8.GetBytes(text);
            Channel();
            return _channel.SendAsync(data, data.Length, new IPEndPoint(address, remote.Port));
        }

        private SIPEndPoint Channel()
        {
            lock (this)
            {
                if (_channel == null)
                {
                    _channel = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
                    _local = new SIPEndPoint("127.0.0.1", ((IPEndPoint)_channel.Client.LocalEndPoint).Port);
                    new Thread(Receive) { IsBackground = true, Name = "siptrans-recv" }.Start();
                }
                return _local;
            }
        }

        private void Receive()
        {
            IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
            byte[] data;
            while ((data = Receive(ref from)) != null)
            {
                try
                {
                    string text = Encoding.UTF8.GetString(data);
                    int end = text.IndexOf("\r\n\r\n");
                    string[] lines = (end < 0 ? text : text.Substring(0, end)).Split(new[] { "\r\n" }, StringSplitOptions.None);
                    string body = end < 0 ? null : text.Substring(end + 4);
                    string[] first = lines[0].Split(new[] { ' ' }, 3);
                    SIPEndPoint remote = new SIPEndPoint(from.Address.ToString(), from.Port);
                    if (first[0] == "SIP/2.0")
                    {
                        SIPResponse response = new SIPResponse { Status = (SIPResponseStatusCodesEnum)int.Parse(first[1]), ReasonPhrase = first.Length > 2 ? first[2] : "",
                            Header = SIPHeader.Parse(lines), Body = body, RemoteSIPEndPoint = remote };
                        SIPResponseInTraceEvent?.Invoke(_local, remote, response);
                        SIPTransportResponseReceived?.Invoke(_local, remote, response);
                    }
                    else
                    {
                        SIPRequest request = new SIPRequest(SIPHeader.Method(first[0]), SIPURI.ParseSIPURI(first[1])) { Header = SIPHeader.Parse(lines), Body = body, RemoteSIPEndPoint = remote };
                        SIPRequestInTraceEvent?.Invoke(_local, remote, request);
                        UASInviteTransaction invite = request.Method == SIPMethodsEnum.CANCEL ? GetInviteTransaction(request) : null;
                        if (invite != null)
                        {
                            invite.CancelCall();
                            SIPResponse ok = SIPResponse.GetResponse(request, SIPResponseStatusCodesEnum.Ok, null);
                            if (ok.Header.To != null && invite.LocalTag != null)
                                ok.Header.To.ToTag = invite.LocalTag;
                            SendResponseAsync(ok);
                        }
                        else
                            SIPTransportRequestReceived?.Invoke(_local, remote, request);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private byte[] Receive(ref IPEndPoint from)
        {
            try { return _channel.Receive(ref from); }
            catch (SocketException e) { return e.SocketErrorCode == SocketError.ConnectionReset ? new byte[0] : null; }
            catch (ObjectDisposedException) { return null; }
        }

        public void Shutdown()
        {
            _channel?.Close();
        }

        /// <summary>Keeps an INVITE server transaction until its final response, by its top Via branch.</summary>
        internal void AddTransaction(UASInviteTransaction transaction, bool add)
        {
            string branch = Branch(transaction.TransactionRequest);
            if (branch == null)
                return;
            lock (_inviteTransactions)
            {
                if (add)
                    _inviteTransactions[branch] = transaction;
                else
                    _inviteTransactions.Remove(branch);
            }
        }

        private UASInviteTransaction GetInviteTransaction(SIPRequest request)
        {
            string branch = Branch(request);
            UASInviteTransaction transaction;
            lock (_inviteTransactions)
                return branch != null && _inviteTransactions.TryGetValue(branch, out transaction) ? transaction : null;
        }

        private static string Branch(SIPRequest request)
        {
            string via = request.Header.Vias.FirstOrDefault();
            int branch = via == null ? -1 : via.IndexOf(";branch=", StringComparison.OrdinalIgnoreCase);
            return branch < 0 ? null : via.Substring(branch + 8).Split(';')[0].Trim();
        }
    }

    public class SIPTransaction
    {
        public SIPRequest TransactionRequest { get; protected set; }
        public SIPResponse TransactionFinalResponse { get; protected set; }
    }

    public delegate void SIPTransactionCancelledDelegate(SIPTransaction uasTransaction);

    /// <summary>
    /// The server transaction of an INVITE; the transport keeps it until its final response. Its
    /// responses carry one To tag, the first one sent (LocalTag).
    /// </summary>
    public class UASInviteTransaction : SIPTransaction
    {
        private readonly SIPTransport _transport;

        public string LocalTag { get; private set; }

        public event SIPTransactionCancelledDelegate UASInviteTransactionCancelled;

        public UASInviteTransaction(SIPTransport sipTransport, SIPRequest sipRequest, SIPEndPoint outboundProxy, bool noCDR)
        {
            _transport = sipTransport;
            TransactionRequest = sipRequest;
            _transport.AddTransaction(this, true);
        }

        public void SendProvisionalResponse(SIPResponse sipResponse) { Send(sipResponse); }

        public void SendFinalResponse(SIPResponse sipResponse)
        {
            TransactionFinalResponse = sipResponse;
            _transport.AddTransaction(this, false);
            Send(sipResponse);
        }

        private void Send(SIPResponse sipResponse)
        {
            if (sipResponse.Header.To != null)
                LocalTag = sipResponse.Header.To.ToTag = LocalTag ?? sipResponse.Header.To.ToTag;
            _transport.SendResponseAsync(sipResponse);
        }

        /// <summary>A matching CANCEL: 487 Request Terminated to the INVITE, then the cancel event.</summary>
        public void CancelCall()
        {
            if (TransactionFinalResponse != null)
                return;
            SendFinalResponse(SIPResponse.GetResponse(TransactionRequest, SIPResponseStatusCodesEnum.RequestTerminated, null));
            UASInviteTransactionCancelled?.Invoke(this);
        }
    }
}

namespace SIPSorcery.Net
{
    internal static class NamespaceMarker { }
}
