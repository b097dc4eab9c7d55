/*
 * A period, a duration and a single target, the same shape as LongStay and ShortStay.
 */
namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRuleOpenDoor : IAdlRuleBaseWithPeriod, IAdlRuleDuration, IAdlRuleGroupDevice
    {
    }
}
