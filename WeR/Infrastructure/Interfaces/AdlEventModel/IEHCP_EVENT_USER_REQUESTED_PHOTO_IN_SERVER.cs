namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_USER_REQUESTED_PHOTO_IN_SERVER panel event.
    /// </summary>
    public interface IEHCP_EVENT_USER_REQUESTED_PHOTO_IN_SERVER : IEHCP_EVENT_PHOTO_IN_SERVER
    {
    }
}
