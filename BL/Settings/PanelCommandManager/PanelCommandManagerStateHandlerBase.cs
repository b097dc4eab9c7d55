/*
 * Runs one batch file command against panels as a fixed sequence. Handle gets a new result object
 * from the IoC container, lets the subclass fill it for the batch and then for the offline panels,
 * and returns it. Subclasses supply both steps and the command type.
 */
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.AOP;
using System.Collections.Generic;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;

namespace BL.Settings.PanelCommandManager
{
    public abstract class PanelCommandManagerStateHandlerBase<TBatchType> : IPanelCommandManagerStateHandlerBase<TBatchType>
         where TBatchType : IBasePanelBatchFileData
    {
        /// <summary>
        /// Each subclass logs under this base class's type, not its own.
        /// </summary>
        protected Logger Logger = new Logger(typeof(PanelCommandManagerStateHandlerBase<TBatchType>), WeRLogicalUnit.Events);

        /// <summary>
        /// GetBatchCommandType is called again on every read.
        /// </summary>
        public PanelBatchFileCommandTypeEnum BatchCommandType => GetBatchCommandType();


        [ExceptionFlowBehavior(Aspects.FlowBehavior.ReturnDefault)]
        public IPanelCommandManagerStateHandleResult Handle(TBatchType batchFileData, List<IBatchPanelData> offlinePanels)
        {
            IPanelCommandManagerStateHandleResult results = IocManager.Instance.Resolve<IPanelCommandManagerStateHandleResult>();
            HandleInternal(batchFileData, results);
            // This runs after HandleInternal on the same results object, so it can see or add to
            // what that step recorded.
            HandleOffline(batchFileData, results, offlinePanels);
            return results;
        }

        protected abstract void HandleInternal(TBatchType batchFileData, IPanelCommandManagerStateHandleResult results);

        protected abstract void HandleOffline(TBatchType batchFileData, IPanelCommandManagerStateHandleResult results, List<IBatchPanelData> offlinePanels);

        protected abstract PanelBatchFileCommandTypeEnum GetBatchCommandType();


    }
}
