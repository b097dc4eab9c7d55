/*
 * A vendor's configuration: user limits for each service type, the SMS switch, its service
 * packages and its password policy.
 */
using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.PasswordPolicy;
using WeR.Infrastructure.ServicePackages;

namespace WeR.Infrastructure.Interfaces.Settings.Adl
{
    public interface IVendorConfigurationSettings
    {
        int VendorId { get; set; }

        /// <summary>
        /// Holds one entry for each service package, each listing its caregiver caps.
        /// </summary>
        List<IVendorConfigurationUsersLimitation> UsersLimitationForServiceType { get; set; }

        bool SmsEnabled { get; set; }

        IVendorServicePackages ServicePackages { get; set; }

        IPasswordPolicy PasswordPolicy { get; set; }
    }
}
