/*
 * Holds what a data provider gathers and IAdlConfigFileBuilder.CreateConfigFile takes alongside
 * the account rules: devices, panel settings, operator and dialer entries, and the batch they
 * belong to.
 */
using System;
using System.Collections.Generic;
using LORRITOR.Zeus.Core.Model.Enums;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// Everything besides the account's rules that goes into one configuration file.
    /// </summary>
    public interface IAdlConfigFileBuilderData
    {
        PanelServicePackages PanelServicePackages { get; set; }

        /// <summary>
        /// Has no setter, so callers fill this list in place.
        /// </summary>
        List<AdlConfigFileDataDevice> Devices { get; }

        List<AdlConfigFileDataDevice> SafetyAndSos { get; set; }

        AdlConfigFileDataPanelData PanelData { get; set; }

        AdlAccountRulesAnalyticsDto AnalyticRules { get; set; }

        List<AdlConfigFileDataMobileOperator> MobileOperators { get; set; }

        List<AdlConfigFileDataDialingDestination> DialingDestinations { get; set; }

        List<AdlConfigFileDataDialingPlanItemBase> DialingPlans { get; set; }

        AdlConfigFileBuilderDataHandlingTypeEnum DataHandlingType { get; set; }

        /// <summary>
        /// Reports whether this is a partial build, in which sections that have no data are left
        /// out of the file.
        /// </summary>
        bool IsBuildingPartialFile();

        /// <summary>
        /// BatchId and BatchIdentifier match the batch provider input's fields of the same names.
        /// </summary>
        Guid BatchId { get; set; }

        int BatchIdentifier { get; set; }
    }
}
