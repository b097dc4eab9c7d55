/*
 * Handles service-broker messages for panel command jobs. The untyped HandleMessage checks the
 * header type and converts the payload, and the typed overload runs HandleMessageInternal and
 * returns Ok once it completes. HandleMessageInternal loads the batch by id. Only when the batch's
 * command-reference status is one this job handles does it narrow the batch to eligible online
 * panels, pass the offline ones separately to the state-handler factory, and store the result. In
 * every case, the finally block then reports the job as finished to the batch file manager.
 */
#region

using System;
using System.Linq;
using WeR.Infrastructure;
using WeR.Infrastructure.AOP;
using WeR.Infrastructure.Interfaces.Panel;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;

#endregion

namespace BL.Settings.PanelCommandManager;

public class PanelCommandManagerJobConsumer : IServiceBrokerMessageConsumerBlMessageHandler<IPanelCommandManagerServerMessagePayload>
{
    public static string RegistrationName = "PanelCommandManager";

    private readonly WeR.Infrastructure.Interfaces.Panel.IBatchFileManager _batchFileManager;
    private readonly WeR.Infrastructure.Interfaces.Panel.IPanelsDataManagerAdl _panelsDataManager;
    private readonly WeR.Infrastructure.Interfaces.Panel.IPanelCommandManagerStateHandlerFactory _commandManagerStateHandlerFactory;

    private readonly ServiceBrokerMessageConverter<IPanelCommandManagerServerMessagePayload> _messagePayloadConverter =
        new ServiceBrokerMessageConverter<IPanelCommandManagerServerMessagePayload>();

    public PanelCommandManagerJobConsumer(
        WeR.Infrastructure.Interfaces.Panel.IBatchFileManager batchFileManager,
        WeR.Infrastructure.Interfaces.Panel.IPanelsDataManagerAdl panelsDataManager,
        WeR.Infrastructure.Interfaces.Panel.IPanelCommandManagerStateHandlerFactory commandManagerStateHandlerFactory
        )
    {
        _batchFileManager = batchFileManager;
        _panelsDataManager = panelsDataManager;
        _commandManagerStateHandlerFactory = commandManagerStateHandlerFactory;
    }

    #region Implementation of IServiceBrokerMessageConsumer

    private readonly Logger _logger = new Logger(typeof (PanelCommandManagerJobConsumer), WeRLogicalUnit.PanelCommandManager);
    [BMManagedAspect]

    public MessageConsumerResponse HandleMessage(IServerMessagePayload message)
    {
        switch (message.Header.MessageType)
        {
            case ServiceBroker.Infrastructure.Enums.ServerMessageTypes.PanelCommandManager:
                // Only PanelCommandManager messages are converted to the typed payload and
                // processed.
                return HandleMessage(_messagePayloadConverter.GetMessage(message));
            default:
                // Any other message type is rejected with a Nack and never reaches the batch
                // logic.
                return MessageConsumerResponse.Nack();
        }
    }

    [BMManagedAspect]
    public MessageConsumerResponse HandleMessage(IPanelCommandManagerServerMessagePayload message)
    {
        HandleMessageInternal(message);
        return MessageConsumerResponse.CreateOk();
    }
    [BMManagedAspect]

    private void HandleMessageInternal(IPanelCommandManagerServerMessagePayload message)
    {
        try
        {
            var batchFileData = _batchFileManager.GetBatchFileDataByBatchId(message.BatchId);
            // An unknown batch id ends processing here, but the finally block still sends the
            // finished notification.
            if (batchFileData == null)
                return;

            if (BatchFileEnumsExtensions.GetBatchCommandReferencesStatusValuesForCommandManagerJob().Contains(batchFileData.BatchCommandReferencesStatus))
            {
                var panelStatusesToHandle = BatchFileEnumsExtensions.GetCanRunStatusesList();

                // A panel is kept only if it has a can-run status and its id is listed in the
                // message. Message ids not in the batch are ignored.
                var panelsToHandle = batchFileData.BatchPanelsCollection.Where(o => panelStatusesToHandle.Contains(o.BatchPanelStatus) && message.PanelIds.Contains(o.PanelId)).ToList();

                var panelIds = panelsToHandle.Select(o => o.PanelId).ToList();
                
                var onlinePanelIds = _panelsDataManager.GetPanelsInOnlineState(panelIds);
                // For example, panel ids {1,2,3} with online ids {2} give offline ids {1,3}.
                var offlinePanelIds = panelIds.Except(onlinePanelIds).ToList();
                
                var panelsOffline = panelsToHandle.Where(o => offlinePanelIds.Contains(o.PanelId)).ToList();
                // The offline list is built before this reassignment, so it is taken from the full
                // eligible set rather than only the online panels.
                panelsToHandle = panelsToHandle.Where(o => onlinePanelIds.Contains(o.PanelId)).ToList();
                
                // The batch's panel collection is replaced in place, so the factory sees only the
                // online panels. Offline panels are passed to it as a separate argument.
                batchFileData.BatchPanelsCollection.Clear();
                batchFileData.BatchPanelsCollection.AddRange(panelsToHandle);
                
                var result = _commandManagerStateHandlerFactory.HandleBatchFileCommand(batchFileData, panelsOffline);
                _batchFileManager.SetCommandManagerJobResults(batchFileData, result );
            }
        }
        finally
        {
            // This runs after a normal finish, an early return or an exception. A new item is
            // resolved from the container for each message and filled from the message's ids.
            var batchPanelCommandJobBatchItem = IocManager.Instance.Resolve<IPanelBatchCommandJobBatchItemForMessage>();
            batchPanelCommandJobBatchItem.ProcessJobId = message.ProcessJobId;
            batchPanelCommandJobBatchItem.BatchId = message.BatchId;
            batchPanelCommandJobBatchItem.PanelIds = message.PanelIds;
            _batchFileManager.CommandManagerJobMessageFinished(batchPanelCommandJobBatchItem);
        }
    }

    #endregion

    /// <summary>
    /// There is nothing to release, so Dispose is empty.
    /// </summary>
    [BMManagedAspect]
    
    public void Dispose()
    {

    }
}
