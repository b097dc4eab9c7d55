using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// Reads an external configuration file (JSON) into account rules and the data of its file.
    /// </summary>
    public interface IAdlConfigFileExternalFileJsonParser
    {
        void Parse(string fileData, IAdlAccountRules accountRules, IAdlConfigFileBuilderDataProviderInitDataExternalFile initDataExternalFile);
    }
}
