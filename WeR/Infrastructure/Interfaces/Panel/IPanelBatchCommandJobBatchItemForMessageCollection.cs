/*
 * A collection of panel command manager job messages that can also take a whole sequence of them
 * at once.
 */
using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Panel command manager job messages.
    /// </summary>
    public interface IPanelBatchCommandJobBatchItemForMessageCollection : ICollection<IPanelBatchCommandJobBatchItemForMessage>
    {
        /// <summary>
        /// ICollection itself offers only Add, one item per call.
        /// </summary>
        void AddRange(IEnumerable<IPanelBatchCommandJobBatchItemForMessage> collection);
    }
}
