/*
 * Assembles a per-vendor settings object from user and password policies, service packages and
 * vendor-filtered system parameters, and reads the session token lifetime from the authorization
 * policy parameters. The injected managers and data-access objects are the only shared state, and
 * each call queries them anew.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.Settings.Adl;
using WeR.Infrastructure.ServicePackages;
using WeR.Infrastructure.SystemParameters;
using WeR.Infrastructure.Interfaces.Policies;

namespace BL.Settings.Adl
{
    public class AdlSettingsHandler : IAdlSettingsHandler
    {
        private readonly ISystemParametersManager _systemParametersManager;
        private readonly IServicePackageDataAccess _servicePackageDataAccess;
        private readonly IConfigurationPoliciesDataAccess _configurationPoliciesDataAccess;

        /// <summary>
        /// Settings name passed to the filter so only this vendor's parameters under these defaults
        /// are returned.
        /// </summary>
        private const string VendorSettingsNameDefault = "AdlVendorSettingsDefaults";

        private const string AdlAuthorizationPolicyName = "AdlAuthorizationPolicy";
        private const string SessionTokenExpirationDaysName = "SessionTokenExpirationDays";

        public AdlSettingsHandler(ISystemParametersManager systemParametersManager,
                                IServicePackageDataAccess servicePackageDataAccess,
                                IConfigurationPoliciesDataAccess configurationPoliciesDataAccess
                                )
        {
            _systemParametersManager = systemParametersManager;
            _servicePackageDataAccess = servicePackageDataAccess;
            _configurationPoliciesDataAccess = configurationPoliciesDataAccess;
        }

        public IVendorConfigurationSettings GetVendorConfigurationSettings(int vendorId)
        {
            // The settings object comes from the IoC container, not a constructor, and every
            // property is then filled in here.
            var vendorConfigurationSettings = IocManager.Instance.Resolve<IVendorConfigurationSettings>();

            vendorConfigurationSettings.VendorId = vendorId;
            vendorConfigurationSettings.UsersLimitationForServiceType = _configurationPoliciesDataAccess.GetUserPoliciesForVendor(vendorId);

            var systemParameters = Utility.GetFilteredSystemParameters(_systemParametersManager, VendorSettingsNameDefault, vendorId);

            if (systemParameters.Any())
            {
                // When any filtered parameters exist, exactly one must have key SmsEnabled or
                // Single throws; text that doesn't parse as a boolean leaves smsEnabled false.
                bool.TryParse(systemParameters.Single(o => o.SystemParameterKey.ParameterKey == "SmsEnabled").Value, out var smsEnabled);
                vendorConfigurationSettings.SmsEnabled = smsEnabled;
            }
            else
            {
                // With no parameters for the vendor, SMS defaults to enabled.
                vendorConfigurationSettings.SmsEnabled = true;
            }

            vendorConfigurationSettings.ServicePackages = _servicePackageDataAccess.GetPackages(vendorId);
            vendorConfigurationSettings.PasswordPolicy = _configurationPoliciesDataAccess.GetPasswordPolicyForVendor(vendorId);

            return vendorConfigurationSettings;
        }

        public int GetSessionTokenExpirationDays()
        {
            var systemParameter = new SystemParameterData()
            {
                SystemParameterKey = Utility.CreateSystemParameterKey(SystemParameterKey.CallerIdentifierDefault,
                                                AdlAuthorizationPolicyName, SessionTokenExpirationDaysName)
            };

            // Only the first loaded definition is used; an empty result gives null and falls
            // through to the default.
            var systemParameterLoaded = _systemParametersManager.LoadDefenition(systemParameter).FirstOrDefault();

            if (systemParameterLoaded != null && int.TryParse(systemParameterLoaded.Value, out int result))
            {
                return result;
            }

            // Fallback of 30 days when the parameter is missing or not an integer, e.g. a stored
            // "abc" returns 30.
            return 30;
        }

        private bool GetUserHasLimitsValue(IEnumerable<SystemParameterData> systemParameters)
        {
            // A missing key yields false, but duplicate keys make SingleOrDefault throw, and
            // bool.Parse throws on non-boolean text, unlike the TryParse used for SmsEnabled.
            var usersLimitedSetting = systemParameters.SingleOrDefault(o => o.SystemParameterKey.ParameterKey == "NumberOfUsersInPanelLimited");

            if (usersLimitedSetting == null)
                return false;

            return bool.Parse(usersLimitedSetting.Value);
        }
    }
}
