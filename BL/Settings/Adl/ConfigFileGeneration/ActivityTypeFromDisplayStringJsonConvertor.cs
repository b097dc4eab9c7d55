/*
 * Newtonsoft.Json converters for ADL config files. One writes an ActvtTypes value as its display
 * string and reads a display string back through GetEnumValueFromDisplayString. The other writes a
 * day-of-week enum value as a JSON array of names and reads such an array back by OR-ing the names
 * it can parse.
 */
namespace BL.Settings.Adl.ConfigFileGeneration;

using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.Adl;

public class ActivityTypeFromDisplayStringJsonConverter : JsonConverter
{
    public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
    {
        var actvtType = (ActvtTypes)value;
        writer.WriteValue(actvtType.GetDisplayString());
    }

    public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
    {
        return reader.Value.ToString().GetEnumValueFromDisplayString();
    }

    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(string);
    }
}

public class DaysOfWeekFromStringArrayJsonConverter : JsonConverter
{
    public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
    {
        var daysEnum = (AdlRuleDayOfWeekEnum)value;
        // Splitting the enum's text on commas gives one array entry per listed name.
        var days = daysEnum.ToString().Split(',');
        serializer.Serialize(writer, days);
    }

    public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
    {
        return DaysFromStringList(JToken.Load(reader).Values<string>());
    }

    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(System.Array[]);
    }

    /// <summary>
    /// Names are matched case-insensitively and unparsable names are skipped, so
    /// ["monday","Funday"] yields Monday and an empty array yields None.
    /// </summary>
    private static AdlRuleDayOfWeekEnum DaysFromStringList(IEnumerable<string> dayList)
    {
        var days = AdlRuleDayOfWeekEnum.None;
        foreach (var dayString in dayList)
        {
            if (Enum.TryParse<AdlRuleDayOfWeekEnum>(dayString, true, out var day))
            {
                days |= day;
            }
        }
        return days;
    }
}
