/*
 * Holds the emergency call defaults: whether calling is on, the number to call, and whether that
 * number may be changed.
 */
namespace WeR.Infrastructure.ServicePackages
{
    public interface IDefaultEmergencyCallSettings
    {
        bool EnableCall { get; set; }

        string EmergencyPhoneNumber { get; set; }

        bool AllowEmergencyPhoneModifications { get; set; }
    }
}
