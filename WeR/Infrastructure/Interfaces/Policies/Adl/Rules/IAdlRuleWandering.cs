/*
 * A period, weekdays and a duration, with no device or group target.
 */
namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRuleWandering : IAdlRuleBaseWithPeriod, IAdlRuleWeekdays, IAdlRuleDuration
    {
    }
}
