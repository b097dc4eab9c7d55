namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_APPLICATION_PANIC panel event.
    /// </summary>
    public interface IEHCP_APPLICATION_PANIC : IEHCP_EVENT_MESSAGE, IEHCP_Event_AttributeKeeper
    {
    }
}
