// Stand-in for the outside Novell.Directory.Ldap library (namespace Novell.Directory.Ldap.Asn1),
// written from its callers (030 LDAP contacts reader): the BER values it builds and reads back for
// the paged-results control (sequence, integer, octet string), their encoder and decoder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Novell.Directory.Ldap.Asn1
{
    public abstract class Asn1Object
    {
        internal abstract byte[] Encode();

        public byte[] GetEncoding(LberEncoder encoder)
        {
            return Encode();
        }

        internal static byte[] Tlv(byte tag, byte[] value)
        {
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(tag);
            int length = value.Length;
            if (length < 0x80)
                ms.WriteByte((byte)length);
            else
            {
                byte[] lengthBytes = { (byte)(length >> 24), (byte)(length >> 16), (byte)(length >> 8), (byte)length };
                int skip = 0;
                while (lengthBytes[skip] == 0) skip++;
                ms.WriteByte((byte)(0x80 | (4 - skip)));
                ms.Write(lengthBytes, skip, 4 - skip);
            }
            ms.Write(value, 0, value.Length);
            return ms.ToArray();
        }
    }

    public class Asn1OctetString : Asn1Object
    {
        private readonly byte[] _value;

        public Asn1OctetString(string value) { _value = Encoding.UTF8.GetBytes(value ?? ""); }
        public Asn1OctetString(byte[] value) { _value = value ?? new byte[0]; }

        public byte[] ByteValue() { return _value; }
        public string StringValue() { return Encoding.UTF8.GetString(_value); }

        internal override byte[] Encode() { return Tlv(0x04, _value); }
    }

    public class Asn1Integer : Asn1Object
    {
        public Asn1Integer(long value) { Value = value; }

        public long Value { get; }
        public long LongValue() { return Value; }
        public int IntValue() { return (int)Value; }

        internal override byte[] Encode()
        {
            List<byte> bytes = new List<byte>();
            long v = Value;
            do
            {
                bytes.Insert(0, (byte)(v & 0xFF));
                v >>= 8;
            } while (v != 0 && v != -1);
            // Keep the sign bit right: a positive value whose top bit is set gets a leading zero.
            if (Value >= 0 && (bytes[0] & 0x80) != 0) bytes.Insert(0, 0);
            if (Value < 0 && (bytes[0] & 0x80) == 0) bytes.Insert(0, 0xFF);
            return Tlv(0x02, bytes.ToArray());
        }
    }

    public class Asn1Sequence : Asn1Object
    {
        private readonly List<Asn1Object> _items = new List<Asn1Object>();

        public void Add(Asn1Object item) { _items.Add(item); }
        public int Size() { return _items.Count; }

        /// <summary>
        /// The element at an index (the library's name for it).
        /// </summary>
        public Asn1Object get_Renamed(int index) { return _items[index]; }

        internal override byte[] Encode()
        {
            MemoryStream ms = new MemoryStream();
            foreach (Asn1Object item in _items)
            {
                byte[] encoded = item.Encode();
                ms.Write(encoded, 0, encoded.Length);
            }
            return Tlv(0x30, ms.ToArray());
        }
    }

    public class LberEncoder
    {
    }

    /// <summary>
    /// Decodes BER: sequences (and sets), integers and octet strings; any other element is read
    /// as an octet string of its content.
    /// </summary>
    public class LberDecoder
    {
        public Asn1Object Decode(byte[] value)
        {
            int pos = 0;
            return Decode(value, ref pos);
        }

        private Asn1Object Decode(byte[] data, ref int pos)
        {
            byte tag = data[pos++];
            int length = data[pos++];
            if ((length & 0x80) != 0)
            {
                int count = length & 0x7F;
                length = 0;
                for (int i = 0; i < count; i++)
                    length = (length << 8) | data[pos++];
            }
            int end = pos + length;
            Asn1Object result;
            if (tag == 0x30 || tag == 0x31)
            {
                Asn1Sequence sequence = new Asn1Sequence();
                while (pos < end)
                    sequence.Add(Decode(data, ref pos));
                result = sequence;
            }
            else if (tag == 0x02)
            {
                long v = length > 0 && (data[pos] & 0x80) != 0 ? -1 : 0;
                for (int i = pos; i < end; i++)
                    v = (v << 8) | data[i];
                result = new Asn1Integer(v);
            }
            else
            {
                byte[] content = new byte[length];
                Array.Copy(data, pos, content, 0, length);
                result = new Asn1OctetString(content);
            }
            pos = end;
            return result;
        }
    }
}
