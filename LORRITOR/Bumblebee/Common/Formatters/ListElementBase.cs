/*
 * Reads an element's fields from text and writes them back by reflection. Properties with a
 * BasicArgumentFormatter attribute are taken in ascending Order; each formatter cuts and parses
 * its part of the text, and the rest of the text moves on to the next field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace LORRITOR.Bumblebee.Common.Formatters
{
    /// <summary>
    /// One element of an ObjectListFormatter field. Its fields are the properties that carry a
    /// BasicArgumentFormatter, read and written in their Order.
    /// </summary>
    public abstract class ListElementBase
    {
        public void Parse(string data)
        {
            foreach (var property in GetFieldProperties())
            {
                var formatter = GetFormatter(property);
                // Only optional fields are skipped, and only once no text is left; a required
                // field on empty text still goes to its formatter.
                if (formatter.IsOptional && data.Length == 0)
                {
                    continue;
                }

                var fieldText = formatter.GetSubstring(data);
                property.SetValue(this, formatter.Parse(fieldText), null);

                // Steps past the field and its delimiter. For example, with delimiter ',' on
                // "AB,CD" the field is "AB", the length is 3, and "CD" is left; Math.Min keeps the
                // cut within the text.
                var fieldLength = fieldText.Length + (formatter.Delimiter.HasValue ? 1 : 0);
                data = data.Substring(Math.Min(fieldLength, data.Length));
            }
        }

        /// <summary>
        /// Elements whose values follow rules override this; the base has none.
        /// </summary>
        public virtual void ValidateArguments()
        {
        }

        public string ToServerString()
        {
            var res = new StringBuilder();
            foreach (var property in GetFieldProperties())
            {
                var formatter = GetFormatter(property);
                var value = property.GetValue(this, null);
                // An optional field whose value is null adds neither its text nor its delimiter.
                if (formatter.IsOptional && value == null)
                {
                    continue;
                }

                res.Append(formatter.Convert(value));
                if (formatter.Delimiter.HasValue)
                {
                    res.Append(formatter.Delimiter.Value);
                }
            }
            return res.ToString();
        }

        private IEnumerable<PropertyInfo> GetFieldProperties()
        {
            // Equal Order values keep the order in which GetProperties returns them.
            return GetType().GetProperties()
                            .Where(p => GetFormatter(p) != null)
                            .OrderBy(p => GetFormatter(p).Order);
        }

        private static BasicArgumentFormatter GetFormatter(PropertyInfo property)
        {
            return property.GetCustomAttribute<BasicArgumentFormatter>(true);
        }
    }
}
