using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.TimeZone;
using WeR.Infrastructure.TimeZone;

namespace WeR.DataAccess
{
    public class TimeZoneServiceDataAccess : DataAccessBase, ITimeZoneServiceDataAccess
    {
        public void AddOrUpdateTimeZonesForVendor(int vendorId, List<TimeZoneDto> timeZones)
        {
            foreach (var timeZone in timeZones ?? new List<TimeZoneDto>())
            {
                ExecuteNonQuery("INSERT INTO VendorTimeZoneTbl (VendorId, TimeZoneId) SELECT @vendorId, @timeZoneId " +
                    "WHERE NOT EXISTS (SELECT 1 FROM VendorTimeZoneTbl WHERE VendorId = @vendorId AND TimeZoneId = @timeZoneId)",
                    ("@vendorId", vendorId), ("@timeZoneId", timeZone.TimeZoneId));
            }
        }
    }
}
