/*
 * Holds the inputs for building an ADL configuration file, along with a handling mode and batch
 * identifiers. The constructor gives every list and PanelData a fresh empty instance, so callers
 * can add to them at once; PanelServicePackages and AnalyticRules start null.
 */
using System;
using System.Collections.Generic;
using LORRITOR.Zeus.Core.Model.Enums;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.ConfigFileGeneration;

public class AdlConfigFileBuilderData : IAdlConfigFileBuilderData
{
    public AdlConfigFileBuilderData()
    {
        PanelData = new AdlConfigFileDataPanelData();
        Devices = new List<AdlConfigFileDataDevice>();
        SafetyAndSos = new List<AdlConfigFileDataDevice>();
        MobileOperators = new List<AdlConfigFileDataMobileOperator>();
        DialingDestinations = new List<AdlConfigFileDataDialingDestination>();
        DialingPlans = new List<AdlConfigFileDataDialingPlanItemBase>();
        // Defaults to All, so IsBuildingPartialFile returns false until a caller sets PartialFile.
        DataHandlingType = AdlConfigFileBuilderDataHandlingTypeEnum.All;
        BatchId = Guid.Empty;
        BatchIdentifier = 0;
    }

    public PanelServicePackages PanelServicePackages { get; set; }
    /// <summary>
    /// The private setter lets callers change the contents of Devices but not replace the list; the
    /// other lists can be reassigned, even to null.
    /// </summary>
    public List<AdlConfigFileDataDevice> Devices { get; private set; }
    public List<AdlConfigFileDataDevice> SafetyAndSos { get; set; }
    public AdlConfigFileDataPanelData PanelData { get; set; }
    public AdlAccountRulesAnalyticsDto AnalyticRules { get; set; }
    public List<AdlConfigFileDataMobileOperator> MobileOperators { get; set; }
    public List<AdlConfigFileDataDialingDestination> DialingDestinations { get; set; }
    public List<AdlConfigFileDataDialingPlanItemBase> DialingPlans { get; set; }

    public AdlConfigFileBuilderDataHandlingTypeEnum DataHandlingType { get; set; }

    /// <summary>
    /// Only PartialFile yields true; All and any other value yield false.
    /// </summary>
    public bool IsBuildingPartialFile()
    {
        return DataHandlingType == AdlConfigFileBuilderDataHandlingTypeEnum.PartialFile;
    }

    public Guid BatchId { get; set; }
    public int BatchIdentifier { get; set; }
}
