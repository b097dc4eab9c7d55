using LORRITOR.Zeus.Core.Model.Enums;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace BL.PanelDetections.Alert
{
    /// <summary>
    /// The core facts of a panel, as a message gives them.
    /// </summary>
    public class CorePanelInformation : ICorePanelInformation
    {
        public string Account { get; set; }
        public PanelServicePackages PanelServicePackage { get; set; }
        public PanelDeviceTypes DeviceType { get; set; }
    }
}
