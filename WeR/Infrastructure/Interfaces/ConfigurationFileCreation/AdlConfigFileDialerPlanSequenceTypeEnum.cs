namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// A dialing plan entry; the value is also the entry's id in the file.
    /// </summary>
    public enum AdlConfigFileDialerPlanSequenceTypeEnum
    {
        CarePlanText = 1,
        Other = 2,
        Keepalive = 3,
        Receiver = 4,
        CareAtHome = 5,
        FailSafe = 6,
        DebugPrint = 7,
        Stun = 8
    }
}
