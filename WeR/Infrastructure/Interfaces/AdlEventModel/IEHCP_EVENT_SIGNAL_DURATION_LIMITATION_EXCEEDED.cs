/*
 * Unlike the possible fall alert, the period start and end here are strings even though their
 * names end in Minutes, while the duration is an int.
 */
using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_SIGNAL_DURATION_LIMITATION_EXCEEDED panel event.
    /// </summary>
    public interface IEHCP_EVENT_SIGNAL_DURATION_LIMITATION_EXCEEDED : IEHCP_EVENT_MESSAGE
    {
        string activiyPeriodStartTimeMinutes { get; set; }
        string activiyPeriodEndTimeMinutes { get; set; }
        int durationMinutes { get; set; }
        /// <summary>
        /// An int, not an enum.
        /// </summary>
        int magneicContactState { get; set; }
        ActivityType activityType { get; set; }
        int RuleId { get; set; }
    }
}
