/*
 * One service package's policy, with global limits and per-rule-type limits; Clone copies it.
 */
namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRulesPolicy
    {
        string ServicePackageCode { get; set; }

        IAdlRulesPolicyItemGlobalLimitations Global { get; set; }

        IAdlRulesPolicyRulesLimitations Rules { get; set; }

        IAdlRulesPolicy Clone();
    }
}
