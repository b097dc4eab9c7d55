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

        /// <returns>the activity type with this display string (any letter case), Unknown when none has it</returns>
        public static ActvtTypes GetEnumValueFromDisplayString(this string displayString)
        {
            foreach (ActvtTypes activityType in Enum.GetValues(typeof(ActvtTypes)))
            {
                if (string.Equals(activityType.GetDisplayString(), displayString, StringComparison.OrdinalIgnoreCase))
                {
                    return activityType;
                }
            }

            return ActvtTypes.Unknown;
        }
    }
}
