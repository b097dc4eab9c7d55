namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_PAIRED_DEVICE_LOW_BATTERY panel event.
    /// </summary>
    public interface IEHCP_PAIRED_DEVICE_LOW_BATTERY : IEHCP_EVENT_MESSAGE
    {
    }
}
