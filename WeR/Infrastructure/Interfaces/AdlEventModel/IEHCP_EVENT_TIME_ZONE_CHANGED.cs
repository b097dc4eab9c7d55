/*
 * Panel event reporting a time zone change, with the previous and new zone each given as an id and
 * an Olson id.
 */
namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_TIME_ZONE_CHANGED panel event.
    /// </summary>
    public interface IEHCP_EVENT_TIME_ZONE_CHANGED : IEHCP_EVENT_MESSAGE
    {
        /// <summary>
        /// Both numeric ids are nullable, so either may be absent.
        /// </summary>
        int? PreviousTimeZoneId { get; set; }
        int? NewTimeZoneId { get; set; }
        string PreviousOlsonId { get; set; }
        string NewOlsonId { get; set; }
    }
}
