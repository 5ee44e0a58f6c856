/*
 * Extracts tagged values from message text and supplies cached delimiter byte sequences, all in
 * one shared text encoding. Each extractor takes bytes or a string. Bytes are first decoded with
 * MsgEncoding, then the value is cut out between the first start tag and the first end tag; when
 * either tag is absent the result is an empty string. All state is static. The constructor and the
 * MsgEncoding setter write the single encoding name, and each cached byte array is built with
 * whatever encoding is current on its first read, so the encoding has to be settled before any of
 * them is touched.
 */
using System;
using System.Linq;
using System.Text;

namespace RaldaNo
{
    public class CDelimiter
    {       
        /// <summary>
        /// Lazily built caches. Each one is filled on the first read of its property and then kept
        /// for the life of the process.
        /// </summary>
        private static byte[] _oneZeroDelimiter;
        private static byte[] _zeroDelimiter;
        private static byte[] _staticDelimiter;
        private static byte[] _auditBuffer;
        private static byte[] _auditDelimiterBuffer;
        /// <summary>
        /// Shared encoding name. The constructor overwrites it on every call, while the MsgEncoding
        /// setter writes it only when it is null or empty.
        /// </summary>
        private static string _msgEncoding;

        /// <summary>
        /// IsStringWaitForGenericEvent upper-cases both these tags and the text before comparing,
        /// so the check ignores case.
        /// </summary>
        private const string STRINITB = "<TWS_WaitForGenericEvent>";
        private const string STRINITE = "</TWS_WaitForGenericEvent>";
        /// <summary>
        /// Every tag the extractors search for is already upper-case, and they need that: they
        /// search an upper-cased copy of the text, so the match ignores case, while the value is
        /// cut from the original text and keeps its case.
        /// </summary>
        private const string STRTOKENB = "<TOKENGUID>";
        private const string STRTOKENE = "</TOKENGUID>";
        private const string STRMOBILEB = "<MOBILEGUID>";
        private const string STRMOBILEE = "</MOBILEGUID>";

        private const string STRUSRGUIDB = "<USERGUID>";
        private const string STRUSRGUIDE = "</USERGUID>";

        private const string STROBJGUIDB = "<OBJECTGUID>";
        private const string STROBJGUIDE = "</OBJECTGUID>";

        private const string STREVENTTYPEB = "<EVENTTYPE>";
        private const string STREVENTTYPEE = "</EVENTTYPE>";

        public CDelimiter(string msgEncoding)
        {
            _msgEncoding = msgEncoding;
        }

        /// <summary>
        /// Decodes the whole buffer with MsgEncoding. Any failure, including a null buffer or an
        /// unknown encoding name, gives an empty string instead of an exception.
        /// </summary>
        public static string GetString(byte[] buf)
        {
            string s = string.Empty;
            try
            {
                s = Encoding.GetEncoding(MsgEncoding).GetString(buf, 0, buf.Length);
            }
            catch { }

            return s;
        }

        /// <summary>
        /// True only when the text starts with the opening tag and the first closing tag ends
        /// exactly at the end of the text, case ignored. Byte arrays are decoded first; any other
        /// object type gives false.
        /// </summary>
        public static bool IsStringWaitForGenericEvent(object buf)
        {
            bool ret = false;

            object o = buf;
            if (o is byte[])
            {
                o = Encoding.GetEncoding(MsgEncoding).GetString(buf as byte[], 0, (buf as byte[]).Length);
            }

            if (o is string)
            {
                var iB = (o as string).ToUpper().IndexOf(STRINITB.ToUpper());
                var iE = (o as string).ToUpper().IndexOf(STRINITE.ToUpper());
                // Example: "<TWS_WaitForGenericEvent>x</TWS_WaitForGenericEvent>" is 52 characters
                // long and iE is 26, which equals 52 - 26, so the result is true. A trailing
                // newline would make it false.
                ret = iB == 0 && iE == ((o as string).Length - STRINITE.Length);
            }

            return ret;
        }


