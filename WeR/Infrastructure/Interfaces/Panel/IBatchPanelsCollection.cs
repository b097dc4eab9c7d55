/*
 * A batch's panels, with the filters that batch jobs use to pick which panels to act on.
 */
using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// The panels of a batch.
    /// </summary>
    public interface IBatchPanelsCollection : ICollection<IBatchPanelData>
    {
        void AddRange(IEnumerable<IBatchPanelData> collection);

        /// <summary>
        /// By BatchPanelStatus, the finished statuses are Completed, Failed, WaitingForNextProcess
        /// and PendingToStatus.
        /// </summary>
        bool IsAllPanelsFinishedProcess();

        IBatchPanelsCollection FilterByCanRunStatus();

        IBatchPanelsCollection FilterByPanelIds(List<int> panelIds);
    }
}
