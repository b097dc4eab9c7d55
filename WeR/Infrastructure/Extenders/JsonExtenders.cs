using Newtonsoft.Json.Linq;

namespace WeR.Infrastructure.Extenders
{
    public static class JsonExtenders
    {
        /// <returns>the text of the element under the key, or null when there is none</returns>
        public static string SafeReadValueFromElement(this JObject jObject, string key)
        {
            return jObject[key]?.ToString();
        }
    }
}
