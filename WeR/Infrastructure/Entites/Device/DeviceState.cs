/*
 * Holds a device's id, an update time and a battery status holder that always exists but whose
 * value stays null until set.
 */
using System;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.Device;

namespace WeR.Infrastructure.Entites.Device
{
    public class DeviceState : IDeviceState
    {
        public int DeviceId { get; set; }

        public DateTime UpdatedUtc { get; set; }

        public DeviceStateValue<DeviceBatteryStatusEnum> BatteryStatus { get; } = new DeviceStateValue<DeviceBatteryStatusEnum>();
    }
}
