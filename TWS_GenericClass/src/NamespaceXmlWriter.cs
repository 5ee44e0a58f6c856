/*
 * Wraps another XmlWriter and forwards every call to it, with two changes. Every element is
 * started in the namespace given at construction, whatever namespace the caller passes.
 * WriteEndElement always produces a full closing tag. Attributes, text and prefix lookups pass
 * through unchanged. Close closes the inner writer, so the wrapper takes over its lifetime.
 */
using System.Xml;
namespace Telvirex.TWS.GenericClass
{
    internal class NamespaceXmlWriter : XmlWriter
    {
        /// <summary>
        /// Inner writer that receives all output. WriteState and prefix lookups are read from it,
        /// so the wrapper keeps no state of its own beyond the namespace.
        /// </summary>
        private XmlWriter _writer;
        private string _namespace;
        #region Overrides
        public NamespaceXmlWriter(XmlWriter writer, string ns)
        {
            this._writer = writer;
            _namespace = ns;
        }

        /// <summary>
        /// Closes the wrapped writer too; it must not be used afterwards.
        /// </summary>
        public override void Close()
        {
            _writer.Close();
        }

        public override void Flush()
        {
            _writer.Flush();
        }

        public override string LookupPrefix(string ns)
        {
            return _writer.LookupPrefix(ns);
        }

        public override void WriteBase64(byte[] buffer, int index, int count)
        {
            _writer.WriteBase64(buffer, index, count);
        }

        public override void WriteCData(string text)
        {
            _writer.WriteCData(text);
        }

        public override void WriteCharEntity(char ch)
        {
            _writer.WriteCharEntity(ch);
        }

        public override void WriteChars(char[] buffer, int index, int count)
        {
            _writer.WriteChars(buffer, index, count);
        }

        public override void WriteComment(string text)
        {
            _writer.WriteComment(text);
        }

        public override void WriteDocType(string name, string pubid, string sysid, string subset)
        {
            _writer.WriteDocType(name, pubid, sysid, subset);
        }

        public override void WriteEndAttribute()
        {
            _writer.WriteEndAttribute();
        }

        public override void WriteEndDocument()
        {
            _writer.WriteEndDocument();
        }

        /// <summary>
        /// Mapped to WriteFullEndElement, so an element with no content is written as
        /// &lt;a&gt;&lt;/a&gt; instead of the self-closing &lt;a/&gt;.
        /// </summary>
        public override void WriteEndElement()
        {
            _writer.WriteFullEndElement();
        }

        public override void WriteEntityRef(string name)
        {
            _writer.WriteEntityRef(name);
        }

        public override void WriteFullEndElement()
        {
            _writer.WriteFullEndElement();
        }

        public override void WriteProcessingInstruction(string name, string text)
        {
            _writer.WriteProcessingInstruction(name, text);
        }

        public override void WriteRaw(string data)
        {
            _writer.WriteRaw(data);
        }

        public override void WriteRaw(char[] buffer, int index, int count)
        {
            _writer.WriteRaw(buffer, index, count);
        }

        /// <summary>
        /// Attributes keep the caller's namespace; only element names are moved into _namespace.
        /// </summary>
        public override void WriteStartAttribute(string prefix, string localName, string ns)
        {
            _writer.WriteStartAttribute(prefix, localName, ns);
        }

        public override void WriteStartDocument(bool standalone)
        {
            _writer.WriteStartDocument(standalone);
        }

        public override void WriteStartDocument()
        {
            _writer.WriteStartDocument();
        }

        /// <summary>
        /// The ns argument is ignored and replaced by _namespace. The prefix is passed through
        /// unchanged.
        /// </summary>
        public override void WriteStartElement(string prefix, string localName, string ns)
        {
            _writer.WriteStartElement(prefix, localName, _namespace);
        }

        public override WriteState WriteState => _writer.WriteState;

        public override void WriteString(string text)
        {
            _writer.WriteString(text);
        }

        public override void WriteSurrogateCharEntity(char lowChar, char highChar)
        {
            _writer.WriteSurrogateCharEntity(lowChar, highChar);
        }

        public override void WriteWhitespace(string ws)
        {
            _writer.WriteWhitespace(ws);
        }
        #endregion Overrides
    }
}
