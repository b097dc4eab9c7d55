/*
 * Implements the batch-update data provider, which turns the initialization data handed to Init
 * into a config-file builder data object. Init must run before GetData, because GetData reads
 * every value from the stored init data. GetData resolves a fresh data object from the IoC
 * container and merges several panel attribute groups into a single PanelData collection. The
 * class also exposes its own operator, dialing and panel lists as read/write properties.
 */
using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.ConfigFileGeneration
{
    public class AdlConfigFileBuilderDataProviderBatch : IAdlConfigFileBuilderDataProvider
    {
        #region Ctor

        /// <summary>
        /// Starts every list and panel collection empty, so the getters return non-null values
        /// until a setter assigns null.
        /// </summary>
        public AdlConfigFileBuilderDataProviderBatch()
        {
            MobileOperators = new List<AdlConfigFileDataMobileOperator>();
            DialingDestinations = new List<AdlConfigFileDataDialingDestination>();
            DialingPlans = new List<AdlConfigFileDataDialingPlanItemBase>();
            VoicePanelDataList = new AdlConfigFileDataPanelData();
            LedsPanelDataList = new AdlConfigFileDataPanelData();
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Set only by Init, and null when Init receives an object that does not implement the
        /// batch init interface.
        /// </summary>
        private IAdlConfigFileBuilderDataProviderInitDataBatch _initData;
        private List<AdlConfigFileDataMobileOperator> _mobileOperators;
        private List<AdlConfigFileDataDialingDestination> _dialingDestinations;
        private List<AdlConfigFileDataDialingPlanItemBase> _dialingPlans;
        private AdlConfigFileDataPanelData _voicePanelDataList;
        private AdlConfigFileDataPanelData _ledsPanelDataList;

        #endregion

        #region IAdlConfigFileBuilderDataProvider Members

        public AdlConfigFileBuilderDataProviderTypeEnum ProviderType => AdlConfigFileBuilderDataProviderTypeEnum.BatchUpdate;

        /// <summary>
        /// Only stores the argument, narrowed with an as-cast to the batch interface; the generic
        /// constraint alone does not guarantee it is batch data.
        /// </summary>
        public void Init<TInitData>(TInitData initData) where TInitData : IAdlConfigFileBuilderDataProviderInitData
        {
            #region Convert to TInitData

            _initData = initData as IAdlConfigFileBuilderDataProviderInitDataBatch;

            #endregion
        }

        /// <summary>
        /// Calling this needs Init to have stored non-null batch data whose
        /// PanelConfigurationAttributes is also non-null, since both are dereferenced without
        /// checks.
        /// </summary>
        public IAdlConfigFileBuilderData GetData(IAdlAccountRules accountRules)
        {
            #region Result Object

            IAdlConfigFileBuilderData result = null;
            result = IocManager.Instance.Resolve<IAdlConfigFileBuilderData>();
            // Batch output is marked as regular creation, like any newly built file.
            result.DataHandlingType = AdlConfigFileBuilderDataHandlingTypeEnum.RegularCreation;

            result.BatchId = _initData.BatchId;
            result.BatchIdentifier = _initData.BatchIdentifier;
            result.PanelServicePackages = _initData.PanelServicePackages;
            // PanelData starts empty and gets panel data, communication data, voice entries and
            // then LED entries added in that order; null sources are skipped through the IfNotNull
            // helper.
            result.PanelData = new AdlConfigFileDataPanelData();
            result.PanelData.AddFromSourceRangeIfNotNull(_initData.PanelConfigurationAttributes.PanelData);
            // Devices go into SafetyAndSos instead of PanelData, and only when present.
            if (_initData.PanelConfigurationAttributes.Devices != null)
            {
                result.SafetyAndSos.AddRange(_initData.PanelConfigurationAttributes.Devices);
            }
            result.PanelData.AddFromSourceRangeIfNotNull(_initData.PanelConfigurationAttributes.CommunicationData);
            if (_initData.PanelConfigurationAttributes.VoiceAndLeds != null)
            {
                result.PanelData.AddFromSourceRangeIfNotNull(_initData.PanelConfigurationAttributes.VoiceAndLeds.VoicePanelDataList);
                result.PanelData.AddFromSourceRangeIfNotNull(_initData.PanelConfigurationAttributes.VoiceAndLeds.LedsPanelDataList);
            }
            result.MobileOperators = _initData.PanelConfigurationAttributes.MobileOperators;
            // Without dialer data, DialingDestinations and DialingPlans keep whatever the
            // IoC-resolved object set up.
            if (_initData.PanelConfigurationAttributes.DialerData != null)
            {
                result.DialingDestinations = _initData.PanelConfigurationAttributes.DialerData.DialingDestinations;
                result.DialingPlans = _initData.PanelConfigurationAttributes.DialerData.DialingPlans;
            }

            #endregion

            return result;
        }

        #endregion

        #region IAdlConfigFileBuilderData Members

        /// <summary>
        /// These list properties belong to this provider and are separate from the lists GetData
        /// copies onto its result.
        /// </summary>
        public List<AdlConfigFileDataMobileOperator> MobileOperators
        {
            get { return _mobileOperators; }
            set { _mobileOperators = value; }
        }

        public List<AdlConfigFileDataDialingDestination> DialingDestinations
        {
            get { return _dialingDestinations; }
            set { _dialingDestinations = value; }
        }

        public List<AdlConfigFileDataDialingPlanItemBase> DialingPlans
        {
            get { return _dialingPlans; }
            set { _dialingPlans = value; }
        }

        public AdlConfigFileDataPanelData VoicePanelDataList
        {
            get { return _voicePanelDataList; }
            set { _voicePanelDataList = value; }
        }

        public AdlConfigFileDataPanelData LedsPanelDataList
        {
            get { return _ledsPanelDataList; }
            set { _ledsPanelDataList = value; }
        }

        #endregion
    }
}
