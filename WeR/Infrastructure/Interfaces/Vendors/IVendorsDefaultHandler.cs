/*
 * Supplies defaults: it fills in a new vendor, and gives alert preferences for a user role,
 * default vendor settings, and service package defaults worked out from the panel hardware types
 * given.
 */
using System.Collections.Generic;
using WeR.Infrastructure.Entites.ServicePackges;
using WeR.Infrastructure.Entites.User;
using WeR.Infrastructure.Interfaces.Users;
using WeR.Infrastructure.ServicePackages;

namespace WeR.Infrastructure.Interfaces.Vendors
{
    public interface IVendorsDefaultHandler
    {
        void UpdateNewVendorDefaults(IVendor newVendor);

        /// <summary>
        /// careGiverType is optional and defaults to null, so a caller may leave it out for roles
        /// other than caregiver.
        /// </summary>
        DefaultUserSettings GetDefaultAlertPreferencesForUserType(AdlUserRolesEnum userRoles, CareGiverType? careGiverType = null);

        IVendorSettings GetDefaultVendorSettings();

        IServicePackageDefaultSettings GetServicePackageDefaultSettings(List<ServicePackagePanelWareTypeDto> servicePackagePanelHardwares);
    }
}
