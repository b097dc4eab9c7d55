namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// The version of a dialer destination's protocol, read by name from an external file.
    /// </summary>
    public enum AdlConfigFileDialerProtocolFlavorTypeEnum
    {
        Standard = 1,
        Extended = 2
    }
}
