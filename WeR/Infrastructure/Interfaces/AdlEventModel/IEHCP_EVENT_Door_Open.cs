namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_Door_Open panel event.
    /// </summary>
    public interface IEHCP_EVENT_Door_Open : IEHCP_EVENT_MESSAGE, IEHCP_Event_AttributeKeeper
    {
    }
}
