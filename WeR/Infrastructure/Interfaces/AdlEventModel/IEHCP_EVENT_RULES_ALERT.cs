/*
 * Reports on one activity rule. The period bounds are text, and the event also carries the rule
 * and activity types and the expected value against the actual value.
 */
using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_RULES_ALERT panel event.
    /// </summary>
    public interface IEHCP_EVENT_RULES_ALERT : IEHCP_EVENT_MESSAGE
    {
        string ActivityPeriodStartTime { get; set; }
        string ActivityPeriodEndTime { get; set; }
        ActivityRuleTypes RuleType { get; set; }
        ActivityType ActivityType { get; set; }
        int ExpectedValue { get; set; }
        int ActualValue { get; set; }
        /// <summary>
        /// These ids tie the alert to one activity group and one rule.
        /// </summary>
        int ActivityGroupId { get; set; }
        int RuleId { get; set; }
    }
}
