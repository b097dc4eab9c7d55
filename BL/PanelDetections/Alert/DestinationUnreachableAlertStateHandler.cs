/*
 * Handles a destination-unreachable event by automatically closing the panel's open no-routing
 * events. ShouldRun matches the specific EHCP code, and HandleEventState delegates to
 * HandleCloseEvents. HandleCloseEvents resolves the panel's time info, builds a filter on the
 * no-routing code alone and passes it to the alerts data layer. It needs no message attributes, so
 * every matching event for the panel account is closed. Errors are logged, and the event is always
 * reported as saved.
 */
using System;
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

public class DestinationUnreachableAlertStateHandler : IAlertStateHandler
{
    #region Ctor
    private readonly IAlertsDal _alertsDal;
    private readonly ITimeZoneEventHandler _timeZoneEventHandler;
    private readonly Logger _logger = new Logger(typeof(DestinationUnreachableAlertStateHandler), WeRLogicalUnit.ServiceBroker);

    public DestinationUnreachableAlertStateHandler( IAlertsDal alertsDal, ITimeZoneEventHandler timeZoneEventHandler)
    {
        _alertsDal = alertsDal;
        _timeZoneEventHandler = timeZoneEventHandler;
    }
    #endregion Ctor

    /// <summary>
    /// Verify that this stateHandler should run to handle current event.
    /// </summary>
    /// <returns>true if alertMsg is of destination unreachable event, otherwise false.</returns>
    [NullableInputParams]
    public bool ShouldRun(IAlertMsg message)
    {
        try
        {
            // A null SpecificEvent throws here, and the catch below returns false, so the handler
            // does not run.
            return message.SpecificEvent.ehcpEvent == EHCP_EVENT.EHCP_EVENT_DESTINATION_UNREACHABLE;
        }
        catch (Exception ex)
        {
            Logger logger = new Logger(typeof(DestinationUnreachableAlertStateHandler), WeRLogicalUnit.DataAccessTier);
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
            // Any exception is logged here rather than rethrown. The returned state does not
            // depend on whether closing succeeded.
            HandleCloseEvents(alertMsg);
        }
        catch (Exception ex)
        {
            _logger.ErroException($"m=HandleEventState,err=fail to handle communication module event {alertMsg}", ex, alertMsg.panelAccount);
        }

        // Always Saved, even when closing threw or closed nothing.
        return AlertStateHandlerExtResult.GetNewInstace(EventState.Saved);
    }

    private void HandleCloseEvents(IAlertMsg alertMsg)
    {
        try
        {
            // Time info is resolved from the panel id and passed with the close request.
            var timeInfo = _timeZoneEventHandler.HandleEventTimeZone(alertMsg.PanelId);

            var closeEventsFilterDto = new CloseEventsFilterParametersDto();
            // Only the event code is filtered, with no attribute filter, so all of the account's
            // no-routing events qualify.
            closeEventsFilterDto.FilterEventCodes.Add((int)EHCP_EVENT.EHCP_EVENT_NO_ROUTING);
            closeEventsFilterDto.HandlingConclusion = CloseEventHandlingConclusionTypeEnum.SetAutomated;

            // A panelAccount that is not a valid int throws FormatException, which the catch below
            // logs, and nothing is closed.
            var closeEventsStatus = _alertsDal.CloseEvents(int.Parse(alertMsg.panelAccount), closeEventsFilterDto, string.Empty, string.Empty, timeInfo);

            // A null status is ignored. Validation results are only logged at info level and do
            // not change the result.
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
