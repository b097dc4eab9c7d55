using System;
using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;
using WeR.Infrastructure.Interfaces.Users;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// The batches in the database: their panels, statuses and the results of their jobs.
    /// </summary>
    public interface IBatchFileManager
    {
        /// <returns>null when there is no such batch</returns>
        IBasePanelBatchFileData GetBatchFileDataByBatchId(Guid batchId);

        void UpdateBatchIdStatus(Guid batchId, BatchCommandReferencesStatus batchCommandReferencesStatus, BatchFileContentStatus batchFileContentStatus);

        /// <summary> Also sets the retry count and status of the batch's step. </summary>
        void UpdateBatchIdStatus(Guid batchId, BatchCommandReferencesStatus batchCommandReferencesStatus, BatchFileContentStatus batchFileContentStatus, int retryCount, BatchPanelStatus batchStatus);

        void UpdateFilePathForBatchId(Guid batchId, string filePath);

        /// <returns>the id of the new batch</returns>
        Guid SetBatchCommand(IBasePanelBatchFileData batchFileData, IBaseAdlUser userExecuting);

        IBasePanelBatchSearchResult GetBatches(IBatchesFilter batchesFilter);

        /// <returns>the batches whose panels are to run, with the panels that can run</returns>
        IPanelBatchCommandJobBatchesCollection GetCommandManagerJobBatches();

        /// <returns>what was cancelled</returns>
        string CancelBatches(List<Guid> batchIds, IBaseAdlUser userExecuting);

        /// <returns>the settings of the newest configuration file batch of the panel, or null</returns>
        PanelConfigurationAttributes GetPanelConfigurationAttributesForPanel(int panelId);

        /// <summary>
        /// Stores the outcome of each result and moves its panel to its next status; the batch's
        /// other panels that ran had their successful results removed, and have completed.
        /// </summary>
        void SetCommandManagerJobResults(IBasePanelBatchFileData batchFileData, IPanelCommandManagerStateHandleResult results);

        void CommandManagerJobMessageFinished(IPanelBatchCommandJobBatchItemForMessage batchItemForMessage);
    }
}
