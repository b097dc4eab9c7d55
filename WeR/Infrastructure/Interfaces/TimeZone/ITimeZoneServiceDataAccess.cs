using System.Collections.Generic;
using WeR.Infrastructure.TimeZone;

namespace WeR.Infrastructure.Interfaces.TimeZone
{
    /// <summary>
    /// Data access for the time zones of panels and vendors.
    /// </summary>
    public interface ITimeZoneServiceDataAccess
    {
        /// <returns>null when the panel has no time zone</returns>
        int? GetPanelTimeZoneIdByPanelAccount(int panelAccount);

        /// <returns>null when the panel has no time zone</returns>
        int? GetPanelTimeZoneId(int panelId);

        bool CheckTimeZoneForVendor(int vendorId, int timeZoneId);

        /// <summary>
        /// Adds the time zones the vendor does not have yet; a null list adds none.
        /// </summary>
        void AddOrUpdateTimeZonesForVendor(int vendorId, List<TimeZoneDto> timeZones);
    }
}
