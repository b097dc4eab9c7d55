/*
 * Panel event reporting a paired device's battery status; the low battery and battery OK events
 * carry no such field.
 */
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.Adl;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_PAIRED_DEVICE_BATTERY_STATUS panel event.
    /// </summary>
    public interface IEHCP_PAIRED_DEVICE_BATTERY_STATUS : IEHCP_EVENT_MESSAGE
    {
        BatteryStatusEnum BatteryStatus { get; set; }
    }
}
