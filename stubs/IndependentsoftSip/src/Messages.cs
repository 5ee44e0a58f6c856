// Stand-in for the outside Independentsoft SIP library, written from its callers (038 CGenericDevice): SIP messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace Independentsoft.Sip
{
    public enum ProtocolType { Udp, Tcp }

    public enum SipMethod { Invite, Ack, Cancel, Bye, Register, Options, Notify, Info, Subscribe, Message, Refer, Update, Prack, Publish, Other }

    public enum StandardHeader
    {
        Via, From, To, CallId, CSeq, Contact, Expires, MaxForwards, UserAgent,
        Authorization, ProxyAuthorization, WWWAuthenticate, ProxyAuthenticate, ContentLength, ContentType
    }

    /// <summary>Headers of a message, in order; a name may repeat (Via, Contact).</summary>
    public class Header
    {
        private readonly List<KeyValuePair<string, string>> m_items = new List<KeyValuePair<string, string>>();

        private static readonly Dictionary<StandardHeader, string> s_names = new Dictionary<StandardHeader, string>
        {
            { StandardHeader.Via, "Via" }, { StandardHeader.From, "From" }, { StandardHeader.To, "To" },
            { StandardHeader.CallId, "Call-ID" }, { StandardHeader.CSeq, "CSeq" }, { StandardHeader.Contact, "Contact" },
            { StandardHeader.Expires, "Expires" }, { StandardHeader.MaxForwards, "Max-Forwards" },
            { StandardHeader.UserAgent, "User-Agent" }, { StandardHeader.Authorization, "Authorization" },
            { StandardHeader.ProxyAuthorization, "Proxy-Authorization" }, { StandardHeader.WWWAuthenticate, "WWW-Authenticate" },
            { StandardHeader.ProxyAuthenticate, "Proxy-Authenticate" }, { StandardHeader.ContentLength, "Content-Length" },
            { StandardHeader.ContentType, "Content-Type" },
        };

        // RFC 3261 compact header forms.
        private static readonly Dictionary<string, string> s_compact = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "v", "Via" }, { "f", "From" }, { "t", "To" }, { "i", "Call-ID" }, { "m", "Contact" }, { "l", "Content-Length" }, { "c", "Content-Type" },
        };

        public static string NameOf(StandardHeader header) { return s_names[header]; }

        internal static string FullName(string name) { string full; return s_compact.TryGetValue(name, out full) ? full : name; }

        /// <summary>Value of the header; a repeated header gives its values joined with ","; null when absent.</summary>
        public string this[string name]
        {
            get
            {
                var values = m_items.Where(i => string.Equals(i.Key, name, StringComparison.OrdinalIgnoreCase)).Select(i => i.Value).ToArray();
                return values.Length == 0 ? null : string.Join(",", values);
            }
        }

        public string this[StandardHeader header] { get { return this[NameOf(header)]; } }

        public void Add(string name, string value) { m_items.Add(new KeyValuePair<string, string>(name, value)); }

        public void Add(StandardHeader header, string value) { Add(NameOf(header), value); }

        public void Remove(string name) { m_items.RemoveAll(i => string.Equals(i.Key, name, StringComparison.OrdinalIgnoreCase)); }

        public void Remove(StandardHeader header) { Remove(NameOf(header)); }

        internal IEnumerable<KeyValuePair<string, string>> Items { get { return m_items; } }

        internal IEnumerable<string> All(string name)
        {
            return m_items.Where(i => string.Equals(i.Key, name, StringComparison.OrdinalIgnoreCase)).Select(i => i.Value);
        }
    }

    /// <summary>A From/To value: an address and its tag.</summary>
    public class ContactInfo
    {
        public ContactInfo(string address) { Address = address; }

        public string Address { get; set; }
        public string Tag { get; set; }

        public override string ToString() { return "<" + Address + ">" + (Tag != null ? ";tag=" + Tag : ""); }

        internal static ContactInfo Parse(string value)
        {
            if (value == null) return null;
            int lt = value.IndexOf('<'), gt = value.IndexOf('>');
            string address = lt >= 0 && gt > lt ? value.Substring(lt + 1, gt - lt - 1) : value.Split(';')[0].Trim();
            var info = new ContactInfo(address);
            int t = value.IndexOf(";tag=", gt > 0 ? gt : 0, StringComparison.OrdinalIgnoreCase);
            if (t >= 0) info.Tag = value.Substring(t + 5).Split(';')[0].Trim();
            return info;
        }
    }

    public class Contact
    {
        public Contact(string address) { Address = address; }

        public string Address { get; set; }

        public override string ToString() { return "<" + Address + ">"; }
    }

    public abstract class Message
    {
        public Header Header { get; } = new Header();
        public string CallId { get; set; }
        public int CSeq { get; set; }
        public string Body { get; set; }

        internal abstract string StartLine();

        internal byte[] ToBytes()
        {
            var sb = new StringBuilder();
            sb.Append(StartLine()).Append("\r\n");
            foreach (var item in Header.Items)
                if (!string.Equals(item.Key, "Content-Length", StringComparison.OrdinalIgnoreCase))
                    sb.Append(item.Key).Append(": ").Append(item.Value).Append("\r\n");
            byte[] body = Encoding.UTF8.GetBytes(Body ?? "");
            sb.Append("Content-Length: ").Append(body.Length).Append("\r\n\r\n");
            return Encoding.UTF8.GetBytes(sb.ToString()).Concat(body).ToArray();
        }

        /// <summary>Reads a request or a response; null when the text is no SIP message.</summary>
        internal static Message Parse(byte[] data, int count)
        {
            string text = Encoding.UTF8.GetString(data, 0, count);
            int end = text.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            string head = end >= 0 ? text.Substring(0, end) : text;
            string[] lines = head.Split(new[] { "\r\n" }, StringSplitOptions.None);
            string[] start = lines[0].Split(new[] { ' ' }, 3);
            if (start.Length < 3) return null;
            Message msg;
            if (start[0].StartsWith("SIP/", StringComparison.OrdinalIgnoreCase))
            {
                int code;
                if (!int.TryParse(start[1], out code)) return null;
                msg = new Response(code, start[2]);
            }
            else
            {
                msg = new Request(start[0]) { Uri = start[1] };
            }
            for (int i = 1; i < lines.Length; i++)
            {
                int colon = lines[i].IndexOf(':');
                if (colon <= 0) continue;
                msg.Header.Add(Header.FullName(lines[i].Substring(0, colon).Trim()), lines[i].Substring(colon + 1).Trim());
            }
            msg.Body = end >= 0 ? text.Substring(end + 4) : "";
            msg.CallId = msg.Header["Call-ID"];
            string cseq = msg.Header["CSeq"];
            int n;
            if (cseq != null && int.TryParse(cseq.Split(' ')[0], out n)) msg.CSeq = n;
            var req = msg as Request;
            if (req != null)
            {
                req.From = ContactInfo.Parse(msg.Header["From"]);
                req.To = ContactInfo.Parse(msg.Header["To"]);
            }
            return msg;
        }
    }

    public class Request : Message
    {
        private static readonly Dictionary<SipMethod, string> s_methods = Enum.GetValues(typeof(SipMethod)).Cast<SipMethod>()
            .ToDictionary(m => m, m => m.ToString().ToUpperInvariant());

        protected Request(SipMethod method) { Method = method; MethodName = s_methods[method]; }

        public Request(string methodName)
        {
            MethodName = methodName.ToUpperInvariant();
            var known = s_methods.FirstOrDefault(m => m.Value == MethodName);
            Method = known.Value == MethodName ? known.Key : SipMethod.Other;
        }

        public SipMethod Method { get; private set; }
        public string MethodName { get; private set; }
        public string Uri { get; set; }
        public ContactInfo From { get; set; }
        public ContactInfo To { get; set; }
        public Contact Contact { get; set; }
        /// <summary>Expires header value; -1: none sent.</summary>
        public int Expires { get; set; } = -1;

        /// <summary>Where a received request came from: its responses go back there.</summary>
        internal IPEndPoint RemoteEndPoint { get; set; }

        internal override string StartLine() { return MethodName + " " + Uri + " SIP/2.0"; }
    }

    public class Response : Message
    {
        public Response(int statusCode, string reasonPhrase) { StatusCode = statusCode; ReasonPhrase = reasonPhrase; }

        public int StatusCode { get; set; }
        public string ReasonPhrase { get; set; }

        internal override string StartLine() { return "SIP/2.0 " + StatusCode + " " + ReasonPhrase; }
    }

    /// <summary>A request as last sent and the final response it got (null when none came in time).</summary>
    public class RequestResponse
    {
        public RequestResponse(Request request, Response response) { Request = request; Response = response; }

        public Request Request { get; private set; }
        public Response Response { get; private set; }
    }

    public class RequestEventArgs : EventArgs
    {
        public RequestEventArgs(Request request) { Request = request; }
        public Request Request { get; private set; }
    }

    public class ResponseEventArgs : EventArgs
    {
        public ResponseEventArgs(Response response) { Response = response; }
        public Response Response { get; private set; }
    }

    public delegate void ReceiveRequestEventHandler(object sender, RequestEventArgs e);

    public delegate void ReceiveResponseEventHandler(object sender, ResponseEventArgs e);
}

namespace Independentsoft.Sip.Methods
{
    public class Register : Request
    {
        public Register() : base(SipMethod.Register) { }
    }
}
