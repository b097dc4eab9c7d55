using WeR.Infrastructure.Interfaces.Users;

namespace WeR.Infrastructure.Entites.User
{
    /// <summary>
    /// The alert preferences a new user of a role starts with.
    /// </summary>
    public class DefaultUserSettings
    {
        public AdlUserRolesEnum Role { get; set; }

        public CareGiverType? CareGiverType { get; set; }

        public CommunicationMethodsSettings CommunicationMethods { get; set; }

        public AlertPreferencesSettings AlertPreferences { get; set; }
    }
}
