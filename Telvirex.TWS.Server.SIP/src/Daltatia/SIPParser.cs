using System;
using System.Collections.Generic;
using Daltatia.SipAPI.Sip.Header;
using Daltatia.SipAPI.Sip.Message;

namespace Daltatia.SipAPI.Sip.Header
{
    /// <summary>
    /// A SIP URI of a name-address header: "Name" &lt;sip:user@host;params&gt;.
    /// </summary>
    public class SipAddress
    {
        private readonly string _uri;

        public SipAddress(string uri)
        {
            _uri = uri ?? string.Empty;
        }

        public string getURI()
        {
            return _uri;
        }

        /// <summary>
        /// The user part: what stands between the scheme and '@' (without password), or empty.
        /// </summary>
        public string getUser()
        {
            string s = _uri;
            int colon = s.IndexOf(':');
            if (colon >= 0 && (s.StartsWith("sip", StringComparison.OrdinalIgnoreCase) || s.StartsWith("tel", StringComparison.OrdinalIgnoreCase)))
                s = s.Substring(colon + 1);
            int at = s.IndexOf('@');
            if (at < 0)
                return _uri.StartsWith("tel:", StringComparison.OrdinalIgnoreCase) ? s.Split(';')[0] : string.Empty;
            s = s.Substring(0, at);
            int pw = s.IndexOf(':');
            return pw >= 0 ? s.Substring(0, pw) : s;
        }
    }

    /// <summary>
    /// A header whose value is a name-address (From, To, Diversion, Identity, Referred-By).
    /// </summary>
    public abstract class AddressHeader
    {
        public string DisplayName;
        public string Value;
        private SipAddress _address;

        internal void parse(string value)
        {
            Value = value.Trim();
            string v = Value;
            int lt = v.IndexOf('<');
            int gt = lt >= 0 ? v.IndexOf('>', lt) : -1;
            if (lt >= 0 && gt > lt)
            {
                DisplayName = v.Substring(0, lt).Trim().Trim('"');
                _address = new SipAddress(v.Substring(lt + 1, gt - lt - 1));
            }
            else
            {
                _address = new SipAddress(v.Split(';')[0].Trim());
            }
        }

        public SipAddress getAddress()
        {
            return _address;
        }
    }

    public class From : AddressHeader { }
    public class To : AddressHeader { }
    public class Diversion : AddressHeader { }
    public class Identity : AddressHeader { }
    public class ReferBy : AddressHeader { }
}

namespace Daltatia.SipAPI.Sip.Message
{
    /// <summary>
    /// A parsed SIP request or response: the start line and the headers by lower-case name, in
    /// order of appearance.
    /// </summary>
    public class SIPMessage
    {
        public string FirstLine;
        public readonly List<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();
        public string Body;

        public string getHeader(string name)
        {
            foreach (KeyValuePair<string, string> h in Headers)
                if (h.Key == name)
                    return h.Value;
            return null;
        }

        private T address<T>(params string[] names) where T : AddressHeader, new()
        {
            foreach (string name in names)
            {
                string v = getHeader(name);
                if (v != null)
                {
                    T h = new T();
                    h.parse(v);
                    return h;
                }
            }
            return null;
        }

        public From getFrom() { return address<From>("from", "f"); }
        public To getTo() { return address<To>("to", "t"); }
        public Diversion getDiversion() { return address<Diversion>("diversion"); }
        /// <summary>The asserted identity of the caller (P-Asserted-Identity, else Identity).</summary>
        public Identity getIdentity() { return address<Identity>("p-asserted-identity", "identity"); }
        public ReferBy getReferBy() { return address<ReferBy>("referred-by", "b"); }
    }
}

namespace Daltatia.SipAPI.Sip.Parser
{
    /// <summary>
    /// Parses a SIP message text (lines ending in "\n" or "\r\n"): start line, headers (folded
    /// lines joined), then the body after the blank line.
    /// </summary>
    public class SIPParser
    {
        public SIPMessage parse(string message)
        {
            SIPMessage mes = new SIPMessage();
            string[] lines = (message ?? string.Empty).Replace("\r\n", "\n").Split('\n');
            int i = 0;
            while (i < lines.Length && lines[i].Trim().Length == 0)
                i++;
            if (i < lines.Length)
                mes.FirstLine = lines[i++].Trim();
            for (; i < lines.Length; i++)
            {
                string line = lines[i];
                if (line.Length == 0)
                {
                    mes.Body = string.Join("\n", lines, i + 1, lines.Length - i - 1);
                    break;
                }
                if ((line[0] == ' ' || line[0] == '\t') && mes.Headers.Count > 0)
                {
                    KeyValuePair<string, string> last = mes.Headers[mes.Headers.Count - 1];
                    mes.Headers[mes.Headers.Count - 1] = new KeyValuePair<string, string>(last.Key, last.Value + " " + line.Trim());
                    continue;
                }
                int colon = line.IndexOf(':');
                if (colon > 0)
                    mes.Headers.Add(new KeyValuePair<string, string>(line.Substring(0, colon).Trim().ToLowerInvariant(), line.Substring(colon + 1).Trim()));
            }
            return mes;
        }
    }
}
