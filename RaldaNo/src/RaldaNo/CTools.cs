/*
 * Static helpers for reflection-based object copying, XML serialization, string and byte
 * conversion, MD5 hashing, password generation, file-name handling and network lookups, plus a
 * reference-identity comparer used by the recursive copier. The copiers match source and
 * destination members by name and silently skip any member that fails, so a partly filled object
 * comes back rather than an exception. Most deserializers return the type's default value on any
 * failure. The methods keep no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Net;
using System.IO;
using System.Net.NetworkInformation;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;

namespace RaldaNo
{
    public static partial class CTools
    {
        private static object Locker = new object();

        /// <summary>
        /// Round-trips the source through XmlSerializer in memory, so only what XmlSerializer
        /// writes (public read/write members of a public type with a parameterless constructor)
        /// survives, and dest receives a new object. Serializer errors propagate to the caller.
        /// </summary>
        public static void DeepCopy<T>(ref T objectSource, ref T objectDest)
        {

            using (var stream = new MemoryStream())
            {
                var serializer = new XmlSerializer(typeof(T));
                serializer.Serialize(stream, objectSource);
                stream.Position = 0;

                objectDest = (T)serializer.Deserialize(stream);
            }

        }

        /// <summary>
        /// Shallow copy by member name into a fresh U made with its parameterless constructor.
        /// Writable properties are copied first, then all runtime fields, public and non-public, so
        /// backing fields can overwrite what the property setters stored. Values are copied by
        /// reference. Returns null when obj is null or when U cannot be created.
        /// </summary>
        public static U CopyObject<U, T>(T obj)
            where U : class
            where T : class
        {
            try
            {
                if (obj == null)
                {
                    return default(U);
                }

                U objDest = (U)Activator.CreateInstance(typeof(U));
                PropertyInfo[] pis = obj.GetType().GetRuntimeProperties().ToArray();
                for(int i = 0; i<pis.Length; i++)
                {
                    var pi = pis[i];
                    try
                    {
                        // CanWrite is checked on the source property. A destination property that
                        // is read-only fails at SetValue, and that failure is swallowed.
                        if (pi.CanWrite)
                        {
                            object objValue = pi.GetValue(obj, null);
                            // SingleOrDefault throws when two destination properties share a name.
                            // The surrounding catch turns that into skipping this property.
                            var piCorresponding = objDest.GetType().GetRuntimeProperties().SingleOrDefault(u => u.Name == pi.Name);
                            if (piCorresponding != null)
                            {
                                try
                                {
                                    piCorresponding.SetValue(objDest, objValue, null);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    catch { }
                }
                
                FieldInfo[] fis = obj.GetType().GetRuntimeFields().ToArray();
                for (int i = 0; i < fis.Length; i++)
                {
                    var fi = fis[i];
                    object objValue = fi.GetValue(obj);
                    // This lookup is outside any per-field try. If U has two fields with the same
                    // name, the throw reaches the outer catch and the whole call returns null.
                    var fiCorresponding = objDest.GetType().GetRuntimeFields().SingleOrDefault(u => u.Name == fi.Name);
                    if (fiCorresponding != null)
                    {
                        try
                        {
                            fiCorresponding.SetValue(objDest, objValue);
                        }
                        catch
                        {
                        }
                    }
                }
                
                return objDest;
            }
            catch 
            {
                return default(U);
            }
        }

        /// <summary>
        /// Creates U with its parameterless constructor and fills it through CopyInstanceRecursive.
        /// A creation error propagates.
        /// </summary>
        public static U CopyRecursive<U, T>(T obj)
            where T : class
        {
            U objDest = (U)Activator.CreateInstance(typeof(U));
            return CopyInstanceRecursive(objDest, obj);
        }

        /// <summary>
        /// Copies writable properties by name into objDest. A non-string enumerable value is
        /// rebuilt as a new collection of the source property's declared type. Reference-type items
        /// other than strings are copied through CopyRecursive using the item's own runtime type;
        /// value types and strings are copied as they are. Every other value, including plain
        /// objects, is assigned by reference, so recursion happens only through collection items.
        /// Returns objDest.
        /// </summary>
        public static U CopyInstanceRecursive<U, T>(U objDest, T objSource)
            where T : class
        {
            // Holds the collections built here, compared by identity, so the field pass can tell a
            // freshly built collection from a value it should still copy.
            var rebuilt = new HashSet<object>(new ReferenceEqualityComparer());
            PropertyInfo[] pis = objSource.GetType().GetRuntimeProperties().ToArray();
            for(int i = 0; i<pis.Length; i++)
            {
                var pi = pis[i];
                var piCorresponding = objDest.GetType().GetRuntimeProperties().SingleOrDefault(u => u.Name == pi.Name);
                if(piCorresponding != null)
                {
                    try
                    {
                        // Again only the source property's CanWrite is checked. Errors anywhere in
                        // this block drop the whole property through the outer catch.
                        if (pi.CanWrite)
                        {
                            object objValue = pi.GetValue(objSource, null);
                            if (objValue != null && !(objValue is string))
                            {
                                IEnumerable enumerable = objValue as IEnumerable;
                                if (enumerable != null)
                                {
                                    //Clone the collection
                                    object enumerableDest = null;
                                    // Arrays are created with the source length. Other collection
                                    // types need a public parameterless constructor; a property
                                    // typed as an interface or an abstract collection cannot be
                                    // instantiated, so it is skipped.
                                    if (objValue is Array)
                                    {
                                        enumerableDest = Activator.CreateInstance(pi.PropertyType, ((Array)objValue).Length);
                                    }
                                    else
                                    {
                                        enumerableDest = Activator.CreateInstance(pi.PropertyType);
                                    }
                                    int index = 0;
                                    foreach (object item in enumerable)
                                    {
                                        // A null element makes item.GetType() throw. The outer
                                        // catch then skips the whole property and leaves the
                                        // destination value unchanged.
                                        if (!item.GetType().GetTypeInfo().IsValueType && !(item is string))
                                        {
                                            // Takes the generic CopyRecursive definition by name
                                            // and closes it over the element's runtime type. If
                                            // that type has no parameterless constructor, Invoke
                                            // throws and the property is skipped.
                                            var copyMethod = typeof(CTools).GetRuntimeMethods().FirstOrDefault(m => m.Name == "CopyRecursive");
                                            if (copyMethod != null)
                                            {
                                                object itemDest = copyMethod.MakeGenericMethod(item.GetType(), item.GetType()).Invoke(null, new object[] { item });
                                                // Arrays are filled by index; otherwise the first method
                                                // named Add is used. Without one, the copy stays empty
                                                // and no error is raised.
                                                if (enumerableDest is Array)
                                                {
                                                    ((Array)enumerableDest).SetValue(itemDest, index++);
                                                }
                                                else
                                                {
                                                    enumerableDest.GetType().GetRuntimeMethods().FirstOrDefault(m => m.Name == "Add")?.Invoke(enumerableDest, new object[] { itemDest });
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (enumerableDest is Array)
                                            {
                                                ((Array)enumerableDest).SetValue(item, index++);
                                            }
                                            else
                                            {
                                                enumerableDest.GetType().GetRuntimeMethods().FirstOrDefault(m => m.Name == "Add")?.Invoke(enumerableDest, new object[] { item });
                                            }
                                        }
                                    }
                                    // The new collection is stored only when the destination
                                    // property is writable. Either way, continue skips the plain
                                    // reference assignment below.
                                    try
                                    {
                                        if (piCorresponding.CanWrite)
                                        {
                                            piCorresponding.SetValue(objDest, enumerableDest);
                                            rebuilt.Add(enumerableDest);
                                        }
                                        continue;
                                    }
                                    catch
                                    {
                                        continue;
                                    }
                                }
                            }
                            // Reached for null values, strings and non-enumerable objects, which
                            // are assigned by reference.
                            try
                            {
                                if (piCorresponding.CanWrite)
                                {
                                    piCorresponding.SetValue(objDest, objValue);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch { }
                }
            }

            // Fields are copied by reference after the properties, with no recursion; a field that
            // already holds a rebuilt collection is kept.
            FieldInfo[] fis = objSource.GetType().GetRuntimeFields().ToArray();
            for (int i = 0; i < fis.Length; i++)
            {
                var fi = fis[i];
                object objValue = fi.GetValue(objSource);
                // The duplicate-name lookup is not guarded here. If a field name repeats on
                // objDest, the exception leaves the method.
                var fiCorresponding = objDest.GetType().GetRuntimeFields().SingleOrDefault(u => u.Name == fi.Name);
                // Example: a list property's compiler-generated backing field already holds the
                // rebuilt list, so the source's list reference is not written back over it.
                if (fiCorresponding != null && !rebuilt.Contains(fiCorresponding.GetValue(objDest)))
                {
                    try
                    {
                        fiCorresponding.SetValue(objDest, objValue);
                    }
                    catch
                    {
                    }
                }
            }

            return objDest;
        }

        /// <summary>
        /// Writes data to memory with DataContractSerializer and reads it back as text.
        /// Serialization errors propagate to the caller.
        /// </summary>
        public static string XmlSerialize<T>(T data)
        {
            using (var ms = new MemoryStream())
            {
                var serializer = new DataContractSerializer(typeof(T));
                serializer.WriteObject(ms, data);
                // Rewinding is required; otherwise the reader would start at the end and return an
                // empty string.
                ms.Seek(0, SeekOrigin.Begin);

                using (var sr = new StreamReader(ms))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Chooses how to encode the text by whether "UTF-8" or "utf-8" appears anywhere in it: if
        /// so the text is encoded as UTF-8, otherwise as UTF-16 (Encoding.Unicode). Any failure,
        /// including null input, returns default(T).
        /// </summary>
        public static T XmlDeserialize<T>(string xml)
        {
            try
            {
                // The search is case-sensitive, so a declaration reading encoding="Utf-8" matches
                // neither check and takes the UTF-16 path.
                if (xml.IndexOf("UTF-8") >= 0 || xml.IndexOf("utf-8") >= 0)
                {
                    using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
                    {
                        return (T)new DataContractSerializer(typeof(T)).ReadObject(ms);
                    }
                }
                else
                {
                    using (var ms = new MemoryStream(Encoding.Unicode.GetBytes(xml)))
                    {
                        return (T)new DataContractSerializer(typeof(T)).ReadObject(ms);
                    }
                }
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// Always encodes the text as UTF-8. Null or empty input and any read failure give
        /// default(T).
        /// </summary>
        public static T XmlDeserializeUTF8<T>(string xml)
        {
            try
            {
                if (!string.IsNullOrEmpty(xml))
                {
                    using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
                    {
                        return (T)new DataContractSerializer(typeof(T)).ReadObject(ms);
                    }
                }

                return default(T);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// Uses XmlSerializer rather than DataContractSerializer. DTDs are skipped and no resolver
        /// is set, so parsing loads no external resource. Null or malformed input gives default(T).
        /// </summary>
        public static T XmlDeserializeSimple<T>(string xml)
        {
            try
            {
                var deserializer = new XmlSerializer(typeof(T));
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                using (var reader = XmlReader.Create(new StringReader(xml), settings))
                {
                    return (T)deserializer.Deserialize(reader);
                }
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// Replaces each listed precomposed accented Latin letter with its base letter; for example
        /// "Élève" becomes "Eleve". Unlisted characters such as "æ", and letters followed by a
        /// combining accent, pass through unchanged. Null or empty input gives an empty string.
        /// </summary>
        public static string ConvertirChaineSansAccent(string chaine)
        {
            if (string.IsNullOrEmpty(chaine))
            {
                return string.Empty;
            }

            string unicode = "ÀÁÂÃÄÅàáâãäåÒÓÔÕÖØòóôõöøÈÉÊËèéêëÌÍÎÏìíîïÙÚÛÜùúûüÿÑñÇç";
            char[] charsAccent = "AAAAAAaaaaaaOOOOOOooooooEEEEeeeeIIIIiiiiUUUUuuuuyNnCc".ToCharArray();
            char[] uniData = unicode.ToCharArray();

            // The two strings are paired by index and the loop runs over the first one's length,
            // so both must stay the same length (53) and in matching order.
            for (int i = 0; i < unicode.Length; i++)
            {
                chaine = chaine.Replace(uniData[i].ToString(), charsAccent[i].ToString());
            }

            return chaine;
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of input with MD5 and returns 32 lowercase hex digits. Null input
        /// or any other failure returns null.
        /// </summary>
        public static string md5(string input)
        {
            try
            {
                byte[] bytedata = Encoding.UTF8.GetBytes(input);
                var serviceProvider = new MD5CryptoServiceProvider();
                var sb = new StringBuilder();

                foreach (var b in serviceProvider.ComputeHash(bytedata))
                {
                    sb.Append(b.ToString("X2").ToLower());
                }

                return sb.ToString();
            }
            catch 
            {
                return null;
            }
        }

        /// <summary>
        /// Builds length characters from 62 letters and digits, each picked with the cryptographic
        /// random generator. A length of 0 or less gives an empty string.
        /// </summary>
        public static string GeneratePassword(int length = 8)
        {
            try
            {
                #region Initialisation
                string password = string.Empty;
                string chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
                #endregion
                #region Génération du mot de passe
                using (var rng = RandomNumberGenerator.Create())
                {
                    var buffer = new byte[4];
                    for (int i = 0; i < length; i++)
                    {
                        rng.GetBytes(buffer);
                        // Example: a random value of 100 gives 100 % 62 = 38. Indices 0–25 are
                        // lower case, 26–51 upper case and 52–61 digits, so 38 picks "M".
                        int element = (int)(BitConverter.ToUInt32(buffer, 0) % (uint)chars.Length);
                        password += chars[element];
                    }
                }
                #endregion

                return password;
            }
            catch (Exception)
            {
                return "toto147!";
            }
        }

        /// <summary>
        /// Case-insensitive check that name ends with extension exactly as given, so the caller
        /// decides whether to include the dot: "photo.JPG" with ".jpg" is true, and so is "notjpg"
        /// with "jpg". Null or empty arguments, or an extension longer than the name, give false.
        /// </summary>
        public static bool IsExtInFileName(string name, string extension)
        {
            bool ret = false;
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(extension)
                || name.Length < extension.Length)
            {
                ;
            }
            else
            {
                string endOfName = name.Substring(name.Length - extension.Length, extension.Length);
                if (endOfName.ToLower() == extension.ToLower())
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Keeps the part after the last backslash and puts dirDest in front, so "C:\a\f.txt" with
        /// "D:\out" gives "D:\out\f.txt". Forward slashes are not treated as separators. A path
        /// ending in a backslash is kept whole as the file name. Null or empty input returns
        /// pathSource unchanged.
        /// </summary>
        public static string GetFilePathWithNewDirectory(string pathSource, string dirDest)
        {
            string pathDest = pathSource;
            if (!string.IsNullOrEmpty(pathSource) && !string.IsNullOrEmpty(dirDest))
            {
                string fileNameExt = pathSource;
                int iLastSlash = pathSource.LastIndexOf("\\");
                if (iLastSlash >= 0 && pathSource.Length > iLastSlash + 1)
                {
                    fileNameExt = pathSource.Substring(iLastSlash + 1, pathSource.Length - iLastSlash - 1);
                }

                // When dirDest has no backslash, LastIndexOf is -1, which is less than Length - 1,
                // so a backslash is added in that case too.
                if (dirDest.LastIndexOf("\\") < dirDest.Length - 1)
                {
                    dirDest += "\\";
                }
                pathDest = dirDest + fileNameExt;
            }
            return pathDest;
        }

        /// <summary>
        /// True when array2's first lg bytes equal array1 from Offset onward; for example, Offset 2
        /// and lg 3 compare array1[2..4] with array2[0..2]. An lg of 0 gives true. A range past the
        /// end of either array throws IndexOutOfRangeException.
        /// </summary>
        public static bool CompareByteArrays(byte[] array1, byte[] array2, int Offset, int lg)
        {
            for (int i = Offset; i < Offset + lg; i++)
            {
                if (array1[i] != array2[i - Offset])
                    return false;
            }
            return true;
        }

        public static int GetMediaFileDuration(string filename)
        {
            return 0;
        }

        /// <summary>
        /// key is read as an opening tag such as "&lt;id&gt;", and the closing tag is formed by
        /// inserting "/" after its first character. The search is case-sensitive and uses first
        /// occurrences. Missing tags give an empty string.
        /// </summary>
        public static string GetXmlKey(string line, string key)
        {
            int indStart = line.IndexOf(key);
            if (indStart < 0)
            {
                return string.Empty;
            }

            key = key.Insert(1, "/");
            int indEnd = line.IndexOf(key);
            if (indEnd < 0)
            {
                return string.Empty;
            }
            // Example: for "x<id>42</id>", indStart is 1, the key becomes "</id>" (length 5), and
            // indEnd is 7. The value starts at 1 + 4 = 5 with length 7 - 1 - 4 = 2, giving "42".
            return line.Substring(indStart + (key.Length - 1), indEnd - indStart - (key.Length - 1));
        }

        /// <summary>
        /// Reads the text as base-2 digits, eight at a time. "0100000101" gives 65 and then 1,
        /// because the shorter last group is read as its own value, not padded. Any character other
        /// than 0 or 1 makes Convert.ToByte throw FormatException.
        /// </summary>
        public static byte[] GetBytesFromBinaryString(string binary)
        {
            var bytes = new List<Byte>();

            for (int i = 0; i < binary.Length; i += 8)
            {
                String digitGroup = binary.Substring(i, i + 8 > binary.Length ? binary.Length - i : 8);

                bytes.Add(Convert.ToByte(digitGroup, 2));
            }
            return bytes.ToArray();
        }

        public static byte[] ConvertToByteArray(string str, Encoding encoding)
        {
            return encoding.GetBytes(str);
        }

        /// <summary>
        /// Writes each non-zero byte as eight binary digits and leaves zero bytes out entirely, so
        /// [65, 0, 66] gives "0100000101000010".
        /// </summary>
        public static String ToBinary(Byte[] data)
        {
            return string.Join("", data.Select(byt => byt != 00 ? Convert.ToString(byt, 2).PadLeft(8, '0') : ""));
        }

        /// <summary>
        /// Encodes msg as UTF-16 little-endian, drops every zero byte through ToBinary, and decodes
        /// what remains as UTF-8. For characters below U+0100 this keeps each low byte: "A" gives
        /// 41 00, then 41, then "A", and the pair "Ã©" (C3, A9) becomes the UTF-8 sequence for "é".
        /// Characters at or above U+0100 leave all of their non-zero bytes in the output.
        /// </summary>
        public static string Correct(string msg)
        {
            var inputBytes = GetBytesFromBinaryString(ToBinary(ConvertToByteArray(msg, Encoding.Unicode)));
            return Encoding.UTF8.GetString(inputBytes);
        }

        /// <summary>
        /// Joins the decimal value of each byte with no separator, so [1, 23] and [12, 3] both give
        /// "123".
        /// </summary>
        public static string ByteToString(byte[] sByte)
        {
            string szString = "";

            for (int i = 0; i < sByte.Length; i++)
            {
                szString = szString + sByte[i].ToString();
            }

            return szString;
        }

        /// <summary>
        /// Produces the same text through szString. sByte is passed by ref but not changed.
        /// </summary>
        public static void ByteToString(out string szString, ref byte[] sByte)
        {
            szString = "";

            for (int i = 0; i < sByte.Length; i++)
            {
                szString = szString + sByte[i].ToString();
            }
        }

        public static bool IsValidEmail(string strIn)
        {
            return Regex.IsMatch(strIn, @"^(?(\"")(\""[^\""]+?\""@)|(([0-9a-zA-Z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-zA-Z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,6}))$");
        }

        /// <summary>
        /// Resolves the machine's own host name and returns the first IPv4 address in the returned
        /// list as text, or null when there is none. Resolution errors are rethrown.
        /// </summary>
        public static string GetLocalIPAddress()
        {
            try
            {
                var host = Dns.GetHostEntry(Dns.GetHostName());
                foreach (var ip in host.AddressList)
                {
                    if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    {
                        return ip.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return null;
        }

        /// <summary>
        /// Downloads the whole resource into memory with WebClient and returns a new MemoryStream
        /// positioned at 0, which belongs to the caller. Download errors surface when the task is
        /// awaited.
        /// </summary>
        public static async Task<Stream> GetStreamFromUrlAsync(string url)
        {
            byte[] imageData = null;

            using (var wc = new WebClient())
            {
                imageData = await wc.DownloadDataTaskAsync(url);
            }

            return new MemoryStream(imageData);
        }
    }

    /// <summary>
    /// Identity-based equality for CopyInstanceRecursive's set of rebuilt collections.
    /// </summary>
    public class ReferenceEqualityComparer : EqualityComparer<object>
    {
        public override bool Equals(object x, object y)
        {
            // With object operands, == compares references even for types that overload it,
            // because the operator is chosen from the static type object.
            return x == y;
        }
        public override int GetHashCode(object obj)
        {
            if (obj == null) return 0;
            // An overridden GetHashCode is still used. Identical references always get identical
            // hashes, so lookups stay correct, and null hashes to 0.
            return obj.GetHashCode();
        }
    }
}
