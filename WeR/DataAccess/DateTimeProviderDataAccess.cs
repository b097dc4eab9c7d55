/*
 * Reads the database server's current UTC time and returns it marked with DateTimeKind.Utc, which
 * the value read from SQL Server lacks.
 */
using System;
using System.Globalization;
using WeR.Infrastructure.Interfaces.Helpers;

namespace WeR.DataAccess
{
    public class DateTimeProviderDataAccess : DataAccessBase, IDateTimeProviderDataAccess
    {
        public DateTime GetDbUtcTime()
        {
            return DateTime.SpecifyKind(Convert.ToDateTime(ExecuteScalar("SELECT GETUTCDATE()"), CultureInfo.InvariantCulture), DateTimeKind.Utc);
        }
    }
}
