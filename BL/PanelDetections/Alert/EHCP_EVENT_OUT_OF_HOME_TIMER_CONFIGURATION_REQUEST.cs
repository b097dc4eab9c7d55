/*
 * A serializable event message that adds one minute count to its base message and exposes it
 * through the matching request interface.
 */
using System;
using WeR.Infrastructure.Interfaces.AdlEventModel;

#pragma warning disable 1591
namespace BL.PanelDetections.Alert
{
    [Serializable()]
    public class EHCP_EVENT_OUT_OF_HOME_TIMER_CONFIGURATION_REQUEST : EHCP_EVENT_MESSAGE,
        IEHCP_EVENT_OUT_OF_HOME_TIMER_CONFIGURATION_REQUEST
    {
        private int timeSinceMonitoredUserleftHomemyMinutes;
        /// <summary>
        /// Any int is stored as given, including zero or negative values.
        /// </summary>
        public int timeSinceMonitoredUserleftHomeMinutes
        {
            get { return timeSinceMonitoredUserleftHomemyMinutes; }
            set { timeSinceMonitoredUserleftHomemyMinutes = value; }
        }

       
    }
}
#pragma warning restore 1591
