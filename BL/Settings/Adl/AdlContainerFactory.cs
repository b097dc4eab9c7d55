/*
 * Maps ADL interfaces to their classes in the IoC container so that ADL settings, alerts and
 * close-event checks, account rules with every rule type and validator, rules policies, the task
 * handler and their data access can be resolved by interface. Register only records mappings; a
 * class is built when its interface is resolved. The calls are grouped as settings, then alerts,
 * then rules and validators, then policies, then data access and system parameters.
 */
using BL.Settings.Adl.Alerts;
using BL.Settings.Adl.Alerts.CloseEvents;
using BL.Settings.Adl.Rules;
using BL.Settings.Adl.Rules.Validators;
using LORRITOR.Zeus.Core.Model.Ioc;
using WeR.DataAccess;
using WeR.Infrastructure.Interfaces.Alerts;
using WeR.Infrastructure.Interfaces.Api;
using WeR.Infrastructure.Interfaces.Policies;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;
using WeR.Infrastructure.Interfaces.Resources;
using WeR.Infrastructure.Interfaces.Settings.Adl;
using WeR.Infrastructure.Interfaces.Task;
using WeR.Infrastructure.Interfaces.Vendors;
using WeR.Infrastructure.SystemParameters;

namespace BL.Settings.Adl
{
    /// <summary>
    /// The ADL settings, rules and alerts, with the data access they run on. Everything is
    /// transient: account rules, rules and policies hold state of their own.
    /// </summary>
    public class AdlContainerFactory : IContainerFactory
    {
        public void Register(IIocManager iocManager)
        {
            // Settings types: the ADL settings handler and the vendor, user limitation, emergency
            // call, phone registration and alert interval settings classes.
            iocManager.RegisterType<IAdlSettingsHandler, AdlSettingsHandler>();
            iocManager.RegisterType<IVendorConfigurationSettings, VendorConfigurationSettings>();
            iocManager.RegisterType<IVendorConfigurationUsersLimitation, VendorConfigurationUsersLimitation>();
            iocManager.RegisterType<IVendorConfigurationUsersLimitationItem, VendorConfigurationUsersLimitationItem>();
            iocManager.RegisterType<IActiveEmergencyCallVendorSettings, ActiveEmergencyCallVendorSettings>();
            iocManager.RegisterType<IPhoneRegistrationSettings, PhoneRegistrationSettings>();
            iocManager.RegisterType<IVendorSettings, VendorSettings>();
            iocManager.RegisterType<IAlertIntervalConfig, AlertIntervalConfig>();

            // Alert types: the alerts handler, the close-event validator, the items filter and the
            // notification location, sender and user classes.
            iocManager.RegisterType<IAdlAlertsHandler, AdlAlertsHandler>();
            iocManager.RegisterType<IAdlCloseEventsValidator, AdlCloseEventsValidator>();
            iocManager.RegisterType<IItemsFilter, ItemsFilter>();
            iocManager.RegisterType<INotificationLocation, NotificationLocation>();
            iocManager.RegisterType<INotificationSenderInformation, NotificationSenderInformation>();
            iocManager.RegisterType<IUserNotification, UserNotification>();

            // This is the only registration in this file that is given a lifetime explicitly.
            // Transient means each resolve of IAdlAccountRules builds a new AdlAccountRules, while
            // every other call leaves the lifetime to RegisterType's default.
            iocManager.RegisterType<IAdlAccountRules, AdlAccountRules>(IocRegistrationLifetime.Transient);
            // The rules handler and rule factory come first, then one mapping for each rule type,
            // from period and system id through to unexpected entry or exit.
            iocManager.RegisterType<IAdlRulesHandler, AdlRulesHandler>();
            iocManager.RegisterType<IRuleFactory, RuleFactory>();
            iocManager.RegisterType<IAdlRulePeriod, AdlRulePeriod>();
            iocManager.RegisterType<IAdlRuleSystemId, AdlRuleSystemId>();
            iocManager.RegisterType<IAdlRuleOutOfHome, AdlRuleOutOfHome>();
            iocManager.RegisterType<IAdlRuleOpenDoor, AdlRuleOpenDoor>();
            iocManager.RegisterType<IAdlRuleWandering, AdlRuleWandering>();
            iocManager.RegisterType<IAdlRulePresence, AdlRulePresence>();
            iocManager.RegisterType<IAdlRuleExcessiveNumOfDetections, AdlRuleExcessiveNumOfDetections>();
            iocManager.RegisterType<IAdlRuleUnexpectedPresence, AdlRuleUnexpectedPresence>();
            iocManager.RegisterType<IAdlRuleHighNumOfVisits, AdlRuleHighNumOfVisits>();
            iocManager.RegisterType<IAdlRuleLongStay, AdlRuleLongStay>();
            iocManager.RegisterType<IAdlRuleShortStay, AdlRuleShortStay>();
            iocManager.RegisterType<IAdlRuleShortStayBedroom, AdlRuleShortStayBedroom>();
            iocManager.RegisterType<IAdlRuleLowNumOfVisits, AdlRuleLowNumOfVisits>();
            iocManager.RegisterType<IAdlRuleLowNumOfDetections, AdlRuleLowNumOfDetections>();
            iocManager.RegisterType<IAdlRuleNoActivityDetected, AdlRuleNoActivityDetected>();
            iocManager.RegisterType<IAdlRuleAbsent, AdlRuleAbsent>();
            iocManager.RegisterType<IAdlRuleInactivity, AdlRuleInactivity>();
            iocManager.RegisterType<IAdlRuleSustainedActivity, AdlRuleSustainedActivity>();
            iocManager.RegisterType<IAdlRuleUnexpectedEntryExit, AdlRuleUnexpectedEntryExit>();

            // AdlAccountRules runs every validator on each rule through ResolveAll, which finds
            // named registrations only.
            iocManager.RegisterType<IAdlRuleValidatorBase, AdlRuleDelayValidator>(nameof(AdlRuleDelayValidator));
            // Each validator's registration name is its class name through nameof, so renaming a
            // class renames its registration too.
            iocManager.RegisterType<IAdlRuleValidatorBase, AdlRuleDurationValidator>(nameof(AdlRuleDurationValidator));
            iocManager.RegisterType<IAdlRuleValidatorBase, AdlRuleMaxDetectionsValidator>(nameof(AdlRuleMaxDetectionsValidator));

            // Policy types: the rules policy, its collection, the per-vendor policy, the global
            // and per-rule limitations, and the quantity limit, whose interface
            // IAdlRulesLimitSpeciifcRuleQuantity maps to AdlRulesLimitMaxQuantity.
            iocManager.RegisterType<IAdlRulesPolicy, AdlRulesPolicy>();
            iocManager.RegisterType<IAdlRulesPolicyCollection, AdlRulesPolicyCollection>();
            iocManager.RegisterType<IAdlRulesPolicyForVendor, AdlRulesPolicyForVendor>();
            iocManager.RegisterType<IAdlRulesPolicyItemGlobalLimitations, AdlRulesPolicyItemGlobalLimitations>();
            iocManager.RegisterType<IAdlRulesPolicyRulesLimitations, AdlRulesPolicyRulesLimitations>();
            iocManager.RegisterType<IAdlRulesLimitSpeciifcRuleQuantity, AdlRulesLimitMaxQuantity>();

            // Data access and helpers that the handlers above take: ADL rules, the task handler,
            // configuration policies, ADL users, localized resources and system parameters.
            iocManager.RegisterType<IAdlRulesDataAccess, AdlRulesDataAccess>();
            iocManager.RegisterType<IAdlTaskHandler, AdlTaskHandler>();
            iocManager.RegisterType<IConfigurationPoliciesDataAccess, ConfigurationPoliciesDataAccess>();
            iocManager.RegisterType<IADLUserDataAccess, ADLUserDataAccess>();
            iocManager.RegisterType<IResourceLocalizedDataAccess, ResourceLocalizedDataAccess>();
            iocManager.RegisterType<ISystemParametersManager, SystemParametersManager>();
        }
    }
}
