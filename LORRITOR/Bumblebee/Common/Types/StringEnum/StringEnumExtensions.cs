/*
 * Translates between enum members and the text in their StringValue attribute, using reflection on
 * every call. GetStringValue reads the attribute on the member's own field. GetEnumValue scans the
 * enum's public static fields and returns the first one whose text matches. When nothing matches,
 * either direction throws MessageCodeTranslationFailedException.
 */
using System;
using System.Reflection;
using LORRITOR.Bumblebee.Common.Exceptions;

namespace LORRITOR.Bumblebee.Common.Types.StringEnum
{
    /// <summary>
    /// Maps enum members to and from their StringValue text.
    /// </summary>
    public static class StringEnumExtensions
    {
        public static string GetStringValue(this Enum value)
        {
            // A value that names no single member, such as an undefined number, gives a name with
            // no field. The field is then null, and the call throws.
            var field = value.GetType().GetField(value.ToString());
            var attribute = field == null ? null : field.GetCustomAttribute<StringValueAttribute>();
            if (attribute == null)
            {
                throw new MessageCodeTranslationFailedException(value.GetType().Name, value.ToString());
            }

            return attribute.Value;
        }

        public static object GetEnumValue(string value, Type enumType)
        {
            foreach (var field in enumType.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var attribute = field.GetCustomAttribute<StringValueAttribute>();
                // The comparison is ordinal and case-sensitive. If two members share a text, the
                // first field returned wins.
                if (attribute != null && attribute.Value == value)
                {
                    return field.GetValue(null);
                }
            }

            throw new MessageCodeTranslationFailedException(enumType.Name, value);
        }
    }
}
