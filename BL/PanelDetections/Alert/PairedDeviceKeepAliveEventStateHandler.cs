/*
 * Claims alert messages whose specific event is NEW_DATA and reports each such alert's state as
 * inactive; ShouldRun is the gate, and HandleEventState ignores both of its arguments.
 */
using System;

using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel.Extentions;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.AdlEventModel;


namespace BL.PanelDetections.Alert
{
    public class PairedDeviceKeepAliveEventStateHandler : IAlertStateHandler
    {

        public bool ShouldRun(IAlertMsg message)
        {
            try
            {
                return message.SpecificEvent.ehcpEvent == EHCP_EVENT.NEW_DATA;
            }
            catch (Exception ex)
            {
                // Any exception while reading the event, such as a null message or SpecificEvent,
                // makes the handler decline the message.
                return false;
            }
        }

        public AlertStateHandlerExtResult HandleEventState(IAlertMsg alertMsg, E_AlertType eAlertTypeId)
        {
            try
            {
                return AlertStateHandlerExtResult.GetNewInstace(EventState.INACTIVE);
            }
            catch (Exception ex)
            {
                return AlertStateHandlerExtResult.GetNewInstace(EventState.INACTIVE);
            }
        }

    }
}
