using System;
using PostSharp.Patterns.Diagnostics;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel.Extentions;
namespace BL.PanelDetections.Alert
{
    /// <summary>
    /// Closes Bluetooth-off alerts when the phone reports Bluetooth on again, and raises a new
    /// alert for any other status.
    /// </summary>
    public class MobileBLEStatusEventStateHandler : IAlertStateHandler
    {
        #region Public Methods

        /// <summary>
        /// This function determines if the event is a MobileBLE status event.
        /// </summary>
        /// <param name="message">A high level message containing a detailed EHCP message.</param>
        /// <returns>True/False: True, if the event is a MobileBLE status event. False, otherwise.</returns>
        [OnException(typeof(Exception))]
        public bool ShouldRun(IAlertMsg message)
        {
            return (message.SpecificEvent.ehcpEvent == EHCP_EVENT.MOBILE_BLE_STATUS_RESULT);
        }
        /// <summary>
        /// This function handles the MobileBLE status events, and determines the next state of the event alert.
        /// </summary>
        /// <param name="alertMsg">Alert message to process.</param>
        /// <param name="eAlertTypeId">Alert type Id that is recognized as a MobileBLE status event.</param>
        /// <returns>Event state of the event.</returns>
        [OnException(typeof(Exception))]
        public AlertStateHandlerExtResult HandleEventState(IAlertMsg alertMsg, E_AlertType eAlertTypeId)
        {
            // The "as" cast gives null for any other event type, which would throw here; it relies
            // on ShouldRun having matched MOBILE_BLE_STATUS_RESULT first.
            if ((alertMsg.SpecificEvent as IEHCP_MOBILE_BLE_STATUS_RESULT).BleServicesStatus==BluetoothStatusTypes.On)
            {
                // Only On closes open Bluetooth-off alerts; every other Bluetooth status is
                // treated as a new alert.
                AlertStateHandlerHelper.HandleCloseEvents(alertMsg, eventToClose: null, eAlertTypeToClose: E_AlertType.EHS_MOBILE_BLE_OFF);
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
