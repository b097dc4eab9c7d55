/*
 * Describes a device restart as an event message, adding the type of the device that reset and the
 * reason code for the restart to the data inherited from EHCP_EVENT_MESSAGE. Both are enum values
 * set independently through IEHCP_EVENT_DEVICE_RESET_INFORMATION, and the class does not check
 * that a reason code fits the device type.
 */
using System;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using PostSharp.Aspects;


namespace BL.PanelDetections.Alert
{

    [LogAspect]
    [Serializable]
    public class EHCP_EVENT_DEVICE_RESET_INFORMATION : EHCP_EVENT_MESSAGE, IEHCP_EVENT_DEVICE_RESET_INFORMATION
    {

        #region IEHCP_EVENT_DEVICE_RESET_INFORMATION Members

        /// <summary>
        /// Both fields hold the enum's zero value until their setters run.
        /// </summary>
        private DEVICE_TYPE deviceType;
        private RestartReasonCodes restartReasonCode;


        #region Implementation of IEHCP_EVENT_DEVICE_RESET_INFORMATION

        public DEVICE_TYPE DeviceType
        {
            get
            {
                return deviceType;
            }
            set
            {
                if (deviceType != value)
                {
                    deviceType = value;
                }
            }
        }

        public RestartReasonCodes RestartReasonCode
        {
            get
            {
                return restartReasonCode;
            }
            set
            {
                if (restartReasonCode != value)
                {
                    restartReasonCode = value;
                }
            }
        }

        #endregion Implementation of IEHCP_EVENT_DEVICE_RESET_INFORMATION

        #endregion IEHCP_EVENT_DEVICE_RESET_INFORMATION Members
    }
}
