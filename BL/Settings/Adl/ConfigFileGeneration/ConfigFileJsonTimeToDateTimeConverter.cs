/*
 * Converts between DateTime and "HH:mm" JSON strings. Reading always yields 1 January 2010 at the
 * parsed hour and minute, for example "07:30" → 2010-01-01 07:30:00.
 */
using System;
using Newtonsoft.Json;
using System.Linq;

namespace BL.Settings.Adl.ConfigFileGeneration
{
    public class ConfigFileJsonTimeToDateTimeConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(((DateTime)value).ToString("HH:mm"));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var splitted = reader.Value.ToString().Split(':').ToList();
            // Seconds and any third component are ignored. Input without a colon throws
            // ArgumentOutOfRangeException.
            return new DateTime(2010, 1, 1, int.Parse(splitted[0]), int.Parse(splitted[1]), 0);
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }
    }
}
