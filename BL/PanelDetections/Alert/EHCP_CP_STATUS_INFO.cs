/*
 * Wraps a control-panel status log in an event message. It inherits the shared message data from
 * EHCP_EVENT_MESSAGE and adds one ICpStatusLog reference, exposed through IEHCP_CP_STATUS_INFO.
 */
using System;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using PostSharp.Aspects;


namespace BL.PanelDetections.Alert
{

    [LogAspect]
    [Serializable]
    public class EHCP_CP_STATUS_INFO : EHCP_EVENT_MESSAGE, IEHCP_CP_STATUS_INFO
    {

        #region IEHCP_CP_STATUS_INFO Members

        private ICpStatusLog cpStatusLog;


        #region Implementation of IEHCP_CP_STATUS_INFO

        public ICpStatusLog CpStatusLog
        {
            get
            {
                return cpStatusLog;
            }
            set
            {
                // Interface operands compare by reference here, so only a different object or null
                // replaces the stored log.
                if (cpStatusLog != value)
                {
                    cpStatusLog = value;
                }
            }
        }

        #endregion Implementation of IEHCP_CP_STATUS_INFO

        #endregion IEHCP_CP_STATUS_INFO Members
    }
}
