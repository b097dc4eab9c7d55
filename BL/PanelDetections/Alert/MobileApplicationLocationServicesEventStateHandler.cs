using System;
using PostSharp.Patterns.Diagnostics;
using WeR.Infrastructure.Enums.Adl;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel.Extentions;
namespace BL.PanelDetections.Alert
{
    /// <summary>
    /// Lets location services turning back on in the phone app close the matching off alerts, while
    /// every other status of that event becomes a new alert.
    /// </summary>
    public class MobileApplicationLocationServicesEventStateHandler : IAlertStateHandler
    {
        #region Public Methods

        /// <summary>
        /// This function determines if the event is a MobileApplication location services event.
        /// </summary>
        /// <param name="message">A high level message containing a detailed EHCP message.</param>
        /// <returns>True/False: True, if the event is a MobileApplication location services event. False, otherwise.</returns>
        [OnException(typeof(Exception))]
        public bool ShouldRun(IAlertMsg message)
        {
            return (message.SpecificEvent.ehcpEvent == EHCP_EVENT.MOBILE_APPLICATION_LOCATION_SERVICES);
        }
        /// <summary>
        /// This function handles the MobileApplication location services events, and determines the next state of the event alert.
        /// </summary>
        /// <param name="alertMsg">Alert message to process.</param>
        /// <param name="eAlertTypeId">Alert type Id that is recognized as a MobileApplication location services event.</param>
        /// <returns>Event state of the event.</returns>
        [OnException(typeof(Exception))]
        public AlertStateHandlerExtResult HandleEventState(IAlertMsg alertMsg, E_AlertType eAlertTypeId)
        {
            // The "as" cast yields null if SpecificEvent is another type, so this line throws
            // then; ShouldRun checking the EHCP event is what keeps the two in step.
            if ((alertMsg.SpecificEvent as IEHCP_MOBILE_APPLICATION_LOCATION_SERVICES).LocationsServicesStatus==LocationStatusTypes.ON)
            {
                // Only ON closes the open location-services-off alerts; any other status,
                // including a value added to the enum later, falls through to a new alert.
                AlertStateHandlerHelper.HandleCloseEvents(alertMsg, eventToClose: null, eAlertTypeToClose: E_AlertType.EHS_MOBILE_APPLICATION_LOCATION_SERVICES_OFF);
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