        /// <summary>
        /// Returns the text between the first &lt;TOKENGUID&gt; and the first &lt;/TOKENGUID&gt;.
        /// It is empty when either tag is missing or the input is neither a string nor bytes.
        /// </summary>
        public static string GetTokenGuid(object buf)
        {
            string ret = string.Empty;
            object o = buf;
            if (o is byte[])
            {
                o = Encoding.GetEncoding(MsgEncoding).GetString(buf as byte[], 0, (buf as byte[]).Length);
            }

            if (o is string)
            {
                var iB = (o as string).ToUpper().IndexOf(STRTOKENB);
                var iE = (o as string).ToUpper().IndexOf(STRTOKENE);
                if (iB >= 0 && iE >= 0)
                {
                    // The length is the end-tag index minus the start of the value. For
                    // "<TOKENGUID>ab</TOKENGUID>" the value starts at 11 and iE is 13, giving 2
                    // characters. If the end tag came first, the length would be negative and
                    // Substring would throw.
                    ret = (o as string).Substring(iB + STRTOKENB.Length, iE - (iB + STRTOKENB.Length));
                }
            }

            return ret;
        }

        /// <summary>
        /// Same extraction as GetTokenGuid, for the MOBILEGUID tags.
        /// </summary>
        public static string GetMobileGuid(object buf)
        {
            string ret = string.Empty;
            object o = buf;
            if (o is byte[])
            {
                o = Encoding.GetEncoding(MsgEncoding).GetString(buf as byte[], 0, (buf as byte[]).Length);
            }

            if (o is string)
            {
                var iB = (o as string).ToUpper().IndexOf(STRMOBILEB);
                var iE = (o as string).ToUpper().IndexOf(STRMOBILEE);
                if (iB >= 0 && iE >= 0)
                {
                    ret = (o as string).Substring(iB + STRMOBILEB.Length, iE - (iB + STRMOBILEB.Length));
                }
            }

            return ret;
        }

        /// <summary>
        /// Decodes with MsgEncoding and delegates to the string overload. Unlike GetString, a null
        /// buffer or a decoding error is not caught here.
        /// </summary>
        public static string GetObjectGuid(byte[] buf)
        {
            return GetObjectGuid(Encoding.GetEncoding(MsgEncoding).GetString(buf, 0, buf.Length));
        }

        /// <summary>
        /// Same tag extraction as GetTokenGuid, for OBJECTGUID. A null string throws.
        /// </summary>
        public static string GetObjectGuid(string s)
        {
            string ret = string.Empty;
            var iB = s.ToUpper().IndexOf(STROBJGUIDB);
            var iE = s.ToUpper().IndexOf(STROBJGUIDE);
            if (iB >= 0 && iE >= 0)
            {
                ret = s.Substring(iB + STROBJGUIDB.Length, iE - (iB + STROBJGUIDB.Length));
            }

            return ret;
        }

        /// <summary>
        /// Byte and string overloads follow the same pattern as GetObjectGuid, for the EVENTTYPE
        /// tags.
        /// </summary>
        public static string GetEventType(byte[] buf)
        {
            return GetEventType(Encoding.GetEncoding(MsgEncoding).GetString(buf, 0, buf.Length));
        }

        public static string GetEventType(string s)
        {
            string ret = string.Empty;
            var iB = s.ToUpper().IndexOf(STREVENTTYPEB);
            var iE = s.ToUpper().IndexOf(STREVENTTYPEE);
            if (iB >= 0 && iE >= 0)
            {
                ret = s.Substring(iB + STREVENTTYPEB.Length, iE - (iB + STREVENTTYPEB.Length));
            }

            return ret;
        }

        /// <summary>
        /// Byte and string overloads follow the same pattern as GetObjectGuid, for the USERGUID
        /// tags.
        /// </summary>
        public static string GetUserGuid(byte[] buf)
        {
            return GetUserGuid(Encoding.GetEncoding(MsgEncoding).GetString(buf, 0, buf.Length));
        }

        public static string GetUserGuid(string s)
        {
            string ret = string.Empty;
            var iB = s.ToUpper().IndexOf(STRUSRGUIDB);
            var iE = s.ToUpper().IndexOf(STRUSRGUIDE);
            if (iB >= 0 && iE >= 0)
            {
                ret = s.Substring(iB + STRUSRGUIDB.Length, iE - (iB + STRUSRGUIDB.Length));
            }

            return ret;
        }

