namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_Glass_Break_Detector_Alarm panel event.
    /// </summary>
    public interface IEHCP_EVENT_Glass_Break_Detector_Alarm : IEHCP_EVENT_MESSAGE, IEHCP_Event_AttributeKeeper
    {
    }
}
