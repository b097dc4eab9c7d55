using System.Collections.Generic;
using System.Linq;
using WeR.Infrastructure.Entites.ADL;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Device;
using WeR.Infrastructure.Interfaces.Panel;

namespace BL.PanelDetections.Alert
{
    /// <summary>
    /// A device's label is the one stored with the panel's device of that number and family.
    /// </summary>
    public class DeviceLabelManager : IDeviceLabelManager
    {
        private readonly IDevicesDataManagerAdl _devicesDataManagerAdl;

        public DeviceLabelManager(IDevicesDataManagerAdl devicesDataManagerAdl)
        {
            _devicesDataManagerAdl = devicesDataManagerAdl;
        }

        public string GetDeviceLabel(IAlertMsg alertMsg, int panelId)
        {
            var filter = new AdlDevicesFilter { DeviceFamilyTypes = new List<int> { (int)alertMsg.DeviceType.GetDeviceFamily() } };
            var device = _devicesDataManagerAdl.GetDevices(alertMsg.panelAccount, panelId, filter)
                .FirstOrDefault(o => o.DeviceId == alertMsg.SpecificEvent.deviceNumber);
            return device?.Label ?? string.Empty;
        }
    }
}
