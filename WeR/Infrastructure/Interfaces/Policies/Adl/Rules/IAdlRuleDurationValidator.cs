/*
 * A validator holding the minimum, maximum and step for a duration, next to the shared Validate
 * method.
 */
namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRuleDurationValidator : IAdlRuleValidatorBase
    {
        int DurationMin { get; set; }

        int DurationMax { get; set; }

        int DurationStep { get; set; }
    }
}
