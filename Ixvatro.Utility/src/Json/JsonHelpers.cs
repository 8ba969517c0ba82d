using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ixvatro.Utility.Json
{
    /// <summary>
    /// Puts emitted JSON text into one indented form, so files written by different emitters read
    /// the same whatever spacing their builders used.
    /// </summary>
    public static class JsonHelpers
    {
        /// <summary>
        /// Reparses and re-indents JSON text. Invalid JSON throws a JsonReaderException.
        /// </summary>
        public static string NormalizeJson(string json)
        {
            using (var stringWriter = new StringWriter())
            {
                using (var jsonTextWriter = new JsonTextWriter(stringWriter) { Formatting = Formatting.Indented })
                {
                    NormalizeToken(JToken.Parse(json)).WriteTo(jsonTextWriter);
                }

                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// A detached copy of the token in which every object lists its properties once: a name
        /// written twice by a builder keeps the last value at the place of its first occurrence.
        /// </summary>
        public static JToken NormalizeToken(JToken token)
        {
            var jObject = token as JObject;
            if (jObject != null)
            {
                var result = new JObject();
                foreach (var property in jObject.Properties())
                {
                    result[property.Name] = NormalizeToken(property.Value);
                }

                return result;
            }

            var jArray = token as JArray;
            if (jArray != null)
            {
                var result = new JArray();
                foreach (var item in jArray)
                {
                    result.Add(NormalizeToken(item));
                }

                return result;
            }

            return token == null ? null : token.DeepClone();
        }
    }
}
