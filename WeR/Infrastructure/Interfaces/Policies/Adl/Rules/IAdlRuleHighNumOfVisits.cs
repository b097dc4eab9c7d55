/*
 * Has the same members as IAdlRuleAbsent: a period, a detection count and a single target.
 */
namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRuleHighNumOfVisits : IAdlRuleBaseWithPeriod, IAdlRuleMaxDetections, IAdlRuleGroupDevice
    {
    }
}
