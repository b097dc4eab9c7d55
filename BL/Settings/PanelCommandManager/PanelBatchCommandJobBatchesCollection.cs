/*
 * Exported sorted set that holds panel batch command job items in creation-time order, then Id
 * order.
 */
namespace BL.Settings.PanelCommandManager
{
    using System.Collections.Generic;

    using LORRITOR.Core.Contracts.Attributes.Pso.Aop;
    using LORRITOR.Core.Contracts.Attributes.Pso.Aop.Aspects.ExecutionTime;
    using LORRITOR.Core.Contracts.Attributes.Pso.Aop.Aspects.Logging.HandleLogException;
    using LORRITOR.Core.Contracts.Attributes.Pso.Aop.Aspects.Logging.Parameters;
    using WeR.Infrastructure.Interfaces.Panel;

    [Export(typeof(IPanelBatchCommandJobBatchesCollection))]
    public class PanelBatchCommandJobBatchesCollection : SortedSet<IPanelBatchCommandJobBatchItem>,
        IPanelBatchCommandJobBatchesCollection
    {
        /// <summary>
        /// SortedSet treats a compare result of 0 as a duplicate, so an item with the same
        /// CreateUtc and Id as one already held is not added.
        /// </summary>
        public PanelBatchCommandJobBatchesCollection() : base(
            new PanelBatchCommandJobBatchItemComparerCreated())
        {
        }
    }
}
