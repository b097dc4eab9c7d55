namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// How much of a configuration file is built: only a partial file leaves out the sections it has nothing for.
    /// </summary>
    public enum AdlConfigFileBuilderDataHandlingTypeEnum
    {
        All,
        PartialFile,
        RegularCreation
    }
}