        /// <summary>
        /// A single zero byte. Every caller gets this same array, so writing into it changes it for
        /// all of them.
        /// </summary>
        public static byte[] ONEZERODELIMITER
        {
            get
            {
                if (_oneZeroDelimiter == null)
                {
                    _oneZeroDelimiter = new byte[1];
                }

                return _oneZeroDelimiter;
            }
        }

        /// <summary>
        /// Eight zero bytes, shared in the same way as ONEZERODELIMITER.
        /// </summary>
        public static byte[] ZERODELIMITER
        {
            get
            {
                if (_zeroDelimiter == null)
                {
                    _zeroDelimiter = new byte[8];
                }

                return _zeroDelimiter;
            }
        }

        /// <summary>
        /// DELIMITER encoded with the encoding current at the first read. A later change of
        /// MsgEncoding does not rebuild it.
        /// </summary>
        public static byte[] STATICDELIMITER
        {
            get
            {
                if(_staticDelimiter == null)
                {
                    _staticDelimiter = Encoding.GetEncoding(MsgEncoding).GetBytes(DELIMITER);
                }

                return _staticDelimiter;
            }
        }

        /// <summary>
        /// Fixed marker text. Both STATICDELIMITER and DELIMITER_MSG come from it.
        /// </summary>
        public static string DELIMITER
        {
            get
            {
                return "82E51812-45C9-4733";
            }
        }

        /// <summary>
        /// An AUDIT generic-event XML document, encoded with the encoding current at the first
        /// read.
        /// </summary>
        public static byte[] AUDITBUFFER
        {
            get
            {
                if (_auditBuffer == null)
                {
                    _auditBuffer = Encoding.GetEncoding(MsgEncoding).GetBytes("<CGenericEvent><EventType>AUDIT</EventType></CGenericEvent>");
                }

                return _auditBuffer;
            }
        }

        /// <summary>
        /// AUDITBUFFER immediately followed by STATICDELIMITER, built once. Reading it also builds
        /// both of those caches if they are still empty.
        /// </summary>
        public static byte[] AUDITANDDELIMITERBUFFER
        {
            get
            {
                if(_auditDelimiterBuffer == null)
                {
                    _auditDelimiterBuffer = AUDITBUFFER.Concat(STATICDELIMITER.ToList()).ToArray();
                }

                return _auditDelimiterBuffer;
            }
        }

        /// <summary>
        /// While no name is set, the getter returns the UTF-8 web name ("utf-8"). The setter is
        /// write-once: after a non-empty name is stored, later sets are ignored, although the
        /// constructor can still replace it.
        /// </summary>
        public static string MsgEncoding
        {
            get
            {
                if(_msgEncoding == null || _msgEncoding == string.Empty)
                {
                    return Encoding.UTF8.WebName;
                }

                return _msgEncoding;
            }
            set
            {
                if(_msgEncoding == null || _msgEncoding == string.Empty)
                {
                    _msgEncoding = value;
                }
            }
        }

        /// <summary>
        /// Always the UTF-8 web name, whatever MsgEncoding holds.
        /// </summary>
        public static string MsgEncodingUTF8
        {
            get
            {
                return Encoding.UTF8.WebName;
            }
        }

        /// <summary>
        /// Path separator used when joining the configuration folder and a file name.
        /// </summary>
        public const string BACKSLASH = "\\";

        /// <summary>
        /// Joins two sentences of a log message.
        /// </summary>
        public const string POINT_SPACE = ". ";

        /// <summary>
        /// Separates the arguments of a plain text message (ASCII unit separator, never found in
        /// XML text).
        /// </summary>
        public const string ARG_SEPARATOR = "\u001F";

        /// <summary>
        /// Separates the entries of a map text message (ASCII record separator, never found in XML
        /// text).
        /// </summary>
        public const string MAP_SEPARATOR = "\u001E";

        /// <summary>
        /// The message delimiter, as text.
        /// </summary>
        public static string DELIMITER_MSG
        {
            get
            {
                return DELIMITER;
            }
        }
    }
}
