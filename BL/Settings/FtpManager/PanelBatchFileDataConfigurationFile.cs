/*
 * Represents a configuration-type panel batch-file entry that holds panel configuration attributes
 * and a content status. Content goes to and from strings: ContentAsString serializes the
 * attributes with ToDbString, and LoadFromString replaces them with parsed ones.
 */
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;
using WeR.Infrastructure.Interfaces.Panel;

namespace BL.Settings.FtpManager
{
    public class PanelBatchFileDataConfigurationFile : BasePanelBatchFileData, IPanelBatchFileDataConfigurationFile
    {
        public PanelConfigurationAttributes PanelConfigurationAttributesData { get; set; }

        public BatchFileContentStatus BatchFileContentStatus { get; set; }
        public PanelBatchFileDataConfigurationFile()
        {
            PanelBatchFileCommandType = PanelBatchFileCommandTypeEnum.Configuration;

            BatchFileContentStatus = BatchFileContentStatus.ConfigurationFormMinimized;
        }

        public bool ValidateFileStatus(BatchFileContentStatus batchFileContentStatus)
        {
            return BatchFileContentStatus == batchFileContentStatus;
        }

        public BatchFileContentStatus GetStatus()
        {
            return BatchFileContentStatus;
        }

        public string ContentAsString()
        {
            // The attributes must be set first, through the property or LoadFromString; while they
            // are null, this call throws NullReferenceException.
            return PanelConfigurationAttributesData.ToDbString();

        }

        public void LoadFromString(string contentString)
        {
            PanelConfigurationAttributesData = new PanelConfigurationAttributes();
            // The property takes the instance that LoadFromString returns, which need not be the
            // fresh object created just above.
            PanelConfigurationAttributesData = PanelConfigurationAttributesData.LoadFromString(contentString);
        }
    }
}
