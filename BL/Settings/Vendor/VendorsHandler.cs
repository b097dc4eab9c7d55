/*
 * Saves a vendor and its time zones, and sets up a vendor that is created for the first time.
 * AddOrUpdateVendor validates first, fills in defaults for a new vendor before the save, and
 * stores time zones after the save. Only for a new vendor does it then seed default administrator
 * alert preferences, optionally add an administrator user, and store default vendor settings.
 * Every step after the save uses the returned vendor's id.
 */
using WeR.Infrastructure.Entites.User;
using WeR.Infrastructure.Interfaces.Logging;
using WeR.Infrastructure.Interfaces.Settings;
using WeR.Infrastructure.Interfaces.Settings.Adl;
using WeR.Infrastructure.Interfaces.TimeZone;
using WeR.Infrastructure.Interfaces.Users;
using WeR.Infrastructure.Interfaces.Vendors;
using WeR.Infrastructure.ServicePackages;
using WeR.Infrastructure.TimeZone;

namespace BL.Settings.Vendor
{
    public class VendorsHandler : IVendorsHandler
    {
        private readonly IVendorsDal _vendorsDal;
        private readonly IAlertPreferencesDefaultsDal _alertPreferencesDefaultsDal;
        private readonly IUsersHandler _usersHandler;
        private readonly IVendorsDefaultHandler _vendorsDefaultHandler;
        private readonly ITimeZoneServiceDataAccess _timeZoneServiceDataAccess;

        public VendorsHandler(
            IVendorsDal vendorsDal,
            IAlertPreferencesDefaultsDal alertPreferencesDefaultsDal,
            IUsersHandler usersHandler,
            IVendorsDefaultHandler vendorsDefaultHandler,
            ITimeZoneServiceDataAccess timeZoneServiceDataAccess
            )
        {
            _vendorsDal = vendorsDal;
            _alertPreferencesDefaultsDal = alertPreferencesDefaultsDal;
            _usersHandler = usersHandler;
            _vendorsDefaultHandler = vendorsDefaultHandler;
            _timeZoneServiceDataAccess = timeZoneServiceDataAccess;
        }

        [Log]
        public IVendor TryGetVendor(int vendorId)
        {
            return _vendorsDal.GetVendor(vendorId, false);
        }

        [Log]
        public IVendor AddOrUpdateVendor(IVendor vendor, IAdministratorAdlUser administratorUser, System.Collections.Generic.List<TimeZoneDto> timeZones)
        {
            vendor.ValidateBeforeSave();
            // IsNew is read once, before the save, so the same flag drives both the pre-save
            // defaults and the post-save setup.
            bool isNewVendor = vendor.IsNew;

            if (isNewVendor)
            {
                _vendorsDefaultHandler.UpdateNewVendorDefaults(vendor);
            }

            var savedVendor = _vendorsDal.AddOrUpdateVendor(vendor);
            // Time zones are written on every call, for new and existing vendors alike, keyed by
            // the saved vendor's id rather than the input's.
            _timeZoneServiceDataAccess.AddOrUpdateTimeZonesForVendor(savedVendor.VendorId, timeZones);

            if (isNewVendor)
            {
                HandleOperationsOnNewVendorAdded(administratorUser, savedVendor);
            }

            return savedVendor;
        }

        /// <summary>
        /// Runs only after the save, because every record it writes is keyed by the saved vendor's
        /// id.
        /// </summary>
        [Log]
        private void HandleOperationsOnNewVendorAdded(IAdministratorAdlUser administratorUser, IVendor savedVendor)
        {

            var adminDefaultAlertPreferences = _vendorsDefaultHandler.GetDefaultAlertPreferencesForUserType(AdlUserRolesEnum.Administrator);
            _alertPreferencesDefaultsDal.AddAdminDefaultDefaultAlertPreferences(adminDefaultAlertPreferences, savedVendor.VendorId);

            // The administrator user is optional. When it is null no user is added, but alert
            // preferences and vendor settings are still seeded.
            if (administratorUser != null)
            {
                // This sets the id on the caller's object before AddUser, so the new user is
                // linked to the vendor that was just saved.
                administratorUser.VendorId = savedVendor.VendorId;
                _usersHandler.AddUser(administratorUser);
            }

            var vendorSettings = _vendorsDefaultHandler.GetDefaultVendorSettings();
            _vendorsDal.AddOrUpdateVendorSettings(vendorSettings, savedVendor.VendorId);
        }

    }
}
