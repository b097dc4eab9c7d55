/*
 * Defines a maximum-quantity limit rule that holds one integer Value and reports MaxQuantity as
 * its limit type. Clone builds a new instance through the protected copy constructor, which passes
 * the source to the base constructor and then copies Value.
 */
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.Rules;

/// <inheritdoc cref="AdlRulesLimitBase" />
public class AdlRulesLimitMaxQuantity : AdlRulesLimitBase, IAdlRulesLimitSpeciifcRuleQuantity
{
    #region Ctors ---------------------------------------------------------------

    public AdlRulesLimitMaxQuantity()
    {
    }

    /// <inheritdoc />
    protected AdlRulesLimitMaxQuantity(IAdlRulesLimitSpeciifcRuleQuantity ruleQuantity) : base(ruleQuantity)
    {
        Value = ruleQuantity.Value;
    }

    #endregion

    #region Implementation of IAdlRulesLimitSpeciifcRuleQuantity

    /// <summary>
    /// Specific rule value
    /// </summary>
    public int Value { get; set; } = 0;

    /// <inheritdoc />
    public override AdlRulePolicyLimitTypesEnum LimitType => AdlRulePolicyLimitTypesEnum.MaxQuantity;

    /// <inheritdoc />
    public override IAdlRulesLimitBase Clone()
    {
        // Value is an int, so the clone keeps its own copy, and setting Value on the clone leaves
        // the source unchanged.
        return new AdlRulesLimitMaxQuantity(this);
    }

    #endregion
}
