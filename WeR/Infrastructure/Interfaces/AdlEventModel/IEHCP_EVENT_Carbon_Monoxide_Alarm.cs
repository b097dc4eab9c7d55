namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_Carbon_Monoxide_Alarm panel event.
    /// </summary>
    public interface IEHCP_EVENT_Carbon_Monoxide_Alarm : IEHCP_EVENT_MESSAGE, IEHCP_Event_AttributeKeeper
    {
    }
}
