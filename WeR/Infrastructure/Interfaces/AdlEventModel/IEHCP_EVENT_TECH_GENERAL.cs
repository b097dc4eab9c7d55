namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_TECH_GENERAL panel event.
    /// </summary>
    public interface IEHCP_EVENT_TECH_GENERAL : IEHCP_EVENT_MANUAL
    {
    }
}
