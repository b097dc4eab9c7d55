namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// The voice and LED settings of a batch's panels.
    /// </summary>
    public class PanelConfigurationAttributesVoiceAndLeds
    {
        public AdlConfigFileDataPanelData VoicePanelDataList { get; set; }

        public AdlConfigFileDataPanelData LedsPanelDataList { get; set; }
    }
}
