using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The panel an alert comes from: its type and serial numbers.
    /// </summary>
    public interface IAlertPanelDetails
    {
        PanelDeviceTypes Type { get; set; }
        string SerialNumber { get; set; }
        string ServiceProviderSerialNumber { get; set; }
    }
}
