namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_PAIRED_DEVICE_COMMUNICATION_LOST panel event.
    /// </summary>
    public interface IEHCP_PAIRED_DEVICE_COMMUNICATION_LOST : IEHCP_EVENT_MESSAGE
    {
    }
}
