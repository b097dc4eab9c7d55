/*
 * When an alert carries a panel test mode status result, builds a client-updates payload for that
 * panel and publishes it through a publisher proxy taken from a shared cache under the
 * "ClientUpdates" key. ShouldRun checks only the event's type, while Notify also requires the
 * matching ehcpEvent value. The payload factory and message builder are injected once, but the
 * proxy is fetched and disposed on each call. Failures are logged and never rethrown.
 */
using ADLResources;
using LORRITOR.Bumblebee.Events;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads.ClientUpdates;
using PostSharp.Patterns.Diagnostics;
namespace BL.PanelDetections.Alert.Ext;

/// <summary>
/// Notify extension that pushes panel test mode end status via Paganini.
/// </summary>
public class PanelTestModeEndStatusEventHandlingNotifyExt : IAdlEventHandlingNotifyExt
{
    private readonly Logger logger = new(typeof(PanelTestModeEndStatusEventHandlingNotifyExt), WeRLogicalUnit.PanelDetections);
    private readonly ServiceBroker.Infrastructure.Interfaces.Payloads.ClientUpdates.IClientUpdatesServerMessagePayloadFactory _clientUpdatesServerMessagePayloadFactory;
    private readonly ServiceBroker.Infrastructure.Interfaces.IServerMessageBuilder _serverMessageBuilder;

    /// <summary>
    /// Initializes a new instance of the PanelTestModeEndStatusEventHandlingNotifyExt class.
    /// </summary>
    /// <param name="clientUpdatesServerMessagePayloadFactory"></param>
    /// <param name="serverMessageBuilder"></param>
    public PanelTestModeEndStatusEventHandlingNotifyExt(IClientUpdatesServerMessagePayloadFactory clientUpdatesServerMessagePayloadFactory, IServerMessageBuilder serverMessageBuilder)
    {
        _clientUpdatesServerMessagePayloadFactory = clientUpdatesServerMessagePayloadFactory;
        _serverMessageBuilder = serverMessageBuilder;
    }

    /// <inheritdoc/>
    public void Notify(IAlertMsg message)
    {
        // Both the type and the ehcpEvent value must match, so a message that passes ShouldRun
        // with another ehcpEvent value is silently ignored.
        if (message.SpecificEvent is EHCP_PANEL_TEST_MODE_STATUS_RESULT { ehcpEvent: EHCP_EVENT.PANEL_TEST_MODE_STATUS_RESULT })
        {
            try
            {
                using ServiceBroker.Infrastructure.Interfaces.IPaganiniPublisherProxy paganiniPublisherProxy
                    = ServiceBrokerCache.Instance.GetPublisherProxy("ClientUpdates");

                // Only the panel id from the message feeds the payload.
                var panelTestModeEndStatusPayload
                    = _clientUpdatesServerMessagePayloadFactory.GetPanelTestModeEndStatusPayload(message.PanelId);
                var updateMessage
                    = _serverMessageBuilder.Build(panelTestModeEndStatusPayload);

                // Result blocks until the publish completes, and a faulted task throws here as an
                // AggregateException, which the catch below handles.
                _ = paganiniPublisherProxy.Publish(updateMessage).Result;
            }
            catch (Exception ex)
            {
                // Errors from the cache lookup, payload building or publishing all end here, so
                // the caller carries on.
                logger.Error(ex, "Notify");
            }
        }
    }

    /// <inheritdoc/>
    public bool ShouldRun(IAlertMsg message)
    {
        return message.SpecificEvent is EHCP_PANEL_TEST_MODE_STATUS_RESULT;
    }
}
