/*
 * A period, a duration and a single target, the same shape as ShortStay.
 */
namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRuleShortStayBedroom : IAdlRuleBaseWithPeriod, IAdlRuleDuration, IAdlRuleGroupDevice
    {
    }
}
