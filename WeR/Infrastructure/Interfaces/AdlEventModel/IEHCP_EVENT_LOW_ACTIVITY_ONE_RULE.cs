/*
 * Gives the expected against the actual number of detections for one activity type and group.
 * Instances sit in the rules array of IEHCP_EVENT_LOW_ACTIVITY_ALERT.
 */
using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_LOW_ACTIVITY_ONE_RULE panel event.
    /// </summary>
    public interface IEHCP_EVENT_LOW_ACTIVITY_ONE_RULE : IEHCP_EVENT_MESSAGE
    {
        ActivityType activityType { get; set; }
        int groupId { get; set; }
        int numberOfExpectedDetections { get; set; }
        int actualNumberOfDetections { get; set; }
    }
}
