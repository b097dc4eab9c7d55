using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// Runs a panel command manager job on a batch through the handler of its command type.
    /// </summary>
    public interface IPanelCommandManagerStateHandlerFactory
    {
        IPanelCommandManagerStateHandleResult HandleBatchFileCommand(IBasePanelBatchFileData batchFileData, List<IBatchPanelData> offlinePanels);
    }
}
