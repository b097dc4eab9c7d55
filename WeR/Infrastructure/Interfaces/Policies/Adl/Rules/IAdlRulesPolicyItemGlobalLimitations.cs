/*
 * Caps on the total number of rules and periods, plus caps for each definition type; Clone copies
 * them.
 */
using System.Collections.Generic;
using WeR.Infrastructure.Enums.Adl;

namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRulesPolicyItemGlobalLimitations
    {
        int MaxNumberOfRules { get; set; }

        int MaxNumberOfPeriods { get; set; }

        /// <summary>
        /// A definition type that has no key here has no cap, and the Dictionary indexer throws on
        /// a missing key, so use TryGetValue.
        /// </summary>
        Dictionary<AdlRuleDefinitionTypeEnum, int> MaxValueRuleDefinitionType { get; set; }

        Dictionary<AdlRuleDefinitionTypeEnum, int> MaxValuePeriodDefinitionType { get; set; }

        IAdlRulesPolicyItemGlobalLimitations Clone();
    }
}
