namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// The protocol a dialer destination speaks, read by name from an external file.
    /// </summary>
    public enum AdlConfigFileDialerProtocolTypeEnum
    {
        ContactId = 1,
        Scaip = 2,
        Sip = 3
    }
}
