using System;
using WeR.Infrastructure.Entites.Device;
using WeR.Infrastructure.Enums;

namespace WeR.Infrastructure.Interfaces.Device
{
    /// <summary>
    /// The state of a device as an alert tells it; a value left unset is not stored.
    /// </summary>
    public interface IDeviceState
    {
        int DeviceId { get; set; }

        DateTime UpdatedUtc { get; set; }

        DeviceStateValue<DeviceBatteryStatusEnum> BatteryStatus { get; }
    }
}
