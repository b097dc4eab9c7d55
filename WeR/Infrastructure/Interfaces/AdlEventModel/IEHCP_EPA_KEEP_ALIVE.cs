namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EPA_KEEP_ALIVE_RESULT panel event.
    /// </summary>
    public interface IEHCP_EPA_KEEP_ALIVE : IEHCP_EVENT_MESSAGE
    {
        DateTime LastKeepAliveUtc { get; set; }
    }
}
