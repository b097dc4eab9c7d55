namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_PHOTO_IN_SERVER panel event.
    /// </summary>
    public interface IEHCP_EVENT_PHOTO_IN_SERVER : IEHCP_EVENT_MESSAGE
    {
        List<string> Links { get; set; }
    }
}
