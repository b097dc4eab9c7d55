using WeR.Infrastructure.Entites.ADL;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// Builds a configuration file with the builder of the data's service package.
    /// </summary>
    public interface IAdlConfigFileBuilderFactory
    {
        AdlConfigFile CreateConfigFile(IAdlAccountRules accountRules, IAdlConfigFileBuilderData configFileBuilderData);
    }
}
