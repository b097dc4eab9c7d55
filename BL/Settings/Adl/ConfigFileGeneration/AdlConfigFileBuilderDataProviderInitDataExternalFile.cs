/*
 * Holds the data handed in to build an ADL configuration file from an external file: panel data,
 * service packages, devices, analytics rules, mobile operators, dialing destinations and dialing
 * plans, each kept in a private field behind a property. The constructor fills every list and
 * object property with a new empty instance, so code reading a fresh object gets empty collections
 * instead of null; PanelServicePackages stays at its type's default until it is assigned.
 */
using LORRITOR.Zeus.Core.Model.Enums;
using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace BL.Settings.Adl.ConfigFileGeneration
{
    public class AdlConfigFileBuilderDataProviderInitDataExternalFile : IAdlConfigFileBuilderDataProviderInitDataExternalFile, IAdlConfigFileBuilderDataProviderInitData
    {
        public AdlConfigFileBuilderDataProviderInitDataExternalFile()
        {
            Devices = new List<AdlConfigFileDataDevice>();
            AnalyticsRules = new AdlAccountRulesAnalyticsDto();
            PanelData = new AdlConfigFileDataPanelData();
            MobileOperators = new List<AdlConfigFileDataMobileOperator>();
            DialingDestinations = new List<AdlConfigFileDataDialingDestination>();
            DialingPlans = new List<AdlConfigFileDataDialingPlanItemBase>();
        }

        public AdlConfigFileDataPanelData PanelData
        {
            get
            {
                return this.panelData;
            }
            set
            {
                this.panelData = value;
            }
        }

        /// <summary>
        /// The constructor does not set this property, so callers that need service packages must
        /// assign them explicitly.
        /// </summary>
        public PanelServicePackages PanelServicePackages
        {
            get
            {
                return this.panelServicePackages;
            }
            set
            {
                this.panelServicePackages = value;
            }
        }

        /// <summary>
        /// The setter is public and does no checking, so a caller can replace the constructor's
        /// empty list, including with null.
        /// </summary>
        public List<AdlConfigFileDataDevice> Devices
        {
            get
            {
                return this.devices;
            }
            set
            {
                this.devices = value;
            }
        }

        /// <summary>
        /// The setter is private and only the constructor uses it, so callers cannot swap in
        /// another instance and can only change the existing one in place.
        /// </summary>
        public AdlAccountRulesAnalyticsDto AnalyticsRules
        {
            get
            {
                return this.analyticsRules;
            }
            private set
            {
                this.analyticsRules = value;
            }
        }

        public List<AdlConfigFileDataMobileOperator> MobileOperators
        {
            get
            {
                return this.mobileOperators;
            }
            set
            {
                this.mobileOperators = value;
            }
        }

        public List<AdlConfigFileDataDialingDestination> DialingDestinations
        {
            get
            {
                return this.dialingDestinations;
            }
            set
            {
                this.dialingDestinations = value;
            }
        }

        /// <summary>
        /// The list is typed on the base item class, so it can hold items of any derived
        /// dialing-plan type side by side.
        /// </summary>
        public List<AdlConfigFileDataDialingPlanItemBase> DialingPlans
        {
            get
            {
                return this.dialingPlans;
            }
            set
            {
                this.dialingPlans = value;
            }
        }

        /// <summary>
        /// These backing fields are read and written only through the properties above.
        /// </summary>
        private AdlConfigFileDataPanelData panelData;

        private PanelServicePackages panelServicePackages;

        private List<AdlConfigFileDataDevice> devices;

        private AdlAccountRulesAnalyticsDto analyticsRules;

        private List<AdlConfigFileDataMobileOperator> mobileOperators;

        private List<AdlConfigFileDataDialingDestination> dialingDestinations;

        private List<AdlConfigFileDataDialingPlanItemBase> dialingPlans;
    }
}
