using System;

namespace WeR.Infrastructure.Interfaces.Helpers
{
    /// <summary>
    /// The clocks of DateTimeService, for code that takes them from the container.
    /// </summary>
    public class DateTimeProvider : IDateTimeProvider
    {
        public DateTime? Get(DateTimeProviderTypeEnum dateTimeProviderType)
        {
            return DateTimeService.Get(dateTimeProviderType);
        }
    }
}
