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
        private readonly IPanelsDataManagerAdl _panelsDataManagerAdl;

        public DeviceLabelManager(IPanelsDataManagerAdl panelsDataManagerAdl)
        {
            _panelsDataManagerAdl = panelsDataManagerAdl;
        }

        public string GetDeviceLabel(IAlertMsg alertMsg, int panelId)
        {
            var deviceDetails = _panelsDataManagerAdl.GetDeviceDetails(panelId, alertMsg.SpecificEvent.deviceNumber, (int)alertMsg.DeviceType.GetDeviceFamily(), null);
            return deviceDetails?.DeviceLabel ?? string.Empty;
        }
    }
}
