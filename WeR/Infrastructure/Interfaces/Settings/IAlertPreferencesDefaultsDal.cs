using WeR.Infrastructure.Entites.User;

namespace WeR.Infrastructure.Interfaces.Settings
{
    /// <summary>
    /// The alert preferences a vendor's new users start with.
    /// </summary>
    public interface IAlertPreferencesDefaultsDal
    {
        void AddAdminDefaultDefaultAlertPreferences(DefaultUserSettings defaultUserSettings, int vendorId);
    }
}
