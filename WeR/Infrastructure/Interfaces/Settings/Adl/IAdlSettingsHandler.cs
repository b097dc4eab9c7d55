/*
 * Gives a vendor's configuration settings and the number of days before a session token expires.
 */
namespace WeR.Infrastructure.Interfaces.Settings.Adl
{
    public interface IAdlSettingsHandler
    {
        IVendorConfigurationSettings GetVendorConfigurationSettings(int vendorId);

        int GetSessionTokenExpirationDays();
    }
}
