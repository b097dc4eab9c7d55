using System;
using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// One panel command manager job message: its job, its batch and the panels it runs.
    /// </summary>
    public interface IPanelBatchCommandJobBatchItemForMessage
    {
        Guid ProcessJobId { get; set; }

        Guid BatchId { get; set; }

        List<int> PanelIds { get; set; }
    }
}
