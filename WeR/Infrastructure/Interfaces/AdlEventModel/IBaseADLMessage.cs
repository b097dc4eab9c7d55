using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// A panel message: the panel's model, account, protocol version and device type.
    /// </summary>
    public interface IBaseADLMessage
    {
        int model { get; set; }
        string panelAccount { get; set; }
        int protocolVersion { get; set; }
        PanelDeviceTypes PanelDeviceType { get; set; }
    }
}
