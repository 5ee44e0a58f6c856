// Stand-in for the ASN.1 runtime (namespaces Daltatia.Asn1RT, .Type, .IO) that the outside POPC v3
// codec is generated on; not served. Only what the VTI connector (049) calls: the value types of the
// generated classes, BER encoder/decoder (written over System.Formats.Asn1) and the print writer.
// Components of a SEQUENCE and alternatives of a CHOICE are written with explicit context tags [n].
using System;
using System.Collections.Generic;
using System.Formats.Asn1;
using System.IO;
using System.Text;
using Daltatia.Asn1RT.Type;

namespace Daltatia.Asn1RT.Type
{
    /// <summary>Base of every ASN.1 value.</summary>
    [Serializable]
    public abstract class Asn1Type
    {
        /// <summary>Clears the value (a CHOICE loses its alternative, a SEQUENCE its components).</summary>
        public virtual void ResetType() { }

        /// <summary>Copies the value of another value of the same type.</summary>
        public virtual void SetValue(Asn1Type value)
        {
            if (value == null || ReferenceEquals(value, this))
                return;
            var w = new AsnWriter(AsnEncodingRules.BER);
            value.Encode(w);
            ResetType();
            Decode(new AsnReader(w.Encode(), AsnEncodingRules.BER));
        }

        internal abstract void Encode(AsnWriter writer);
        internal abstract void Decode(AsnReader reader);
        internal abstract void Print(TextWriter writer, int indent);

        /// <summary>The value as printed text.</summary>
        public virtual string PrintableValue { get { return ToString(); } }

        public override string ToString()
        {
            var sw = new StringWriter();
            Print(sw, 0);
            return sw.ToString().TrimEnd();
        }
    }

    internal enum Asn1AnyEnum : long { }

    [Serializable]
    public class Asn1IntegerType : Asn1Type
    {
        private long value;
        public Asn1IntegerType() { }
        public Asn1IntegerType(long value) { this.value = value; }
        public int IntValue { get { return (int)value; } }
        public long LongValue { get { return value; } }
        public void SetValue(long value) { this.value = value; }
        public override void ResetType() { value = 0; }
        internal override void Encode(AsnWriter writer) { writer.WriteInteger(value); }
        internal override void Decode(AsnReader reader) { value = (long)reader.ReadInteger(); }
        internal override void Print(TextWriter writer, int indent) { writer.Write(value); }
    }

    [Serializable]
    public class Asn1EnumeratedType : Asn1Type
    {
        private long value;
        public int IntValue { get { return (int)value; } }
        public void SetValue(long value) { this.value = value; }
        public override void ResetType() { value = 0; }
        internal override void Encode(AsnWriter writer) { writer.WriteEnumeratedValue((Asn1AnyEnum)value); }
        internal override void Decode(AsnReader reader) { value = (long)reader.ReadEnumeratedValue<Asn1AnyEnum>(); }
        internal override void Print(TextWriter writer, int indent) { writer.Write(value); }
    }

    [Serializable]
    public class Asn1OctetStringType : Asn1Type
    {
        private byte[] value = new byte[0];
        public byte[] ByteArrayValue { get { return value; } }
        public void SetValue(byte[] value) { this.value = value ?? new byte[0]; }
        /// <summary>The octets as text, one character per octet.</summary>
        public string BinaryStringValue
        {
            get { return Encoding.GetEncoding(28591).GetString(value); }
            set { this.value = Encoding.GetEncoding(28591).GetBytes(value ?? ""); }
        }
        public override void ResetType() { value = new byte[0]; }
        internal override void Encode(AsnWriter writer) { writer.WriteOctetString(value); }
        internal override void Decode(AsnReader reader) { value = reader.ReadOctetString(); }
        internal override void Print(TextWriter writer, int indent)
        {
            writer.Write("'" + BitConverter.ToString(value).Replace("-", "") + "'H");
        }
    }

    /// <summary>A BIT STRING of flags held as a 32-bit value (bit 0 is the first bit).</summary>
    [Serializable]
    public class Asn1BitStringType : Asn1Type
    {
        private long value;
        public long LongValue { get { return value; } }
        public void SetValue(long value) { this.value = value; }
        public override void ResetType() { value = 0; }
        internal override void Encode(AsnWriter writer)
        {
            var bytes = new byte[4];
            for (int i = 0; i < 32; i++)
                if ((value & (1L << i)) != 0)
                    bytes[i / 8] |= (byte)(0x80 >> (i % 8));
            writer.WriteBitString(bytes, 0);
        }
        internal override void Decode(AsnReader reader)
        {
            int unused;
            byte[] bytes = reader.ReadBitString(out unused);
            value = 0;
            for (int i = 0; i < bytes.Length * 8 && i < 32; i++)
                if ((bytes[i / 8] & (0x80 >> (i % 8))) != 0)
                    value |= 1L << i;
        }
        internal override void Print(TextWriter writer, int indent) { writer.Write("0x" + value.ToString("X")); }
    }

