namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_EMPTY_BATTERY panel event.
    /// </summary>
    public interface IEHCP_EVENT_EMPTY_BATTERY : IEHCP_EVENT_MESSAGE, IEHCP_Event_AttributeKeeper
    {
        int batteryLevelPercentage { get; set; }
    }
}
