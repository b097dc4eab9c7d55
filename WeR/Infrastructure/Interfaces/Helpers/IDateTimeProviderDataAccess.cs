using System;

namespace WeR.Infrastructure.Interfaces.Helpers
{
    public interface IDateTimeProviderDataAccess
    {
        /// <returns>the database server's clock, in UTC</returns>
        DateTime GetDbUtcTime();
    }
}
