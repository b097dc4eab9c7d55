namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// The family of a device, as the panel sends it in one digit of a status record.
    /// </summary>
    public enum DeviceFamily
    {
        Any,
        PowerMaster33_Uploadv6_Keypad
    }
}
