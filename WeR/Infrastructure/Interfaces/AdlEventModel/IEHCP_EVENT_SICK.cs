namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_SICK panel event.
    /// </summary>
    public interface IEHCP_EVENT_SICK : IEHCP_EVENT_MANUAL
    {
    }
}
