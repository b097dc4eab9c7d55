using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.AdlEventModel
{
    /// <summary>
    /// One device's result in a device detection test.
    /// </summary>
    public interface IDeviceTestStatusLog
    {
        int DeviceId { get; set; }
        ActivityType ActivityType { get; set; }
        bool IsTampered { get; set; }
        BatteryStatus IsBatteryLow { get; set; }
        int RfLevel { get; set; }
        uint TestId { get; set; }

        void FromMessage(string message);
    }
}
