/*
 * A validator holding the minimum, maximum and step for a delay, next to the shared Validate
 * method.
 */
namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRuleDelayValidator : IAdlRuleValidatorBase
    {
        int DelayMin { get; set; }

        int DelayMax { get; set; }

        int DelayStep { get; set; }
    }
}
