namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_NO_ACTIVITY panel event.
    /// </summary>
    public interface IEHCP_EVENT_NO_ACTIVITY : IEHCP_EVENT_MESSAGE
    {
    }
}
