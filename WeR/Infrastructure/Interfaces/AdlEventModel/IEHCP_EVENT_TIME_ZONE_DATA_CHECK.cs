/*
 * Panel event reporting the panel's time zone data: a protocol version, a zone id and an Olson id.
 */
namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_TIME_ZONE_DATA_CHECK panel event.
    /// </summary>
    public interface IEHCP_EVENT_TIME_ZONE_DATA_CHECK : IEHCP_EVENT_MESSAGE
    {
        int ProtocolVersion { get; set; }
        /// <summary>
        /// Unlike in the time zone change event, this id is not nullable.
        /// </summary>
        int TimezoneId { get; set; }
        string OlsonId { get; set; }
    }
}
