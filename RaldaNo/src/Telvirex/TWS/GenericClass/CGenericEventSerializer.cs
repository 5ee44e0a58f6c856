/*
 * Converts CGenericEvent objects to and from DataContract XML. An outgoing event becomes either an
 * indented XML string or a byte array. An incoming XML string is first encoded into bytes with a
 * named text encoding and then read by the one-argument byte method. The serializers and writer
 * settings are built once in the constructor and reused by every call.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace Telvirex.TWS.GenericClass
{
    public class CGenericEventSerializer
    {
        DataContractSerializer genericEventSerializer;
        DataContractSerializer genericEventSerializerXml;
        System.Xml.Serialization.XmlSerializer genericXMLserializer;
        /// <summary>
        /// Indent is set here once and affects only the string output; the byte output takes no
        /// writer settings.
        /// </summary>
        XmlWriterSettings settings;

        public CGenericEventSerializer()
        {
            genericEventSerializer = new DataContractSerializer(typeof(CGenericEvent));
            genericEventSerializerXml = new DataContractSerializer(typeof(CGenericEvent));
            settings = new XmlWriterSettings();
            settings.Indent = true;
        }

        public string serializeGenericEventToXmlFromObject(CGenericEvent genericEvent)
        {
            StringBuilder sb = new StringBuilder();

                // The writer must be disposed before sb.ToString(), because disposing flushes the
                // buffered XML into the builder; reading earlier could return a cut-off string.
                using (XmlWriter writer = XmlWriter.Create(sb, settings))
                {
                  genericEventSerializerXml.WriteObject(writer, genericEvent);
                }
           

            return sb.ToString();
        }

        public byte[] serializeGenericEventFromObject(CGenericEvent genericEvent)
        {
            MemoryStream msEvent = null;

            // A null event returns null rather than an empty array, so callers must check for
            // null.
            if (genericEvent != null)
            {

                    msEvent = new MemoryStream();
                    genericEventSerializer.WriteObject(msEvent, genericEvent);
                    return msEvent.ToArray();
    
            }
            return null;
        }
        public CGenericEvent deserializeXmlToGenericEvent(string xml)
        {
            // GetEncoding runs here, outside the byte method's try, so an unknown encoding name
            // throws to the caller instead of giving null.
            System.Text.Encoding encodingFormat = System.Text.Encoding.GetEncoding(RaldaNo.CDelimiter.MsgEncoding);
            return deserializeByteToGenericEvent(encodingFormat.GetBytes(xml));
        }

        public CGenericEvent deserializeXmlToGenericEvent(string xml, string encodingName)
        {
            System.Text.Encoding encodingFormat = System.Text.Encoding.GetEncoding(encodingName);
            return deserializeByteToGenericEvent(encodingFormat.GetBytes(xml));
        }

        public CGenericEvent deserializeByteToGenericEvent(byte[] bytes, string encodingName)
        {
            CGenericEvent genericEvent = null;
            MemoryStream msEvent;
                // Any failure, such as null bytes or malformed XML, is caught and leaves
                // genericEvent null, so null means either no input or bad input.
                try
                {
                  
                    msEvent = new MemoryStream(bytes);
                    genericEvent = (CGenericEvent)genericEventSerializer.ReadObject(msEvent);
                }
                catch (Exception ex)
                {
                }
       
            return genericEvent;
        }
        public CGenericEvent deserializeByteToGenericEvent(byte[] bytes)
        {
            CGenericEvent genericEvent = null;
            MemoryStream msEvent;
                // Here GetEncoding sits inside the try, so an unknown MsgEncoding name also ends
                // in a null result.
                try
                {
                    System.Text.Encoding encodingFormat = System.Text.Encoding.GetEncoding(RaldaNo.CDelimiter.MsgEncoding);
                    msEvent = new MemoryStream(bytes);
                    genericEvent = (CGenericEvent)genericEventSerializer.ReadObject(msEvent);
                }
                catch (Exception ex)
                {
                }
        

            return genericEvent;
        }
       
    }
}
