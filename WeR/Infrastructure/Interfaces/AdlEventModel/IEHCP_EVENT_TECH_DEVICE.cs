namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_TECH_DEVICE panel event.
    /// </summary>
    public interface IEHCP_EVENT_TECH_DEVICE : IEHCP_EVENT_MANUAL
    {
    }
}
