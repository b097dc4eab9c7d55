/*
 * Closes open alert events for a panel through the alerts data layer. The close can be narrowed to
 * an optional event code and an optional alert type. Dependencies are resolved once from the IoC
 * container in the static constructor and are shared by all callers. Each call resolves the
 * panel's event time, builds the filter, runs the close against the panel account, and logs any
 * validation results that come back.
 */
using WeR.Infrastructure.Entites.Alerts;
using WeR.Infrastructure.Entites.TimeZone;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Alerts;
using WeR.Infrastructure.Interfaces.TimeZone;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;
using System;

namespace BL.PanelDetections.Alert
{
    public static class AlertStateHandlerHelper
    {
        private static Logger _logger;
        private static IAlertsDal _alertsDal;
        private static ITimeZoneEventHandler _timeZoneEventHandler;

        /// <summary>
        /// Runs once before first use. If a resolution fails here, later calls surface it as a type
        /// initialization exception.
        /// </summary>
        static AlertStateHandlerHelper()
        {
            _logger = new Logger(typeof(AlertStateHandlerHelper), WeRLogicalUnit.PanelDetections);
            _alertsDal = IocManager.Instance.Resolve<IAlertsDal>();
            _timeZoneEventHandler = IocManager.Instance.Resolve<ITimeZoneEventHandler>();
        }

        public static void HandleCloseEvents(
                             IAlertMsg alertMsg,
                             EHCP_EVENT? eventToClose,
                             E_AlertType? eAlertTypeToClose)
        {
            TimeInfo eventTimeInfo = _timeZoneEventHandler.HandleEventTimeZone(alertMsg.PanelId);
            CloseEventsFilterParametersDto closeEventsFilterParameters =
                new CloseEventsFilterParametersDto();
            // When both values are null, nothing is added to either filter list.
            if (eventToClose.HasValue)
            {
                closeEventsFilterParameters.FilterEventCodes.Add((int)eventToClose.Value);
            }

            if (eAlertTypeToClose.HasValue)
            {
                closeEventsFilterParameters.FilterEAlertTypeIds.Add((int)eAlertTypeToClose.Value);
            }

            closeEventsFilterParameters.HandlingConclusion = CloseEventHandlingConclusionTypeEnum.CloseEventNumberOfEvents;
            // panelAccount must parse as an Int32. Int32.Parse throws on a non-numeric or
            // out-of-range account, so the call ends before anything is closed.
            CloseEventsFilterValidatorResults closeEventsFilterValidatorResults =
                _alertsDal.CloseEvents(Int32.Parse(alertMsg.panelAccount), closeEventsFilterParameters, string.Empty, string.Empty, eventTimeInfo);
            // A null result or one without validation results is not logged.
            if (closeEventsFilterValidatorResults != null && closeEventsFilterValidatorResults.HasValidationResults)
            {
                _logger.Info("HandleCloseEvents",
                           $"Close events validation results for Event type: {alertMsg.EventType.ToString()}; Id:{alertMsg.AlertRawId} panel: {alertMsg.PanelId}",
                           alertMsg.PanelId,
                           null,
                           closeEventsFilterValidatorResults.ValidationResultsToJsonString(),
                           alertMsg);
            }

        }
    }
}
