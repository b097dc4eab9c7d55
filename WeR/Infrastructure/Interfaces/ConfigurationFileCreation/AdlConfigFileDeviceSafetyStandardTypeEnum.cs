namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// The safety standard a device follows, read by name from an external file.
    /// </summary>
    public enum AdlConfigFileDeviceSafetyStandardTypeEnum
    {
        En50134 = 1,
        Ul1637 = 2
    }
}
