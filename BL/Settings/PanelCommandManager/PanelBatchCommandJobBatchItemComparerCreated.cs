/*
 * Orders panel batch command job items oldest first by UTC creation time, and uses Id to order
 * items created at the same instant.
 */
namespace BL.Settings.PanelCommandManager
{
    using System.Collections.Generic;

    using LORRITOR.Core.Contracts.Attributes.Pso.Aop;
    using LORRITOR.Core.Contracts.Attributes.Pso.Aop.Aspects.ExecutionTime;
    using LORRITOR.Core.Contracts.Attributes.Pso.Aop.Aspects.Logging.HandleLogException;
    using LORRITOR.Core.Contracts.Attributes.Pso.Aop.Aspects.Logging.Parameters;
    using WeR.Infrastructure.Interfaces.Panel;

    public class PanelBatchCommandJobBatchItemComparerCreated : IComparer<IPanelBatchCommandJobBatchItem>
    {
        [LoggingConsiderExecutionTime]
        [LogTaxHandleException]
        [LogTaxParameter]
        public int Compare(IPanelBatchCommandJobBatchItem x, IPanelBatchCommandJobBatchItem y)
        {
            var createUtcCompareResult = x.CreateUtc.CompareTo(y.CreateUtc);

            // Only equal timestamps fall through to Id; for example, two items with the same
            // CreateUtc and Ids 5 and 7 give a negative result, so Id 5 sorts first.
            if (createUtcCompareResult == 0)
            {
                return x.Id.CompareTo(y.Id);
            }
            else
            {
                return createUtcCompareResult;
            }
        }
    }
}
