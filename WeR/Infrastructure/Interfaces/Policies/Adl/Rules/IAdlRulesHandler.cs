/*
 * Reads a vendor's rules policies, optionally narrowed to some service packages, and reads, saves
 * or resets the rules of one account's panel.
 */
using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRulesHandler
    {
        IAdlRulesPolicyForVendor GetRulesPolicyForVendor(int vendorId, List<string> servicePackageFilter = null);

        IAdlAccountRules GetRulesForAccount(string accountIdentifier, int panelId);

        /// <summary>
        /// Takes only identifiers, so the rules it saves are not passed in here.
        /// </summary>
        void SaveRulesForAccount(string accountIdentifier, int panelId);

        void SetDefaultRulesToPanel(string accountIdentifier, int panelId);
    }
}
