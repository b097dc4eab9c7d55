namespace WeR.Infrastructure.Enums.AdlEventModel
{
    public static class DeviceTypeExtention
    {
        /// <summary>
        /// Smoke, gas, flood, panic, pendant, voice panic and fall devices are safety devices; every
        /// other type, the panel included, is a regular device.
        /// </summary>
        public static DeviceFamilyTypes GetDeviceFamily(this DEVICE_TYPE deviceType)
        {
            switch (deviceType)
            {
                case DEVICE_TYPE.Fire:
                case DEVICE_TYPE.GAS:
                case DEVICE_TYPE.FLOOD_SENSOR:
                case DEVICE_TYPE.Panic:
                case DEVICE_TYPE.EP:
                case DEVICE_TYPE.EPA:
                case DEVICE_TYPE.EngagerPendant:
                case DEVICE_TYPE.EngagerStatic:
                case DEVICE_TYPE.VPD:
                case DEVICE_TYPE.VOICE_PANIC_BUTTON_EPP_N:
                case DEVICE_TYPE.MDsenseFall:
                    return DeviceFamilyTypes.SafetyDevice;
                default:
                    return DeviceFamilyTypes.RegularDevice;
            }
        }
    }
}
