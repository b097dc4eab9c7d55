using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Which statuses of batches and of their panels the jobs act on.
    /// </summary>
    public static class BatchFileEnumsExtensions
    {
        /// <returns>the statuses of a panel that is done with the batch or waits on the panel itself</returns>
        public static List<BatchPanelStatus> GetFinishedStatusesList()
        {
            return new List<BatchPanelStatus> { BatchPanelStatus.Completed, BatchPanelStatus.Failed, BatchPanelStatus.WaitingForNextProcess, BatchPanelStatus.PendingToStatus };
        }

        /// <returns>the statuses of a panel that the batch is to run (again)</returns>
        public static List<BatchPanelStatus> GetCanRunStatusesList()
        {
            return new List<BatchPanelStatus> { BatchPanelStatus.RunResume, BatchPanelStatus.Error, BatchPanelStatus.NextStatus };
        }

        /// <returns>the statuses of a batch whose panels take it</returns>
        public static IEnumerable<BatchCommandReferencesStatus> GetBatchCommandReferencesStatusValuesForCommandManagerJob()
        {
            return new[] { BatchCommandReferencesStatus.PendingPanelInsertion };
        }
    }
}
