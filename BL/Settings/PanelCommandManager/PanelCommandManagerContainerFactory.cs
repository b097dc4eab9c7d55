/*
 * Registers the panel command manager with the IoC container: the job consumer, a state handler
 * factory, and one state handler per batch item kind (command, RSU, configuration file). It also
 * registers named handlers for specific commands, the result types, and batch item collections for
 * jobs and messages.
 */
using BL.Settings.PanelCommandManager.BatchCommandHandler;
using LORRITOR.Zeus.Core.Model.Ioc;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Interfaces.Panel.BatchCommandHandler;

namespace BL.Settings.PanelCommandManager
{
    /// <summary>
    /// Panel command manager jobs: the consumer, the handler of each batch command type, the
    /// command handlers under their BatchFilePanelCommandCodesEnum names, and the results. Everything
    /// is transient: handlers and results keep the state of one job.
    /// </summary>
    public class PanelCommandManagerContainerFactory : IContainerFactory
    {
        public void Register(IIocManager iocManager)
        {
            // Named by the consumer's RegistrationName field, so the registration and the consumer
            // class share one name.
            iocManager.RegisterType<IServiceBrokerMessageConsumer, PanelCommandManagerJobConsumer>(PanelCommandManagerJobConsumer.RegistrationName);
            // The factory and the three kind handlers are unnamed mappings; the result types below
            // follow the same three kinds.
            iocManager.RegisterType<IPanelCommandManagerStateHandlerFactory, PanelCommandManagerStateHandlerFactory>();
            iocManager.RegisterType<IPanelCommandManagerStateHandlerCommand, PanelCommandManagerStateHandlerCommand>();
            iocManager.RegisterType<IPanelCommandManagerStateHandlerRsu, PanelCommandManagerStateHandlerRsu>();
            iocManager.RegisterType<IPanelCommandManagerStateHandlerConfigurationFile, PanelCommandManagerStateHandlerConfigurationFile>();
            // Command-specific handlers share one interface and are told apart by the ToString
            // text of the BatchFilePanelCommandCodesEnum member. DataSynchronisation,
            // ModifyPanelTimeZoneData, ResetDevice and SendEventsLogFile each get their own class,
            // so a lookup by code must use that same name text.
            iocManager.RegisterType<IPanelCommandManagerStateHandlerCommandSpecific, PanelCommandManagerStateHandlerCommandSpecificDataSynchronisation>(BatchFilePanelCommandCodesEnum.DataSynchronisation.ToString());
            iocManager.RegisterType<IPanelCommandManagerStateHandlerCommandSpecific, PanelCommandManagerStateHandlerCommandSpecificModifyPanelTimeZoneData>(BatchFilePanelCommandCodesEnum.ModifyPanelTimeZoneData.ToString());
            iocManager.RegisterType<IPanelCommandManagerStateHandlerCommandSpecific, PanelCommandManagerStateHandlerCommandSpecificResetDevice>(BatchFilePanelCommandCodesEnum.ResetDevice.ToString());
            iocManager.RegisterType<IPanelCommandManagerStateHandlerCommandSpecific, PanelCommandManagerStateHandlerCommandSpecificSendEventsLogFile>(BatchFilePanelCommandCodesEnum.SendEventsLogFile.ToString());
            // Results: the overall result and one result item for each kind.
            iocManager.RegisterType<IPanelCommandManagerStateHandleResult, PanelCommandManagerStateHandleResult>();
            iocManager.RegisterType<IPanelCommandManagerStateHandleResultItemCommand, PanelCommandManagerStateHandleResultItemCommand>();
            iocManager.RegisterType<IPanelCommandManagerStateHandleResultItemRsu, PanelCommandManagerStateHandleResultItemRsu>();
            iocManager.RegisterType<IPanelCommandManagerStateHandleResultItemConfigurationFile, PanelCommandManagerStateHandleResultItemConfigurationFile>();
            // Batch items and their collections, both for jobs and for messages.
            iocManager.RegisterType<IPanelBatchCommandJobBatchItem, PanelBatchCommandJobBatchItem>();
            iocManager.RegisterType<IPanelBatchCommandJobBatchesCollection, PanelBatchCommandJobBatchesCollection>();
            iocManager.RegisterType<IPanelBatchCommandJobBatchItemForMessage, PanelBatchCommandJobBatchItemForMessage>();
            iocManager.RegisterType<IPanelBatchCommandJobBatchItemForMessageCollection, PanelBatchCommandJobBatchItemForMessageCollection>();
        }
    }
}