    [Serializable]
    public class Asn1NullType : Asn1Type
    {
        internal override void Encode(AsnWriter writer) { writer.WriteNull(); }
        internal override void Decode(AsnReader reader) { reader.ReadNull(); }
        internal override void Print(TextWriter writer, int indent) { writer.Write("NULL"); }
    }

    /// <summary>
    /// An open type (ANY DEFINED BY): holds a value of any type. A decoded open type keeps its octets
    /// until the owner resolves it with the type its defining component names.
    /// </summary>
    [Serializable]
    public class Asn1OpenType : Asn1Type
    {
        private Asn1Type value;
        private byte[] encoded;

        public Asn1Type GetTypeValue() { return value; }
        public override void SetValue(Asn1Type value) { this.value = value; encoded = null; }
        public override void ResetType() { value = null; encoded = null; }

        /// <summary>Decodes the kept octets as a value made by the factory.</summary>
        public void Resolve(Func<Asn1Type> factory)
        {
            if (encoded == null || factory == null)
                return;
            Asn1Type v = factory();
            v.Decode(new AsnReader(encoded, AsnEncodingRules.BER));
            value = v;
        }

        internal override void Encode(AsnWriter writer)
        {
            if (value != null)
                value.Encode(writer);
            else if (encoded != null)
                writer.WriteEncodedValue(encoded);
            else
                writer.WriteNull();
        }
        internal override void Decode(AsnReader reader)
        {
            encoded = reader.ReadEncodedValue().ToArray();
            value = null;
        }
        internal override void Print(TextWriter writer, int indent)
        {
            if (value != null)
                value.Print(writer, indent);
            else
                writer.Write(encoded == null ? "<empty>" : "'" + BitConverter.ToString(encoded).Replace("-", "") + "'H");
        }
    }

    /// <summary>One component of a SEQUENCE or alternative of a CHOICE: name, context tag, maker.</summary>
    public sealed class Asn1Component
    {
        public readonly string Name;
        public readonly int Tag;
        public readonly Func<Asn1Type> Create;
        public Asn1Component(string name, int tag, Func<Asn1Type> create) { Name = name; Tag = tag; Create = create; }
    }

    /// <summary>Base of SEQUENCE and CHOICE values: components held by index.</summary>
    [Serializable]
    public abstract class Asn1ConstructedType : Asn1Type
    {
        protected abstract Asn1Component[] Components { get; }

        protected int IndexOfTag(int tag)
        {
            Asn1Component[] c = Components;
            for (int i = 0; i < c.Length; i++)
                if (c[i].Tag == tag)
                    return i;
            return -1;
        }

        internal void EncodeComponent(AsnWriter writer, int index, Asn1Type v)
        {
            var tag = new Asn1Tag(TagClass.ContextSpecific, Components[index].Tag, true);
            writer.PushSequence(tag);
            v.Encode(writer);
            writer.PopSequence(tag);
        }

        /// <summary>Reads one explicitly tagged component; returns its index and value, or -1 for an unknown tag.</summary>
        internal int DecodeComponent(AsnReader reader, out Asn1Type v)
        {
            Asn1Tag tag = reader.PeekTag();
            int index = tag.TagClass == TagClass.ContextSpecific ? IndexOfTag(tag.TagValue) : -1;
            if (index < 0)
            {
                reader.ReadEncodedValue();
                v = null;
                return -1;
            }
            AsnReader inner = reader.ReadSequence(tag);
            v = Components[index].Create();
            v.Decode(inner);
            return index;
        }

        internal void PrintComponent(TextWriter writer, int indent, int index, Asn1Type v)
        {
            writer.Write(new string(' ', indent * 2) + Components[index].Name + " ");
            v.Print(writer, indent);
            writer.WriteLine();
        }
    }

    /// <summary>
    /// A SEQUENCE/SET value. The accessor methods of the generated classes make an absent component
    /// present (empty) and return it; the properties return null for an absent component.
    /// </summary>
    [Serializable]
    public abstract class Asn1SequenceType : Asn1ConstructedType
    {
        private Asn1Type[] slots;

        private Asn1Type[] Slots { get { return slots ?? (slots = new Asn1Type[Components.Length]); } }

        protected T Get<T>(int index) where T : Asn1Type
        {
            if (Slots[index] == null)
                Slots[index] = Components[index].Create();
            return (T)Slots[index];
        }

        protected T Peek<T>(int index) where T : Asn1Type { return (T)Slots[index]; }

        protected void Put(int index, Asn1Type value) { Slots[index] = value; }

        protected bool Has(int index) { return Slots[index] != null; }

        public override void ResetType() { slots = null; }

        internal override void Encode(AsnWriter writer)
        {
            writer.PushSequence();
            for (int i = 0; i < Slots.Length; i++)
                if (Slots[i] != null)
                    EncodeComponent(writer, i, Slots[i]);
            writer.PopSequence();
        }

