/*
 * A validator holding the lowest and highest detection counts, next to the shared Validate method.
 */
namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRuleMaxDetectionsValidator : IAdlRuleValidatorBase
    {
        int MaxNumOfDetections { get; set; }

        int MinNumOfDetections { get; set; }
    }
}
