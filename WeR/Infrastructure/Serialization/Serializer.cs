/*
 * Turns any object into JSON using Newtonsoft.Json's default settings.
 */
using Newtonsoft.Json;

namespace WeR.Infrastructure.Serialization
{
    public static class Serializer
    {
        public static string ToJson(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
