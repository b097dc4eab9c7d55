namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_PAIRED_DEVICE_COMMUNICATION_OK panel event.
    /// </summary>
    public interface IEHCP_PAIRED_DEVICE_COMMUNICATION_OK : IEHCP_EVENT_MESSAGE
    {
    }
}
