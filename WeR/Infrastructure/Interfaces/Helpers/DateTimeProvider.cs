/*
 * Answers the machine's current time for the UTC, Local and Current clocks; Local and Current both
 * give local time.
 */
using System;

namespace WeR.Infrastructure.Interfaces.Helpers
{
    /// <summary>
    /// Reads the machine's clock.
    /// </summary>
    public class DateTimeProvider : IDateTimeProvider
    {
        public DateTime? Get(DateTimeProviderTypeEnum dateTimeProviderType)
        {
            switch (dateTimeProviderType)
            {
                case DateTimeProviderTypeEnum.UTC:
                    return DateTime.UtcNow;
                case DateTimeProviderTypeEnum.Local:
                case DateTimeProviderTypeEnum.Current:
                    return DateTime.Now;
                default:
                    // DatabaseTime and DatabaseUtcTime land here, since this provider reads no
                    // database, so callers get null.
                    return null;
            }
        }
    }
}
