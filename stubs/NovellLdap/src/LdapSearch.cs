// Stand-in for the outside Novell.Directory.Ldap library, written from its callers (030 LDAP
// contacts reader): an LDAPv3 search (RFC 4511) over the connection, with controls, the RFC 4515
// filter string encoded as BER, and the entries and attributes it answers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Novell.Directory.Ldap
{
    /// <summary>
    /// A control sent with a request or answered with a result.
    /// </summary>
    public class LdapControl
    {
        private readonly byte[] _value;

        public LdapControl(string oid, bool critical, byte[] values)
        {
            Id = oid;
            Critical = critical;
            _value = values;
        }

        public string Id { get; }
        public bool Critical { get; }
        public byte[] GetValue() { return _value; }
    }

    public class LdapSearchConstraints
    {
        private LdapControl[] _controls = new LdapControl[0];

        /// <summary>
        /// Most entries the server is asked to answer (0: no limit).
        /// </summary>
        public int MaxResults { get; set; }

        public void SetControls(LdapControl control) { _controls = new[] { control }; }
        public void SetControls(LdapControl[] controls) { _controls = controls ?? new LdapControl[0]; }
        public LdapControl[] GetControls() { return _controls; }
    }

    public class LdapAttribute
    {
        private readonly List<byte[]> _values = new List<byte[]>();

        public LdapAttribute(string name) { Name = name; }

        public string Name { get; }

        public void AddValue(byte[] value) { _values.Add(value); }

        public string[] StringValueArray { get { return _values.Select(v => Encoding.UTF8.GetString(v)).ToArray(); } }
        public string StringValue { get { return _values.Count > 0 ? Encoding.UTF8.GetString(_values[0]) : null; } }
        public byte[] ByteValue { get { return _values.Count > 0 ? _values[0] : null; } }
    }

    public class LdapEntry
    {
        private readonly List<LdapAttribute> _attributes = new List<LdapAttribute>();

        public LdapEntry(string dn) { Dn = dn; }

        public string Dn { get; }

        internal void Add(LdapAttribute attribute) { _attributes.Add(attribute); }

        /// <summary>
        /// The attribute of that name (case does not matter), or null.
        /// </summary>
        public LdapAttribute GetAttribute(string attrName)
        {
            return _attributes.FirstOrDefault(a => string.Equals(a.Name, attrName, StringComparison.OrdinalIgnoreCase));
        }
    }

    public interface ILdapSearchResults
    {
        bool HasMore();
        LdapEntry Next();
        LdapControl[] ResponseControls { get; }
    }

    /// <summary>
    /// The entries of a finished search. An error answered by the server is thrown by Next once the
    /// entries are read.
    /// </summary>
    internal class LdapSearchResults : ILdapSearchResults
    {
        private readonly Queue<LdapEntry> _entries;
        private LdapException _error;

        internal LdapSearchResults(List<LdapEntry> entries, LdapException error, LdapControl[] controls)
        {
            _entries = new Queue<LdapEntry>(entries);
            _error = error;
            ResponseControls = controls;
        }

        public LdapControl[] ResponseControls { get; }

        public bool HasMore() { return _entries.Count > 0 || _error != null; }

        public LdapEntry Next()
        {
            if (_entries.Count > 0)
                return _entries.Dequeue();
            if (_error != null)
            {
                LdapException error = _error;
                _error = null;
                throw error;
            }
            throw new InvalidOperationException("No more search results");
        }
    }

    public partial class LdapConnection
    {
        public const int ScopeBase = 0;
        public const int ScopeOne = 1;
        public const int ScopeSub = 2;

        /// <summary>
        /// Searches under base with an RFC 4515 filter; attrs null asks for every attribute. Reads
        /// the whole answer (entries up to the search-done result) before returning.
        /// </summary>
        public ILdapSearchResults Search(string @base, int scope, string filter, string[] attrs, bool typesOnly, LdapSearchConstraints cons)
        {
            if (_stream == null)
                throw new LdapException("Not connected", LdapException.ConnectError);
            cons = cons ?? new LdapSearchConstraints();

            int id = ++_messageId;
            MemoryStream attributes = new MemoryStream();
            foreach (string attr in attrs ?? new string[0])
            {
                byte[] a = Tlv(0x04, Encoding.UTF8.GetBytes(attr));
                attributes.Write(a, 0, a.Length);
            }
            byte[] request = Tlv(0x63, Concat(
                Tlv(0x04, Encoding.UTF8.GetBytes(@base ?? "")),
                Tlv(0x0A, new byte[] { (byte)scope }),
                Tlv(0x0A, new byte[] { 0 }),
                Tlv(0x02, Integer(Math.Max(0, cons.MaxResults))),
                Tlv(0x02, new byte[] { 0 }),
                Tlv(0x01, new byte[] { (byte)(typesOnly ? 0xFF : 0) }),
                LdapFilter.Encode(string.IsNullOrWhiteSpace(filter) ? "(objectClass=*)" : filter),
                Tlv(0x30, attributes.ToArray())));
            byte[] controls = new byte[0];
            if (cons.GetControls().Length > 0)
            {
                MemoryStream cs = new MemoryStream();
                foreach (LdapControl control in cons.GetControls())
                {
                    byte[] c = Tlv(0x30, Concat(
                        Tlv(0x04, Encoding.UTF8.GetBytes(control.Id)),
                        control.Critical ? Tlv(0x01, new byte[] { 0xFF }) : new byte[0],
                        control.GetValue() != null ? Tlv(0x04, control.GetValue()) : new byte[0]));
                    cs.Write(c, 0, c.Length);
                }
                controls = Tlv(0xA0, cs.ToArray());
            }
            byte[] message = Tlv(0x30, Concat(Tlv(0x02, Integer(id)), request, controls));
            _stream.Write(message, 0, message.Length);
            _stream.Flush();

            List<LdapEntry> entries = new List<LdapEntry>();
            while (true)
            {
                byte[] response = ReadTlv(_stream, 0x30);
                int pos = 0;
                ReadElement(response, ref pos, 0x02);
                byte op = response[pos];
                if (op == 0x64)
                {
                    // SearchResultEntry ::= [APPLICATION 4] SEQUENCE { objectName, attributes SEQUENCE OF { type, vals SET OF value } }
                    byte[] entryBytes = ReadElement(response, ref pos, 0x64);
                    int p = 0;
                    LdapEntry entry = new LdapEntry(Encoding.UTF8.GetString(ReadElement(entryBytes, ref p, 0x04)));
                    byte[] attributeList = ReadElement(entryBytes, ref p, 0x30);
                    int q = 0;
                    while (q < attributeList.Length)
                    {
                        byte[] attribute = ReadElement(attributeList, ref q, 0x30);
                        int r = 0;
                        LdapAttribute ldapAttribute = new LdapAttribute(Encoding.UTF8.GetString(ReadElement(attribute, ref r, 0x04)));
                        byte[] values = ReadElement(attribute, ref r, 0x31);
                        int s = 0;
                        while (s < values.Length)
                            ldapAttribute.AddValue(ReadElement(values, ref s, 0x04));
                        entry.Add(ldapAttribute);
                    }
                    entries.Add(entry);
                }
                else if (op == 0x65)
                {
                    // SearchResultDone ::= [APPLICATION 5] LDAPResult, then the controls [0] if any.
                    byte[] done = ReadElement(response, ref pos, 0x65);
                    List<LdapControl> responseControls = null;
                    if (pos < response.Length && response[pos] == 0xA0)
                    {
                        responseControls = new List<LdapControl>();
                        byte[] cs = ReadElement(response, ref pos, 0xA0);
                        int p = 0;
                        while (p < cs.Length)
                        {
                            byte[] c = ReadElement(cs, ref p, 0x30);
                            int q = 0;
                            string oid = Encoding.UTF8.GetString(ReadElement(c, ref q, 0x04));
                            bool critical = false;
                            if (q < c.Length && c[q] == 0x01)
                                critical = ReadElement(c, ref q, 0x01)[0] != 0;
                            byte[] value = q < c.Length ? ReadElement(c, ref q, 0x04) : null;
                            responseControls.Add(new LdapControl(oid, critical, value));
                        }
                    }
                    int d = 0;
                    int resultCode = 0;
                    foreach (byte b in ReadElement(done, ref d, 0x0A))
                        resultCode = (resultCode << 8) | b;
                    ReadElement(done, ref d, 0x04);
                    string diagnostic = Encoding.UTF8.GetString(ReadElement(done, ref d, 0x04));
                    LdapException error = resultCode == LdapException.Success ? null
                        : new LdapException(string.IsNullOrEmpty(diagnostic) ? "LDAP result code " + resultCode : diagnostic, resultCode);
                    return new LdapSearchResults(entries, error, responseControls?.ToArray());
                }
                // Other answers (search references) are skipped.
            }
        }
    }

    /// <summary>
    /// RFC 4515 filter string to its RFC 4511 BER form.
    /// </summary>
    internal static class LdapFilter
    {
        public static byte[] Encode(string filter)
        {
            int pos = 0;
            filter = filter.Trim();
            if (!filter.StartsWith("("))
                filter = "(" + filter + ")";
            byte[] result = Parse(filter, ref pos);
            if (pos != filter.Length)
                throw new LdapException("Bad search filter: " + filter, 87);
            return result;
        }

        private static byte[] Parse(string f, ref int pos)
        {
            if (pos >= f.Length || f[pos] != '(')
                throw new LdapException("Bad search filter: " + f, 87);
            pos++;
            byte[] result;
            char c = f[pos];
            if (c == '&' || c == '|')
            {
                pos++;
                MemoryStream ms = new MemoryStream();
                while (pos < f.Length && f[pos] == '(')
                {
                    byte[] item = Parse(f, ref pos);
                    ms.Write(item, 0, item.Length);
                }
                result = Tlv(c == '&' ? (byte)0xA0 : (byte)0xA1, ms.ToArray());
            }
            else if (c == '!')
            {
                pos++;
                result = Tlv(0xA2, Parse(f, ref pos));
            }
            else
            {
                int end = f.IndexOf(')', pos);
                if (end < 0)
                    throw new LdapException("Bad search filter: " + f, 87);
                result = Item(f.Substring(pos, end - pos), f);
                pos = end;
            }
            if (pos >= f.Length || f[pos] != ')')
                throw new LdapException("Bad search filter: " + f, 87);
            pos++;
            return result;
        }

        private static byte[] Item(string item, string f)
        {
            int eq = item.IndexOf('=');
            if (eq <= 0)
                throw new LdapException("Bad search filter: " + f, 87);
            string attr = item.Substring(0, eq);
            string value = item.Substring(eq + 1);
            char op = attr[attr.Length - 1];
            if (op == '>' || op == '<' || op == '~')
            {
                byte tag = op == '>' ? (byte)0xA5 : op == '<' ? (byte)0xA6 : (byte)0xA8;
                return Tlv(tag, Concat(Tlv(0x04, Encoding.UTF8.GetBytes(attr.Substring(0, attr.Length - 1))), Tlv(0x04, Unescape(value))));
            }
            if (op == ':')
            {
                // Extensible match: attr[:dn][:rule]:=value
                string[] parts = attr.Substring(0, attr.Length - 1).Split(':');
                MemoryStream ms = new MemoryStream();
                string type = parts[0];
                bool dn = parts.Skip(1).Any(p => p.Equals("dn", StringComparison.OrdinalIgnoreCase));
                string rule = parts.Skip(1).FirstOrDefault(p => !p.Equals("dn", StringComparison.OrdinalIgnoreCase));
                if (rule != null) Write(ms, Tlv(0x81, Encoding.UTF8.GetBytes(rule)));
                if (type.Length > 0) Write(ms, Tlv(0x82, Encoding.UTF8.GetBytes(type)));
                Write(ms, Tlv(0x83, Unescape(value)));
                if (dn) Write(ms, Tlv(0x84, new byte[] { 0xFF }));
                return Tlv(0xA9, ms.ToArray());
            }
            if (value == "*")
                return Tlv(0x87, Encoding.UTF8.GetBytes(attr));
            if (value.Contains("*"))
            {
                string[] pieces = value.Split('*');
                MemoryStream ms = new MemoryStream();
                for (int i = 0; i < pieces.Length; i++)
                {
                    if (pieces[i].Length == 0) continue;
                    byte tag = i == 0 ? (byte)0x80 : i == pieces.Length - 1 ? (byte)0x82 : (byte)0x81;
                    Write(ms, Tlv(tag, Unescape(pieces[i])));
                }
                return Tlv(0xA4, Concat(Tlv(0x04, Encoding.UTF8.GetBytes(attr)), Tlv(0x30, ms.ToArray())));
            }
            return Tlv(0xA3, Concat(Tlv(0x04, Encoding.UTF8.GetBytes(attr)), Tlv(0x04, Unescape(value))));
        }

        private static byte[] Unescape(string value)
        {
            MemoryStream ms = new MemoryStream();
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == '\\' && i + 2 < value.Length + 0 && Uri.IsHexDigit(value[i + 1]) && Uri.IsHexDigit(value[i + 2]))
                {
                    ms.WriteByte(Convert.ToByte(value.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else
                {
                    byte[] b = Encoding.UTF8.GetBytes(value[i].ToString());
                    ms.Write(b, 0, b.Length);
                }
            }
            return ms.ToArray();
        }

        private static void Write(MemoryStream ms, byte[] bytes) { ms.Write(bytes, 0, bytes.Length); }

        private static byte[] Concat(params byte[][] parts)
        {
            MemoryStream ms = new MemoryStream();
            foreach (byte[] part in parts) Write(ms, part);
            return ms.ToArray();
        }

        private static byte[] Tlv(byte tag, byte[] value) { return Novell.Directory.Ldap.Asn1.Asn1Object.Tlv(tag, value); }
    }
}
