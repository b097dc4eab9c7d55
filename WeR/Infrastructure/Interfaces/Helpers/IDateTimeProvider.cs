using System;

namespace WeR.Infrastructure.Interfaces.Helpers
{
    public interface IDateTimeProvider
    {
        /// <returns>the time of the given clock (by default UTC), or null when this provider does not read it</returns>
        DateTime? Get(DateTimeProviderTypeEnum dateTimeProviderType = DateTimeProviderTypeEnum.UTC);
    }
}
