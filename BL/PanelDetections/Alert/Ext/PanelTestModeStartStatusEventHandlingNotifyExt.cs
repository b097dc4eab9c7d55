/*
 * Publishes a client-update message when an alert carries a panel test-mode status result, passing
 * on the panel id, start trigger and time limit. ShouldRun selects messages by the event's runtime
 * type only. Notify repeats that check and also requires the matching event code before building
 * anything. The payload comes from the injected factory, is wrapped by the message builder, and is
 * sent through the "ClientUpdates" publisher proxy taken from the shared cache, blocking until
 * publishing returns.
 */
using System;
using LORRITOR.Zeus.Core.Model;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using ServiceBroker.Infrastructure.Attributes.Metrics;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads.ClientUpdates;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;

namespace BL.PanelDetections.Alert.Ext
{
    public class PanelTestModeStartStatusEventHandlingNotifyExt : IAdlEventHandlingNotifyExt
    {
        private readonly ServiceBroker.Infrastructure.Interfaces.Payloads.ClientUpdates.IClientUpdatesServerMessagePayloadFactory  _clientUpdatesServerMessagePayloadFactory;
        private readonly IServerMessageBuilder _serverMessageBuilder;
        private readonly Logger logger = new Logger(typeof(PanelTestModeStartStatusEventHandlingNotifyExt), WeRLogicalUnit.AlertConsumers);

        public PanelTestModeStartStatusEventHandlingNotifyExt(ServiceBroker.Infrastructure.Interfaces.Payloads.ClientUpdates.IClientUpdatesServerMessagePayloadFactory clientUpdatesServerMessagePayloadFactory, IServerMessageBuilder serverMessageBuilder)
        {
            _clientUpdatesServerMessagePayloadFactory = clientUpdatesServerMessagePayloadFactory;
            _serverMessageBuilder = serverMessageBuilder;
        }
        
        [CountInvocations]
        [Time]
        public void Notify(IAlertMsg message)
        {
            try
            {
                var panelStatus = message.SpecificEvent as EHCP_PANEL_TEST_MODE_STATUS_RESULT;
                // Both the type and the event code must match; otherwise Notify returns without
                // publishing anything.
                if (panelStatus == null || panelStatus.ehcpEvent != EHCP_EVENT.E_EHCP_PANEL_TEST_MODE_STATUS_RESULT) return;

                // The proxy is disposed when the block ends, which is after the blocking publish
                // has returned.
                using (var publisher = ServiceBrokerCache.Instance.GetPublisherProxy("ClientUpdates"))
                {
                    var payload = _clientUpdatesServerMessagePayloadFactory.GetPanelTestModeStartStatusPayload(message.PanelId, panelStatus.PanelStatus.StartTrigger, panelStatus.PanelStatus.TimeLimit);
                    var serverMessage = _serverMessageBuilder.Build(payload);

                    // Publish the message
                    _ = publisher.Publish(serverMessage).Result;
                }
            }
            catch (Exception ex)
            {
                // Failures from payload building, message building or publishing are logged and
                // not rethrown, so the caller sees Notify as completed.
                logger.Error(ex);
            }
        }

        [CountInvocations]
        [Time]
        public bool ShouldRun(IAlertMsg message)
        {
            // The event code is not checked here, so a message can pass ShouldRun yet still be
            // skipped inside Notify.
            return message.SpecificEvent is EHCP_PANEL_TEST_MODE_STATUS_RESULT;
        }
    }
}
