/*
 * Holds the rule's days as a single AdlRuleDayOfWeekEnum value.
 */
using WeR.Infrastructure.Enums.Adl;

namespace WeR.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRuleWeekdays
    {
        AdlRuleDayOfWeekEnum DaysOfWeek { get; set; }
    }
}
