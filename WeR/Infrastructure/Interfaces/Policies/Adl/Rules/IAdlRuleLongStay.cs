/*
 * A period, a duration and a single target, the same shape as ShortStay, OpenDoor and
 * SustainedActivity.
 */
namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRuleLongStay : IAdlRuleBaseWithPeriod, IAdlRuleDuration, IAdlRuleGroupDevice
    {
    }
}
