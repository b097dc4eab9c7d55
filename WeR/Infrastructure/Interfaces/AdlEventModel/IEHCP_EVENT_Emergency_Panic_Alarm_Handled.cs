namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_Emergency_Panic_Alarm_Handled panel event.
    /// </summary>
    public interface IEHCP_EVENT_Emergency_Panic_Alarm_Handled : IEHCP_EVENT_MESSAGE, IEHCP_Event_AttributeKeeper
    {
    }
}
