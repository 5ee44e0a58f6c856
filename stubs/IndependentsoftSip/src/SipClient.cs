// Stand-in for the outside Independentsoft SIP library, written from its callers (038 CGenericDevice): a SIP user agent over UDP.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace Independentsoft.Sip
{
    /// <summary>
    /// SIP user agent bound to LocalIPEndPoint (port 0: any free port, read back after Connect),
    /// talking to one server. SendRequest waits for the final response, retransmitting over UDP as
    /// RFC 3261 timer A does; Authentication adds digest credentials (MD5) for a 401/407; incoming
    /// requests and responses are raised as ReceiveRequest / ReceiveResponse.
    /// </summary>
    public class SipClient
    {
        private readonly string m_server;
        private readonly int m_port;
        private readonly ProtocolType m_protocol;
        private readonly string m_username;
        private readonly string m_password;
        private UdpClient m_udp;
        private IPEndPoint m_remote;
        private Thread m_receiver;
        private int m_cseq;
        private readonly string m_fromTag = NewId(8);
        private readonly string m_callId = NewId(16);
        private readonly Dictionary<string, Pending> m_pending = new Dictionary<string, Pending>();

        private class Pending
        {
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            public Response Response;
        }

        public SipClient(string server, int port, ProtocolType protocol, string username, string password)
        {
            m_server = server;
            m_port = port;
            m_protocol = protocol;
            m_username = username;
            m_password = password;
        }

        public IPEndPoint LocalIPEndPoint { get; set; }

        /// <summary>How long SendRequest waits for a final response, in ms.</summary>
        public int Timeout { get; set; } = 32000;

        public event ReceiveRequestEventHandler ReceiveRequest;
        public event ReceiveResponseEventHandler ReceiveResponse;

        public void Connect()
        {
            if (m_protocol != ProtocolType.Udp) throw new NotSupportedException("Only UDP is supported");
            IPAddress address;
            if (!IPAddress.TryParse(m_server, out address))
                address = Dns.GetHostAddresses(m_server).First(a => a.AddressFamily == AddressFamily.InterNetwork);
            m_remote = new IPEndPoint(address, m_port);
            m_udp = new UdpClient(LocalIPEndPoint ?? new IPEndPoint(IPAddress.Any, 0));
            LocalIPEndPoint = (IPEndPoint)m_udp.Client.LocalEndPoint;
            m_receiver = new Thread(ReceiveLoop) { IsBackground = true, Name = "SipClient " + LocalIPEndPoint };
            m_receiver.Start();
        }

        public void Disconnect()
        {
            var udp = m_udp;
            m_udp = null;
            if (udp != null) udp.Close();
        }

        /// <summary>Sends the request (with a new CSeq and branch) and waits for its final response.</summary>
        public RequestResponse SendRequest(Request request)
        {
            request.CallId = request.CallId ?? m_callId;
            request.CSeq = Interlocked.Increment(ref m_cseq);
            if (request.From != null && request.From.Tag == null) request.From.Tag = m_fromTag;
            foreach (var name in new[] { "Via", "Max-Forwards", "From", "To", "Call-ID", "CSeq", "Contact", "Expires" })
                request.Header.Remove(name);
            request.Header.Add(StandardHeader.Via, "SIP/2.0/UDP " + LocalIPEndPoint + ";branch=z9hG4bK" + NewId(12) + ";rport");
            request.Header.Add(StandardHeader.MaxForwards, "70");
            if (request.From != null) request.Header.Add(StandardHeader.From, request.From.ToString());
            if (request.To != null) request.Header.Add(StandardHeader.To, request.To.ToString());
            request.Header.Add(StandardHeader.CallId, request.CallId);
            request.Header.Add(StandardHeader.CSeq, request.CSeq + " " + request.MethodName);
            if (request.Contact != null) request.Header.Add(StandardHeader.Contact, request.Contact.ToString());
            if (request.Expires >= 0) request.Header.Add(StandardHeader.Expires, request.Expires.ToString());

            string key = request.CallId + "/" + request.CSeq;
            var pending = new Pending();
            lock (m_pending) m_pending[key] = pending;
            try
            {
                byte[] data = request.ToBytes();
                int interval = 500, waited = 0;
                while (waited < Timeout)
                {
                    m_udp.Send(data, data.Length, m_remote);
                    int wait = Math.Min(interval, Timeout - waited);
                    if (pending.Done.WaitOne(wait)) break;
                    waited += wait;
                    interval = Math.Min(interval * 2, 4000);
                }
                return new RequestResponse(request, pending.Response);
            }
            finally
            {
                lock (m_pending) m_pending.Remove(key);
            }
        }

        /// <summary>Acknowledges a final response; only INVITE transactions take an ACK (RFC 3261 17.1.1.3).</summary>
        public void Ack(Response response)
        {
            string cseq = response.Header[StandardHeader.CSeq];
            if (cseq == null || !cseq.EndsWith("INVITE", StringComparison.OrdinalIgnoreCase)) return;
            var ack = new Request("ACK") { Uri = "sip:" + m_server, CallId = response.CallId, CSeq = response.CSeq };
            ack.Header.Add(StandardHeader.Via, "SIP/2.0/UDP " + LocalIPEndPoint + ";branch=z9hG4bK" + NewId(12));
            ack.Header.Add(StandardHeader.MaxForwards, "70");
            ack.Header.Add(StandardHeader.From, response.Header[StandardHeader.From]);
            ack.Header.Add(StandardHeader.To, response.Header[StandardHeader.To]);
            ack.Header.Add(StandardHeader.CallId, response.CallId);
            ack.Header.Add(StandardHeader.CSeq, response.CSeq + " ACK");
            Send(ack, m_remote);
        }

        /// <summary>Adds the digest credentials answering the 401 or 407 challenge to the request.</summary>
        public void Authentication(Request request, Response response)
        {
            bool proxy = response.StatusCode == 407;
            string challenge = response.Header[proxy ? StandardHeader.ProxyAuthenticate : StandardHeader.WWWAuthenticate];
            if (challenge == null) return;
            var p = ParseChallenge(challenge);
            string realm = Get(p, "realm"), nonce = Get(p, "nonce"), opaque = Get(p, "opaque"), qop = Get(p, "qop");
            string ha1 = Md5(m_username + ":" + realm + ":" + m_password);
            string ha2 = Md5(request.MethodName + ":" + request.Uri);
            var sb = new StringBuilder("Digest username=\"" + m_username + "\", realm=\"" + realm + "\", nonce=\"" + nonce +
                "\", uri=\"" + request.Uri + "\", algorithm=MD5");
            if (qop != null && qop.Split(',').Select(q => q.Trim()).Contains("auth"))
            {
                string cnonce = NewId(8), nc = "00000001";
                sb.Append(", response=\"" + Md5(ha1 + ":" + nonce + ":" + nc + ":" + cnonce + ":auth:" + ha2) + "\", qop=auth, nc=" + nc + ", cnonce=\"" + cnonce + "\"");
            }
            else
                sb.Append(", response=\"" + Md5(ha1 + ":" + nonce + ":" + ha2) + "\"");
            if (opaque != null) sb.Append(", opaque=\"" + opaque + "\"");
            var header = proxy ? StandardHeader.ProxyAuthorization : StandardHeader.Authorization;
            request.Header.Remove(header);
            request.Header.Add(header, sb.ToString());
        }

        public void SendResponseTrying(Request request) { Respond(request, 100, "Trying"); }

        public void SendResponseRinging(Request request) { Respond(request, 180, "Ringing"); }

        public void AcceptRequest(Request request) { Respond(request, 200, "OK"); }

        private void Respond(Request request, int code, string reason)
        {
            var response = new Response(code, reason) { CallId = request.CallId, CSeq = request.CSeq };
            foreach (var via in request.Header.All("Via")) response.Header.Add(StandardHeader.Via, via);
            response.Header.Add(StandardHeader.From, request.Header[StandardHeader.From]);
            string to = request.Header[StandardHeader.To];
            if (code > 100 && to != null && to.IndexOf(";tag=", StringComparison.OrdinalIgnoreCase) < 0) to += ";tag=" + m_fromTag;
            response.Header.Add(StandardHeader.To, to);
            response.Header.Add(StandardHeader.CallId, request.CallId);
            response.Header.Add(StandardHeader.CSeq, request.Header[StandardHeader.CSeq]);
            Send(response, request.RemoteEndPoint ?? m_remote);
        }

        private void Send(Message message, IPEndPoint to)
        {
            byte[] data = message.ToBytes();
            m_udp.Send(data, data.Length, to);
        }

        private void ReceiveLoop()
        {
            var udp = m_udp;
            while (udp != null && m_udp == udp)
            {
                Message message;
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                try
                {
                    byte[] data = udp.Receive(ref from);
                    message = Message.Parse(data, data.Length);
                }
                catch (SocketException) { if (m_udp != udp) return; continue; }
                catch (ObjectDisposedException) { return; }
                if (message == null) continue;
                try
                {
                    var response = message as Response;
                    if (response != null)
                    {
                        if (response.StatusCode >= 200)
                        {
                            Pending pending;
                            lock (m_pending) m_pending.TryGetValue(response.CallId + "/" + response.CSeq, out pending);
                            if (pending != null) { pending.Response = response; pending.Done.Set(); }
                        }
                        ReceiveResponse?.Invoke(this, new ResponseEventArgs(response));
                    }
                    else
                    {
                        var request = (Request)message;
                        request.RemoteEndPoint = from;
                        ReceiveRequest?.Invoke(this, new RequestEventArgs(request));
                    }
                }
                catch (Exception) { }
            }
        }

        private static Dictionary<string, string> ParseChallenge(string challenge)
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string rest = challenge.Trim();
            if (rest.StartsWith("Digest", StringComparison.OrdinalIgnoreCase)) rest = rest.Substring(6);
            int i = 0;
            while (i < rest.Length)
            {
                int eq = rest.IndexOf('=', i);
                if (eq < 0) break;
                string name = rest.Substring(i, eq - i).Trim(' ', ',');
                string value;
                if (eq + 1 < rest.Length && rest[eq + 1] == '"')
                {
                    int close = rest.IndexOf('"', eq + 2);
                    if (close < 0) close = rest.Length;
                    value = rest.Substring(eq + 2, close - eq - 2);
                    i = close + 1;
                }
                else
                {
                    int comma = rest.IndexOf(',', eq);
                    if (comma < 0) comma = rest.Length;
                    value = rest.Substring(eq + 1, comma - eq - 1).Trim();
                    i = comma;
                }
                result[name] = value;
                i++;
            }
            return result;
        }

        private static string Get(Dictionary<string, string> p, string name) { string v; return p.TryGetValue(name, out v) ? v : null; }

        private static string Md5(string text)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
        }

        private static string NewId(int length) { return Guid.NewGuid().ToString("N").Substring(0, length); }
    }
}
