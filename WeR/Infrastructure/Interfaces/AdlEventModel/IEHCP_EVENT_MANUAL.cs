namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_MANUAL panel event.
    /// </summary>
    public interface IEHCP_EVENT_MANUAL : IEHCP_EVENT_MESSAGE
    {
        string Description { get; set; }
    }
}
