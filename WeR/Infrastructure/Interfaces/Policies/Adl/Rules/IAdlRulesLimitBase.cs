/*
 * A limit tied to one rule type, whose limit kind is fixed; Clone lets a policy copy its limits.
 */
using WeR.Infrastructure.Enums.Adl;

namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRulesLimitBase
    {
        AdlRulePolicyLimitTypesEnum LimitType { get; }

        AdlRuleTypeEnum RuleType { get; set; }

        IAdlRulesLimitBase Clone();
    }
}
