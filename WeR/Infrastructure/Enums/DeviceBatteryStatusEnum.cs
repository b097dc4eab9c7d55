namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// A device's battery level, as the panel's alerts tell it.
    /// </summary>
    public enum DeviceBatteryStatusEnum
    {
        Ok,
        High,
        Low
    }
}
