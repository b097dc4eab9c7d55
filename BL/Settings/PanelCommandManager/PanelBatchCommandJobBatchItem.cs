using System;
using System.Collections.Generic;
using System.Linq;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Infrastructure.Ioc;

namespace BL.Settings.PanelCommandManager
{
    public class PanelBatchCommandJobBatchItem : IPanelBatchCommandJobBatchItem
    {
        public int Id { get; set; }
        public Guid BatchId { get; set; }
        public PanelBatchFileCommandTypeEnum PanelBatchFileCommandType { get; set; }
        public DateTime CreateUtc { get; set; }
        public DateTime UpdatedUtc { get; set; }
        public IBatchPanelsCollection BatchPanelsCollection { get; set; }

        /// <summary>
        /// Returns a list of panel collections where panels contained in the input list are filtered out 
        /// and the remaining panels are ordered by their panel id and split into chunks of the specified bulk size.
        /// </summary>
        /// <param name="panelIdsToFilter">List of panel ids to be filtered out from the results.</param>
        /// <param name="bulkSize">Maximum number of panels to be contained in each bulk. (Default value = 10)</param>
        /// <returns>List of panel collections.</returns>
        public IEnumerable<IBatchPanelsCollection> GetFilteredPanelsAsBulk(IEnumerable<int> panelIdsToFilter, int bulkSize)
        {
            // With no collection, an empty list is returned instead of null, so callers can
            // enumerate it directly.
            if (BatchPanelsCollection == null)
            {
                return new List<IBatchPanelsCollection>();
            }

            // Zero or negative sizes fall back to 10; without this, zero would throw on division.
            if (bulkSize <= 0)
            {
                bulkSize = 10;
            }

            // Exclusion is applied before ordering and chunking, so skipped panels leave no gaps.
            // Example: ids 1..25 with 3 excluded and bulkSize 10 give chunks of 10, 10 and 4.
            // Integer division of the running index sets the chunk number.
            var filteredPanelsGroupedAsBulk = BatchPanelsCollection
                .Where(o => !panelIdsToFilter.Contains(o.PanelId))
                .OrderBy(o => o.PanelId)
                .Select((x, i) => new { Index = i, Value = x })
                .GroupBy(x => x.Index / bulkSize)
                .Select(x => x.Select(v => v.Value).ToList())
                .ToList();

            var result = new List<IBatchPanelsCollection>();

            foreach (var panelDataBulk in filteredPanelsGroupedAsBulk)
            {
                // Each chunk gets its own collection resolved from the container, so returned
                // chunks do not share the source collection.
                var newBatchPanelCollection = IocManager.Instance.Resolve<IBatchPanelsCollection>();
                newBatchPanelCollection.AddRange(panelDataBulk);
                result.Add(newBatchPanelCollection);
            }

            return result;
        }
    }
}
