// Stand-in for the ASN.1 runtime (namespace Daltatia.Asn1RT) that the CSTA codec is generated on;
// not served. Base types of the generated values, and the XER decoder objects the connector makes.
using System.Collections;
using System.Collections.Generic;

namespace Daltatia.Asn1RT
{
    public class Asn1Type
    {
        public virtual string PrintableValue { get { return ToString(); } }
    }

    /// <summary>A SEQUENCE/SET value; Length is the number of components present.</summary>
    public class Asn1ConstructedType : Asn1Type
    {
        public virtual int Length { get { return 0; } }
    }

    /// <summary>A SEQUENCE OF / SET OF value.</summary>
    public class Asn1ConstructedOfType : Asn1Type, IEnumerable
    {
        protected readonly List<object> items = new List<object>();
        public int Count { get { return items.Count; } }
        public object this[int index] { get { return items[index]; } }
        public void Add(object item) { items.Add(item); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    /// <summary>A value printed as text (identifiers, numbers).</summary>
    public class Asn1PrintableValue : Asn1Type
    {
        private readonly string _value;
        public Asn1PrintableValue(string value) { _value = value; }
        public override string PrintableValue { get { return _value; } }
    }

    /// <summary>XER (XML) decoder of the generated types.</summary>
    public class ExtendedXerDecoder
    {
        private readonly Dictionary<string, string> _properties = new Dictionary<string, string>();

        /// <summary>Binds a prefix-qualified name (e.g. "csta3:value") to a namespace URI (017).</summary>
        public void SetProperty(string name, string value) { _properties[name] = value; }

        /// <summary>When set, element and attribute names are matched without their namespace (017).</summary>
        public bool IsIgnoringNamespace { get; set; }
    }

    /// <summary>Process-wide set-up of the XER decoder tables.</summary>
    public static class CXerDecoder
    {
        public static bool Initialized { get; private set; }
        public static void _Init() { Initialized = true; }
    }
}

namespace Daltatia.Asn1RT.Type
{
    internal static class NamespaceMarker { }
}
