namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// The kind of a configuration file data provider; DeviceBatch and Complete are the names the providers are registered under.
    /// </summary>
    public enum AdlConfigFileBuilderDataProviderTypeEnum
    {
        Default,
        BatchUpdate,
        Generic,
        DeviceBatch,
        Complete
    }
}
