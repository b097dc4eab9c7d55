namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_CP_STATUS_INFO panel event.
    /// </summary>
    public interface IEHCP_CP_STATUS_INFO : IEHCP_EVENT_MESSAGE
    {
        ICpStatusLog CpStatusLog { get; set; }
    }
}
