/*
 * Turns a device status event string into a list of per-device records. LoadFromMessage sets the
 * event type and takes the log type from the first hex character. It then slices the remaining
 * data into fixed-width records and hands each one to a DeviceStatusInfoIt3. DeviceStatusList is
 * null until LoadFromMessage runs.
 */
using System;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Enums.AdlEventModel;
using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Interfaces.Parsing;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    public class EHCP_DEVICES_STATUS_INFO_IT3 : EHCP_EVENT_MESSAGE, IEHCP_DEVICES_STATUS_INFO_IT3
    {
        /// <summary>
        /// Width of one device record, also used as the loop's step size.
        /// </summary>
        int deveiceInfoLenght = 13;

        private IDevicesStatusInformation _deviceStatusList = null;
        public IDevicesStatusInformation DeviceStatusList { get => _deviceStatusList; set => _deviceStatusList = value; }

        
        protected override void LoadFromMessage(EventMessageParserInputDto input)
        {
            ehcpEvent = EHCP_EVENT.EHCP_DEVICES_INFO_IT3;
            // Removing each run of thirteen zeros drops all-zero records before slicing.
            string _eventData = input.EventData.Replace("0000000000000","");

            DeviceStatusList = new DevicesStatusInformation();
            // The log type is read from the unstripped data as one hex digit, so 'A' gives 10.
            DeviceStatusList.LogType = (EventLogType)int.Parse(input.EventData.Substring(0, 1), System.Globalization.NumberStyles.HexNumber);
            // Starts at 1 to skip the log-type character; with 27 characters the records are 1..13
            // and 14..26, and a shorter trailing chunk makes Substring throw.
            for (int i = 1; i < _eventData.Length; i = i + deveiceInfoLenght)
            {
                var deviceData = _eventData.Substring(i, deveiceInfoLenght);
                DeviceStatusList.Add(new DeviceStatusInfoIt3(deviceData));
            }
        }

        private IDeviceStatusInfoIt3 MapProperties(string deviceData)
        {
            IDeviceStatusInfoIt3 statusInfo = new DeviceStatusInfoIt3();
            statusInfo.Family = (DeviceFamily)int.Parse(deviceData.Substring(0, 1));
            statusInfo.DeviceId = int.Parse(deviceData.Substring(1, 2));
            
            statusInfo.IsTampered = deviceData.Substring(3, 1) == "1";
            int batAndExtpower = int.Parse(deviceData.Substring(4, 1));
            statusInfo.IsBatteryLow = (BatteryStatus)(batAndExtpower % 4);
            statusInfo.ExternalPowerStatus = (ExternalPowerStatusTypes)(batAndExtpower / 4);
            statusInfo.RFLevel = int.Parse(deviceData.Substring(5, 2));
            statusInfo.BatteryLevel = int.Parse(deviceData.Substring(7, 2));
            statusInfo.BatteryLevelWithoutLoad = int.Parse(deviceData.Substring(9, 2));
            statusInfo.DeviceTemperature = int.Parse(deviceData.Substring(11, 2));
            statusInfo.CurrentMessageForDevice = deviceData;
            return statusInfo;
        }
    }
}
