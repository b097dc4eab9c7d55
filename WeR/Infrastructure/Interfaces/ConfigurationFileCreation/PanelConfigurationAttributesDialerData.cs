using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// The dialer destinations and dialing plan of a batch's panels.
    /// </summary>
    public class PanelConfigurationAttributesDialerData
    {
        public List<AdlConfigFileDataDialingDestination> DialingDestinations { get; set; }

        public List<AdlConfigFileDataDialingPlanItemBase> DialingPlans { get; set; }
    }
}
