/*
 * Stores rules policies in a list, looked up by service package code: adding a policy replaces the
 * first entry with the same code.
 */
using System.Collections.Generic;
using System.Linq;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;
using WeR.Infrastructure.Logging.Decorators;

namespace BL.Settings.Adl.Rules
{
    [LogExceptions]
    public class AdlRulesPolicyCollection : List<IAdlRulesPolicy>, IAdlRulesPolicyCollection
    {

        public void AddPolicy(IAdlRulesPolicy policy)
        {

            var existing = GetByPckageCodeInternal(policy.ServicePackageCode);
            if (existing != null)
            {
                // The replacement goes to the end of the list, not the old entry's position.
                this.Remove(existing);
            }
            this.Add(policy);

        }

        public IAdlRulesPolicy? GetForServicePackage(string servicePackageCode)
        {
            return GetByPckageCodeInternal(servicePackageCode);
        }

        private IAdlRulesPolicy? GetByPckageCodeInternal(string servicePackageCode)
        {
            // Codes match case-sensitively; returns null when none match.
            return this.FirstOrDefault(o => o.ServicePackageCode == servicePackageCode);
        }
    }
}
