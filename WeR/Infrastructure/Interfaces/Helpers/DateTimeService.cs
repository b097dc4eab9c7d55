using System;

namespace WeR.Infrastructure.Interfaces.Helpers
{
    /// <summary>
    /// The current time on the clock asked for.
    /// </summary>
    public static class DateTimeService
    {
        public static DateTime? Get(DateTimeProviderTypeEnum providerType)
        {
            switch (providerType)
            {
                case DateTimeProviderTypeEnum.Local:
                    return DateTime.Now;
                case DateTimeProviderTypeEnum.UTC:
                    return DateTime.UtcNow;
                default:
                    return null;
            }
        }
    }
}
