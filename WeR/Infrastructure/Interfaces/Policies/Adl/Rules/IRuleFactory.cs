/*
 * Builds a rule object for a given rule type and definition type.
 */
using WeR.Infrastructure.Enums.Adl;

namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IRuleFactory
    {
        /// <summary>
        /// Leaving out the definition type gives a Basic rule.
        /// </summary>
        IAdlRuleBase CreateRule(AdlRuleTypeEnum adlRuleTypeEnum, AdlRuleDefinitionTypeEnum adlRuleDefinitionTypeEnum = AdlRuleDefinitionTypeEnum.Basic);
    }
}
