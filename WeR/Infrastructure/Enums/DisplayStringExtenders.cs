using System;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace WeR.Infrastructure.Enums
{
    public static class DisplayStringExtenders
    {
        /// <returns>the member's [Display] name, or its name when it has none</returns>
        public static string GetDisplayString(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var display = field?.GetCustomAttribute<DisplayAttribute>();
            return display?.GetName() ?? value.ToString();
        }
    }
}
