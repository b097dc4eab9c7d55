/*
 * Adds days of the week to a period, a duration and a single target.
 */
namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRuleUnexpectedEntryExit : IAdlRuleBaseWithPeriod, IAdlRuleWeekdays, IAdlRuleDuration, IAdlRuleGroupDevice
    {
    }
}
