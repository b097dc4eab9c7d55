/*
 * Supplies default values for new vendors, per-role user alert settings, vendor settings and
 * service package settings. Vendor defaults are written into the passed vendor, and only into
 * collections that are still empty. Interface-typed settings objects are resolved from the IoC
 * container and then filled in. Per-role user alert defaults are built as new objects on each
 * call. Apart from the constant language id, no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORRITOR.Zeus.Core.Model.Enums;
using WeR.Infrastructure.Entites.ServicePackges;
using WeR.Infrastructure.Entites.User;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.Api;
using WeR.Infrastructure.Interfaces.Users;
using WeR.Infrastructure.Interfaces.Vendors;
using WeR.Infrastructure.ServicePackages;

namespace BL.Settings.Vendor
{
    public class VendorsDefaultHandler : IVendorsDefaultHandler
    {
        /// <summary>
        /// Language key under which the vendor's single VendorName is stored when the vendor has no
        /// localized names yet.
        /// </summary>
        private const int DefaultLanguageId = 1;

        /// <summary>
        /// Each collection is filled only when it is empty, so a vendor that already has any name
        /// or any account status keeps them as they are.
        /// </summary>
        public void UpdateNewVendorDefaults(IVendor newVendor)
        {
            if (!newVendor.VendorNames.Any())
            {
                newVendor.VendorNames.AddOrUpdate(DefaultLanguageId, newVendor.VendorName);
            }

            if (!newVendor.AccountStatuses.Any())
            {
                SetAccountStatusesDefault(newVendor); 
            }
        }

        /// <summary>
        /// Gives a vendor with no statuses one starting status, with KeyId 1 and marked as the
        /// default.
        /// </summary>
        private static void SetAccountStatusesDefault(IVendor vendor)
        {
            IAccountStatus newAccountStatus = IocManager.Instance.Resolve<IAccountStatus>();
            newAccountStatus.KeyId = 1;
            newAccountStatus.DisplayName = "Active";
            newAccountStatus.Description = "Active Status";
            newAccountStatus.IsDefault = true;
            vendor.AccountStatuses.AddOrUpdate(newAccountStatus);
        }

        /// <summary>
        /// Picks the preset by role, and the Family role gets the resident preset. careGiverType is
        /// passed on only for CareGiver and is ignored for other roles. Any other role value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public DefaultUserSettings GetDefaultAlertPreferencesForUserType(AdlUserRolesEnum userRoles, CareGiverType? careGiverType = null)
        {
            switch (userRoles)
            {
                case AdlUserRolesEnum.Admin:
                    return GetDefaultAlertPreferencesForAdmin();
                case AdlUserRolesEnum.CareGiver:
                    return GetDefaultAlertPreferencesForCareGiver(careGiverType);
                case AdlUserRolesEnum.Family:
                    return GetDefaultAlertPreferencesForResident();
                default:
                    throw new ArgumentOutOfRangeException(nameof(userRoles), userRoles, null);
            }
        }
        /// <summary>
        /// Caregivers get alerts by email and SMS but no reports. Low and excessive activity alerts
        /// are off and every other alert type is on. careGiverType is copied as given and may be
        /// null.
        /// </summary>
        private DefaultUserSettings GetDefaultAlertPreferencesForCareGiver(CareGiverType? careGiverType)
        {
            return new DefaultUserSettings
            {
                Role = AdlUserRolesEnum.CareGiver,
                CareGiverType = careGiverType,
                CommunicationMethods = new CommunicationMethodsSettings
                {
                    sendAlertsByEmail = true,
                    sendAlertsBySMS = true,
                    sendReportsByEmail = false,
                    sendReportsBySMS = false
                },
                AlertPreferences = new AlertPreferencesSettings
                {
                    sos = true,
                    doorOpen = true,
                    notAtHome = true,
                    presence = true,
                    lowActivity = false,
                    excessiveActivity = false,
                    possibleFall = true,
                    abnormalActivity = true,
                    unexpectedEntryExit = true,
                    smoke = true,
                    waterLeakage = true,
                    extremeTemperature = true,
                    technical = true,
                    gas = true
                }
            };
        }
        /// <summary>
        /// Every alert type is on, but every communication method flag is false, both for alerts
        /// and for reports.
        /// </summary>
        private DefaultUserSettings GetDefaultAlertPreferencesForResident()
        {
            return new DefaultUserSettings
            {
                Role = AdlUserRolesEnum.Family,
                CareGiverType = null,
                CommunicationMethods = new CommunicationMethodsSettings
                {
                    sendAlertsByEmail = false,
                    sendAlertsBySMS = false,
                    sendReportsByEmail = false,
                    sendReportsBySMS = false
                },
                AlertPreferences = new AlertPreferencesSettings
                {
                    sos = true,
                    doorOpen = true,
                    notAtHome = true,
                    presence = true,
                    lowActivity = true,
                    excessiveActivity = true,
                    possibleFall = true,
                    abnormalActivity = true,
                    unexpectedEntryExit = true,
                    smoke = true,
                    waterLeakage = true,
                    extremeTemperature = true,
                    technical = true,
                    gas = true
                } 
            };
        }
        /// <summary>
        /// Uses the same channels as the caregiver preset. It differs in that presence alerts are
        /// off while low and excessive activity alerts are on.
        /// </summary>
        private DefaultUserSettings GetDefaultAlertPreferencesForAdmin()
        {
            return new DefaultUserSettings
            {
                Role = AdlUserRolesEnum.Admin,
                CareGiverType = null,
                CommunicationMethods = new CommunicationMethodsSettings
                {
                    sendAlertsByEmail = true,
                    sendAlertsBySMS = true,
                    sendReportsByEmail = false,
                    sendReportsBySMS = false
                },
                AlertPreferences = new AlertPreferencesSettings
                {
                    sos = true,
                    doorOpen = true,
                    notAtHome = true,
                    presence = false,
                    lowActivity = true,
                    excessiveActivity = true,
                    possibleFall = true,
                    abnormalActivity = true,
                    unexpectedEntryExit = true,
                    smoke = true,
                    waterLeakage = true,
                    extremeTemperature = true,
                    technical = true,
                    gas = true
                }
            };
        }

        /// <summary>
        /// The resolved settings object gets a named password policy key and an interval of 10. Any
        /// other members keep whatever values the container gave them.
        /// </summary>
        public IVendorSettings GetDefaultVendorSettings()
        {
            IVendorSettings vendorSettings = IocManager.Instance.Resolve<IVendorSettings>();
            vendorSettings.PasswordPolicy = "PasswordPolicyDefault";
            vendorSettings.PanelTimeZoneChangeInterval = 10;
            return vendorSettings;
        }

        /// <summary>
        /// Emergency calling starts disabled, with an empty number and no user changes allowed. The
        /// nested settings are built first so they can be attached to the package settings. A null
        /// hardware list throws from the LINQ Any call inside the rule policy lookup.
        /// </summary>
        public IServicePackageDefaultSettings GetServicePackageDefaultSettings(List<ServicePackagePanelWareTypeDto> servicePackagePanelHardwares)
        {
            IDefaultEmergencyCallSettings defaultEmergencyCallSettings = IocManager.Instance.Resolve<IDefaultEmergencyCallSettings>();
            defaultEmergencyCallSettings.EnableCall = false;
            defaultEmergencyCallSettings.EmergencyPhoneNumber = string.Empty;
            defaultEmergencyCallSettings.AllowEmergencyPhoneModifications = false;

            IServicePackageDefaultSettings servicePackageDefaultSettings = IocManager.Instance.Resolve<IServicePackageDefaultSettings>();
            servicePackageDefaultSettings.DefaultEmergencyCallSettings = defaultEmergencyCallSettings;
            servicePackageDefaultSettings.NotificationAddLocationDetails = false;
            servicePackageDefaultSettings.NotificationAddApplicationLink = false;
            servicePackageDefaultSettings.UserPolicyId = "UserPolicyDefault";
            // A zero activity report interval and a null periodic test period are the starting
            // values here.
            servicePackageDefaultSettings.ActivityReportIntervalDefault = 0;
            servicePackageDefaultSettings.PeriodicTestPeriodDefault = null;
            // The rule policy is the only value that depends on the input; all other values are
            // fixed.
            servicePackageDefaultSettings.RulesPolicyId = GetServicePackageSettingRulePolicyId(servicePackagePanelHardwares);
            servicePackageDefaultSettings.OfflineThreshold = 360; 
            return servicePackageDefaultSettings;
        }

        /// <summary>
        /// Checks packages in priority order rather than list order: Security first, then Health,
        /// then TrialAndDemo. For example, a list holding one Health entry and one Security entry
        /// gives RulePolicyProDefault.
        /// </summary>
        private string GetServicePackageSettingRulePolicyId(List<ServicePackagePanelWareTypeDto> servicePackagePanelHardwares)
        {
            if(servicePackagePanelHardwares.Any(o => o.PanelServicePackage == PanelServicePackages.Security))
            {
                return "RulePolicyProDefault";
            }
            if (servicePackagePanelHardwares.Any(o => o.PanelServicePackage == PanelServicePackages.Health))
            {
                return "RulePolicyFamilyDefault";
            }
            // TrialAndDemo and the fallthrough give the same id, so an empty list or a list with
            // only other package types also yields RulePolicyNoRules.
            if (servicePackagePanelHardwares.Any(o => o.PanelServicePackage == PanelServicePackages.TrialAndDemo))
            {
                return "RulePolicyNoRules";
            }
            return "RulePolicyNoRules"; 
        }
    }
}
