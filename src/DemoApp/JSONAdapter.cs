/*
 * Converts JSON text into Hashtable, ArrayList and plain values by walking the Json.NET token tree
 * recursively. For example, {"a":[1,2]} becomes a Hashtable whose key "a" maps to an ArrayList of
 * two long values.
 */
using System.Collections;
using Newtonsoft.Json.Linq;

namespace DemoApp
{
    /// <summary>
    /// Parses JSON text: objects come back as Hashtable, arrays as ArrayList, and the rest as
    /// plain values.
    /// </summary>
    public class JSONAdapter
    {
        public object ToObject(string json)
        {
            // JToken.Parse throws JsonReaderException on malformed text.
            return ToObject(JToken.Parse(json));
        }

        private static object ToObject(JToken token)
        {
            if (token.Type == JTokenType.Object)
            {
                Hashtable table = new Hashtable();
                foreach (JProperty property in ((JObject)token).Properties())
                {
                    table[property.Name] = ToObject(property.Value);
                }
                return table;
            }
            if (token.Type == JTokenType.Array)
            {
                ArrayList list = new ArrayList();
                foreach (JToken item in token)
                {
                    list.Add(ToObject(item));
                }
                return list;
            }
            // Any token that is neither an object nor an array is cast to JValue; a JSON null
            // yields a null value.
            return ((JValue)token).Value;
        }
    }
}
