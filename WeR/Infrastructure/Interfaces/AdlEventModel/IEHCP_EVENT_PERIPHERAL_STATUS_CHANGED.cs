/*
 * The arming type is plain text rather than an enum, and the radio level is an int percentage.
 */
namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_PERIPHERAL_STATUS_CHANGED panel event.
    /// </summary>
    public interface IEHCP_EVENT_PERIPHERAL_STATUS_CHANGED : IEHCP_EVENT_MESSAGE, IEHCP_Event_AttributeKeeper
    {
        string armingType { get; set; }
        int rssiRadioLevelPercentage { get; set; }
    }
}
