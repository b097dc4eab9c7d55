using System;
using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// A batch whose panels a panel command manager job is to run, with those panels.
    /// </summary>
    public interface IPanelBatchCommandJobBatchItem
    {
        int Id { get; set; }

        Guid BatchId { get; set; }

        PanelBatchFileCommandTypeEnum PanelBatchFileCommandType { get; set; }

        DateTime CreateUtc { get; set; }

        DateTime UpdatedUtc { get; set; }

        IBatchPanelsCollection BatchPanelsCollection { get; set; }

        IEnumerable<IBatchPanelsCollection> GetFilteredPanelsAsBulk(IEnumerable<int> panelIdsToFilter, int bulkSize);
    }
}
