/*
 * Handles a channel fault event from a panel by automatically closing that panel's open
 * system-status events that carry the same communication module type as the fault. ShouldRun picks
 * the event by its specific EHCP code. HandleEventState then delegates to HandleCloseEvents, which
 * reads the module-type attribute, builds a close filter, resolves the panel's time info and asks
 * the alerts data layer to close the matching events. Failures at each step are logged rather than
 * thrown, so the handler reports the event as saved whether or not anything was closed.
 */
using System;
using System.Linq;
using BL.PanelDetections.Aspects;
using BL.PanelDetections.PanelDetectionUtils;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel.Extentions;
using WeR.Infrastructure.Interfaces.Alerts;
using WeR.Infrastructure.Interfaces.TimeZone;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;

namespace BL.PanelDetections.Alert;

public class CommunicationChannelFaultAlertStateHandler : IAlertStateHandler
{
    #region Ctor
    private readonly IAlertsDal _alertsDal;
    private readonly ITimeZoneEventHandler _timeZoneEventHandler;
    private readonly Logger _logger = new Logger(typeof(CommunicationChannelFaultAlertStateHandler), WeRLogicalUnit.ServiceBroker);

    public CommunicationChannelFaultAlertStateHandler(IAlertsDal alertsDal, ITimeZoneEventHandler timeZoneEventHandler)
    {
        _alertsDal = alertsDal;
        _timeZoneEventHandler = timeZoneEventHandler;
    }

    #endregion Ctor

    /// <summary>
    /// Verify that this stateHandler should run to handle current event.
    /// </summary>
    /// <returns>true if alertMsg is of communication module issue event, otherwise false.</returns>
    [NullableInputParams]
    public bool ShouldRun(IAlertMsg message)
    {
        try
        {
            // If SpecificEvent is null, the member access throws, and the catch below turns that
            // into false, so the handler is simply skipped for malformed messages.
            return message.SpecificEvent.ehcpEvent == EHCP_EVENT.EHCP_EVENT_CHANNEL_FAULT;
        }
        catch (Exception ex)
        {
            Logger logger = new Logger(typeof(CommunicationChannelFaultAlertStateHandler), WeRLogicalUnit.DataAccessTier);
            logger.ErroException($"m=ShouldRun,err=false to evaluate if communication module issue event should be handled {message}", ex, message.panelAccount, null, $"{message.ToJsonString()}");
            return false;
        }
    }

    /// <summary>
    /// Handle current eventSpecificTypeSent message.
    /// </summary>
    [NullableInputParams]
    public AlertStateHandlerExtResult HandleEventState(IAlertMsg alertMsg, E_AlertType eAlertTypeId)
    {
        try
        {
            // HandleCloseEvents already catches and logs its own errors, and this catch logs
            // anything that still escapes, so the caller never sees an exception from here.
            HandleCloseEvents(alertMsg);
        }
        catch (Exception ex)
        {
            _logger.ErroException($"m=HandleEventState,err=fail to handle communication module event {alertMsg}", ex, alertMsg.panelAccount);
        }

        // The result is Saved in every path, including when no attributes were present, nothing
        // was closed, or closing failed.
        return AlertStateHandlerExtResult.GetNewInstace(EventState.Saved);
    }

    private void HandleCloseEvents(IAlertMsg alertMsg)
    {
        try
        {
            // Without attributes the module that faulted cannot be identified, so nothing is
            // closed and the case is only logged at info level.
            if (alertMsg.AlertAttributes == null || !alertMsg.AlertAttributes.Any())
            {
                _logger.Info($"HandleCloseEvents", $"event arrived without attributes , Event type: {alertMsg.EventType.ToString()}; Id:{alertMsg.AlertRawId} panel: {alertMsg.PanelId}", alertMsg.PanelId, null, null, alertMsg);
                return;
            }

            // If several attributes share this key, only the first one's value is used for the
            // filter.
            var panelCommunicationModuleTypeAttr = alertMsg.AlertAttributes.FirstOrDefault(z => z.Key == AlertAttributeTypeEnum.PanelCommunicationModuleType);

            if (panelCommunicationModuleTypeAttr == null)
            {
                _logger.Info($"HandleCloseEvents", $"event arrived without PanelCommunicationModuleType attribute , Event type: {alertMsg.EventType.ToString()}; Id:{alertMsg.AlertRawId} panel: {alertMsg.PanelId}", alertMsg.PanelId, null, null, alertMsg);
                return;
            }

            // Closes only events with the system-status code whose module-type attribute equals
            // the fault's value. For example, a fault on module type X leaves system-status events
            // for other module types open.
            var closeEventsFilterDto = new CloseEventsFilterParametersDto();
            closeEventsFilterDto.FilterEventCodes.Add((int)EHCP_EVENT.EHCP_EVENT_SYSTEM_STATUS);
            closeEventsFilterDto.FilterAttirbutes.Add(new CloseEventAttributeFilterParameterDto()
            {
                Type = AlertAttributeTypeEnum.PanelCommunicationModuleType,
                Value = panelCommunicationModuleTypeAttr.Value
            });
            // Closed events are marked with an automated handling conclusion.
            closeEventsFilterDto.HandlingConclusion = CloseEventHandlingConclusionTypeEnum.SetAutomated;

            var timeInfo = _timeZoneEventHandler.HandleEventTimeZone(alertMsg.PanelId);
            // panelAccount must parse as an int. A non-numeric or empty account throws
            // FormatException, which the catch below logs, and no events are closed.
            var closeEventsStatus = _alertsDal.CloseEvents(int.Parse(alertMsg.panelAccount), closeEventsFilterDto, string.Empty, string.Empty, timeInfo);
            // Validation results are logged for diagnosis only and are not treated as a failure. A
            // null status is ignored.
            if (closeEventsStatus != null && closeEventsStatus.HasValidationResults)
            {
                _logger.Info($"HandleCloseEvents", $"Close events validation results for Event type: {alertMsg.EventType.ToString()}; Id:{alertMsg.AlertRawId} panel: {alertMsg.PanelId}", alertMsg.PanelId, null, closeEventsStatus.ValidationResultsToJsonString(), alertMsg);
            }
        }
        catch (Exception ex)
        {
            _logger.ErroException($"HandleCloseEvents m=HandleCloseEvents,err=fail to close system disconnect  source:{alertMsg}", ex, alertMsg.PanelId);
        }
    }
}
