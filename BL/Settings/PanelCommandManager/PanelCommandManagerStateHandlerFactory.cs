/*
 * Routes a batch file to the handler for its command type. Command, Rsu and ConfigurationFile each
 * resolve their handler interface from the IoC container, cast the batch data to the matching data
 * interface and return that handler's result. The offline panel list is passed through unchanged.
 */
using System;
using System.Collections.Generic;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.AOP;

namespace BL.Settings.PanelCommandManager
{
    public class PanelCommandManagerStateHandlerFactory: IPanelCommandManagerStateHandlerFactory
    {
        public IPanelCommandManagerStateHandleResult HandleBatchFileCommand(IBasePanelBatchFileData batchFileData,
            List<IBatchPanelData> offlinePanels)
        {
            // Each cast must match the declared command type; if the object does not implement
            // that interface, the cast throws InvalidCastException.
            switch (batchFileData.PanelBatchFileCommandType)
            {
                case PanelBatchFileCommandTypeEnum.Command:
                    return IocManager.Instance.Resolve<IPanelCommandManagerStateHandlerCommand>()
                        .Handle((IPanelBatchFileDataCommand)batchFileData, offlinePanels);
                case PanelBatchFileCommandTypeEnum.Rsu:
                    return IocManager.Instance.Resolve<IPanelCommandManagerStateHandlerRsu>()
                        .Handle((IPanelBatchFileDataRsu)batchFileData, offlinePanels);
                case PanelBatchFileCommandTypeEnum.ConfigurationFile:
                    return IocManager.Instance.Resolve<IPanelCommandManagerStateHandlerConfigurationFile>()
                        .Handle((IPanelBatchFileDataConfigurationFile)batchFileData, offlinePanels);
                default:
                    // Any command type without a case here throws instead of returning an empty
                    // result.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
