namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_TIME_ZONE_MISSING panel event.
    /// </summary>
    public interface IEHCP_EVENT_TIME_ZONE_MISSING : IEHCP_EVENT_MESSAGE
    {
    }
}
