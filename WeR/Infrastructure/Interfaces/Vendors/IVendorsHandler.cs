using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.Users;
using WeR.Infrastructure.TimeZone;

namespace WeR.Infrastructure.Interfaces.Vendors
{
    public interface IVendorsHandler
    {
        /// <returns>the vendor, or null when there is none with the id</returns>
        IVendor TryGetVendor(int vendorId);

        IVendor AddOrUpdateVendor(IVendor vendor, IAdministratorAdlUser administratorUser, List<TimeZoneDto> timeZones);
    }
}
