/*
 * Moves panel batch files through a status lifecycle, using an FTP utility for the file itself and
 * an injected batch file manager for all stored state. UploadFileToServer writes a download
 * request's content to the server and advances the batch to pending panel insertion. Once every
 * panel has finished, UpdateFileStatus marks the batch saved if the file is on the server, and
 * pending delete otherwise. DeleteFileFromServer then removes a saved file and marks it pending
 * delete. Each step is gated by ValidateBatchFileStatuses, so a call made out of order changes
 * nothing, and the remaining public methods pass straight through to the manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Interfaces.Users;
using WeR.Infrastructure.Converters;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Utilities.Ftp;

namespace BL.Settings.FtpManager
{
    public class PanelBatchFileHandler : IPanelBatchFileHandler
    {
        /// <summary>
        /// Holds all batch state; the handler keeps none of its own between calls.
        /// </summary>
        private readonly IBatchFileManager _batchFileManager;

        public PanelBatchFileHandler(IBatchFileManager batchFileManager)
        {
            _batchFileManager = batchFileManager;
        }

        /// <summary>
        /// Acts only on RSU batch data whose command status is BatchSavedAtPanel and whose file
        /// status is SavedToServer. The status changes only if the file existed and Delete returned
        /// true; otherwise it stays as it was, so a later call can try again.
        /// </summary>
        public void DeleteFileFromServer(Guid messageBatchId)
        {
            if (_batchFileManager.GetBatchFileDataByBatchId(messageBatchId) is IPanelBatchFileDataRsu panelBatchFileDetails)
            {
                if (ValidateBatchFileStatuses(panelBatchFileDetails, BatchCommandReferencesStatus.BatchSavedAtPanel, BatchFileContentStatus.SavedToServer))
                {
                    var ftpUtility = GetFtpConfigFileFtpUtilityInstance();
                    var fullFilePath = GetFullFilePath(panelBatchFileDetails);
                    // The && short-circuits, so Delete is never attempted when IsFileExist returns
                    // false.
                    if (ftpUtility.IsFileExist(fullFilePath) && ftpUtility.Delete(fullFilePath))
                    {
                        _batchFileManager.UpdateBatchIdStatus(messageBatchId, BatchCommandReferencesStatus.PendingDelete, BatchFileContentStatus.PendingDeleteFromServer);
                    }
                }
            }
        }

        /// <summary>
        /// Path.Combine with a single argument returns that argument, so the server path is the
        /// stored FileName as is.
        /// </summary>
        private string GetFullFilePath(IBasePanelBatchFileData panelBatchFileDetails)
        {
            return Path.Combine(panelBatchFileDetails.FileName);
        }

        /// <summary>
        /// Needs PendingPanelInsertion, PendingSendFileToServer and all panels finished. A
        /// RequestFileDownload whose file is found on the server becomes saved. Any other command
        /// type, or a missing file, goes to PendingDelete. Unlike the other two transitions, this
        /// one does not require RSU batch data.
        /// </summary>
        public void UpdateFileStatus(Guid messageBatchId)
        {
            var panelBatchFileDetails = _batchFileManager.GetBatchFileDataByBatchId(messageBatchId);
            if (ValidateBatchFileStatuses(panelBatchFileDetails, BatchCommandReferencesStatus.PendingPanelInsertion,
                BatchFileContentStatus.PendingSendFileToServer, true))
            {
                if (panelBatchFileDetails.PanelBatchFileCommandType ==
                    PanelBatchFileCommandTypeEnum.RequestFileDownload && IsFileExistInServer(GetFullFilePath(panelBatchFileDetails)))
                {
                    _batchFileManager.UpdateBatchIdStatus(messageBatchId,
                        BatchCommandReferencesStatus.BatchSavedAtPanel, BatchFileContentStatus.SavedToServer);
                    // Returning here stops the pending-delete update below from overwriting the
                    // saved status.
                    return;
                }

                _batchFileManager.UpdateBatchIdStatus(messageBatchId, BatchCommandReferencesStatus.PendingDelete,
                    BatchFileContentStatus.PendingDeleteFromServer);
            }
        }

        public Guid SetBatchCommand(IBasePanelBatchFileData batchFileData, IBaseAdlUser userExecuting)
        {
            return _batchFileManager.SetBatchCommand(batchFileData, userExecuting);
        }

        public IBasePanelBatchSearchResult GetBatches(IBatchesFilter batchesFilter)
        {
            return _batchFileManager.GetBatches(batchesFilter);
        }

        public IPanelBatchCommandJobBatchesCollection GetCommandManagerJobBatches()
        {
            return _batchFileManager.GetCommandManagerJobBatches();
        }

        public string CancelBatches(List<Guid> requestBatchIds, IBaseAdlUser userExecuting)
        {
            return _batchFileManager.CancelBatches(requestBatchIds , userExecuting);
        }

        /// <summary>
        /// Only RequestFileDownload batches write a file, and the path is stored only when the
        /// upload returns one. The status still moves to PendingPanelInsertion afterwards, whether
        /// or not an upload happened or succeeded.
        /// </summary>
        public void UploadFileToServer(Guid messageBatchId)
        {
            if (_batchFileManager.GetBatchFileDataByBatchId(messageBatchId) is IPanelBatchFileDataRsu panelBatchFileDetails)
            {
                if (ValidateBatchFileStatuses(panelBatchFileDetails, BatchCommandReferencesStatus.PendingFileUpload, BatchFileContentStatus.PendingFileUpload))
                {
                    if (panelBatchFileDetails.PanelBatchFileCommandType ==
                        PanelBatchFileCommandTypeEnum.RequestFileDownload)
                    {

                        string fullFilePath = UploadFileToFtp(panelBatchFileDetails);
                        if (!string.IsNullOrEmpty(fullFilePath))
                        {
                            _batchFileManager.UpdateFilePathForBatchId(messageBatchId, fullFilePath);
                        }
                    }

                    _batchFileManager.UpdateBatchIdStatus(messageBatchId,
                        BatchCommandReferencesStatus.PendingPanelInsertion,
                        BatchFileContentStatus.PendingSendFileToServer, 0, BatchPanelStatus.Completed);
                }
            }
        }

        public PanelConfigurationAttributes GetPanelConfigurationAttributesForPanel(int panelId)
        {
            return _batchFileManager.GetPanelConfigurationAttributesForPanel(panelId);
        }

        /// <summary>
        /// The command status must match exactly. If a content status is given, the data must
        /// implement IPanelBatchFileDataWithFile and pass ValidateFileStatus for it. If the panel
        /// flag is given, only true can pass, and then only when every panel has finished; for
        /// example, a batch with one panel still processing fails the check.
        /// </summary>
        private bool ValidateBatchFileStatuses(IBasePanelBatchFileData panelBatchFileDetails,
            BatchCommandReferencesStatus batchCommandReferencesStatus, BatchFileContentStatus? BatchFileContentStatus = null , bool? isAllBatchCommandPanelsFinished = null)
        {
            if (panelBatchFileDetails.BatchCommandReferencesStatus != batchCommandReferencesStatus)
            {
                return false;
            }

            if (BatchFileContentStatus != null && (!(panelBatchFileDetails is IPanelBatchFileDataWithFile panelBatchFileDetailsWithFile) ||
                                                   !panelBatchFileDetailsWithFile.ValidateFileStatus(BatchFileContentStatus.Value)))
            {
                return false;
            }

            if (isAllBatchCommandPanelsFinished != null)
            {
                return isAllBatchCommandPanelsFinished is true &&
                       panelBatchFileDetails.BatchPanelsCollection.IsAllPanelsFinishedProcess();
            }

            return true;
        }

        private string UploadFileToFtp(IPanelBatchFileDataRsu panelBatchFileDetails)
        {
            // GetTempFileName creates a new empty file, so OpenWrite writes from offset zero. The
            // file is deleted once the upload is done.
            var tempFile = Path.GetTempFileName();
            var fullFilePath = GetFullFilePath(panelBatchFileDetails);
            using (BinaryWriter br = new BinaryWriter(File.OpenWrite(tempFile)))
            {
                // How the content string becomes bytes is decided by TypesConverter.
                var byteArray = TypesConverter.ConvertFromStringToByteArray(panelBatchFileDetails.BatchFileContent);
                br.Write(byteArray);
                br.Close();
            }
            try
            {
                // The path is returned only when Upload reports true; the finally block removes
                // the temp file whether Upload returns or throws.
                if (GetFtpConfigFileFtpUtilityInstance().Upload(fullFilePath, tempFile, true))
                {
                    return fullFilePath;
                }
            }
            finally
            {
                File.Delete(tempFile);
            }

            // An empty string tells UploadFileToServer not to store a path.
            return string.Empty;
        }

        private bool IsFileExistInServer(string fullFilePath)
        {
            return GetFtpConfigFileFtpUtilityInstance().IsFileExist(fullFilePath);
        }

        /// <summary>
        /// Every call resolves a new utility from the container and calls Init on it before use.
        /// DeleteFileFromServer reuses one instance for both its existence check and its delete.
        /// </summary>
        private IConfigFileFtpUtility GetFtpConfigFileFtpUtilityInstance()
        {
            var ftpConfigFileFtpUtilityObject = IocManager.Instance.Resolve<IConfigFileFtpUtility>();
            ftpConfigFileFtpUtilityObject.Init();
            return ftpConfigFileFtpUtilityObject;
        }
    }
}
