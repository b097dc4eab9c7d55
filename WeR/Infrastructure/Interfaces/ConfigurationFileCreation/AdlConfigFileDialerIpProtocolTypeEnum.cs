namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// The IP protocol of a dialer destination, read by name from an external file.
    /// </summary>
    public enum AdlConfigFileDialerIpProtocolTypeEnum
    {
        Tcp = 1,
        Udp = 2
    }
}
