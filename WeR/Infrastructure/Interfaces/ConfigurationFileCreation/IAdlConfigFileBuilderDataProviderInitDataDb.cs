namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// The input of the data provider that reads the database; it needs none.
    /// </summary>
    public interface IAdlConfigFileBuilderDataProviderInitDataDb : IAdlConfigFileBuilderDataProviderInitData
    {
    }
}
