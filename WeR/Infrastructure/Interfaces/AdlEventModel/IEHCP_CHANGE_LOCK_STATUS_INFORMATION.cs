namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_CHANGE_LOCK_STATUS_INFORMATION panel event.
    /// </summary>
    public interface IEHCP_CHANGE_LOCK_STATUS_INFORMATION : IEHCP_EVENT_MESSAGE, IEHCP_Event_AttributeKeeper
    {
    }
}
