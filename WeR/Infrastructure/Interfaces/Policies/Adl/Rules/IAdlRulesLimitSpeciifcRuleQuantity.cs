/*
 * A limit on one rule type that carries a single integer value.
 */
namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRulesLimitSpeciifcRuleQuantity : IAdlRulesLimitBase
    {
        int Value { get; set; }
    }
}
