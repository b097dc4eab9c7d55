/*
 * A delay held as a count and its unit, which only make sense read together.
 */
using WeR.Infrastructure.Enums.Adl;

namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRuleDelay
    {
        int DelayValue { get; set; }

        AdlRuleDurationUnitsEnum DelayUnits { get; set; }
    }
}
