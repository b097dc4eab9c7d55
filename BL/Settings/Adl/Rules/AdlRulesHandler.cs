/*
 * Reads and saves an account's ADL rules for a panel, reads a vendor's rules policy, and writes
 * default rules to a panel. Setting defaults first requires the panel to have a user account. It
 * then chooses between the stored rules and freshly loaded defaults based on the panel's hardware
 * service package. Default rules get their rule and period names translated into the resident's
 * language before saving. All reads and writes go through the injected data-access services, and
 * the handler holds no other state.
 */
using System.Collections.Generic;
using System.Linq;
using BL.Settings.Aspects;
using WeR.Infrastructure.Aspects;
using WeR.Infrastructure.Entites.Resources;
using WeR.Infrastructure.Enums.Resources;
using WeR.Infrastructure.Interfaces.Api;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;
using WeR.Infrastructure.Interfaces.Resources;
using WeR.Infrastructure.Interfaces.Users;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Interfaces.Policies;
using LORRITOR.Zeus.Core.Model.Enums;

namespace BL.Settings.Adl.Rules
{
    [AdlModuleExecAspect]
    public class AdlRulesHandler : IAdlRulesHandler
    {
        private readonly IAdlRulesDataAccess _adlRulesDataAccess;
        private readonly IPanelsDataManagerAdl _panelsDataManagerAdl;
        private readonly IADLUserDataAccess _adlUserDataAccess;
        private readonly IResourceLocalizedDataAccess _resourceLocalizedDataAccess;
        private readonly IConfigurationPoliciesDataAccess _configurationPoliciesDataAccess;

        public AdlRulesHandler(
            IAdlRulesDataAccess adlRulesDataAccess,
            IPanelsDataManagerAdl panelsDataManagerAdl,
            IADLUserDataAccess  adlUserDataAccess,
            IResourceLocalizedDataAccess resourceLocalizedDataAccess,
            IConfigurationPoliciesDataAccess configurationPoliciesDataAccess)
        {
            _adlRulesDataAccess = adlRulesDataAccess;
            _panelsDataManagerAdl = panelsDataManagerAdl;
            _adlUserDataAccess = adlUserDataAccess;
            _resourceLocalizedDataAccess = resourceLocalizedDataAccess;
            _configurationPoliciesDataAccess = configurationPoliciesDataAccess;
        }

        /// <summary>
        /// The filter is passed through unchanged, so the data access decides what a null filter
        /// means.
        /// </summary>
        public IAdlRulesPolicyForVendor GetRulesPolicyForVendor(int vendorId, List<string> servicePackageFilter = null)
        {
            return _configurationPoliciesDataAccess.GetRulesPolicyForVendor(vendorId, servicePackageFilter);
        }

        public IAdlAccountRules GetRulesForAccount(string accountIdentifier, int panelId)
        {
            return _adlRulesDataAccess.GetRules(accountIdentifier, panelId);
        }

        public void SaveRulesForAccount(string accountIdentifier, int panelId)
        {
            // Loads the stored rules for the account and panel and saves them back without
            // changes.
            GetRulesForAccount(accountIdentifier, panelId).Save();
        }

        /// <summary>
        /// Sets the default rules for the panel.
        /// </summary>
        /// <param name="accountIdentifier">The account identifier.</param>
        /// <param name="panelId">The panel identifier.</param>
        public void SetDefaultRulesToPanel(string accountIdentifier, int panelId)
        {
            // A panel without a user account gets nothing loaded or saved.
            if (_panelsDataManagerAdl.GetUserAccount(panelId) == null)
                return;

            var rulesToSave = GetRulesToSaveForDefaults(accountIdentifier, panelId);

            // Null means nothing should be written: either a commercial package that already has
            // content, or a service package not handled below.
            if (rulesToSave != null)
            {
                rulesToSave.Save();
            }
        }


        private IAdlAccountRules GetRulesToSaveForDefaults(string accountIdentifier, int panelId)
        {
            var servicePackageId = _panelsDataManagerAdl.GetPanelHardwareServicePackageId(accountIdentifier);

            var rules = GetRulesForAccount(accountIdentifier, panelId);

            // Regular panels keep and re-save any existing content. Commercial and
            // CommercialPremium panels leave existing content alone by returning null. Both get
            // customized defaults only when the stored rules and periods are both empty.
            switch (servicePackageId.PanelServicePackage)
            {
                case PanelServicePackages.Regular:
                    // For example, a Regular panel with zero rules but two periods returns the
                    // stored rules, and they are saved again as they are.
                    if (rules.Rules.Any() || rules.Periods.Any()) return rules;
                    return GetCustomizedDefaultRulesForAccount(accountIdentifier, panelId);
                case PanelServicePackages.Commercial:
                case PanelServicePackages.CommercialPremium:
                    if (rules.Rules.Any() || rules.Periods.Any()) return null;
                    return GetCustomizedDefaultRulesForAccount(accountIdentifier, panelId);
                default:
                    return null;
            }
        }

        private IAdlAccountRules GetCustomizedDefaultRulesForAccount(string accountIdentifier, int panelId)
        {
            // The defaults carry the same account and panel, which is where CustomizeDefaultRules
            // reads AccountIdentifier and PanelId from.
            var defaultRules = _adlRulesDataAccess.GetDefaultRules(accountIdentifier, panelId);
            CustomizeDefaultRules(defaultRules);
            return defaultRules;
        }

        private void CustomizeDefaultRules(IAdlAccountRules defaultRules)
        {
            // With no resident user, the default names stay exactly as the data access returned
            // them.
            var resident = GetResidentIfExists(defaultRules.AccountIdentifier, defaultRules.PanelId);

            if (resident != null)
            {
                var languageId = resident.LanguageId;
                var resources = _resourceLocalizedDataAccess.GetLocalizedResources(languageId, ResourceLocalizedEntityTypesEnum.ADLRuleName);
                // Each rule's SystemId, as a string, is the lookup key. A rule with no matching
                // localized resource keeps its existing name.
                defaultRules.Rules.ToList().ForEach(rule =>
                {
                    var ruleName = resources.GetResource(rule.SystemId.ToString());
                    if (ruleName != null) rule.Name = ruleName.Value;
                });

                // Periods are renamed the same way, using the rule-period resource type and the
                // same language.
                resources = _resourceLocalizedDataAccess.GetLocalizedResources(languageId, ResourceLocalizedEntityTypesEnum.ADLRulePeriod);
                defaultRules.Periods.ToList().ForEach(period =>
                {
                    var periodName = resources.GetResource(period.SystemId.ToString());
                    if (periodName != null) period.Name = periodName.Value;
                });
            }
        }

        private IResidentAdlUser GetResidentIfExists(string accountIdentifier, int panelId)
        {
            // Only the Resident role is requested. The first user that implements IResidentAdlUser
            // supplies the language, and null is returned when there is none.
            var users = _adlUserDataAccess.GetUsersForAccount(accountIdentifier, panelId, new List<AdlUserRolesEnum>()
                    {
                        AdlUserRolesEnum.Resident,
                    });

            return users.OfType<IResidentAdlUser>().FirstOrDefault();
        }
    }
}
