using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// The settings a batch sends to its panels in their configuration files.
    /// </summary>
    public class PanelConfigurationAttributes
    {
        public AdlConfigFileDataPanelData PanelData { get; set; }

        public AdlConfigFileDataPanelData CommunicationData { get; set; }

        public List<AdlConfigFileDataDevice> Devices { get; set; }

        public PanelConfigurationAttributesVoiceAndLeds VoiceAndLeds { get; set; }

        public List<AdlConfigFileDataMobileOperator> MobileOperators { get; set; }

        public PanelConfigurationAttributesDialerData DialerData { get; set; }
    }
}
