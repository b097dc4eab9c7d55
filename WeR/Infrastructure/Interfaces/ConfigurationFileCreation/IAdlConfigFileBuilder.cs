using WeR.Infrastructure.Entites.ADL;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// Builds the configuration file of one service package's panels.
    /// </summary>
    public interface IAdlConfigFileBuilder
    {
        AdlConfigFile CreateConfigFile(IAdlAccountRules accountRules, IAdlConfigFileBuilderData configFileBuilderData);
    }
}
