/*
 * Flattens a JSON document into a dictionary keyed by path strings. DeserializeAndFlatten parses
 * the text, and FillDictionaryFromJToken then recurses through it, using Join to add property
 * names to the path.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace ZalraTia
{
    public static class JsonHelper
    {
        // Deserializes the JSON string into a flat dictionary
        public static Dictionary<string, object> DeserializeAndFlatten(string json)
        {
            var d = new Dictionary<string, object>();
            var x = JToken.Parse(json);
            FillDictionaryFromJToken(d, x, "");
            return d;
        }

        // Recursion
        private static void FillDictionaryFromJToken(Dictionary<string, object> dict, JToken token, string prefix)
        {
            switch (token.Type)
            {
                // Each property extends the path with a dot, e.g. {"a":{"b":1}} gives key "a.b".
                case JTokenType.Object: foreach (var prop in token.Children<JProperty>())
                    {
                        FillDictionaryFromJToken(dict, prop.Value, Join(prefix, prop.Name));
                    }
                    break;

                case JTokenType.Array:
                    // Array positions start at 1 and are appended with no separator, e.g.
                    // {"a":[5,6]} gives "a1"=5 and "a2"=6.
                    var i = 1;
                    foreach (var child in token.Children())
                    {
                        FillDictionaryFromJToken(dict, child, prefix + i.ToString());
                        i++;
                    }
                    break;

                // Leaves store their raw CLR value; a bare root value gets key "". Empty objects
                // and arrays add nothing. Add throws when two paths collide, e.g.
                // {"a1":1,"a":[2]}.
                default: dict.Add(prefix, ((JValue)token).Value);
                    break;
            }
        }

        private static string Join(string prefix, string name)
        {
            // The root prefix is empty, so top-level names get no leading dot.
            return string.IsNullOrEmpty(prefix) ? name : prefix + "." + name;
        }
    }
}
