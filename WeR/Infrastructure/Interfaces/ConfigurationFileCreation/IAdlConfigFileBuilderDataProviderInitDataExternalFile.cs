using System.Collections.Generic;
using LORRITOR.Zeus.Core.Model.Enums;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// The input of the data provider of an imported configuration file, as the importer fills it.
    /// </summary>
    public interface IAdlConfigFileBuilderDataProviderInitDataExternalFile : IAdlConfigFileBuilderDataProviderInitData
    {
        AdlConfigFileDataPanelData PanelData { get; set; }

        PanelServicePackages PanelServicePackages { get; set; }

        List<AdlConfigFileDataDevice> Devices { get; }

        AdlAccountRulesAnalyticsDto AnalyticsRules { get; }

        List<AdlConfigFileDataMobileOperator> MobileOperators { get; }

        List<AdlConfigFileDataDialingDestination> DialingDestinations { get; }

        List<AdlConfigFileDataDialingPlanItemBase> DialingPlans { get; set; }
    }
}
