using LORRITOR.Zeus.Core.Model.Enums;
using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Entites.Panel
{
    /// <summary>
    /// The service package of an account's panel hardware.
    /// </summary>
    public class PanelHardwareServicePackage
    {
        public string Account { get; set; }

        public PanelServicePackages PanelServicePackage { get; set; }

        public PanelDeviceTypes DeviceType { get; set; }
    }
}
