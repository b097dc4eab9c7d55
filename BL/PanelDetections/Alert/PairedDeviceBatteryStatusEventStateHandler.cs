using System;
using PostSharp.Patterns.Diagnostics;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel.Extentions;
namespace BL.PanelDetections.Alert
{
    /// <summary>
    /// Handles battery status reports from paired devices, closing on an OK status and opening a
    /// new alert otherwise.
    /// </summary>
    public class PairedDeviceBatteryStatusEventStateHandler : IAlertStateHandler
    {
        #region Public Methods

        /// <summary>
        /// This function determines if the event is a battery status event for some kind of paired device.
        /// </summary>
        /// <param name="message">A high level message containing a detailed EHCP message.</param>
        /// <returns>True/False: True, if the event is a battery status event for some kind of paired device. False, otherwise.</returns>
        [OnException(typeof(Exception))]
        public bool ShouldRun(IAlertMsg message)
        {
            return (message.SpecificEvent.ehcpEvent == EHCP_EVENT.PAIRED_DEVICE_BATTERY_STATUS);
        }
        /// <summary>
        /// This function handles the battery status events for some kind of paired device, and determines the next state of the event alert.
        /// </summary>
        /// <param name="alertMsg">Alert message to process.</param>
        /// <param name="eAlertTypeId">Alert type Id that is recognized as a battery status event for some kind of paired device.</param>
        /// <returns>Event state of the event.</returns>
        [OnException(typeof(Exception))]
        public AlertStateHandlerExtResult HandleEventState(IAlertMsg alertMsg, E_AlertType eAlertTypeId)
        {
            // The "as" cast gives null if SpecificEvent is not a battery status event, so this
            // throws; ShouldRun's event check must stay in step with this interface.
            if ((alertMsg.SpecificEvent as IEHCP_PAIRED_DEVICE_BATTERY_STATUS).BatteryStatus==BatteryStatusEnum.OK)
            {
                // The close target is EHS_PAIRED_DEVICE_BATTERY_OK as written, and only an OK
                // status closes; any other battery status becomes a new alert.
                AlertStateHandlerHelper.HandleCloseEvents(alertMsg, eventToClose: null, eAlertTypeToClose: E_AlertType.EHS_PAIRED_DEVICE_BATTERY_OK);
                return AlertStateHandlerExtResult.GetNewInstace(WeR.Infrastructure.Enums.EventState.EventClosed);
            }
            else
            {
                return AlertStateHandlerExtResult.GetNewInstace(WeR.Infrastructure.Enums.EventState.NewEvent);
            }
        }
        #endregion
    }
}
