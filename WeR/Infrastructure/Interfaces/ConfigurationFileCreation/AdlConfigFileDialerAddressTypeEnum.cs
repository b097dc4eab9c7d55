namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// The kind of a dialer destination's address, read by name from an external file.
    /// </summary>
    public enum AdlConfigFileDialerAddressTypeEnum
    {
        PhoneNumber = 1,
        IpAddress = 2,
        HostName = 3
    }
}
