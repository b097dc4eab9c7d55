using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace WeR.Infrastructure.Interfaces.Device
{
    /// <summary>
    /// Gives the label under which a panel's device is known.
    /// </summary>
    public interface IDeviceLabelManager
    {
        /// <returns>the label of the alert's device, or an empty text when it has none</returns>
        string GetDeviceLabel(IAlertMsg alertMsg, int panelId);
    }
}
