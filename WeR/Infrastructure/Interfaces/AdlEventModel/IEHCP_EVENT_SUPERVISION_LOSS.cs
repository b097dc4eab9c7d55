namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_SUPERVISION_LOSS panel event.
    /// </summary>
    public interface IEHCP_EVENT_SUPERVISION_LOSS : IEHCP_EVENT_MESSAGE
    {
        Int32 rssRadioPercentage { get; set; }
    }
}
