using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.PasswordPolicy;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;
using WeR.Infrastructure.Interfaces.Settings.Adl;

namespace WeR.Infrastructure.Interfaces.Policies
{
    /// <summary>
    /// The policies a vendor's settings and service packages name.
    /// </summary>
    public interface IConfigurationPoliciesDataAccess
    {
        /// <summary> The rules policy of each of the vendor's service packages, or of those in the filter. </summary>
        IAdlRulesPolicyForVendor GetRulesPolicyForVendor(int vendorId, List<string> servicePackageFilter);

        List<IVendorConfigurationUsersLimitation> GetUserPoliciesForVendor(int vendorId);

        /// <summary> Null when the vendor names no password policy. </summary>
        IPasswordPolicy GetPasswordPolicyForVendor(int vendorId);
    }
}
