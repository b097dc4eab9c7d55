/*
 * Holds whether a default emergency call is enabled, its phone number, and whether that number may
 * be changed.
 */
using WeR.Infrastructure.ServicePackages;

namespace WeR.Infrastructure.Entites.ServicePackges
{
    public class DefaultEmergencyCallSettings : IDefaultEmergencyCallSettings
    {
        public bool EnableCall { get; set; }

        public string EmergencyPhoneNumber { get; set; }

        public bool AllowEmergencyPhoneModifications { get; set; }
    }
}
