namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_MOBILE_APPLICATION_STATUS panel event.
    /// </summary>
    public interface IEHCP_MOBILE_APPLICATION_STATUS : IEHCP_EVENT_MESSAGE
    {
    }
}
