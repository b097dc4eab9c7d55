namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// Where the resident wears or keeps a device, read by name from an external file.
    /// </summary>
    public enum AdlConfigFileDeviceLocationTypeEnum
    {
        Indoor = 1,
        Outdoor = 2
    }
}
