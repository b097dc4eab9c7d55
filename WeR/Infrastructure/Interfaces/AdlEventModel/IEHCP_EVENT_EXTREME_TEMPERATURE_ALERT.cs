/*
 * The measured value and the threshold it is judged against are both whole numbers, so they can be
 * compared directly.
 */
namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_EXTREME_TEMPERATURE_ALERT panel event.
    /// </summary>
    public interface IEHCP_EVENT_EXTREME_TEMPERATURE_ALERT : IEHCP_EVENT_MESSAGE
    {
        Int32 MeasuredTemperature { get; set; }
        Int32 TemperatureThreshold { get; set; }
    }
}