        internal override void Decode(AsnReader reader)
        {
            slots = null;
            AsnReader seq = reader.ReadSequence();
            while (seq.HasData)
            {
                Asn1Type v;
                int i = DecodeComponent(seq, out v);
                if (i >= 0)
                    Slots[i] = v;
            }
            AfterDecode();
        }

        /// <summary>Called once the components are read (resolves open types).</summary>
        protected virtual void AfterDecode() { }

        internal override void Print(TextWriter writer, int indent)
        {
            writer.WriteLine("{");
            for (int i = 0; i < Slots.Length; i++)
                if (Slots[i] != null)
                    PrintComponent(writer, indent + 1, i, Slots[i]);
            writer.Write(new string(' ', indent * 2) + "}");
        }
    }

    /// <summary>A CHOICE value: at most one alternative chosen.</summary>
    [Serializable]
    public abstract class Asn1ChoiceType : Asn1ConstructedType
    {
        private int chosen = -1;
        private Asn1Type value;

        /// <summary>Chooses the alternative (keeping it when already chosen) and returns it.</summary>
        protected T Get<T>(int index) where T : Asn1Type
        {
            if (chosen != index || value == null)
            {
                chosen = index;
                value = Components[index].Create();
            }
            return (T)value;
        }

        protected T Peek<T>(int index) where T : Asn1Type { return chosen == index ? (T)value : null; }

        protected void Put(int index, Asn1Type v)
        {
            if (v == null)
            {
                if (chosen == index) { chosen = -1; value = null; }
                return;
            }
            chosen = index;
            value = v;
        }

        protected bool Is(int index) { return chosen == index; }

        public int ChoiceID { get { return chosen; } }

        public override void ResetType() { chosen = -1; value = null; }

        internal override void Encode(AsnWriter writer)
        {
            if (chosen < 0)
                throw new InvalidOperationException(GetType().Name + ": no alternative chosen");
            EncodeComponent(writer, chosen, value);
        }

        internal override void Decode(AsnReader reader)
        {
            Asn1Type v;
            chosen = DecodeComponent(reader, out v);
            value = v;
        }

        internal override void Print(TextWriter writer, int indent)
        {
            if (chosen < 0) { writer.Write("<none>"); return; }
            writer.Write(Components[chosen].Name + " : ");
            value.Print(writer, indent);
        }
    }

    /// <summary>A SEQUENCE OF value.</summary>
    [Serializable]
    public abstract class Asn1SequenceOfType<T> : Asn1Type where T : Asn1Type
    {
        private List<T> items = new List<T>();

        protected abstract T CreateElement();

        public T NewElement() { return CreateElement(); }
        public void Add(T item) { items.Add(item); }
        public T Get(int index) { return items[index]; }
        public int Count { get { return items.Count; } }
        public override void ResetType() { items = new List<T>(); }

        internal override void Encode(AsnWriter writer)
        {
            writer.PushSequence();
            foreach (T item in items)
                item.Encode(writer);
            writer.PopSequence();
        }

        internal override void Decode(AsnReader reader)
        {
            items = new List<T>();
            AsnReader seq = reader.ReadSequence();
            while (seq.HasData)
            {
                T item = CreateElement();
                item.Decode(seq);
                items.Add(item);
            }
        }

        internal override void Print(TextWriter writer, int indent)
        {
            writer.Write("{ ");
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 0) writer.Write(", ");
                items[i].Print(writer, indent + 1);
            }
            writer.Write(" }");
        }
    }
}

namespace Daltatia.Asn1RT
{
    /// <summary>Encodes a value; Data holds the octets of the last value encoded.</summary>
    public interface IEncoder
    {
        void Encode(Asn1Type value);
        byte[] Data { get; }
    }

    /// <summary>Decodes octets into the given value.</summary>
    public interface IDecoder
    {
        void Decode(byte[] data, Asn1Type value);
    }

    /// <summary>BER encoder (definite lengths).</summary>
    public class BerEncoder : IEncoder
    {
        private byte[] data = new byte[0];
        public byte[] Data { get { return data; } }
        public void Encode(Asn1Type value)
        {
            var writer = new AsnWriter(AsnEncodingRules.BER);
            value.Encode(writer);
            data = writer.Encode();
        }
    }

    /// <summary>BER decoder.</summary>
    public class BerDecoder : IDecoder
    {
        public void Decode(byte[] data, Asn1Type value)
        {
            value.Decode(new AsnReader(data, AsnEncodingRules.BER));
        }
    }
}

namespace Daltatia.Asn1RT.IO
{
    /// <summary>Writes a readable dump of a value (component names and values).</summary>
    public class DefaultAsn1PrintWriter
    {
        private readonly TextWriter writer;
        public DefaultAsn1PrintWriter(TextWriter writer) { this.writer = writer; }
        public void WriteLine(Asn1Type value)
        {
            writer.Write(value == null ? "<null>" : value.GetType().Name + " ");
            if (value != null)
                value.Print(writer, 0);
            writer.WriteLine();
        }
    }
}
