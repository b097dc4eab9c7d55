/*
 * The first seven members match IDeviceStatusLog, and this interface adds temperature, the
 * unloaded battery level and the device's current message. It does not inherit IDeviceStatusLog,
 * so code typed for one cannot take the other.
 */
using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// One device's 13-character record in a V3 devices status report.
    /// </summary>
    public interface IDeviceStatusInfoIt3
    {
        int DeviceId { get; set; }
        DeviceFamily Family { get; set; }
        bool IsTampered { get; set; }
        /// <summary>
        /// IsBatteryLow is a BatteryStatus value, not a bool.
        /// </summary>
        BatteryStatus IsBatteryLow { get; set; }
        ExternalPowerStatusTypes ExternalPowerStatus { get; set; }
        int? RFLevel { get; set; }
        int? BatteryLevel { get; set; }
        int? DeviceTemperature { get; set; }
        int? BatteryLevelWithoutLoad { get; set; }
        string CurrentMessageForDevice { get; set; }

        void FromMessage(string msg);
    }
}
