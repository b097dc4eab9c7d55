/*
 * Puts the period's start and end in minutes together with a grade and an activity report.
 */
using WeR.Infrastructure.Interfaces.Reports;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_LOW_ACTIVITY_ALERT panel event.
    /// </summary>
    public interface IEHCP_EVENT_LOW_ACTIVITY_ALERT : IEHCP_EVENT_MESSAGE
    {
        bool isLastEvent { get; set; }
        int activiyPeriodStartTimeMinutes { get; set; }
        int activiyPeriodEndTimeMinutes { get; set; }
        IResidentLowActivityReport ActivityInfoReport { get; set; }
        /// <summary>
        /// Each entry is a full IEHCP_EVENT_LOW_ACTIVITY_ONE_RULE event with its own expected and
        /// actual detection counts.
        /// </summary>
        IEHCP_EVENT_LOW_ACTIVITY_ONE_RULE[] rules { get; set; }
        double Grade { get; set; }
    }
}
