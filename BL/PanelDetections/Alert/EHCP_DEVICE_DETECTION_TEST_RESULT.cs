/*
 * Holds a device test status log in DeviceStatus, which stays null until assigned; the class adds
 * no parsing of its own.
 */
using System;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Parsing;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    public class EHCP_DEVICE_DETECTION_TEST_RESULT : EHCP_EVENT_MESSAGE, IEHCP_DEVICE_DETECTION_TEST_RESULT
    {
        private IDeviceTestStatusLog _deviceStatus = null;
        public IDeviceTestStatusLog DeviceStatus { get => _deviceStatus; set => _deviceStatus = value; }

        
    }
}
