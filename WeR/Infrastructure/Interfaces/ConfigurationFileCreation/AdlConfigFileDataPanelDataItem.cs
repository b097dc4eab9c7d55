using WeR.Infrastructure.Entites.ConfigFileGeneration;

namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// One panel setting: its value, and the text the configuration file holds for it.
    /// </summary>
    public class AdlConfigFileDataPanelDataItem
    {
        public AdlConfigFileFieldIdsEnum FieldId { get; set; }

        public string FieldValue { get; set; }

        public string FieldValueForConfigFileCreation { get; set; }
    }
}
