using System;

namespace WeR.Infrastructure.Interfaces.Helpers
{
    /// <summary>
    /// The database's clock.
    /// </summary>
    public interface IDateTimeProviderDataAccess
    {
        DateTime GetDbUtcTime();
    }
}
