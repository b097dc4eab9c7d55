/*
 * These are the same members IDeviceStatusInfoIt3 starts with, declared separately rather than
 * shared.
 */
using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// One device's record in a devices status report.
    /// </summary>
    public interface IDeviceStatusLog
    {
        int DeviceId { get; set; }
        DeviceFamily Family { get; set; }
        bool IsTampered { get; set; }
        BatteryStatus IsBatteryLow { get; set; }
        ExternalPowerStatusTypes ExternalPowerStatus { get; set; }
        /// <summary>
        /// RFLevel and BatteryLevel are nullable, so a record may lack either one.
        /// </summary>
        int? RFLevel { get; set; }
        int? BatteryLevel { get; set; }

        void FromMessage(string msg);
    }
}
