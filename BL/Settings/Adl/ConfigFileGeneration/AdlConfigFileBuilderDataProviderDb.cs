/*
 * Gathers, from database-backed managers, the data a config file builder needs for one panel.
 * GetData resolves a builder-data object from the IoC container and stores the panel's service
 * package on it. It then fills devices, panel fields and analytic rules, in that order. The
 * package is stored first because FillDevices and FillRules both branch on it: only WeGuard2
 * panels get default security zones and old-analytics rules, and other packages get an empty list
 * or an empty rules object. The panels and rules managers are declared nullable but are
 * dereferenced without checks, so GetData needs both to be supplied.
 */
using System.Collections.Generic;
using System.Linq;
using WeR.Infrastructure.Entites.ADL;
using WeR.Infrastructure.Entites.ConfigFileGeneration;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;
using LORRITOR.Zeus.Core.Model.Enums;

namespace BL.Settings.Adl.ConfigFileGeneration;

public class AdlConfigFileBuilderDataProviderDb : IAdlConfigFileBuilderDataProvider
{
    private readonly IDevicesDataManagerAdl _devicesDataManager;
    private readonly IPanelsDataManagerAdl? _panelsDataManager;
    private readonly IAdlRulesDataAccess? _rulesDataAccess;

    public AdlConfigFileBuilderDataProviderDb(IDevicesDataManagerAdl devicesDataManager, IPanelsDataManagerAdl? panelsDataManager, IAdlRulesDataAccess? rulesDataAccess)
    {
        _devicesDataManager = devicesDataManager;
        _panelsDataManager = panelsDataManager;
        _rulesDataAccess = rulesDataAccess;
    }

    public AdlConfigFileBuilderDataProviderTypeEnum ProviderType
    {
        get { return AdlConfigFileBuilderDataProviderTypeEnum.Default; }
    }

    public void Init<TInitData>(TInitData initData) where TInitData : IAdlConfigFileBuilderDataProviderInitData
    {
    }

    public IAdlConfigFileBuilderData? GetData(IAdlAccountRules accountRules)
    {
        var configFileBuilderData = IocManager.Instance.Resolve<IAdlConfigFileBuilderData>();
        // This must run before the Fill calls, because FillDevices and FillRules read
        // PanelServicePackages from the builder data.
        configFileBuilderData.PanelServicePackages = _panelsDataManager!.GetPanelServicePackage(accountRules.PanelId);

        FillDevices(configFileBuilderData, accountRules);
        FillPanelData(configFileBuilderData, accountRules);
        FillRules(configFileBuilderData, accountRules);

        return configFileBuilderData;
    }

    private void FillDevices(IAdlConfigFileBuilderData? configFileBuilderData, IAdlAccountRules accountRules)
    {
        // Only devices of the regular family are requested.
        var deviceFilters = new AdlDevicesFilter
        {
            DeviceFamilyTypes = new List<int> { (int)WeR.Infrastructure.Enums.AdlEventModel.DeviceFamilyTypes.RegularDevice }
        };

        var devices = _devicesDataManager.GetDevices(accountRules.AccountIdentifier, accountRules.PanelId, deviceFilters);
        // The zones are fetched once per call and then matched to each device by database row id
        // (DbRowId against device.Id), not by DeviceId.
        var defaultSecurityZones = GetDefaultSecurityZones(configFileBuilderData!.PanelServicePackages, accountRules.PanelId);

        // Sorting by DeviceId makes the device order in the output independent of the order the
        // data source returns.
        foreach (var device in devices.OrderBy(x => x.DeviceId))
        {
            // When no zone matches, ClearPossibleFall is false; this is the case for every device
            // on a non-WeGuard2 panel, because its zone list is empty.
            var configFileDataDevice = new AdlConfigFileDataDevice
            {
                DeviceId = device.DeviceId,
                ActivityType = device.ActivityType,
                DeviceFamily = device.DeviceFamily,
                ClearPossibleFall = defaultSecurityZones.FirstOrDefault(o => o.DbRowId == device.Id)?.ClearPossibleFall ?? false
            };

            foreach (var deviceAssociation in device.DeviceAssociations)
            {
                // Each association's RelatedDevice is dereferenced, so it must be loaded for every
                // association.
                var configFileDataDeviceAssociation = new AdlConfigFileDataDeviceAssociation
                {
                    AssociationType = deviceAssociation.AssociationType,
                    RelatedDeviceId = deviceAssociation.RelatedDevice.DeviceId
                };

                configFileDataDevice.DeviceAssociations.Add(configFileDataDeviceAssociation);
            }

            configFileBuilderData!.Devices.Add(configFileDataDevice);
        }
    }

    private List<IDefaultSecurityZone> GetDefaultSecurityZones(PanelServicePackages panelServicePackages, int panelId)
    {
        // The zone lookup takes the panel id as a string.
        return panelServicePackages != PanelServicePackages.WeGuard2
            ? new List<IDefaultSecurityZone>()
            : _panelsDataManager!.GetDefaultSecurityZone(panelId.ToString());
    }

    private void FillPanelData(IAdlConfigFileBuilderData builderData, IAdlAccountRules accountRules)
    {
        var adlConfigFileDataPanelData = new AdlConfigFileDataPanelData();

        var panelData = _panelsDataManager!.GetPanelDataFromDb(accountRules.PanelId);

        // Values are written as uppercase hex with no padding, so an interval of 30 becomes "1E".
        // The same string is passed as both value arguments. ActivityReportInterval must be
        // non-null, or .Value throws InvalidOperationException.
        adlConfigFileDataPanelData.AddOrUpdate(AdlConfigFileFieldIdsEnum.Field_418, panelData!.ActivityReportInterval!.Value.ToString("X"), panelData.ActivityReportInterval!.Value.ToString("X"));

        // Without a periodic test period, this field is left out of the panel data rather than
        // written as empty.
        if (panelData.PeriodicTestPeriod != null)
        {
            adlConfigFileDataPanelData.AddOrUpdate(AdlConfigFileFieldIdsEnum.Field_864, panelData.PeriodicTestPeriod.Value.ToString("X"),
                panelData.PeriodicTestPeriod.Value.ToString("X"));
        }

        builderData.PanelData = adlConfigFileDataPanelData;
    }

    private void FillRules(IAdlConfigFileBuilderData? builderData, IAdlAccountRules accountRules)
    {
        // Non-WeGuard2 panels get an empty rules object instead of null.
        builderData!.AnalyticRules = builderData.PanelServicePackages == PanelServicePackages.WeGuard2
            ? _rulesDataAccess!.GetRulesForOldAnalytics(accountRules.PanelId)
            : new AdlAccountRulesAnalyticsDto();
    }
}
