using System.Collections.Generic;
using Newtonsoft.Json;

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

        /// <summary> The settings as the database keeps them: JSON that names the type of each dialing plan item. </summary>
        public string ToDbString()
        {
            return JsonConvert.SerializeObject(this, DbStringSettings);
        }

        /// <returns>the settings that ToDbString gave the text of</returns>
        public PanelConfigurationAttributes LoadFromString(string dbString)
        {
            return JsonConvert.DeserializeObject<PanelConfigurationAttributes>(dbString, DbStringSettings);
        }

        private static readonly JsonSerializerSettings DbStringSettings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };
    }
}
