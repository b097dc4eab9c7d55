using System;
using System.Reflection;
using LORRITOR.Bumblebee.Common.Exceptions;

namespace LORRITOR.Bumblebee.Common.Types.CharEnum
{
    /// <summary>
    /// Maps enum members to and from their CharValue character.
    /// </summary>
    public static class CharEnumExtensions
    {
        public static char GetCharValue(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = field == null ? null : field.GetCustomAttribute<CharValueAttribute>();
            if (attribute == null)
            {
                throw new MessageCodeTranslationFailedException(value.GetType().Name, value.ToString());
            }

            return attribute.Value;
        }

        public static object GetEnumValue(char value, Type enumType)
        {
            object defaultValue = null;
            foreach (var field in enumType.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var attribute = field.GetCustomAttribute<CharValueAttribute>();
                if (attribute == null)
                {
                    continue;
                }
                if (attribute.Value == value)
                {
                    return field.GetValue(null);
                }
                if (attribute.Options == CharValueOptions.DefaultValue)
                {
                    defaultValue = field.GetValue(null);
                }
            }

            if (defaultValue == null)
            {
                throw new MessageCodeTranslationFailedException(enumType.Name, value.ToString());
            }

            return defaultValue;
        }
    }
}
