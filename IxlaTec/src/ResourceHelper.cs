using System.IO;
using System.Reflection;

namespace IxlaTec
{
    /// <summary>
    /// Reads the resources embedded in this assembly (the sounds named "IxlaTec.Sounds.*" of
    /// ZenvoTec.DefaultSound).
    /// </summary>
    public static class ResourceHelper
    {
        /// <summary>
        /// The bytes of the embedded resource, or null when the assembly holds no such resource.
        /// </summary>
        public static byte[] GetEmbeddedResourceAsBytes(string resourceName)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                {
                    return null;
                }
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    stream.CopyTo(memoryStream);
                    return memoryStream.ToArray();
                }
            }
        }
    }
}
