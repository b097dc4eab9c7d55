namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// The interface a dialer destination is reached through, read by name from an external file.
    /// </summary>
    public enum AdlConfigFileDialerCommunicationInterfaceTypeEnum
    {
        Pstn = 1,
        Cellular = 2,
        Ethernet = 3
    }
}
