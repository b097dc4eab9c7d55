/*
 * Gives the current time for any clock the enum names, and reads the database's clock through a
 * data access that it takes from the IoC container.
 */
using System;
using WeR.Infrastructure.Infrastructure.Ioc;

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
                case DateTimeProviderTypeEnum.Current:
                    return DateTime.Now;
                case DateTimeProviderTypeEnum.UTC:
                    return DateTime.UtcNow;
                case DateTimeProviderTypeEnum.DatabaseUtcTime:
                    // Resolves the data access again on every call, so IDateTimeProviderDataAccess
                    // has to be registered in the container before a database clock is asked for.
                    return IocManager.Instance.Resolve<IDateTimeProviderDataAccess>().GetDbUtcTime();
                case DateTimeProviderTypeEnum.DatabaseTime:
                    // Converts the database reading with this machine's time zone rules, not the
                    // database's.
                    return IocManager.Instance.Resolve<IDateTimeProviderDataAccess>().GetDbUtcTime().ToLocalTime();
                default:
                    return null;
            }
        }
    }
}
