using LORRITOR.Zeus.Core.Model.Enums;
using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// The core facts of a panel: its account, service package and device type.
    /// </summary>
    public interface ICorePanelInformation
    {
        string Account { get; set; }
        PanelServicePackages PanelServicePackage { get; set; }
        PanelDeviceTypes DeviceType { get; set; }
    }
}
