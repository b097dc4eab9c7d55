using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Runs a panel command manager job on a batch of one command type: its online panels take the
    /// batch, its offline ones get their status.
    /// </summary>
    public interface IPanelCommandManagerStateHandlerBase<TBatchType> where TBatchType : IBasePanelBatchFileData
    {
        PanelBatchFileCommandTypeEnum BatchCommandType { get; }

        IPanelCommandManagerStateHandleResult Handle(TBatchType batchFileData, List<IBatchPanelData> offlinePanels);
    }
}
