using System;

namespace WeR.Infrastructure.Entites.ConfigFileGeneration
{
    /// <summary>
    /// The days of a weekly rule schedule, one bit each, as the configuration file holds them.
    /// </summary>
    [Flags]
    public enum AdlConfigFileDaysOfWeekEnum
    {
        NONE = 0,
        SUNDAY = 1,
        MONDAY = 2,
        TUESDAY = 4,
        WEDNESDAY = 8,
        THURSDAY = 16,
        FRIDAY = 32,
        SATURDAY = 64
    }
}
