/*
 * Has the same members as IAdlRuleAbsent, so only the interface type tells them apart.
 */
namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRuleExcessiveNumOfDetections : IAdlRuleBaseWithPeriod, IAdlRuleMaxDetections, IAdlRuleGroupDevice
    {
    }
}
