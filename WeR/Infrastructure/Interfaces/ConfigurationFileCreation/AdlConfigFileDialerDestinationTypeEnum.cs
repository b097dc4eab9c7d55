namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// The direction of a dialer destination, read by name from an external file; the file holds the value.
    /// </summary>
    public enum AdlConfigFileDialerDestinationTypeEnum
    {
        Outbound = 1,
        Inbound = 2
    }
}
