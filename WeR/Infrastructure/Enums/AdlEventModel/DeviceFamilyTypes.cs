namespace WeR.Infrastructure.Enums.AdlEventModel
{
    /// <summary>
    /// The family of a device as the device tables keep it: 1 for the regular (ADL) devices, 2 for
    /// the safety devices.
    /// </summary>
    public enum DeviceFamilyTypes
    {
        RegularDevice = 1,
        SafetyDevice = 2
    }
}
