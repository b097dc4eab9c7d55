using System;

namespace WeR.Infrastructure.Enums.Adl
{
    /// <summary>
    /// The weekdays a rule applies on, one bit each.
    /// </summary>
    [Flags]
    public enum AdlRuleDayOfWeekEnum
    {
        None = 0,
        SUNDAY = 1,
        MONDAY = 2,
        TUESDAY = 4,
        WEDNESDAY = 8,
        THURSDAY = 16,
        FRIDAY = 32,
        SATURDAY = 64
    }
}
