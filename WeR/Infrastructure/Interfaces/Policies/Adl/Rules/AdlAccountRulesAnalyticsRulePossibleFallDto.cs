using WeR.Infrastructure.Enums.Adl;

namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    /// <summary>
    /// A calculated possible-fall rule: no movement for a duration.
    /// </summary>
    public class AdlAccountRulesAnalyticsRulePossibleFallDto : AdlAccountRulesAnalyticsRuleDto, IAdlRuleDuration
    {
        public int DurationValue { get; set; }

        public AdlRuleDurationUnitsEnum DurationUnits { get; set; }
    }
}
