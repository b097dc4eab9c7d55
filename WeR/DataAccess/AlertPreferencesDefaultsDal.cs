/*
 * Saves default alert preferences for a vendor and role. The whole DefaultUserSettings object is
 * serialized to JSON with Newtonsoft, and the role is also stored on its own as its integer value.
 */
using Newtonsoft.Json;
using WeR.Infrastructure.Entites.User;
using WeR.Infrastructure.Interfaces.Settings;

namespace WeR.DataAccess
{
    public class AlertPreferencesDefaultsDal : DataAccessBase, IAlertPreferencesDefaultsDal
    {
        public void AddAdminDefaultDefaultAlertPreferences(DefaultUserSettings defaultUserSettings, int vendorId)
        {
            ExecuteNonQuery("INSERT INTO AlertPreferencesDefaultTbl (VendorId, Role, Preferences) VALUES (@vendorId, @role, @preferences)",
                ("@vendorId", vendorId), ("@role", (int)defaultUserSettings.Role), ("@preferences", JsonConvert.SerializeObject(defaultUserSettings)));
        }
    }
}
