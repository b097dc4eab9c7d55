namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// The input of a configuration file data provider.
    /// </summary>
    public interface IAdlConfigFileBuilderDataProviderInitData
    {
    }
}
