using System;
using System.Globalization;
using WeR.Infrastructure.Interfaces.Helpers;

namespace WeR.DataAccess
{
    public class DateTimeProviderDataAccess : DataAccessBase, IDateTimeProviderDataAccess
    {
        public DateTime GetDbUtcTime()
        {
            return Convert.ToDateTime(ExecuteScalar("SELECT GETUTCDATE()"), CultureInfo.InvariantCulture);
        }
    }
}
