/*
 * Builds config file data from init data supplied in advance. Init stores that data, and GetData
 * copies its packages, devices, panel data, analytics rules, mobile operators and dialing settings
 * onto a newly resolved builder data object. Init must run before GetData.
 */
using PostSharp.Patterns.Diagnostics;
using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;

namespace BL.Settings.Adl.ConfigFileGeneration
{
    public class AdlConfigFileBuilderDataProviderExternalFile : IAdlConfigFileBuilderDataProvider
    {
        private IAdlConfigFileBuilderDataProviderInitDataExternalFile _initData;

        public AdlConfigFileBuilderDataProviderTypeEnum ProviderType => AdlConfigFileBuilderDataProviderTypeEnum.Generic;

        public void Init<TInitData>(TInitData initData) where TInitData : IAdlConfigFileBuilderDataProviderInitData
        {
            // The `as` cast yields null for init data of another kind, and GetData would then fail
            // when it reads _initData.
            _initData = initData as IAdlConfigFileBuilderDataProviderInitDataExternalFile;
        }

        public IAdlConfigFileBuilderData GetData(IAdlAccountRules accountRules)
        {
            var retVal = IocManager.Instance.Resolve<IAdlConfigFileBuilderData>();
            retVal.PanelServicePackages = _initData.PanelServicePackages;
            // Devices are appended rather than assigned, so the resolved instance must already
            // hold a Devices list.
            retVal.Devices.AddRange(_initData.Devices);
            FillPanelData(retVal, accountRules);

            retVal.AnalyticRules = _initData.AnalyticsRules;
            retVal.MobileOperators = _initData.MobileOperators;
            retVal.DialingDestinations = _initData.DialingDestinations;
            retVal.DialingPlans = _initData.DialingPlans;

            return retVal;
        }

        [Trace()]
        private void FillPanelData(IAdlConfigFileBuilderData builderData, IAdlAccountRules accountRules)
        {
            // Panel data is taken directly from the init data.
            builderData.PanelData = _initData.PanelData;
        }
    }
}
