using System;
using WeR.Infrastructure.Infrastructure.Ioc;

namespace WeR.Infrastructure.Interfaces.Helpers
{
    /// <summary>
    /// Reads a clock through the registered date-time provider.
    /// </summary>
    public static class DateTimeService
    {
        public static DateTime? Get(DateTimeProviderTypeEnum dateTimeProviderType)
        {
            return IocManager.Instance.Resolve<IDateTimeProvider>().Get(dateTimeProviderType);
        }
    }
}
