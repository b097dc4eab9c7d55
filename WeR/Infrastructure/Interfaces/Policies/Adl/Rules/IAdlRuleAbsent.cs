/*
 * Combines a period, one detection count and a single device-or-group target.
 */
namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRuleAbsent : IAdlRuleBaseWithPeriod, IAdlRuleMaxDetections, IAdlRuleGroupDevice
    {
    }
}
