/*
 * The period start, period end and duration are all int minutes.
 */
using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_POSSIBLE_FALL_ALERT panel event.
    /// </summary>
    public interface IEHCP_EVENT_POSSIBLE_FALL_ALERT : IEHCP_EVENT_MESSAGE
    {
        int activiyPeriodStartTimeMinutes { get; set; }
        int activiyPeriodEndTimeMinutes { get; set; }
        int durationMinutes { get; set; }
        /// <summary>
        /// Spelled with its full namespace, but it is the same ActivityType that the using
        /// directive brings in.
        /// </summary>
        WeR.Infrastructure.Enums.ActivityType activityType { get; set; }
    }
}
