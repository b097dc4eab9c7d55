/*
 * Carries only the minutes-since-leaving field, the same one the out-of-home alert carries.
 */
namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_OUT_OF_HOME_TIMER_CONFIGURATION_REQUEST panel event.
    /// </summary>
    public interface IEHCP_EVENT_OUT_OF_HOME_TIMER_CONFIGURATION_REQUEST : IEHCP_EVENT_MESSAGE
    {
        int timeSinceMonitoredUserleftHomeMinutes { get; set; }
    }
}
