using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// Gathers the data of an account's configuration file from one source; Init hands it that
    /// source's input first.
    /// </summary>
    public interface IAdlConfigFileBuilderDataProvider
    {
        AdlConfigFileBuilderDataProviderTypeEnum ProviderType { get; }

        void Init<TInitData>(TInitData initData) where TInitData : IAdlConfigFileBuilderDataProviderInitData;

        IAdlConfigFileBuilderData GetData(IAdlAccountRules accountRules);
    }
}
