/*
 * A single detection-count value that both the low-count and high-count rules use.
 */
namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRuleMaxDetections
    {
        int NumOfDetectionsValue { get; set; }
    }
}
