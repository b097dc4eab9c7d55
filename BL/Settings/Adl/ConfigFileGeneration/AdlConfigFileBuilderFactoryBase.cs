/*
 * Creates an ADL config file by choosing a builder from the data's panel service package and
 * handing the whole request to it. The package is first mapped so that LocalHistoryNewHttp shares
 * the NewHttp builder. An IAdlConfigFileBuilder is then resolved from the global IocManager, keyed
 * by the mapped enum's name, so each package that reaches here needs a builder registered under
 * that name.
 */
using LORRITOR.Zeus.Core.Model.Enums;
using PostSharp.Aspects;
using WeR.Infrastructure.Entites.ADL;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.ConfigFileGeneration
{
    public class AdlConfigFileBuilderFactoryBase : IAdlConfigFileBuilderFactory
    {
        public AdlConfigFileBuilderFactoryBase()
        {
        }

        public AdlConfigFile CreateConfigFile(IAdlAccountRules accountRules, IAdlConfigFileBuilderData configFileBuilderData)
        {
            return GetBuilderFor(configFileBuilderData.PanelServicePackages).CreateConfigFile(accountRules, configFileBuilderData);
        }

        private IAdlConfigFileBuilder GetBuilderFor(PanelServicePackages panelServicePackage)
        {
            var panelServicePackages = GetPanelServicePackagesForBuilderResolve(panelServicePackage);

            // ToString yields the enum member's name, so NewHttp resolves the builder registered
            // as "NewHttp".
            return IocManager.Instance.Resolve<IAdlConfigFileBuilder>(panelServicePackages.ToString());
        }

        private PanelServicePackages GetPanelServicePackagesForBuilderResolve(PanelServicePackages panelServicePackage)
        {
            // Only LocalHistoryNewHttp is remapped; every other package passes through and
            // resolves under its own name.
            if (panelServicePackage == PanelServicePackages.LocalHistoryNewHttp)
                return PanelServicePackages.NewHttp;

            return panelServicePackage;
        }
    }
}
