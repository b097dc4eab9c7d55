using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.Panel.BatchCommandHandler
{
    /// <summary>
    /// Sends one command of a command batch to a panel; registered under its
    /// BatchFilePanelCommandCodesEnum name.
    /// </summary>
    public interface IPanelCommandManagerStateHandlerCommandSpecific
    {
        void Init(List<IPanelBatchFileDataAttribute> commandAttributes);

        IPanelCommandManagerStateHandleResultItem Handle(IBatchPanelData panelData);

        IPanelCommandManagerStateHandleResultItemCommand GetResultItemNewInstance(IBatchPanelData panelData);
    }
}
