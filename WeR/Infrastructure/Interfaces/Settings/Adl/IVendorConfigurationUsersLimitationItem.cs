/*
 * The highest number of users allowed for one caregiver type; Clone copies it.
 */
using WeR.Infrastructure.Interfaces.Users;

namespace WeR.Infrastructure.Interfaces.Settings.Adl
{
    public interface IVendorConfigurationUsersLimitationItem
    {
        CareGiverType CareGiverType { get; set; }

        int MaxValue { get; set; }

        IVendorConfigurationUsersLimitationItem Clone();
    }
}
