/*
 * The per-rule-type limits of one policy, as a mutable list that Clone copies.
 */
using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRulesPolicyRulesLimitations
    {
        List<IAdlRulesLimitBase> RulesLimitations { get; set; }

        IAdlRulesPolicyRulesLimitations Clone();
    }
}
