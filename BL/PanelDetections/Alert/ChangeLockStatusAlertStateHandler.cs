/*
 * Handles the alert state of change-lock-status events. The event stays relevant only when the
 * alert carries a change-lock-status result attribute equal to Success. In every other case the
 * handler asks for the event to be closed.
 */
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.Alerts;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel.Extentions;
using WeR.Infrastructure.Logging;
using WeR.Infrastructure.Logging.Entites;
using System.Linq;

namespace BL.PanelDetections.Alert
{
    public class ChangeLockStatusAlertStateHandler : IAlertStateHandler
    {
        public bool ShouldRun(IAlertMsg message)
        {
            return message.SpecificEvent.ehcpEvent == EHCP_EVENT.EHCP_EVENT_CHANGE_LOCK_STATUS;
        }

        public AlertStateHandlerExtResult HandleEventState(IAlertMsg alertMsg, E_AlertType eAlertTypeId)
        {
            if (alertMsg.AlertAttributes != null)
            {
                // Only the first attribute with this key is read, and any later duplicates are
                // ignored.
                var alertAttribute = alertMsg.AlertAttributes.FirstOrDefault(a => a.Key == AlertAttributeTypeEnum.ChangeLockStatusResultForEvent);
                if (alertAttribute != null)
                {
                    // The value is compared with the enum member's name text. An exact "Success"
                    // matches, while other casing or a numeric value does not.
                    var alertAttributeValue = alertAttribute.Value;
                    //If we have msg of successful change lock status result, we don't close any event
                    if (alertAttributeValue == (ChangeLockStatusResultEnum.Success).ToString())
                    {
                        return AlertStateHandlerExtResult.GetNewInstace(EventState.Relevant);
                    }

                }
            }

            // Null attributes, a missing result attribute and any non-success value all end here
            // with Close.
            return AlertStateHandlerExtResult.GetNewInstace(EventState.Close);
        }
    }
}
