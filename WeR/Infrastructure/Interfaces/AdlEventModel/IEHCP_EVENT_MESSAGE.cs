using WeR.Infrastructure.Enums.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The event part of a parsed panel alert: its kind and the device it comes from.
    /// </summary>
    public interface IEHCP_EVENT_MESSAGE
    {
        EHCP_EVENT ehcpEvent { get; set; }
        int deviceNumber { get; set; }
        string DeviceIdentifier { get; set; }
        string DeviceLabel { get; set; }
    }
}
