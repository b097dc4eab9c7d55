using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WeR.Infrastructure.Extenders
{
    public static class JsonExtenders
    {
        /// <returns>the token's text; empty for a missing or null token</returns>
        public static string SafeReadValueFromElement(this JToken token)
        {
            return token == null || token.Type == JTokenType.Null ? string.Empty : token.ToString();
        }

        /// <returns>the JSON of the child at the dotted path, "null" when there is none</returns>
        public static string SafeReadChildTokenFromElement(this JObject element, string path)
        {
            return (element.SelectToken(path) ?? JValue.CreateNull()).ToString(Formatting.None);
        }

        /// <returns>the text of the element under the key, or null when there is none</returns>
        public static string SafeReadValueFromElement(this JObject jObject, string key)
        {
            return jObject[key]?.ToString();
        }
    }
}
