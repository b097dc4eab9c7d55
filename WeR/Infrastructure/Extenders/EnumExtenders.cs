using System;
using System.ComponentModel;
using System.Reflection;

namespace WeR.Infrastructure.Extenders
{
    public static class EnumExtenders
    {
        /// <returns>the member's [Description] text, or its name when it has none</returns>
        public static string GetDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var description = field?.GetCustomAttribute<DescriptionAttribute>();
            return description == null ? value.ToString() : description.Description;
        }
    }
}
