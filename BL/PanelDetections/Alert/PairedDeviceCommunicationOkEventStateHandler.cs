using System;
using PostSharp.Patterns.Diagnostics;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel.Extentions;
namespace BL.PanelDetections.Alert
{
    /// <summary>
    /// Unlike the other status handlers, this one has no branch; any event that passes ShouldRun
    /// closes the alerts of type EHS_PAIRED_DEVICE_COMMUNICATION_OK and returns EventClosed.
    /// </summary>
    public class PairedDeviceCommunicationOkEventStateHandler : IAlertStateHandler
    {
        #region Public Methods

        /// <summary>
        /// This function determine if the event is a communication-Ok event for some kind of paired device.
        /// </summary>
        /// <param name="message">A high level message containing a detailed EHCP message.</param>
        /// <returns>True/False: True, if the event is a communication-Ok event for some kind of paired device. False, otherwise.</returns>
        [OnException(typeof(Exception))]
        public bool ShouldRun(IAlertMsg message)
        {
            return (message.SpecificEvent.ehcpEvent == EHCP_EVENT.PAIRED_DEVICE_COMMUNICATION_OK);
        }
        /// <summary>
        /// This function handles the communication-Ok events for some kind of paired device, and determines the next state of the event alert.
        /// </summary>
        /// <param name="alertMsg">Alert message to process.</param>
        /// <param name="eAlertTypeId">Alert type Id that is recognized as a communication-Ok event for some kind of paired device.</param>
        /// <returns>Event state of the event.</returns>
        [OnException(typeof(Exception))]
        public AlertStateHandlerExtResult HandleEventState(IAlertMsg alertMsg, E_AlertType eAlertTypeId)
        {
            // No payload is read here: the event kind alone means communication was restored, so
            // every matching event closes and this handler never returns a new event.
            AlertStateHandlerHelper.HandleCloseEvents(alertMsg, eventToClose: null, eAlertTypeToClose: E_AlertType.EHS_PAIRED_DEVICE_COMMUNICATION_OK);
            return AlertStateHandlerExtResult.GetNewInstace(WeR.Infrastructure.Enums.EventState.EventClosed);
        }
        #endregion
    }
}
