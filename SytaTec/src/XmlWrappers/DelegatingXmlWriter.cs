/*
 * Wraps another XmlWriter and passes each call through to it, with two changes: every element
 * start is moved into one fixed namespace, and every element end is written as a full end tag.
 * WriteState, prefix lookup, flushing and closing all report on or act on the wrapped writer, so
 * the wrapper keeps no state of its own beyond the reference to it.
 */
using System.Xml;

namespace XmlWrappers
{
	internal class DelegatingXmlWriter : XmlWriter
	{
		/// <summary>
		/// The writer that receives all output; it is set once in the constructor and never
		/// replaced, and a null value would throw on the first call made through the wrapper.
		/// </summary>
		private XmlWriter innerWriter;
		public DelegatingXmlWriter(XmlWriter writer)
		{
			innerWriter = writer;
		}

		public override void Close()
		{
			innerWriter.Close();
		}

		public override void Flush()
		{
			innerWriter.Flush();
		}

		public override string LookupPrefix(string ns)
		{
			return innerWriter.LookupPrefix(ns);
		}

		public override void WriteBase64(byte[] buffer, int index, int count)
		{
			innerWriter.WriteBase64(buffer, index, count);
		}

		public override void WriteCData(string text)
		{
			innerWriter.WriteCData(text);
		}

		public override void WriteCharEntity(char ch)
		{
			innerWriter.WriteCharEntity(ch);
		}

		public override void WriteChars(char[] buffer, int index, int count)
		{
			innerWriter.WriteChars(buffer, index, count);
		}

		public override void WriteComment(string text)
		{
			innerWriter.WriteComment(text);
		}

		public override void WriteDocType(string name, string pubid, string sysid, string subset)
		{
			innerWriter.WriteDocType(name, pubid, sysid, subset);
		}

		public override void WriteEndAttribute()
		{
			innerWriter.WriteEndAttribute();
		}

		public override void WriteEndDocument()
		{
			innerWriter.WriteEndDocument();
		}

		/// <summary>
		/// Writes an explicit closing tag even for an element with no content, e.g.
		/// &lt;a&gt;&lt;/a&gt; instead of &lt;a/&gt;, the same output as WriteFullEndElement below.
		/// </summary>
		public override void WriteEndElement()
		{
			innerWriter.WriteFullEndElement();
		}

		public override void WriteEntityRef(string name)
		{
			innerWriter.WriteEntityRef(name);
		}

		public override void WriteFullEndElement()
		{
			innerWriter.WriteFullEndElement();
		}

		public override void WriteProcessingInstruction(string name, string text)
		{
			innerWriter.WriteProcessingInstruction(name, text);
		}

		public override void WriteRaw(string data)
		{
			innerWriter.WriteRaw(data);
		}

		public override void WriteRaw(char[] buffer, int index, int count)
		{
			innerWriter.WriteRaw(buffer, index, count);
		}

		public override void WriteStartAttribute(string prefix, string localName, string ns)
		{
			innerWriter.WriteStartAttribute(prefix, localName, ns);
		}

		public override void WriteStartDocument(bool standalone)
		{
			innerWriter.WriteStartDocument(standalone);
		}

		public override void WriteStartDocument()
		{
			innerWriter.WriteStartDocument();
		}

		public override void WriteStartElement(string prefix, string localName, string ns)
		{
			// Discards the namespace the caller passed and uses a fixed one, so every element name
			// comes out in that namespace whatever wrote it; attributes keep the namespace they
			// are given.
			ns = "http://schemas.datacontract.org/2004/07/Telvirex.TWS.GenericClass";
			innerWriter.WriteStartElement(prefix, localName, ns);
		}

		public override WriteState WriteState
		{
			get
			{
				return innerWriter.WriteState;
			}
		}

		public override void WriteString(string text)
		{
			innerWriter.WriteString(text);
		}

		public override void WriteSurrogateCharEntity(char lowChar, char highChar)
		{
			innerWriter.WriteSurrogateCharEntity(lowChar, highChar);
		}

		public override void WriteWhitespace(string ws)
		{
			innerWriter.WriteWhitespace(ws);
		}
	}
}
