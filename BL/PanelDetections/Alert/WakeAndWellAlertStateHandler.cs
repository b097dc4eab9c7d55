/*
 * Ends the alert state when the panel reports a wake-and-well success notification, and asks for
 * the severity string to be reset.
 */
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel.Extentions;
namespace BL.PanelDetections.Alert
{
    public class WakeAndWellAlertStateHandler : IAlertStateHandler
    {
        public bool ShouldRun(IAlertMsg message)
        {
            return message.SpecificEvent.ehcpEvent == EHCP_EVENT.PANEL_WAKE_AND_WELL_SUCCESS_NOTIFY;
        }

        /// <summary>
        /// Both arguments are ignored, so every matching message yields state End with
        /// ResetSeverityString set.
        /// </summary>
        public AlertStateHandlerExtResult HandleEventState(IAlertMsg alertMsg, E_AlertType eAlertTypeId)
        {
            var retVal = AlertStateHandlerExtResult.GetNewInstace(WeR.Infrastructure.Enums.EventState.End);
            retVal.ResetSeverityString = true;
            return retVal;
        }
    }
}
