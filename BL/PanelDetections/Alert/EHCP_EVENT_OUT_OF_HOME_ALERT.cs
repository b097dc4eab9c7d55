/*
 * Serializable event message for an out-of-home alert, with minutes since the user left.
 */
using System;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    public class EHCP_EVENT_OUT_OF_HOME_ALERT : EHCP_EVENT_MESSAGE, WeR.Infrastructure.Interfaces.AdlEventModel.IEHCP_EVENT_OUT_OF_HOME_ALERT
    {
        public int timeSinceMonitoredUserleftHomeMinutes { get; set; }
        /// <summary>
        /// Nullable, so null stays distinct from false.
        /// </summary>
        public bool? IsAAOOEventSent { get; set; }
    }
}
