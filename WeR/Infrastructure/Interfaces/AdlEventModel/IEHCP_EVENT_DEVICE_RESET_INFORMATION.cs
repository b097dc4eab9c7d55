/*
 * Both members are enums: the restarting device's DEVICE_TYPE and a RestartReasonCodes value.
 */
using WeR.Infrastructure.Enums.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The EHCP_EVENT_DEVICE_RESET_INFORMATION panel event.
    /// </summary>
    public interface IEHCP_EVENT_DEVICE_RESET_INFORMATION : IEHCP_EVENT_MESSAGE
    {
        DEVICE_TYPE DeviceType { get; set; }
        RestartReasonCodes RestartReasonCode { get; set; }
    }
}
