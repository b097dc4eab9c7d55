using System.Collections.Generic;

using WeR.Infrastructure.Interfaces.AdlEventModel;
using WeR.Infrastructure.Enums.AdlEventModel;
using System.Linq;

namespace BL.PanelDetections.Alert
{
    [System.Serializable]
    [Aspects.LogCallsAspect]
    public class DevicesStatusInformation : List<IDeviceStatusInfoIt3>, IDevicesStatusInformation
    {
        public EventLogType LogType { get; set; }
    }

    [System.Serializable]
    [Aspects.LogCallsAspect]
    public class DeviceStatusList : List<IDeviceStatusLog>, IDeviceStatusList
    {
        public EventLogType LogType { get; set; }

        public DeviceStatusList()
        {
            LogType = EventLogType.Reset;
        }

        public DeviceStatusList(string fromMsg) : this()
        {
            FromMessage(fromMsg);
        }

        /// <inheritdoc />
        public void FromMessage(string msg)
        {
            if (!string.IsNullOrEmpty(msg))
            {
                //we assume structure as defined for P-H24-01, all structures/messages conform to this pattern.

                //Byte[4] = new_state, points to the logType enum.
                LogType = (EventLogType)int.Parse(msg.Substring(4, 1), System.Globalization.NumberStyles.HexNumber);

                // phase 1: skip the first 5 bytes, since they are static in in current format.
                var aux = msg.Substring(5);

                //Byte devices = 1byte device ID + 8bytes State;
                const int parts = 9;
                var deviceStates = Enumerable.Range(0, aux.Length / parts)
                    .Select(p => aux.Substring(p * parts, parts))
                    .Where(n => n != "000000000")
                    .ToList();

                foreach (var detail in deviceStates)
                {
                    Add(new DeviceStatusLog(detail));
                }
            }
        }
    }

}
