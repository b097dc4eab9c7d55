namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_ALARM_CANCELLED panel event.
    /// </summary>
    public interface IEHCP_EVENT_ALARM_CANCELLED : IEHCP_EVENT_MESSAGE, IEHCP_Event_AttributeKeeper
    {
        int interfaceId { get; set; }
    }
}
