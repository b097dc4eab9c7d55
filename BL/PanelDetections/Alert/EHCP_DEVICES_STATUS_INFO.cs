/*
 * Wraps a list of device statuses in an event message, adding one IDeviceStatusList reference to
 * the data inherited from EHCP_EVENT_MESSAGE and exposing it through IEHCP_DEVICES_STATUS_INFO.
 */
using System;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using PostSharp.Aspects;


namespace BL.PanelDetections.Alert
{
    [LogAspect]
    [Serializable]
    public class EHCP_DEVICES_STATUS_INFO : EHCP_EVENT_MESSAGE, IEHCP_DEVICES_STATUS_INFO
    {

        #region IEHCP_DEVICES_STATUS_INFO Members

        /// <summary>
        /// Stays null until DeviceStatusList is set, and holds the list reference exactly as it was
        /// assigned.
        /// </summary>
        private IDeviceStatusList deviceStatusList;


        #region Implementation of IEHCP_DEVICES_STATUS_INFO

        public IDeviceStatusList DeviceStatusList
        {
            get
            {
                return deviceStatusList;
            }
            set
            {
                if (deviceStatusList != value)
                {
                    deviceStatusList = value;
                }
            }
        }

        #endregion Implementation of IEHCP_DEVICES_STATUS_INFO

        #endregion IEHCP_DEVICES_STATUS_INFO Members
    }
}
