using Newtonsoft.Json;

namespace TWS_AkioUnified
{
    public static class CObjectExtensions
    {
        /// <summary>
        /// Deep copy through a JSON round trip: public fields and properties are copied, nothing is
        /// shared with the source.
        /// </summary>
        public static T Copy<T>(this T source)
        {
            if (source == null)
                return default(T);
            var settings = new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore };
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source, settings), settings);
        }
    }
}
