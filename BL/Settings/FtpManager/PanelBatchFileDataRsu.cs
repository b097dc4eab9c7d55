/*
 * Holds the text of an Rsu batch-file entry with its content status and file type. Construction
 * marks the type as Rsu and the status as PromotionDataFilled. LoadFromString and ContentAsString
 * write and read the same stored text. GetStatus and ValidateFileStatus read the status, which
 * callers can change through its setter.
 */
using System;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.Panel;
namespace BL.Settings.FtpManager
{
    public class PanelBatchFileDataRsu : BasePanelBatchFileData, IPanelBatchFileDataRsu
    {
        private BatchFileContentStatus _batchFileContentStatus;
        private string _batchFileContent;
        /// <summary>
        /// Stays at the enum's default value until set.
        /// </summary>
        private RsuFileTypesEnum _fileType;
        public PanelBatchFileDataRsu()
        {
            this.@PanelBatchFileCommandType=PanelBatchFileCommandTypeEnum.Rsu;
            this.@BatchFileContentStatus=BatchFileContentStatus.PromotionDataFilled;
        }
        public Boolean ValidateFileStatus(BatchFileContentStatus batchFileContentStatus)
        {
            // True only on exact enum equality; no order among statuses is assumed.
            return BatchFileContentStatus==batchFileContentStatus;
        }
        public BatchFileContentStatus GetStatus()
        {
            return BatchFileContentStatus;
        }
        public String ContentAsString()
        {
            return BatchFileContent;
        }
        public BatchFileContentStatus BatchFileContentStatus
        {
            get
            {
                return _batchFileContentStatus;
            }
            set
            {
                _batchFileContentStatus=value;
            }
        }
        public void LoadFromString(String contentString)
        {
            // Stores the string as given, with no parsing, so a null stays null.
            @BatchFileContent=contentString;
        }
        public String BatchFileContent
        {
            get
            {
                return _batchFileContent;
            }
            set
            {
                _batchFileContent=value;
            }
        }
        public RsuFileTypesEnum FileType
        {
            get
            {
                return _fileType;
            }
            set
            {
                _fileType=value;
            }
        }
    }
}
