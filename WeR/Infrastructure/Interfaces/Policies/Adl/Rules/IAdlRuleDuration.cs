/*
 * A duration held as a count and its unit, shaped like IAdlRuleDelay.
 */
using WeR.Infrastructure.Enums.Adl;

namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRuleDuration
    {
        int DurationValue { get; set; }

        AdlRuleDurationUnitsEnum DurationUnits { get; set; }
    }
}
