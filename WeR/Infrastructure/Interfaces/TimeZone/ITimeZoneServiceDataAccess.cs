using System.Collections.Generic;
using WeR.Infrastructure.TimeZone;

namespace WeR.Infrastructure.Interfaces.TimeZone
{
    public interface ITimeZoneServiceDataAccess
    {
        /// <summary>
        /// Adds the time zones the vendor does not have yet; a null list adds none.
        /// </summary>
        void AddOrUpdateTimeZonesForVendor(int vendorId, List<TimeZoneDto> timeZones);
    }
}
