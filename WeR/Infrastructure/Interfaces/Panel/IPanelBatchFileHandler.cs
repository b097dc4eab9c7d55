/*
 * Its calls fall into two groups: file steps keyed by a batch's Guid, and record calls that
 * create, search, list and cancel batches.
 */
using System;
using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;
using WeR.Infrastructure.Interfaces.Users;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Batches: their FTP file steps (upload, status update, delete) and their records.
    /// </summary>
    public interface IPanelBatchFileHandler
    {
        void UploadFileToServer(Guid messageBatchId);

        void UpdateFileStatus(Guid messageBatchId);

        void DeleteFileFromServer(Guid messageBatchId);

        Guid SetBatchCommand(IBasePanelBatchFileData batchFileData, IBaseAdlUser userExecuting);

        IBasePanelBatchSearchResult GetBatches(IBatchesFilter batchesFilter);

        /// <summary>
        /// The returned collection type keeps its batches oldest first.
        /// </summary>
        IPanelBatchCommandJobBatchesCollection GetCommandManagerJobBatches();

        string CancelBatches(List<Guid> requestBatchIds, IBaseAdlUser userExecuting);

        /// <summary>
        /// This is the same type that a configuration file batch holds as
        /// PanelConfigurationAttributesData.
        /// </summary>
        PanelConfigurationAttributes GetPanelConfigurationAttributesForPanel(int panelId);
    }
}
