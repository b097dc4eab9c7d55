/*
 * A period, a duration and a single target, the same shape as LongStay and OpenDoor.
 */
namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRuleNoActivityDetected : IAdlRuleBaseWithPeriod, IAdlRuleDuration, IAdlRuleGroupDevice
    {
    }
}
