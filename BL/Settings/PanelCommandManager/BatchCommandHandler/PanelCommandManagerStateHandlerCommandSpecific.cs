/*
 * Base for batch-command handlers that each carry out one panel command. Init stores the command
 * attributes for subclasses to read. Handle builds a result item stamped with the panel's id and
 * account number, resolves a commands executor from the IoC container, and passes all three to the
 * subclass's HandleInternal, which records the outcome on that same result item before Handle
 * returns it.
 */
using BL.Settings.CustomLogLevel;
using System.Collections.Generic;
using WeR.Infrastructure.AOP;
using WeR.Infrastructure.AOP.LogAspects;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.Api;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Interfaces.Panel.BatchCommandHandler;
using WeR.Infrastructure.JsonEntities;

namespace BL.Settings.PanelCommandManager.BatchCommandHandler
{
    public abstract class PanelCommandManagerStateHandlerCommandSpecific : IPanelCommandManagerStateHandlerCommandSpecific
    {
        /// <summary>
        /// Set only by Init and null until then, so subclasses reading it depend on Init having run
        /// first.
        /// </summary>
        protected List<IPanelBatchFileDataAttribute> CommandAttributes;

        [LogAspect]
        public void Init(List<IPanelBatchFileDataAttribute> commandAttributes)
        {
            this.CommandAttributes = commandAttributes;
        }


        /// <summary>
        /// Implementations report their outcome by writing into result; Handle returns that same
        /// object, so nothing else carries the status back to the caller.
        /// </summary>
        protected abstract void HandleInternal(IBatchPanelData panelData, IPanelCommandManagerStateHandleResultItemCommand result, IFacadeCommandsExecutor commandsExecutor);

        [LogAspect(LogLevel.Debug)]
        public IPanelCommandManagerStateHandleResultItem Handle(IBatchPanelData panelData)
        {
            IPanelCommandManagerStateHandleResultItemCommand result = GetResultItemNewInstance(panelData);


            // Resolved again on every Handle call rather than kept in a field.
            IFacadeCommandsExecutor commandsExecutor = IocManager.Instance.Resolve<IFacadeCommandsExecutor>();
            HandleInternal(panelData,result, commandsExecutor);

            return result;
        }

        [LogAspect]
        private void FillResultBaseData(IBatchPanelData panelData, IPanelCommandManagerStateHandleResultItemCommand result)
        {
            result.PanelId = panelData.PanelId;
            result.AccountNumber = panelData.AccountNumber;
        }

        [LogAspect]
        public IPanelCommandManagerStateHandleResultItemCommand GetResultItemNewInstance(IBatchPanelData panelData)
        {
            // Each call resolves a new result item from the container and then copies the panel's
            // identity onto it.
            IPanelCommandManagerStateHandleResultItemCommand result = IocManager.Instance.Resolve<IPanelCommandManagerStateHandleResultItemCommand>();
            result.PanelId = panelData.PanelId;
            result.AccountNumber = panelData.AccountNumber;

            return result;
        }
    }
}
