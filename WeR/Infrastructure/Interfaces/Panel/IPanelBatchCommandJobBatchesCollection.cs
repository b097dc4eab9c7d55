using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// The batches whose panels panel command manager jobs are to run, oldest first.
    /// </summary>
    public interface IPanelBatchCommandJobBatchesCollection : ICollection<IPanelBatchCommandJobBatchItem>
    {
    }
}
