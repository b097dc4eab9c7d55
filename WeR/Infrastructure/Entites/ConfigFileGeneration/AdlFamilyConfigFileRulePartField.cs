using System;
using System.Globalization;

namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// One field of a configuration file entity, written "{separator}{field id}{prefix}{value}":
    /// the separator "\+" parts it from the field before (the first field of an entity has none),
    /// the prefix tells the value's kind ("\+" a number or flag, "\@" text, "\#" a secret). A
    /// number is written in upper-case hexadecimal, anything else as its text.
    /// </summary>
    public class AdlFamilyConfigFileRulePartField
    {
        public const string FieldSeparator = "\\+";

        public AdlFamilyConfigFileRulePartField(AdlConfigFileFieldIdsEnum fieldId, object value, string separator = FieldSeparator, string prefix = FieldSeparator)
        {
            FieldId = fieldId;
            Value = value;
            Separator = separator;
            Prefix = prefix;
        }

        public AdlConfigFileFieldIdsEnum FieldId { get; }

        public object Value { get; }

        public string Separator { get; }

        public string Prefix { get; }

        /// <summary> Fields are written by ascending Order, equal ones in the order they were added. </summary>
        public int Order { get; set; }

        public string Serialize()
        {
            var value = Value is int number ? number.ToString("X") : Convert.ToString(Value, CultureInfo.InvariantCulture);
            return $"{Separator}{(int)FieldId}{Prefix}{value}";
        }
    }
}
