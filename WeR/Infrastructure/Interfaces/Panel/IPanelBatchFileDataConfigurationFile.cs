using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// A batch that builds each of its panels a configuration file from the same settings.
    /// </summary>
    public interface IPanelBatchFileDataConfigurationFile : IPanelBatchFileDataWithFile
    {
        PanelConfigurationAttributes PanelConfigurationAttributesData { get; set; }

        BatchFileContentStatus BatchFileContentStatus { get; set; }
    }
}
