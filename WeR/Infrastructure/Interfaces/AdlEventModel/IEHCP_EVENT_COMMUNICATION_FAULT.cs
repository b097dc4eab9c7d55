/*
 * Unlike the channel fault events, the failed transmission kind here is plain text, not an enum.
 */
namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_COMMUNICATION_FAULT panel event.
    /// </summary>
    public interface IEHCP_EVENT_COMMUNICATION_FAULT : IEHCP_EVENT_MESSAGE
    {
        string transmitionType { get; set; }
        int timeSinceFailureDetectedMinutes { get; set; }
    }
}
